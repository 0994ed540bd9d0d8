/*
 * Shows one actor's equipment in a panel. The constructor sizes the panel and computes the slot
 * grid. HandleInput and UpdateSlots move the selection by key or pointer, and Initialize delays
 * the item preview and, once, copies two values from a matching entry in GameScreen.ActorList.
 * Render2 draws the frame, bars, slots and preview. selectedIndex, selectedPiece and popupVisible
 * are shared by all of these, and every selection change clears popupVisible so the preview waits
 * again. The static dragItem holds a pending item whose Target matches an actor's name; button 2
 * sends it and removes it from the party menu entries.
 */
using System;

/// <summary>
/// Character panel with a two-column slot grid. Items are looked up in actor.EquippedItems by the
/// slot index as a string key.
/// </summary>
public class EquipmentPanel : MessageWindow
{
	private int titleWidth = 120;
	private Actor3 actor;
	private int hoverTicks;
	/// <summary>
	/// Top-left pixel of each slot, with [i][0] horizontal and [i][1] vertical; filled by the
	/// constructor and used for hit tests, drawing and preview placement.
	/// </summary>
	private int[][] buttonPositions;
	private GameItem selectedPiece;
	private int popupX, popupY; // preview window
	/// <summary>
	/// statsHeight is extra vertical space that pushes the panel extras and icon down in Render2
	/// and enlarges the panel in the constructor.
	/// </summary>
	private int statsExtra, statsHeight; // stats
	private bool popupVisible;
	private bool statsUpdated;
	public static ItemSlot dragItem;
	private Unit dragMarker;
	/// <summary>
	/// Frame index into the clan sprite strip and the FrameCounter value at the last frame advance.
	/// </summary>
	private int lastFrameTick, animationFrame; // for animation of target's image
	/// <summary>
	/// Centers the preview on x with its top at y, then clamps it 8 pixels inside the scaled screen
	/// and above the button row; with no item a 100 by 40 box is assumed, so x 40 gives 40 - 50 =
	/// -10, clamped to 8.
	/// </summary>
	public void PlacePopupCentered(GameItem item, int x, int y)
	{ // window position
		int width = 100;
		int height = 40;
		if (item != null)
		{
			width = item.MaxWidth;
			height = item.ContentHeight;
		}
		popupX = x - width / 2;
		if (popupX + width > InputRouter.ScaledWidth - 8)
		{
			popupX = InputRouter.ScaledWidth - width - 8;
		}
		if (popupX < 8)
		{
			popupX = 8;
		}
		popupY = y;
		if (popupY + height > InputRouter.ScaledHeight - GameClient.ButtonHeight - 8)
		{
			popupY = InputRouter.ScaledHeight - GameClient.ButtonHeight - height - 8;
		}
		if (popupY < 8)
		{
			popupY = 8;
		}
	}
	public override void Initialize()
	{
		// The preview opens only after 10 calls with a piece selected, placed under the slot: half
		// a row right of its left edge, one full row down.
		if (selectedPiece != null && !popupVisible)
		{
			hoverTicks++;
			if (hoverTicks >= 10)
			{
				popupVisible = true;
				PlacePopupCentered(selectedPiece, buttonPositions[selectedIndex][0] + RowHeight / 2, buttonPositions[selectedIndex][1] + RowHeight);
			}
		}
		// Runs once per construction. Takes the first entry that is not PNPEFOPHHLG, has Kind 0
		// and the actor's exact name, copies DJNGHMPFMHG and FLFLAHCCCGE, and adds 15 pixels per
		// non-negative value; statsHeight only grows. On such a match the method returns before
		// base.Initialize.
		if (!statsUpdated)
		{ // update stats
			statsUpdated = true;
			for (int i = 0; i < GameScreen.ActorList.GetItemCount(); i++)
			{
				Actor3 other = (Actor3)GameScreen.ActorList.GetItemAt(i);
				if (other != null && !other.PNPEFOPHHLG)
				{
					if (other.Kind == 0 && other.Name.CompareTo(actor.Name) == 0)
					{
						actor.DJNGHMPFMHG = other.DJNGHMPFMHG;
						actor.FLFLAHCCCGE = other.FLFLAHCCCGE;
						if (actor.DJNGHMPFMHG >= 0)
						{
							statsExtra += 15;
						}
						if (actor.FLFLAHCCCGE >= 0)
						{
							statsExtra += 15;
						}
						if (statsExtra > statsHeight)
						{
							statsHeight = statsExtra;
						}
						return;
					}
				}
			}
		}
		base.Initialize();
	}
	/// <summary>
	/// Buttons 0 and 1 drop the pending dragItem and pass on to the base class; button 2 does not
	/// reach the base.
	/// </summary>
	public override void OnItemChanged(int button, int index)
	{
		switch (button)
		{
			case 0:
				dragItem = null;
				break;
			case 1:
				GameClient.ClearOverlayState();
				dragItem = null;
				break;
			case 2:
			{
				if (dragItem == null)
				{
					return;
				}
				// The item's MessageId is sent with delay 1. Its entry is then removed from
				// PartyMenu.Entries by reference, if present.
				GameActionSender.GetInstance().SendWithDelay(1, (short)dragItem.MessageId, 0);
				if (GameClient.PartyMenu.Entries == null)
				{
					return;
				}
				for (int i = 0; i < GameClient.PartyMenu.Entries.GetItemCount(); i ++)
				{
					ItemSlot slot = (ItemSlot)GameClient.PartyMenu.Entries.GetItemAt(i);
					if (slot == dragItem)
					{
						GameClient.PartyMenu.Entries.RemoveFirstMatch(slot);
						return;
					}
				}
				return;
			}
		}
		base.OnItemChanged(button, index);
	}
	public EquipmentPanel(Actor3 actor)
	{
		this.actor = actor;
		dragMarker = null;
		if (actor == null)
		{
			return;
		}
		Children.ClearItems();
		DefaultItem = new Unit(Strings.CloseButtonText, 1, this);
		DefaultItem = FrameRenderer.AlignPosition(DefaultItem, 2);
		// The accept button (action 2) exists only when a pending dragItem targets this actor by
		// name; it is also the left ornament.
		if (dragItem != null && dragItem.Target.CompareTo(this.actor.Name) == 0)
		{
			dragMarker = new Unit(Strings.AcceptButtonLabel, 2, this);
			dragMarker = FrameRenderer.AlignPosition(dragMarker, 0);
			dragMarker = FrameRenderer.AlignPosition(dragMarker, 1);
			LeftOrnament = dragMarker;
		}
		RightOrnament = DefaultItem;
		panelWidth = 160;
		statsHeight = 0;
		if (actor.Height > 52)
		{
			// For example, Height 60 with OKKNEMMJMAC 1 gives statsHeight 8 + 15 = 23, so
			// panelHeight becomes 148.
			statsHeight += actor.Height - 52;
		}
		if (actor.OKKNEMMJMAC > 0)
		{
			statsHeight += 15;
		}
		panelHeight = 140;
		if (statsHeight > 15)
		{
			panelHeight += statsHeight - 15;
		}
		// Offsets by half the panel size from InputRouter's viewport values.
		panelLeft = InputRouter.ViewportWidth - panelWidth / 2;
		panelTop = InputRouter.ViewportHeight - panelHeight / 2;
		RowHeight = 27;
		buttonPositions = new int[ItemGridMenu.ButtonCount][];
		// Here x is the vertical base of the first row and y the horizontal base of the first
		// column, as used below.
		int x = panelTop + RowHeight - 7 + 15;
		int y = panelLeft + panelWidth / 6 - RowHeight / 2;
		for (int i = 0; i < buttonPositions.Length; i ++)
		{
			buttonPositions[i] = new int[2];
			// Column is i % 2 and row is i / 2. With panelWidth 160 the second column sits 160 / 3
			// * 2 + 2 = 108 pixels right, and rows are 27 apart. Slots 8 and 9 move 33 pixels
			// toward the middle and 21 pixels up.
			switch (i)
			{
				case 8:
					buttonPositions[i][0] = y + i % 2 * (panelWidth / 3 * 2 + 2) + RowHeight * 5 / 4;
					buttonPositions[i][1] = x - RowHeight / 2 + i / 2 * RowHeight - RowHeight + RowHeight / 4;
					break;
				case 9:
					buttonPositions[i][0] = y + i % 2 * (panelWidth / 3 * 2 + 2) - RowHeight * 5 / 4;
					buttonPositions[i][1] = x - RowHeight / 2 + i / 2 * RowHeight - RowHeight + RowHeight / 4;
					break;
				default:
					buttonPositions[i][0] = y + i % 2 * (panelWidth / 3 * 2 + 2);
					buttonPositions[i][1] = x - RowHeight / 2 + i / 2 * RowHeight;
					break;
			}
		}
		// In touch mode nothing starts selected and the close button is drawn as a child;
		// otherwise the panel gains 10 pixels and the piece at the current selectedIndex is
		// preselected.
		if (GameClient.IsTouchMode)
		{
			selectedIndex = -1;
			DefaultItem.Place(panelLeft + MaxWidth / 2 + titleWidth / 2, panelTop - 20 + 8, TextStyle.SheetA, "");
			Children.AppendItem(DefaultItem);
			if (dragMarker != null)
			{
				dragMarker = FrameRenderer.AlignPosition(dragMarker, 0);
				Children.AppendItem(dragMarker);
			}
		}
		else
		{
			panelHeight += 10;
			popupVisible = false;
			selectedPiece = (GameItem)actor.EquippedItems.GetValue(selectedIndex.ToString());
		}
		DownButton = DefaultItem;
		statsUpdated = false;
	}
	public override void HandleInput()
	{
		// Keys 0 and 2 step the index by one; keys 1 and 3 step by two, which keeps the column (i
		// % 2) and changes the row, and stop at the first or last row instead of leaving the grid.
		Boolean moved = false;
		int previous = selectedIndex;
		// From no selection, any direction first selects slot 0 before the same key is handled
		// below.
		if (selectedIndex == -1)
		{ // none selected ~ will select some if any key is pressed
			if (GameClient.CheckDirectionKey(0) || GameClient.CheckDirectionKey(2) || GameClient.CheckDirectionKey(1) || GameClient.CheckDirectionKey(3))
			{
				selectedIndex = 0; // select first on any key
				GameClient.ClearKeyDownBuffer();
				moved = true;
			}
		}
		if (GameClient.CheckDirectionKey(0))
		{ // up
			selectedIndex --;
			GameClient.ClearKeyGroupAlt(0);
			moved = true;
		}
		else if (GameClient.CheckDirectionKey(2))
		{ // down
			selectedIndex ++;
			GameClient.ClearKeyGroupAlt(2);
			moved = true;
		}
		else if (GameClient.CheckDirectionKey(1))
		{ // left
			if (selectedIndex >= 2)
			{
				selectedIndex -= 2;
			}
			GameClient.ClearKeyGroupAlt(1);
			moved = true;
		}
		else if (GameClient.CheckDirectionKey(3))
		{ // right
			if (selectedIndex < ItemGridMenu.ButtonCount - 2)
			{
				selectedIndex += 2;
			}
			GameClient.ClearKeyGroupAlt(3);
			moved = true;
		}
		if (moved)
		{
			// Slots 8 and 9 are only reachable when filled: an empty target jumps to its partner,
			// and if both are empty the old index is restored and the method returns before
			// base.HandleInput.
			if (selectedIndex == 8)
			{
				if ((GameItem)actor.EquippedItems.GetValue(selectedIndex.ToString()) == null)
				{
					if ((GameItem)actor.EquippedItems.GetValue(9.ToString()) == null)
					{
						selectedIndex = previous;
						return;
					}
					selectedIndex = 9;
				}
			}
			else if (selectedIndex == 9)
			{
				if ((GameItem)actor.EquippedItems.GetValue(selectedIndex.ToString()) == null)
				{
					if ((GameItem)actor.EquippedItems.GetValue(8.ToString()) == null)
					{
						selectedIndex = previous;
						return;
					}
					selectedIndex = 8;
				}
			}
			// Stepping past either end, for example key 0 from slot 0 giving -1, clears the
			// selection and the preview.
			if (selectedIndex < 0 || selectedIndex >= ItemGridMenu.ButtonCount)
			{
				selectedIndex = -1;
				popupVisible = false;
				selectedPiece = null;
			}
			else if (previous != selectedIndex)
			{
				popupVisible = false;
				selectedPiece = (GameItem)actor.EquippedItems.GetValue(selectedIndex.ToString());
			} // new target selected
		}
		base.HandleInput();
	}
	public override void UpdateSlots()
	{
		if (Children != null)
		{
			for (int i = 0; i < Children.GetItemCount(); i ++)
			{ // poll each button
				((Unit)Children.GetItemAt(i)).HandleInput();
			}
		}
		// A click selects the slot under the pointer and consumes the click; a click on no slot
		// clears the selection.
		if (GameClient.IsPointerClicked)
		{
			Boolean clickedOutside = true;
			for (int i = 0; i < ItemGridMenu.ButtonCount; i ++)
			{
				// For slots 8 and 9 the player's equipment, not the actor's, is checked; an empty
				// one consumes the click and ends the scan, leaving clickedOutside true.
				if (i == 8 || i == 9)
				{
					if ((GameItem)GameScreen.Player.EquippedItems.GetValue(i.ToString()) == null)
					{
						GameClient.IsPointerClicked = false;
						break;
					}
				}
				// The hit box starts 2 pixels up and left of the slot and is one row square.
				if (GameClient.IsMouseDownInArea(buttonPositions[i][0] - 2, buttonPositions[i][1] - 2, RowHeight, RowHeight))
				{
					clickedOutside = false;
					if (i != selectedIndex)
					{
						selectedIndex = i;
						selectedPiece = (GameItem)actor.EquippedItems.GetValue(selectedIndex.ToString());
						popupVisible = false;
					}
					GameClient.IsPointerClicked = false;
					break;
				}
			}
			if (clickedOutside)
			{
				selectedPiece = null;
				popupVisible = false;
				selectedIndex = -1;
			}
		}
		base.UpdateSlots();
	}
	public override void Render2(CustomGuiRenderer canvas)
	{
		GameClient.ResetCanvasTransform(canvas);
		// The frame reaches 32 pixels above panelTop to hold the name plate drawn next.
		DrawFrame2(canvas, panelLeft - 5, panelTop - 32, MaxWidth + 10, panelHeight + 44, MaxWidth + 10);
		canvas.SetColorFromInt(ColorPrimary);
		canvas.DrawPlainRect(panelLeft + panelWidth / 2 - titleWidth / 2, panelTop - 20, titleWidth, 16, 4, 4);
		FrameRenderer.DrawSurround(canvas, actor.Name, panelLeft + MaxWidth / 2, panelTop - 18, 2, 6, 5); // name of target
		canvas.SetClipRect(InputRouter.ViewportWidth - MaxWidth / 2, panelTop, MaxWidth, panelHeight);
		canvas.EndFrame();
		canvas.PlaceholderPaint(InputRouter.ViewportWidth - MaxWidth / 2, panelTop, MaxWidth, panelHeight);
		// info about target
		int top = panelTop + 8;
		int centerX = panelLeft + panelWidth / 2;
		SeriesAverager sprite = null;
		if (actor.Clan != null)
		{
			sprite = PotionItem.LoadSpriteById(actor.Clan.ItemId);
			if (sprite != null && sprite.Series != null)
			{
				// The clan icon is placed left of center by half the title width, and the title is
				// then drawn 9 pixels right of center.
				int offset = -TextTheme.Preset06.MeasureTextWidthWrap(actor.Clan.Title) / 2;
				// Average -1 means the frame count has not yet been examined; 1 or less is drawn
				// as a still image.
				if (sprite.Average == -1)
				{
					sprite.ExamineAverage();
				}
				if (sprite.Average <= 1)
				{
					canvas.DrawSpriteScaled(sprite.Series, centerX + offset, top, 3);
				}
				else
				{ // animated
					// Each frame shows for over 3 ticks, the last one for over 15, before wrapping
					// to 0; frames are Count by Count squares stacked vertically.
					int delay = animationFrame < sprite.Average - 1 ? 3 : 15;
					if (TrigLookup.AbsoluteValueC(GameClient.FrameCounter - lastFrameTick) > delay)
					{
						animationFrame ++;
						if (animationFrame >= sprite.Average)
						{
							animationFrame = 0;
						}
						lastFrameTick = GameClient.FrameCounter;
					}
					canvas.DrawHolderScaled(sprite.Series, 0, animationFrame * sprite.Count, sprite.Count, sprite.Count, 0, centerX + offset, top, 3);
				}
				offset = 9;
				TextTheme.Preset06.DrawTextBlock(canvas, actor.Clan.Title, centerX + offset, top - 6, 2);
			}
		}
		top += 15;
		// Level 100 switches to the alternate background and to PostCapLevel and PostCapProgress
		// for the level line.
		LoadedImage background = actor.CharacterLevel != 100 ? GameScreen3.BorderSprite : GameScreen3.AltBackground;
		canvas.DrawSpriteScaled(background, centerX - 40, top, 0);
		GameScreen3.DrawItemSlot(canvas, 1, actor.HitPoints, actor.MaxHp, centerX - 29, top, 0, 9, 66, 0, false, 0, false, actor.HpBarPercent, 1);
		top += 11;
		GameScreen3.DrawItemSlot(canvas, 2, actor.SecondaryPoints, actor.MaxSecondaryPoints, centerX - 29, top, 0, 9, 66, 0, false, 0, false, 0, 1);
		top += 9;
		// Progress is in tenths of a percent: 456 prints "45,6%" and gives a bar of 45 * 70 / 100
		// = 31 pixels.
		int progress = 0;
		if (actor.CharacterLevel == 100)
		{
			TextTheme.Preset16.DrawTextBlock(canvas, actor.PostCapLevel.ToString() + " + " + (actor.PostCapProgress / 10).ToString() + "," + (actor.PostCapProgress % 10).ToString() + "%", centerX - 27, top, 0);
			top += 10;
			progress = actor.PostCapProgress / 10 * 70 / 100;
		}
		else
		{
			TextTheme.Preset16.DrawTextBlock(canvas, actor.CharacterLevel.ToString() + " + " + (actor.LevelProgress / 10).ToString() + "," + (actor.LevelProgress % 10).ToString() + "%", centerX - 27, top, 0);
			top += 10;
			progress = actor.LevelProgress / 10 * 70 / 100;
		}
		canvas.SetColorFromInt(0x133213);
		canvas.DrawRect(centerX - 29, top, 65, 2);
		if (progress > 0)
		{
			canvas.SetColorFromInt(0x359F2E);
			canvas.DrawRect(centerX - 29, top, progress, 2);
		}
		// Four white ticks split the bar every 13 pixels.
		for (int tick = 1; tick < 5; tick++)
		{
			canvas.SetColorFromInt(0xFFFFFF);
			canvas.DrawRect(centerX - 29 + tick * 13, top, 1, 2);
		}
		for (int i = 0; i < ItemGridMenu.ButtonCount; i ++)
		{ // buttons
			int style = 3;
			// Only slots below 8 get a portrait frame behind them; slots 8 and 9 show just their
			// item, if any.
			if (i < 8)
			{
				FrameRenderer.DrawPortrait(canvas, buttonPositions[i][0] - 1, buttonPositions[i][1] - 1, RowHeight - 2, RowHeight - 2, 0, style);
			}
			GameItem piece = (GameItem)actor.EquippedItems.GetValue(i.ToString());
			if (piece != null)
			{
				piece.DrawWithLevel(canvas, buttonPositions[i][0] + RowHeight / 2 - 1, buttonPositions[i][1] + RowHeight / 2 - 1, RowHeight - 3);
				piece.DrawOverlay(canvas, buttonPositions[i][0] + RowHeight / 2 - 1, buttonPositions[i][1] + RowHeight / 2 - 1, RowHeight, 1);
			}
			if (selectedIndex == i)
			{
				canvas.SetColorFromInt(0xFFFFFF);
				canvas.DrawBoxOutline(buttonPositions[i][0], buttonPositions[i][1], RowHeight - 4, RowHeight - 4);
				canvas.DrawBoxOutline(buttonPositions[i][0] + 1, buttonPositions[i][1] + 1, RowHeight - 6, RowHeight - 6);
			}
		}
		// Extras and the icon are pushed down by statsHeight so they stay under the grid as the
		// panel grows.
		actor.DrawPanelExtras(canvas, top + 26 + statsHeight, panelLeft + panelWidth / 2);
		top += 50 + statsHeight;
		actor.DrawIcon(canvas, panelLeft + panelWidth / 2, top, 0, true);
		// Children, sprites and the preview are drawn after a new frame begins, so they are not
		// limited to the panel's clip area.
		CustomGuiRenderer.Release(canvas);
		canvas.BeginFrame();
		GameClient.ResetCanvasTransform(canvas);
		if (Children != null)
		{
			for (int i = 0; i < Children.GetItemCount(); i ++)
			{
				Unit unit = (Unit)Children.GetItemAt(i);
				unit.Render(canvas, unit.X, unit.Y);
			}
		}
		DrawSprites(canvas);
		// The preview is drawn last so it lies over the slots and buttons.
		if (popupVisible && selectedPiece != null)
		{
			TextStyle.DrawItemTooltip(canvas, selectedPiece, null, 0, popupX, popupY, selectedPiece.MaxWidth, selectedPiece.ContentHeight, false, actor, 0);
		}
	}
}
