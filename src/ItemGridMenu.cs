/// <summary>
/// Equipment screen with ten item slots in two columns, a stat and timer panel, the player figure
/// and a strip of labels along the bottom third. The constructor computes every pixel position once
/// into the static buttonPositions table. Selection changes by direction key in HandleInput and by
/// pointer in UpdateSlots, and both refresh selectedPiece from the player's EquippedItems, which
/// are keyed by the slot number as a string. Slots 8 and 9 can only be selected while they hold an
/// item. OnItemChanged receives the kind numbers given to the Unit buttons and opens an item
/// picker, opens a uniform list, or edits the uniform recipes. Render2 draws from the same table
/// and shows the tooltip only while no dialog is open.
/// </summary>
public class ItemGridMenu : TextStyle
{
	private int thirdHeight;
	private int fifthWidth;
	private int rowsPerColumn;
	private int gridColumns;
	private int labelColumns;
	private int gridTop;
	private int gridLeft;
	private int labelsX;
	private int labelsY;
	private int labelLineHeight;
	private int buttonGap;
	private GameItem selectedPiece;
	private Unit equipButton;
	private Unit uniformButton;
	private Unit removeUniformButton;
	/// <summary>
	/// One [x, y] pair per slot, filled by the constructor and read by input, hit testing, the
	/// tooltip and drawing. Because it is static, the most recently built menu sets it for all
	/// instances.
	/// </summary>
	public static int[][] buttonPositions;
	private int statLineHeight;
	private int verticalShift;
	
	/// <summary>
	/// Fallback texture id for each slot when the selected slot is empty, used by FindItemsForSlot.
	/// Entry i is i, and there are entries for slots 0 to 8.
	/// </summary>
	public sbyte[] buttonIndexMap = new sbyte[] { 0, 1, 2, 3, 4, 5, 6, 7, 8 };
	public ItemGridMenu(string title) {
		Title = title;
		// On touch screens nothing starts selected. The highlight appears only after a tap.
		if (GameClient.IsTouchMode) {
			SelectedIndex = -1;
		}
		else {
			SelectedIndex = 0;
		}
		ButtonSize = TextStyle.ScreenHeight;
		if (GameClient.IsTouchMode) {
			if (IsLargeLayout) {
				ButtonSize = 32;
			}
			else {
				ButtonSize = 28;
			}
		}
		thirdHeight = (ContentHeight / 3);
		fifthWidth = (ContentWidth / 5);
		statLineHeight = GameClient.LineScale;
		int labelOffset = Padding;
		// For example, a ContentHeight of 180 caps the slot at 31 pixels.
		if (ButtonSize > (ContentHeight / 6 + 1)) {
			ButtonSize = (ContentHeight / 6 + 1);
		}
		// This runs after the ContentHeight / 6 + 1 cap, so on touch the minimum of 23 can push a slot
		// above that cap.
		if (GameClient.IsTouchMode && ButtonSize < 23) {
			if (!GameClient.IsSpecialMode() || InputRouter.ScaledHeight >= 240) {
				ButtonSize = 23;
				verticalShift = 3;
			}
		}
		// Forces an odd size, so 28 becomes 27 and 32 becomes 31.
		if (ButtonSize % 2 == 0) {
			ButtonSize -= 1;
		}
		labelLineHeight = GameClient.LineScale;
		if (GameClient.IsCompactLayout) {
			labelOffset = 2;
			labelLineHeight = GameClient.LineScale - 4;
			verticalShift = 2;
		}
		labelsX = X + labelOffset;
		// The labels start in the bottom third, just below the two thirds used by the slots and
		// the figure.
		labelsY = Y + thirdHeight * 2 + labelOffset;
		ButtonCount = 10;
		// Number of label lines that fit in one column of the bottom third.
		rowsPerColumn = thirdHeight / labelLineHeight;
		// Ceiling division. For example, 8 labels with 3 rows per column give 7 / 3 + 1 = 3
		// columns.
		labelColumns = ((Actor.SlotLabels.Length - 1) / rowsPerColumn + 1);
		if (labelColumns <= 0) {
			labelColumns = 1;
		}
		gridColumns = 2;
		int visibleButtons = ButtonCount;
		if (visibleButtons > 8) {
			visibleButtons = 8;
		}
		// This centres the rows of up to eight slots in the top two thirds. For example, ContentHeight
		// 180 and ButtonSize 31 give four rows, and (120 - 3 * 31) / 2 - 2 puts gridTop 11 below
		// Y.
		gridTop = Y + (thirdHeight * 2 - ((visibleButtons + 1) / 2 - 1) * ButtonSize) / 2 - buttonGap * 3 / 2 - 2;
		// Centres the left column of slots in the first fifth of the width.
		gridLeft = X + fifthWidth / 2 - ButtonSize / 2;
		Columns = 1;
		buttonPositions = RuntimeUtils.CreateJaggedInt(ButtonCount, 2);
		// Even slots go in the left column and odd slots go in the right column, four fifths plus
		// 3 pixels further right. The row is i / 2. Take X 0, Y 0, fifthWidth 64, ButtonSize 31,
		// gridTop 11 and buttonGap at its default of 0: slot 3 lands at (276, 27) and slot 6 at
		// (17, 89).
		for (int i = 0;i < buttonPositions.Length; i++) {
			switch (i) {
				// Slots 8 and 9 are pulled inward and upward by ButtonSize * 5 / 4. With the same
				// numbers, that is 38 pixels, so slot 8 sits at (55, 82) rather than (17, 120).
				case 8:
				{
					buttonPositions[i][0] = gridLeft + i % 2 * (fifthWidth * 4 + 3) + ButtonSize * 5 / 4;
					buttonPositions[i][1] = gridTop - ButtonSize / 2 + i / 2 * (ButtonSize + buttonGap) - ButtonSize * 5 / 4 - verticalShift;
				}
				break;
				case 9:
				{
					buttonPositions[i][0] = gridLeft + i % 2 * (fifthWidth * 4 + 3) - ButtonSize * 5 / 4;
					buttonPositions[i][1] = gridTop - ButtonSize / 2 + i / 2 * (ButtonSize + buttonGap) - ButtonSize * 5 / 4 - verticalShift;
				}
				break;
				default:
				{
					buttonPositions[i][0] = gridLeft + i % 2 * (fifthWidth * 4 + 3);
					buttonPositions[i][1] = gridTop - ButtonSize / 2 + i / 2 * (ButtonSize + buttonGap) - verticalShift;
				}
				break;
			}
		}
		// The kind numbers passed to Unit (0 to equip, 1 for uniform, 3 to remove the uniform)
		// match the cases in OnItemChanged.
		equipButton = new Unit(Strings.EquipLabel, 0, this);
		equipButton = FrameRenderer.AlignPosition(equipButton, 0);
		uniformButton = new Unit(Strings.UniformLabel, 1, this);
		uniformButton = FrameRenderer.AlignPosition(uniformButton, 1);
		removeUniformButton = new Unit(Strings.RemoveUniformLabel, 3, this);
	}
	
	public override void SyncSelection() {
		// A negative SelectedIndex looks up the key "-1".
		GameItem equipped = ((GameItem) (GameScreen.Player.EquippedItems.GetValue(SelectedIndex.ToString())));
		// The piece is replaced whenever the slot holds a different item, so a slot that became
		// empty clears selectedPiece.
		if (equipped != selectedPiece) {
			selectedPiece = equipped;
			ShowTooltip = false;
		}
	}
	
	public override void LayoutEntry() {
		// On screens at least 400 pixels wide, the tooltip uses a fixed X and follows the row of
		// the slot. On narrower screens it sits beside the slot, just below it.
		if (InputRouter.ScaledWidth >= 400) {
			LayoutEntry(selectedPiece, X + TextStyle.TooltipOffsetX, buttonPositions[SelectedIndex][1] + 1);
		}
		else {
			// For left-column (even) slots, the tooltip opens to the right of the slot. For
			// right-column slots, it opens to the left. Both branches read selectedPiece.MaxWidth,
			// so they need a piece in the slot.
			if (SelectedIndex % 2 == 0) {
				LayoutEntry(selectedPiece, buttonPositions[SelectedIndex][0] + ButtonSize + selectedPiece.MaxWidth / 2 + 2, buttonPositions[SelectedIndex][1] + ButtonSize);
			}
			else {
				LayoutEntry(selectedPiece, buttonPositions[SelectedIndex][0] - selectedPiece.MaxWidth / 2 - 6, buttonPositions[SelectedIndex][1] + ButtonSize);
			}
		}
	}
	
	public override void Initialize() {
		// Only a slot that holds an item advances the idle counter. The timers tick every time.
		if (selectedPiece != null) {
			AdvanceIdleCounter();
		}
		TextStyle.TickTimers();
	}
	
	public override void HandleInput() {
		bool moved = false;
		int previousIndex = SelectedIndex;
		// Direction 0 moves to the lower index in the row. From the left column it calls
		// SetContextValueAlt(0) on the current screen instead, and from slot 8 it goes to 6.
		if (GameClient.CheckDirectionKey(0)) {
			if (SelectedIndex == 8) {
				SelectedIndex = 6;
			}
			else {
				if (SelectedIndex % gridColumns == 0) {
					GameClient.CurrentScreen.SetContextValueAlt(0);
				}
				else {
					SelectedIndex -= 1;
				}
			}
			GameClient.ClearKeyGroupAlt(0);
			moved = true;
		}
		else {
			// Direction 2 always adds one. From an odd slot this reaches the left slot of the next
			// row, and from 9 it goes back to 7.
			if (GameClient.CheckDirectionKey(2)) {
				if (SelectedIndex == 9) {
					SelectedIndex = 7;
				}
				else {
					SelectedIndex += 1;
				}
				GameClient.ClearKeyGroupAlt(2);
				moved = true;
			}
			else {
				if (GameClient.CheckDirectionKey(1)) {
					// Directions 1 and 3 move a whole row by gridColumns. Moving down from 6 or 7
					// reaches 8 or 9, and moving down from 8 or 9 does nothing.
					if (SelectedIndex >= gridColumns) {
						SelectedIndex -= gridColumns;
					}
					GameClient.ClearKeyGroupAlt(1);
					moved = true;
				}
				else {
					if (GameClient.CheckDirectionKey(3)) {
						if (SelectedIndex < ButtonCount - gridColumns) {
							SelectedIndex += gridColumns;
						}
						GameClient.ClearKeyGroupAlt(3);
						moved = true;
					}
				}
			}
		}
		if (moved) {
			ShowTooltip = false;
			// ClampOrWrap2 keeps the index in the range 0 to ButtonCount - 1 before the item
			// lookups below.
			SelectedIndex = FrameRenderer.ClampOrWrap2(SelectedIndex, ButtonCount - 1, false);
			// An empty slot 8 or 9 hands the selection to its partner if that one holds an item.
			// When both are empty, the move is undone and the method returns before
			// base.HandleInput runs.
			if (SelectedIndex == 8) {
				if ((GameItem) (GameScreen.Player.EquippedItems.GetValue(SelectedIndex.ToString())) == null) {
					if ((GameItem) (GameScreen.Player.EquippedItems.GetValue("9")) == null) {
						SelectedIndex = previousIndex;
						return;
					}
					else {
						SelectedIndex = 9;
					}
				}
			}
			else {
				if (SelectedIndex == 9) {
					if ((GameItem) (GameScreen.Player.EquippedItems.GetValue(SelectedIndex.ToString())) == null) {
						if ((GameItem) (GameScreen.Player.EquippedItems.GetValue("8")) == null) {
							SelectedIndex = previousIndex;
							return;
						}
						else {
							SelectedIndex = 8;
						}
					}
				}
			}
			selectedPiece = ((GameItem) (GameScreen.Player.EquippedItems.GetValue(SelectedIndex.ToString())));
		}
		base.HandleInput();
	}
	
	public override void OnItemChanged(int kind, int index) {
		switch (kind) {
			case 0:
			{
				// With no slot selected, kind 0 does nothing. The picker is anchored with 2 for
				// even slots and 0 for odd slots, and it opens half a screen below the slot.
				if (SelectedIndex >= 0) {
					ObjectList items = FindItemsForSlot();
					if (items.CountNullSafe() == 0) {
						GameClient.ShowMessage(Strings.NoItemsMessage);
						return;
					}
					ItemMenu menu = new ItemMenu();
					menu.Show(items, buttonPositions[SelectedSlot][0], buttonPositions[SelectedSlot][1] + TextStyle.ScreenHeight / 2, ScreenHeight, SelectedSlot % 2 == 0 ? 2 : 0);
					GameClient.SetOverlayDialog(menu);
					return;
				}
			}
			break;
			case 1:
			{
				// Each uniform name becomes a Unit of kind 2 carrying its position, which comes
				// back to case 2 as index. The remove button (kind 3) is added last.
				ObjectList choices = new ObjectList();
				for (int i = 0; i < Strings.UniformNames.Length; i++) {
					Unit option = new Unit(Strings.UniformNames[i], 2, i, this);
					choices.PushBack(option);
				}
				choices.PushBack(removeUniformButton);
				GameClient.MessageBox.OpenStandardMenu(choices, 2, Strings.UniformLabel);
				return;
			}
			case 2:
			{
				// A uniform list holds at most one recipe per Kind. An existing recipe is reset in
				// place, and a new one is added only when none matches. Both paths refresh states
				// with false and then save.
				for (int i = 0; i < Actor.UniformList.CountNullSafe(); i++) {
					CraftRecipe recipe = ((CraftRecipe) (Actor.UniformList.LookupAt(i)));
					if (recipe.Kind == index) {
						recipe.InitEmptySlots(((sbyte) (index)));
						CraftRecipe.RefreshKindThreeStates(false);
						GameClient.Session.Save();
						return;
					}
				}
				CraftRecipe created = new CraftRecipe();
				created.InitEmptySlots(((sbyte) (index)));
				Actor.UniformList.PushBack(created);
				CraftRecipe.RefreshKindThreeStates(false);
				GameClient.Session.Save();
				return;
			}
			case 3:
			{
				// Removing clears every uniform and saves before refreshing with true.
				Actor.UniformList.DropAll();
				GameClient.Session.Save();
				CraftRecipe.RefreshKindThreeStates(true);
			}
			break;
		}
	}
	
	public override void UpdateSlots() {
		// Pointer selection works like the keys. The first tap on a slot selects it and points the
		// bottom and attack buttons at equip. A second tap on the same slot engages equipButton.
		if (GameClient.IsMouseDownInArea(X, Y, ContentWidth, ContentHeight)) {
			for (int slot = 0; slot < ButtonCount; slot++) {
				// The hit box is moved 2 pixels up and left, to match the drawn frame at position
				// - 1.
				if (GameClient.IsMouseDownInArea(buttonPositions[slot][0] - 2, buttonPositions[slot][1] - 2, ButtonSize, ButtonSize)) {
					// A press on an empty slot 8 or 9 is consumed without changing the selection.
					if (slot == 8 || slot == 9) {
						if ((GameItem) (GameScreen.Player.EquippedItems.GetValue(slot.ToString())) == null) {
							GameClient.IsPointerPressed = false;
							break;
						}
					}
					if (slot != SelectedIndex) {
						SelectedIndex = slot;
						selectedPiece = ((GameItem) (GameScreen.Player.EquippedItems.GetValue(SelectedIndex.ToString())));
						BottomOrnament = equipButton;
						AttackButton = BottomOrnament;
						ShowTooltip = false;
					}
					else {
						equipButton.Engage();
					}
					GameClient.IsPointerPressed = false;
					break;
				}
			}
		}
		base.UpdateSlots();
	}
	
	private ObjectList FindItemsForSlot() {
		ObjectList matches = new ObjectList();
		int textureId;
		// Matches by the texture of the equipped piece, or by the slot's default texture when the
		// slot is empty. Only Kind 3 entries are kept, and only those with Tier 0 or the player's
		// JobId.
		if (selectedPiece != null) {
			textureId = selectedPiece.TextureId;
		}
		else {
			textureId = buttonIndexMap[SelectedIndex];
		}
		for (int i = 0; i < Actor.EventList.CountNullSafe(); i++) {
			GameItem candidate = ((GameItem) (Actor.EventList.LookupAt(i)));
			if (candidate.Kind == 3 && candidate.TextureId == textureId) {
				if (candidate.Tier == 0 || candidate.Tier == GameScreen.Player.JobId) {
					matches.PushBack(candidate);
				}
			}
		}
		return matches;
	}
	
	public override void Render2(CustomGuiRenderer canvas) {
		int offset = 0;
		if (GameClient.IsCompactLayout) {
			offset = 3;
		}
		FrameRenderer.DrawPortrait(canvas, X + ContentWidth / 2 - fifthWidth * 3 / 2 - offset, Y + Padding - verticalShift, fifthWidth * 3, thirdHeight * 2 - Padding * 2 + verticalShift, 0, 3);
		int textX = X + ContentWidth / 2 - fifthWidth * 3 / 2 - offset + 3 + 14;
		int textY = Y + Padding + 4 - verticalShift;
		FrameRenderer.TextureFrame16.DrawFrame(2, textX - 8, textY + 5, 0, 3, canvas);
		// Each of the first three stat lines shows its two bonuses while its timer has run out or
		// AnimationFrame is below 60. Otherwise it shows the countdown.
		if (TextStyle.TimerA.RemainingSeconds <= 0 || TextStyle.AnimationFrame < 60) {
			TextTheme.Preset15.DrawTextBlock(canvas, Actor.HealBonus.ToString() + "/" + Actor.CritBonus.ToString(), textX, textY, 0);
		}
		else {
			TextStyle.TimerA.Draw(canvas, TextTheme.Preset11, textX, textY, 0);
		}
		FrameRenderer.TextureFrame16.DrawFrame(4, textX - 8, textY + statLineHeight + 5, 0, 3, canvas);
		if (TextStyle.TimerB.RemainingSeconds <= 0 || TextStyle.AnimationFrame < 60) {
			TextTheme.Preset15.DrawTextBlock(canvas, Actor.SpeedBonus.ToString() + "/" + Actor.ResistBonus.ToString(), textX, textY + statLineHeight, 0);
		}
		else {
			TextStyle.TimerB.Draw(canvas, TextTheme.Preset11, textX, textY + statLineHeight, 0);
		}
		FrameRenderer.TextureFrame16.DrawFrame(3, textX - 8, textY + statLineHeight * 2 + 5, 0, 3, canvas);
		if (TextStyle.TimerC.RemainingSeconds <= 0 || TextStyle.AnimationFrame < 60) {
			TextTheme.Preset15.DrawTextBlock(canvas, Actor.DefenseBonus.ToString() + "/" + Actor.EvadeBonus.ToString(), textX, textY + statLineHeight * 2, 0);
		}
		else {
			TextStyle.TimerC.Draw(canvas, TextTheme.Preset11, textX, textY + statLineHeight * 2, 0);
		}
		FrameRenderer.TextureFrame16.DrawFrame(6, textX - 8, textY + statLineHeight * 3 + 5, 0, 3, canvas);
		// The fourth line has no bonus pair. It shows "00:00" once its timer has run out.
		if (TextStyle.TimerD.RemainingSeconds <= 0) {
			TextTheme.Preset15.DrawTextBlock(canvas, "00:00", textX, textY + statLineHeight * 3, 0);
		}
		else {
			TextStyle.TimerD.Draw(canvas, TextTheme.Preset11, textX, textY + statLineHeight * 3, 0);
		}
		FrameRenderer.TextureFrame16.DrawFrame(5, textX - 8, textY + 5 + statLineHeight * 4, 0, 3, canvas);
		TextTheme.Preset15.DrawTextBlock(canvas, GameScreen.Player.Gold.ToString(), textX, textY + statLineHeight * 4, 0);
		for (int slot = 0; slot < ButtonCount; slot++) {
			int frameStyle = 3;
			// Only slots 0 to 7 get a background frame. Slots 8 and 9 show just their item or
			// placeholder.
			if (slot < 8) {
				FrameRenderer.DrawPortrait(canvas, buttonPositions[slot][0] - 1, buttonPositions[slot][1] - 1, ButtonSize - 2, ButtonSize - 2, 0, frameStyle);
			}
			GameItem item = ((GameItem) (GameScreen.Player.EquippedItems.GetValue(slot.ToString())));
			if (item != null) {
				item.DrawStatus(canvas, buttonPositions[slot][0] + ButtonSize / 2 - 1, buttonPositions[slot][1] + ButtonSize / 2 - 1, ButtonSize - 3);
				item.DrawOverlay(canvas, buttonPositions[slot][0] + ButtonSize / 2 - 1, buttonPositions[slot][1] + ButtonSize / 2 - 1, ButtonSize, 1);
			}
			else {
				if (FrameRenderer.TextureFrame23 != null) {
					FrameRenderer.TextureFrame23.DrawFrame(slot, buttonPositions[slot][0] + ButtonSize / 2 - 1, buttonPositions[slot][1] + ButtonSize / 2 - 1, 0, 3, canvas);
				}
			}
			// 16777215 is 0xFFFFFF, so the selected slot gets a double white outline.
			if (SelectedIndex == slot && GameClient.CurrentScreen.CanHoldOnInput(1)) {
				canvas.SetColorFromInt(16777215);
				canvas.DrawBoxOutline(buttonPositions[slot][0], buttonPositions[slot][1], ButtonSize - 4, ButtonSize - 4);
				canvas.DrawBoxOutline(buttonPositions[slot][0] + 1, buttonPositions[slot][1] + 1, ButtonSize - 6, ButtonSize - 6);
			}
		}
		canvas.DrawSpriteScaled(Actor3.ShadowSprite, ContentLeft + ContentWidth / 5 * 3 + 1 - offset, ContentTop + thirdHeight + GameScreen.Player.SpriteHeight / 4, 3);
		GameScreen.Player.DrawFigure(canvas, X + ContentWidth / 5 * 3 - offset, Y + thirdHeight + GameScreen.Player.SpriteHeight / 4, 0, true);
		FrameRenderer.DrawPortrait(canvas, X, Y + thirdHeight * 2, ContentWidth, thirdHeight - Padding, 0, 4);
		// In compact layout, or with two rows per column outside special mode, each label line
		// alternates between its caption and its value. Otherwise, the value is drawn 25 pixels to
		// the right of the caption.
		if (GameClient.IsCompactLayout || rowsPerColumn == 2 && !GameClient.IsSpecialMode()) {
			for (int line = 0; line < Actor.SlotLabels.Length; line++) {
				// The caption shows for 20 of every 60 frames.
				if (GameClient.FrameCounter % 60 < 20) {
					TextTheme.Preset15.DrawTextBlock(canvas, Strings.StatCaptions[line], labelsX + line / rowsPerColumn * ContentWidth / labelColumns, labelsY + line % rowsPerColumn * labelLineHeight, 0);
				}
				else {
					TextTheme.Preset15.DrawTextBlock(canvas, Actor.SlotLabels[line] ?? "", labelsX + line / rowsPerColumn * ContentWidth / labelColumns, labelsY + line % rowsPerColumn * labelLineHeight, 0);
				}
			}
		}
		else {
			for (int line = 0; line < Actor.SlotLabels.Length; line++) {
				TextTheme.Preset16.DrawTextBlock(canvas, Strings.StatCaptions[line], labelsX + line / rowsPerColumn * ContentWidth / labelColumns, labelsY + line % rowsPerColumn * labelLineHeight, 0);
				TextTheme.Preset15.DrawTextBlock(canvas, Actor.SlotLabels[line] ?? "", labelsX + line / rowsPerColumn * ContentWidth / labelColumns + 25, labelsY + line % rowsPerColumn * labelLineHeight, 0);
			}
		}
		GameClient.ResetCanvasTransform(canvas);
		// The tooltip and the base overlay are skipped while a message box or overlay dialog is
		// open, or when nothing is selected.
		if (GameClient.CurrentScreen.CanHoldOnInput(1) && !GameClient.MessageBox.IsVisible && GameClient.OverlayDialog == null && SelectedIndex >= 0) {
			if (ShowTooltip && selectedPiece != null) {
				DrawTooltip(canvas, selectedPiece, null, 0, TooltipX, TooltipY, false, GameScreen.Player, 0);
			}
			base.Render2(canvas);
		}
	}
	
	public override void ResetSelection() {
		ShowTooltip = false;
		// Without full features, the selection falls back to none, as on touch at construction.
		if (GameClient.CanUseFullFeatures()) {
			SelectedIndex = 0;
			selectedPiece = ((GameItem) (GameScreen.Player.EquippedItems.GetValue(SelectedIndex.ToString())));
		}
		else {
			SelectedIndex = -1;
			selectedPiece = null;
		}
		BottomOrnament = equipButton;
		// Recomputed because the number of SlotLabels can differ from when the layout was built.
		labelColumns = ((Actor.SlotLabels.Length - 1) / rowsPerColumn + 1);
		if (labelColumns <= 0) {
			labelColumns = 1;
		}
		LeftOrnament = uniformButton;
	}
	
	/// <summary>
	/// Both this and the constructor set the count of 10 that sizes buttonPositions and bounds
	/// every slot loop.
	/// </summary>
	public static int ButtonCount = 10;
}
