/// <summary>
/// Shows a scrollable single-column list of game items next to an anchor point, with a tooltip for
/// the highlighted item. Show sizes and places the panel, creates the close and confirm units and
/// the scrollbar, and picks a starting selection. SyncSelection keeps selectedPiece, details and
/// the tooltip position in step with selectedIndex. On each update, Initialize glides the
/// scrollbar, HandleInput moves the selection with direction keys, and UpdateSlots handles clicks.
/// Render2 draws only the rows near the visible window, then the tooltip and child units.
/// Confirming sends the selected item's ids.
/// </summary>
public class ItemMenu : MessageWindow
{
	private ObjectList items;

	private GameItem selectedPiece;

	private ObjectList details;

	private int tooltipWidth = 100;

	private int tooltipHeight = 40;

	private int tooltipX;

	private int tooltipY;

	private int side;

	public void Show(ObjectList list, int x, int y, int rowHeight, int side)
	{
		this.side = side;
		items = list;
		// If the list is null or empty, nothing is set up, including Scrollbar and ConfirmItem.
		if (items != null && items.CountNullSafe() != 0)
		{
			DefaultItem = new Unit(Strings.CloseButtonText, -1, this);
			DefaultItem = FrameRenderer.AlignPosition(DefaultItem, 2);
			ConfirmItem = new Unit(Strings.ItemsCaption, 3, this);
			ConfirmItem = FrameRenderer.AlignPosition(ConfirmItem, 0);
			// The panel is one row wide, so each cell is square.
			panelWidth = rowHeight;
			panelHeight = items.CountNullSafe() * rowHeight;
			// The height is capped at five rows: with rowHeight 20 and 8 items, 160 becomes 100.
			if (panelHeight > rowHeight * 5)
			{
				panelHeight = rowHeight * 5;
			}
			panelLeft = x + rowHeight + 2;
			// A side of 0 puts the panel to the left of x; any other value puts it to the right.
			if (side == 0)
			{
				panelLeft = x - rowHeight - 4;
			}
			panelTop = y - panelHeight / 2;
			if (panelTop < 2)
			{
				panelTop = 2;
			}
			if (Value4 + Value2 + 2 > InputRouter.ScaledHeight - GameClient.ButtonHeight)
			{
				Value4 = InputRouter.ScaledHeight - Value2 - 2 - GameClient.ButtonHeight;
			}
			// The scroll range runs from 0 to the content height minus the visible height. For
			// example, 8 rows of 20 in a 100-high panel give 60.
			Scrollbar = new LevelTracker(panelLeft, panelTop, panelWidth, panelHeight, 0, 0, items.CountNullSafe() * rowHeight - panelHeight, true);
			this.RowHeight = rowHeight;
			// With full features, the first item starts selected and the ornaments and buttons are
			// wired. Otherwise nothing is selected (-1) until a row is clicked.
			if (GameClient.CanUseFullFeatures())
			{
				selectedIndex = 0;
				SyncSelection();
				RightOrnament = DefaultItem;
				BottomOrnament = ConfirmItem;
				DownButton = RightOrnament;
				AttackButton = ConfirmItem;
			}
			else
			{
				selectedIndex = -1;
			}
		}
	}

	public override void Render2(CustomGuiRenderer canvas)
	{
		GameClient.ResetCanvasTransform(canvas);
		FrameRenderer.DrawPortrait(canvas, panelLeft - 2, panelTop - 2, panelWidth + 2, panelHeight + 2, 1, 2);
		canvas.SetClipRect(panelLeft, panelTop, panelWidth, panelHeight);
		canvas.EndFrame();
		canvas.PlaceholderPaint(panelLeft, panelTop, panelWidth, panelHeight);
		canvas.AddOffsetToggle(0, -Scrollbar.TargetLevel);
		// The loop covers one row before and two after the visible span, so rows cut off at either
		// edge are still drawn. Out-of-range indices are skipped. For example, level 45 with
		// RowHeight 20 gives rows 1 to 7.
		int firstRow = Scrollbar.TargetLevel / RowHeight - 1;
		int lastRow = firstRow + panelHeight / RowHeight + 2;
		for (int i = firstRow; i < lastRow; i++)
		{
			if (i < 0 || i >= items.CountNullSafe())
			{
				continue;
			}
			GameItem item = (GameItem)items.LookupAt(i);
			item.DrawWithLevel(canvas, panelLeft + RowHeight / 2, panelTop + RowHeight / 2 + i * RowHeight, RowHeight - 3);
			item.DrawAnimatedItemFlat(canvas, panelLeft + RowHeight / 2, panelTop + RowHeight / 2 + i * RowHeight, RowHeight - 2, 1);
			item.DrawOverlay(canvas, panelLeft + RowHeight / 2, panelTop + RowHeight / 2 + i * RowHeight, RowHeight - 2, 1);
			FrameRenderer.DrawOutline(canvas, panelLeft + 1, panelTop + 1 + RowHeight / 2 - RowHeight / 2 + i * RowHeight, RowHeight - 3, RowHeight - 3);
			// The selected row gets two outlines in different colours, one inset by a pixel.
			if (i == selectedIndex)
			{
				canvas.SetColorFromInt(16777215);
				canvas.DrawBoxOutline(panelLeft + 1, panelTop + RowHeight / 2 - RowHeight / 2 + 1 + i * RowHeight, RowHeight - 4, RowHeight - 4);
				canvas.SetColorFromInt(14353458);
				canvas.DrawBoxOutline(panelLeft, panelTop + RowHeight / 2 - RowHeight / 2 + i * RowHeight, RowHeight - 2, RowHeight - 2);
			}
		}
		// Clipping and the scroll offset end here, so the tooltip and children are drawn with a
		// reset transform.
		CustomGuiRenderer.Release(canvas);
		canvas.BeginFrame();
		GameClient.ResetCanvasTransform(canvas);
		if (selectedPiece != null)
		{
			TextStyle.DrawItemTooltip(canvas, selectedPiece, details, 0, tooltipX, tooltipY, tooltipWidth, tooltipHeight, false, null, 0);
		}
		if (!GameClient.MessageBox.IsRunning)
		{
			DrawSprites(canvas);
		}
		if (Children == null)
		{
			return;
		}
		for (int j = 0; j < Children.CountNullSafe(); j++)
		{
			Unit child = (Unit)Children.LookupAt(j);
			child.Render(canvas, child.X, child.Y);
		}
	}

	public override void OnItemChanged(int actionId, int index)
	{
		// 3 is the action id given to ConfirmItem in Show.
		if (actionId == 3)
		{
			GameItem item = (GameItem)items.LookupAt(selectedIndex);
			if (item != null)
			{
				GameActionSender.GetInstance().SendShortSbyteF(item.ItemId2, item.Kind);
				GameClient.ClearOverlayState();
			}
		}
		else
		{
			base.OnItemChanged(actionId, index);
		}
	}

	public override void UpdateSlots()
	{
		Scrollbar.TickPrimary();
		if (GameClient.IsMouseDownInArea(panelLeft, panelTop, panelWidth, panelHeight))
		{
			// The row comes from the pointer's Y plus the scroll level. For example, MouseY 75,
			// panelTop 40, level 45 and RowHeight 20 give (35+45)/20 = row 4.
			int row = (GameClient.MouseY - panelTop + Scrollbar.TargetLevel) / RowHeight;
			if (row == selectedIndex)
			{
				ConfirmItem.Engage();
			}
			else if (row >= 0 && row < items.CountNullSafe())
			{
				selectedIndex = row;
				SyncSelection();
			}
			// Clearing IsPointerClicked stops the same press from also counting as an outside click
			// below.
			GameClient.IsPointerClicked = false;
		}
		// A click outside the area given by Value1 to Value4 engages DefaultItem, the close unit.
		if (GameClient.IsPointerClicked && !GameClient.IsMouseInArea(Value3, Value4, Value1, Value2))
		{
			DefaultItem.Engage();
		}
	}

	public override void Initialize()
	{
		if (Scrollbar != null)
		{
			// Scrolling moves first, then keys, then pointer input.
			Scrollbar.GlideTowardTargetFast();
		}
		HandleInput();
		UpdateSlots();
	}

	public void PositionTooltip()
	{
		// The anchor sits two rows plus half a default tooltip width to the right, or one row plus
		// that half width and 2 to the left when side is 0.
		int offset = RowHeight * 2 + tooltipWidth / 2;
		if (side == 0)
		{
			offset = -RowHeight - tooltipWidth / 2 - 2;
		}
		PositionTooltip(selectedPiece, panelLeft + offset, panelTop);
	}

	public override void HandleInput()
	{
		bool moved = false;
		if (GameClient.CheckDirectionKey(1))
		{
			selectedIndex--;
			GameClient.ClearKeyGroupAlt(1);
			moved = true;
		}
		else if (GameClient.CheckDirectionKey(3))
		{
			selectedIndex++;
			GameClient.ClearKeyGroupAlt(3);
			moved = true;
		}
		if (moved)
		{
			selectedIndex = FrameRenderer.ClampOrWrap2(selectedIndex, items.CountNullSafe() - 1, false);
			SyncSelection();
			// This scrolls so the selected row sits near mid-panel. Index 4, RowHeight 20 and
			// panelHeight 100 give 100 - 50 = 50.
			Scrollbar.SetLevelCeilingClamp((selectedIndex + 1) * RowHeight - panelHeight / 2);
		}
		base.HandleInput();
		HandleMenuInput2();
	}

	public void SyncSelection()
	{
		// An out-of-range index clears selectedPiece, so no tooltip is drawn. A null entry keeps
		// the previous selection.
		if (selectedIndex < 0 || selectedIndex >= items.CountNullSafe())
		{
			selectedPiece = null;
			return;
		}
		GameItem item = (GameItem)items.LookupAt(selectedIndex);
		if (item != null)
		{
			selectedPiece = item;
			details = GameItem.BuildInfoList(selectedPiece);
			PositionTooltip();
		}
	}

	public void PositionTooltip(GameItem item, int anchorX, int anchorY)
	{
		int width = tooltipWidth;
		int height = tooltipHeight;
		if (item != null)
		{
			// The item's own size replaces the default 100 by 40.
			width = item.MaxWidth;
			height = item.ContentHeight;
		}
		// The tooltip is centred on anchorX, then kept 8 from the right edge and 8 from the left
		// edge. The left limit is applied last, so it wins for a tooltip that is too wide.
		tooltipX = anchorX - width / 2;
		if (tooltipX + width > InputRouter.ScaledWidth - 8)
		{
			tooltipX = InputRouter.ScaledWidth - width - 8;
		}
		if (tooltipX < 8)
		{
			tooltipX = 8;
		}
		tooltipY = anchorY;
		// Vertically, the tooltip is kept 8 above the button bar and at least 8 from the top.
		if (tooltipY + height > InputRouter.ScaledHeight - GameClient.ButtonHeight - 8)
		{
			tooltipY = InputRouter.ScaledHeight - GameClient.ButtonHeight - height - 8;
		}
		if (tooltipY < 8)
		{
			tooltipY = 8;
		}
	}
}
