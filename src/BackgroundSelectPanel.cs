public partial class BackgroundSelectPanel : TextStyle {
	private Unit actionButton;

	private SelectionPanel amountInput;

	private LevelTracker itemList;

	private LevelTracker detailScroll;

	private int borderColor;

	private int cachedWidth;

	public const int StateRight = 1;

	public const int StateLeft = 0;

	private int leftOffset;

	private int currentOffset;

	private int rowHeight;

	private int bonusLevel;

	/// <summary>
	/// Lays out one text row per entry of the player's item options, each LineScale below the
	/// previous (row 3 sits at Spacing + 3 * LineScale), and adds the special-bonus overlay only
	/// while the player has at least one effect. It then draws the base class's Render2, not this
	/// class's override, and draws the scroll frame only when itemList has a positive MaxLevel.
	/// </summary>
	public void DrawLeftList(CustomGuiRenderer canvas) {
		for (int i = 0; i < GameScreen.Player.ItemOptions.Size(); i++) {
			ConfigEntry option = (ConfigEntry)GameScreen.Player.ItemOptions.ElementAt(i);
			string text = GameItem.DescribeDefinition(option);
			TextTheme.Preset15.DrawTextBlock(canvas, text, Spacing, Spacing + i * GameClient.LineScale, 1);
			if (GameScreen.Player.Effects.Count() > 0) {
				DrawSpecialBonus(canvas, text, option.Category, Spacing + i * GameClient.LineScale);
			}
		}

		if (GameClient.CurrentScreen.CanHoldOnInput(StateRight)) {
			base.Render2(canvas);
			if (itemList.MaxLevel > 0) {
				itemView.DrawFrameS(canvas);
			}
		}
	}

	/// <summary>
	/// Handles one input step: a press on the header band switches tabs, then only the active tab's
	/// scroller is ticked, and on tab 1 a click inside the content area picks a hotbar row.
	/// </summary>
	public override void UpdateSlots() {
		// Header hit area is a band 3/4 of the popup wide, centred on PanelLeft+22+(PanelWidth-22)/2.
		// With PanelWidth 200, it spans from PanelLeft+30 and is 130 wide.
		if (GameClient.IsMouseDownInArea(TextStyle.PanelLeft + 22 + (TextStyle.PanelWidth - 22) / 2 - TextStyle.PanelWidth / 4 * 3 / 2 - 6, TextStyle.PanelTop + 7, TextStyle.PanelWidth / 4 * 3 - 20, 28)) {
			// Clearing the click flag here stops the same press from also being read as a row pick
			// further down in this call.
			GameClient.IsPointerClicked = false;
			if (CurrentTab == 0) {
				CurrentTab = 1;
				// The two offsets swap between 0 and ContentWidth on each switch. The 20 animation
				// frames and the rebuilt menu follow from the new CurrentTab.
				leftOffset = ContentWidth;
				currentOffset = 0;
			} else if (CurrentTab == 1) {
				CurrentTab = 0;
				leftOffset = 0;
				currentOffset = ContentWidth;
			}
			animationFrames = 20;
			CreateMenu();
		}

		if (CurrentTab == 0) {
			itemList.TickPrimary();
		} else if (CurrentTab == 1) {
			detailScroll.TickPrimary();
			if (GameClient.IsPointerClicked && GameClient.IsMouseInArea(ContentLeft, ContentTop, ContentWidth, ContentHeight)) {
				// Converts press Y to a row index: the list starts 1.5 line heights plus Spacing
				// below ContentTop, shifted by the scroll offset. With top at 134, MouseY 200,
				// scroll 40 and rowHeight 20, this gives (200-134+40)/20 = 5. rowHeight must be
				// non-zero.
				int row = (GameClient.MouseY - (ContentTop + Spacing + GameClient.LineScale * 3 / 2) + detailScroll.TargetLevel) / rowHeight;
				// Rows outside the hotbar are ignored, but the click is still consumed below.
				if (row >= 0 && row < Actor.Hotbar.Length) {
					SelectedSlot = row;
					bonusLevel = 5;
					// The action button is only engaged while ScanStep is positive.
					if (Actor.ScanStep > 0) {
						actionButton.Engage();
					}
				}
				GameClient.IsPointerClicked = false;
			}
		}
		base.UpdateSlots();
	}

	/// <summary>
	/// Draws the tab header with a highlight behind one half, then clips to the content box and
	/// draws the active tab's list, shifted by currentOffset and by that tab's scroll level.
	/// </summary>
	public override void Render2(CustomGuiRenderer canvas) {
		canvas.SetColorFromInt(14203529);
		int frameIndex = 0;
		if (GameClient.CurrentScreen.CanHoldOnInput(StateRight)) {
			if (CurrentTab == 1) {
				// With PanelWidth 200 the highlight is 75 wide and starts at PanelLeft+36 for tab
				// 1. For tab 0 it starts at PanelLeft+111.
				canvas.DrawPlainRect(TextStyle.PanelLeft + 22 + (TextStyle.PanelWidth - 22) / 2 - TextStyle.PanelWidth / 4 * 3 / 2, TextStyle.PanelTop + 7, TextStyle.PanelWidth / 4 * 3 / 2, 16, 4, 4);
				frameIndex = 2;
				FrameRenderer.DrawSurround(canvas, Strings.RightTabLabel, TextStyle.PanelLeft + 22 + (TextStyle.PanelWidth - 22) / 2 + 15, TextStyle.PanelTop + 9, 0, 6, 5);
				TextTheme.Preset06.DrawTextBlock(canvas, Strings.LeftTabLabel, TextStyle.PanelLeft + 22 + (TextStyle.PanelWidth - 22) / 2 - 15, TextStyle.PanelTop + 9, 1);
			} else if (CurrentTab == 0) {
				canvas.DrawPlainRect(TextStyle.PanelLeft + 22 + (TextStyle.PanelWidth - 22) / 2, TextStyle.PanelTop + 7, TextStyle.PanelWidth / 4 * 3 / 2, 16, 4, 4);
				frameIndex = 1;
				TextTheme.Preset06.DrawTextBlock(canvas, Strings.RightTabLabel, TextStyle.PanelLeft + 22 + (TextStyle.PanelWidth - 22) / 2 + 15, TextStyle.PanelTop + 9, 0);
				FrameRenderer.DrawSurround(canvas, Strings.LeftTabLabel, TextStyle.PanelLeft + 22 + (TextStyle.PanelWidth - 22) / 2 - 15, TextStyle.PanelTop + 9, 1, 6, 5);
			}
		} else {
			TextTheme.Preset06.DrawTextBlock(canvas, Strings.RightTabLabel, TextStyle.PanelLeft + 22 + (TextStyle.PanelWidth - 22) / 2 + 15, TextStyle.PanelTop + 9, 0);
			TextTheme.Preset06.DrawTextBlock(canvas, Strings.LeftTabLabel, TextStyle.PanelLeft + 22 + (TextStyle.PanelWidth - 22) / 2 - 15, TextStyle.PanelTop + 9, 1);
		}
		FrameRenderer.TextureFrame15.DrawFrame(frameIndex, TextStyle.PanelLeft + 22 + (TextStyle.PanelWidth - 22) / 2, TextStyle.PanelTop + 9 + 6, 0, 3, canvas);
		// The held-item icon blinks: it is drawn on 8 of every 10 frames.
		if (Actor.ScanStep > 0 && GameClient.FrameCounter % 10 < 8) {
			canvas.DrawSpriteScaled(PartyMenuPanel.HeldItemIcon, TextStyle.PanelLeft + 22 + (TextStyle.PanelWidth - 22) / 2 + 9, TextStyle.PanelTop + 9, 3);
		}

		GameClient.ResetCanvasTransform(canvas);
		FrameRenderer.DrawPortrait(canvas, ContentLeft, ContentTop, ContentWidth, ContentHeight - Spacing, 0, 4);
		// The clip and paint area trims Spacing plus two pixels from the content height.
		canvas.SetClipRect(ContentLeft - 1, ContentTop + 1, ContentWidth + 2, ContentHeight - 1 - Spacing - 1);
		canvas.EndFrame();
		canvas.PlaceholderPaint(ContentLeft - 1, ContentTop + 1, ContentWidth + 2, ContentHeight - 1 - Spacing - 1);
		// The content origin is applied first, so the per-tab offsets below are relative to it.
		canvas.AddOffsetToggle(ContentLeft, ContentTop);
		if (CurrentTab == 1) {
			canvas.AddOffsetToggle(-currentOffset, -detailScroll.TargetLevel);
			DrawEntries(canvas);
		} else if (CurrentTab == 0) {
			canvas.AddOffsetToggle(-currentOffset, -itemList.TargetLevel);
			DrawLeftList(canvas);
		}

		// Pairs with EndFrame above to close the clipped drawing before normal frame drawing
		// resumes.
		CustomGuiRenderer.Release(canvas);
		canvas.BeginFrame();
	}

	/// <summary>
	/// Stores the entries in Actor.Hotbar, whose length bounds row picks in UpdateSlots, and leaves
	/// EntriesLoaded true.
	/// </summary>
	public static void SetEntries(ElementNode[] entries) {
		EntriesLoaded = true;
		Actor.Hotbar = entries;
		EntriesLoaded = true;
	}

	/// <summary>
	/// Builds a new action button on each call. On tab 1 it becomes BottomOrnament and AttackButton
	/// only when full features are available. Tab 1 without them leaves both as they were, and tab
	/// 0 clears both.
	/// </summary>
	public void CreateMenu() {
		actionButton = new Unit(Strings.ActionButtonLabel, 0, this);
		actionButton.Place(InputRouter.ViewportWidth, InputRouter.ScaledHeight - Unit.DefaultHeight / 7, null, actionButton.Name);
		if (CurrentTab == 1) {
			if (GameClient.CanUseFullFeatures()) {
				BottomOrnament = actionButton;
				AttackButton = BottomOrnament;
				return;
			}
		} else {
			BottomOrnament = null;
			AttackButton = null;
		}
	}

	/// <summary>
	/// Unlike SetEntries, this lowers EntriesLoaded while Hotbar is replaced, then raises it again.
	/// </summary>
	public static void ResetEntries(ElementNode[] entries) {
		EntriesLoaded = false;
		Actor.Hotbar = entries;
		EntriesLoaded = true;
	}

	/// <summary>
	/// True once the server has sent the entries of this panel.
	/// </summary>
	public static bool EntriesLoaded;
	/// <summary>
	/// 0 shows the item list, 1 the entry list.
	/// </summary>
	public int CurrentTab;
}
