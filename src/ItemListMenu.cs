/// <summary>
/// Shows a grid of numbered cells, one per entry of a sbyte array, inside a scrolling panel with a
/// select button and a close button. ConfigureUntitledPage2 has to run first, since it sizes the
/// grid and creates the scrollbar and both buttons. Each tick, Initialize eases the scroll, runs
/// keyboard HandleInput, then pointer UpdateSlots, and counts HoverTimer down. OnItemChanged
/// handles action 0, which sends the chosen index according to listKind, and action 1; both clear
/// the overlay. An entry's value only picks its label color.
/// </summary>
public class ItemListMenu : MessageWindow {
	private sbyte[] items;

	private int columns;

	private int cellHeight;

	private int cellSize;

	private int titleWidth;

	private Unit confirmButton;

	private sbyte listKind;

	public const sbyte KindPlain = 0;

	public const sbyte KindSelectable = 1;

	public int HoverTimer;

	/// <summary>
	/// Only one key counts per call. Keys 2 and 0 step the index by one, keys 3 and 1 step it by a
	/// whole row of columns, and key 5 engages the select button only when no direction key was
	/// pressed.
	/// </summary>
	public override void HandleInput() {
		bool moved = false;
		if (GameClient.CheckDirectionKey(2)) {
			selectedIndex++;
			GameClient.ClearKeyGroupAlt(2);
			moved = true;
		} else {
			if (GameClient.CheckDirectionKey(0)) {
				selectedIndex--;
				GameClient.ClearKeyGroupAlt(0);
				moved = true;
			} else {
				if (GameClient.CheckDirectionKey(3)) {
					selectedIndex += columns;
					GameClient.ClearKeyGroupAlt(3);
					moved = true;
				} else {
					if (GameClient.CheckDirectionKey(1)) {
						selectedIndex -= columns;
						GameClient.ClearKeyGroupAlt(1);
						moved = true;
					} else {
						if (GameClient.KeyDownBuffer[5]) {
							confirmButton.Engage();
							GameClient.ClearKeyDown(5);
						}
					}
				}
			}
		}
		if (moved) {
			// The scroll target puts the selected row near mid-panel: index 12 with 5 columns,
			// cellHeight 30 and panelHeight 140 gives 2*30-70 = -10, which goes to
			// SetLevelCeilingClamp.
			selectedIndex = FrameRenderer.ClampOrWrap2(selectedIndex, items.Length - 1, true);
			Scrollbar.SetLevelCeilingClamp(selectedIndex / columns * cellHeight - panelHeight / 2);
		}
		base.HandleInput();
	}

	public void ConfigureUntitledPage2(sbyte[] values, sbyte kind) {
		items = values;
		listKind = kind;
		Heading = Strings.YourItemsHeading;
		if (kind == 1) {
			Heading = Strings.PageLabelPrefix;
		}
		TextRenderer = TextTheme.Preset16;
		ResetState();
		frameDrawWidth = 5;
		RowHeight = 30;
		cellHeight = 30;
		cellSize = 24;
		titleWidth = 120;
		columns = 5;
		// values needs at least one entry, because columns takes its length here and later divides
		// row and slot arithmetic.
		if (columns > values.Length) {
			columns = values.Length;
		}
		// This tracker is built from the panel fields before they are recomputed below and has a
		// scroll range of 0. It stays in use only when the grid fits in 140 pixels.
		Scrollbar = new LevelTracker(panelLeft, panelTop, panelWidth, panelHeight, 0, 0, 0, true);
		panelWidth = columns * RowHeight;
		if (panelWidth < 120) {
			panelWidth = 120;
		}
		if (titleWidth > panelWidth - 20) {
			titleWidth = panelWidth - 20;
		}
		MaxWidth = panelWidth;
		panelLeft = InputRouter.ViewportWidth - panelWidth / 2;
		// Row count rounds up: 12 entries in 5 columns gives 11/5+1 = 3 rows, so 90 pixels.
		panelHeight = ((values.Length - 1) / columns + 1) * cellHeight;
		confirmButton = new Unit(Strings.SelectButtonLabel, 0, this);
		DefaultItem = new Unit(Strings.CloseButtonText, 1, this);
		// A taller grid is cut to 140 pixels, and the extra height becomes the scroll range: 7
		// rows, 210 pixels, give a range of 70.
		if (panelHeight > 140) {
			int fullHeight = panelHeight;
			panelHeight = 140;
			panelTop = InputRouter.ViewportHeight - panelHeight / 2 - 5;
			Scrollbar = new LevelTracker(panelLeft, panelTop, panelWidth, 140, 0, 0, fullHeight - 140, true);
		} else {
			panelTop = InputRouter.ViewportHeight - panelHeight / 2 - 5;
		}
		// In touch mode the selection starts at 0 or -1, and the close button is placed to the
		// right of the title bar.
		if (!GameClient.IsTouchMode) {
			RightOrnament = DefaultItem;
			LeftOrnament = confirmButton;
		} else {
			if (GameClient.CanUseFullFeatures()) {
				selectedIndex = 0;
			} else {
				selectedIndex = -1;
			}
			DefaultItem.Place(panelLeft + MaxWidth / 2 + titleWidth / 2, panelTop - 20 + 8, TextStyle.SheetA, "");
		}
		DownButton = DefaultItem;
		AttackButton = confirmButton;
		GameClient.IsPointerClicked = false;
	}

	public override void Render2(CustomGuiRenderer canvas) {
		GameClient.ResetCanvasTransform(canvas);
		int top = panelTop + 4;
		int left = panelLeft + 4;
		DrawFrame(canvas, panelLeft - 5, panelTop - 32, MaxWidth + 10, panelHeight + 44, MaxWidth + 10, FrameRenderer.DefaultFrame);
		canvas.SetColorFromInt(ColorPrimary);
		canvas.DrawPlainRect(panelLeft + MaxWidth / 2 - titleWidth / 2, panelTop - 20, titleWidth, 16, 4, 4);
		FrameRenderer.DrawSurround(canvas, Heading, panelLeft + MaxWidth / 2, panelTop - 18, 2, 6, 5);
		canvas.SetClipRect(InputRouter.ViewportWidth - MaxWidth / 2, panelTop, MaxWidth, panelHeight);
		canvas.EndFrame();
		canvas.PlaceholderPaint(InputRouter.ViewportWidth - MaxWidth / 2, panelTop, MaxWidth, panelHeight);
		// Clipping to the panel and shifting by the scroll target moves rows scrolled past out of
		// view.
		canvas.AddOffsetToggle(0, -Scrollbar.TargetLevel);
		for (int slot = 0; slot < items.Length; slot++) {
			// A cell's column is slot%columns and its row is slot/columns, and the selected cell
			// is drawn highlighted.
			FrameRenderer.DrawBorderedBox(canvas, left + slot % columns * RowHeight, top + slot / columns * cellHeight, cellSize, cellSize, selectedIndex == slot ? 1 : 0);
			// Entry values 1, 2 and 3 get their own colors and any other value keeps color 1; the
			// label is always slot+1.
			sbyte color = 1;
			if (items[slot] == 1) {
				color = 3;
			} else {
				if (items[slot] == 2) {
					color = 6;
				} else {
					if (items[slot] == 3) {
						color = 2;
					}
				}
			}
			FrameRenderer.DrawSurround(canvas, (slot + 1).ToString() + "", left + slot % columns * RowHeight + cellSize / 2, top + slot / columns * cellHeight + GameClient.RowHeight / 2, 2, color, 7);
		}
		// A fresh frame lets the buttons draw outside the clipped, shifted grid.
		CustomGuiRenderer.Release(canvas);
		canvas.BeginFrame();
		GameClient.ResetCanvasTransform(canvas);
		DrawSprites(canvas);
		if (GameClient.IsTouchMode) {
			DefaultItem.Render(canvas, DefaultItem.X, DefaultItem.Y);
		}
	}

	public ItemListMenu() {
		/* empty */
	}

	public override void Initialize() {
		Scrollbar.GlideTowardTargetFast();
		HandleInput();
		UpdateSlots();
		if (HoverTimer > 0) {
			HoverTimer--;
			// After a tap the selection is held for 10 ticks, and in touch mode it is cleared when
			// the timer reaches zero.
			if (GameClient.IsTouchMode && HoverTimer == 0) {
				selectedIndex = -1;
			}
		}
	}

	public override void UpdateSlots() {
		DefaultItem.HandleInput();
		if (GameClient.IsPointerClicked && GameClient.IsMouseInArea(Value3, Value4, Value1, Value2)) {
			// Pixels map to a slot: x offset 70 and y offset 40 with scroll 30 give column 70/30 =
			// 2 plus row 70/30 = 2 times 5, so slot 12.
			int slot = (GameClient.MouseX - panelLeft) / RowHeight + (GameClient.MouseY - panelTop + Scrollbar.TargetLevel) / cellHeight * columns;
			if (slot >= 0 && slot < items.Length) {
				selectedIndex = slot;
				HoverTimer = 10;
			}
		}
		if (GameClient.IsPointerClicked) {
			HoverTimer = 0;
			selectedIndex = -1;
		}
		// A press over a real slot engages select, and any press in the panel consumes the click
		// flag.
		if (GameClient.IsMouseDownInArea(panelLeft, panelTop, panelWidth, panelHeight)) {
			int slot = (GameClient.MouseX - panelLeft) / RowHeight + (GameClient.MouseY - panelTop + Scrollbar.TargetLevel) / cellHeight * columns;
			if (slot >= 0 && slot < items.Length) {
				confirmButton.Engage();
			}
			GameClient.IsPointerClicked = false;
		}
		Scrollbar.TickPrimary();
		base.UpdateSlots();
	}

	public override void OnItemChanged(int action, int index) {
		switch (action) {
		case 0:
			// Nothing is sent when no slot is selected (-1) or the index is past the end; kind 0
			// sends it as a sbyte, kind 1 as a short with a category.
			if (selectedIndex >= 0 && selectedIndex < items.Length) {
				if (listKind == 0) {
					GameActionSender.GetInstance().SendSbyteTwoB(0, (sbyte) selectedIndex);
				} else {
					if (listKind == 1) {
						sbyte category = -1;
						// The category is read only from the CategorySelectionMenu screen; otherwise -1 is
						// sent.
						if (GameClient.CurrentScreen == GameClient.CategorySelectionMenu) {
							category = ((TextStyle) GameClient.CategorySelectionMenu.EntryList.GetItemAt(GameClient.CategorySelectionMenu.selectedIndex)).TabKind;
						}
						GameActionSender.GetInstance().SendFiveFields(1, category, (short) selectedIndex, 0, 1);
					}
				}
			}
			GameClient.ClearOverlayState();
			break;
		case 1:
			GameClient.ClearOverlayState();
			break;
		}
		base.OnItemChanged(action, index);
	}
}
