/// <summary>
/// A popup list window that draws a vertically scrollable table of rows, each row a QueryState
/// whose Items are split into a left half and a right half and drawn as two columns under a tile
/// chosen by its Count. OpenMatchPageEighteenth must run first: it sizes and centres the panel,
/// builds Scrollbar over the rows, stores them in rowTable and creates the close item with id -1.
/// Each frame, UpdateSlots advances the scrollbar and dismisses the overlay on a click outside the
/// area given by Value1–Value4. HandleInput moves selectedIndex with two direction keys and scrolls
/// the selection into view. OnItemChanged closes the overlay when the id -1 item fires.
/// </summary>
public class MatchTableView : MessageWindow
{
	public override void UpdateSlots()
	{
		 Scrollbar.TickPrimary();
		 // Setting IsPointerClicked to false after dismissing consumes the click.
		 if (GameClient.IsPointerClicked && !GameClient.IsMouseInArea(Value3, Value4, Value1, Value2)) {
		 	GameClient.ClearOverlayState();
		 	 GameClient.IsPointerClicked = false;
		 }
	}
	public override void Render2(CustomGuiRenderer canvas)
	{
		 DrawFrame2(canvas, panelLeft, panelTop, panelWidth, panelHeight, panelHeight);
		 // The clip rect is inset by 10 horizontally and 8 vertically, so its height, panelHeight
		 // - 16, matches the viewport height given to Scrollbar.
		 canvas.SetClipRect(panelLeft + 10, panelTop + 8, panelWidth - 20, panelHeight - 16);
		canvas.EndFrame();
		 canvas.PlaceholderPaint(panelLeft + 10, panelTop + 8, panelWidth - 20, panelHeight - 16);
		 // Shifting by -TargetLevel scrolls all rows up by the current scroll amount.
		 canvas.AddOffsetToggle(0, -Scrollbar.TargetLevel);
		int rowY = panelTop;
		int left = panelLeft + 5;
		for(int i = 0; i < rowTable.CountNullSafe(); i++)
		{
			QueryState state = (QueryState)rowTable.LookupAt(i);
			FrameRenderer.TextureFrame34.DrawTile (state.Count, left + Value1 / 2, rowY + 20, 0, 3, canvas);
			int itemCount = state.Items.Length;
			int textY = rowY + 20 + 30;
			// Rows with Count 1 start their text at rowY + 35 instead of rowY + 50.
			if(state.Count == 1) {
				textY = rowY + 35;
			}
			canvas.DrawSpriteScaled(FrameRenderer.FillSprite35, left + panelWidth / 2, rowY + RowHeight / 2 + 18, 3);
			for(int j = 0; j < itemCount; j++)
			{
				if (state.Count == 2) {
					if (j < itemCount / 2) {
						TextTheme.Preset02.DrawTextBlock(canvas, Strings.EntryCaption, left + Value1 / 4, textY - GameClient.LineScale / 2, 2);
						TextTheme.Preset02.DrawTextBlock(canvas, state.Items[j], left + Value1 / 4, textY + GameClient.LineScale / 2, 2);
					} else {
						TextTheme.Preset03.DrawTextBlock(canvas, Strings.EntryCaption, left + Value1 / 4 * 3, textY - GameClient.LineScale / 2, 2);
						TextTheme.Preset03.DrawTextBlock(canvas, state.Items[j], left + Value1 / 4 * 3, textY + GameClient.LineScale / 2, 2);
					}
				} else {
					// Item j goes to vertical slot j % (itemCount / 2), 30 pixels apart; with 4
					// items, j = 3 is in the right column at textY + 30. The column matching
					// SelectedIndex is drawn with a surround.
					if (j < itemCount / 2) {
						if (state.SelectedIndex == 0) {
							FrameRenderer.DrawSurround(canvas, state.Items[j], left + panelWidth / 4, textY + 30 * (j % (itemCount / 2)), 2, 6, 7);
						} else {
							TextTheme.Preset02.DrawTextBlock(canvas, state.Items[j], left + panelWidth / 4, textY + 30 * (j % (itemCount / 2)), 2);
						}
					} else {
						if (state.SelectedIndex == 1) {
							FrameRenderer.DrawSurround(canvas, state.Items[j], left + panelWidth / 4 * 3, textY + 30 * (j % (itemCount / 2)), 2, 4, 7);
						} else {
							TextTheme.Preset03.DrawTextBlock(canvas, state.Items[j], left + panelWidth / 4 * 3, textY + 30 * (j % (itemCount / 2)), 2);
						}
					}
				}
			}

			// A three-piece separator, 40 pixels per step, goes below every row except the last.
			if(i < rowTable.CountNullSafe() - 1)
			{
				for(int k=0; k < 3; k++)
				{
					if(k == 2)
					{
					 canvas.DrawHolderScaled (FrameRenderer.FillSprite34, 0, 0, 38, 5, 0, left + panelWidth / 2 - 60 + k * 40, rowY + RowHeight + 4, 0);
					}
					else
					{
						canvas.DrawSpriteScaled(FrameRenderer.FillSprite34, left + panelWidth / 2 - 60 + k * 40, rowY + RowHeight + 4, 0);
					}
				}
			}
			rowY += RowHeight;
		}
		// The clip and scroll offset are dropped before the ornament is drawn, so it does not
		// scroll.
		CustomGuiRenderer.Release(canvas);
		canvas.BeginFrame();
		GameClient.ResetCanvasTransform(canvas);
		if(!GameClient.IsTouchMode && RightOrnament != null)
         RightOrnament.Render(canvas, RightOrnament.X, RightOrnament.Y);
    }
	public override void Initialize()
	{
		 Scrollbar.GlideTowardTargetFast();
		UpdateSlots();
		HandleInput();
	}
	public override void HandleInput()
	{
		bool moved = false;
		if(GameClient.CheckDirectionKey(1))
		{
			selectedIndex --;
			GameClient.ClearKeyGroupAlt(1);
			moved = true;
		}
		else if(GameClient.CheckDirectionKey(3))
		{
			selectedIndex ++;
			GameClient.ClearKeyGroupAlt(3);
			moved = true;
		}
		if (moved) {
			selectedIndex = FrameRenderer.ClampOrWrap2(selectedIndex, rowTable.CountNullSafe() - 1, false);
			if(GameClient.CanUseFullFeatures()) {
				// This puts the bottom of the selected row at the viewport's middle: index 2,
				// RowHeight 80, panelHeight 200 gives 240 - 92 = 148.
				Scrollbar.SetLevelCeilingClamp((selectedIndex + 1) * RowHeight - (panelHeight - 16) / 2);
			}
		}
		base.HandleInputBase();
	}
	public ObjectList rowTable = new ObjectList("MsgTableMatch.vecMatch");
	public MatchTableView ()
	{
    }
	public void OpenMatchPageEighteenth(ObjectList rows)
	{
		// Null or empty input leaves the current table unchanged.
		if(rows != null && rows.CountNullSafe() != 0)
		{
				rowTable.DropAll();
			panelWidth = 190;
			panelHeight = 200;
			RowHeight = 80;
			if(panelWidth > InputRouter.ScaledWidth) {
				panelWidth = InputRouter.ScaledWidth;
			}
			if(panelHeight > InputRouter.ScaledHeight - 26) {
				Value2 = GameClient.ScaledHeight - 26;
			}
			// Two rows need 170, less than 200, so the panel shrinks and cannot scroll; three rows
			// give a scroll range of 240 - 185 = 55.
			if((rows.CountNullSafe() * RowHeight + 10) < panelHeight) {
				panelHeight = rows.CountNullSafe() * RowHeight + 10;
				Scrollbar = new LevelTracker(panelLeft, panelTop, panelWidth, panelHeight - 16, 0, 0, 0, false);
			} else
				Scrollbar = new LevelTracker(panelLeft, panelTop, panelWidth, panelHeight - 16, 0, 0, rows.CountNullSafe() * RowHeight - (panelHeight - 15), false);
			panelLeft = InputRouter.ScaledWidth / 2 - panelWidth / 2;
			panelTop = InputRouter.ScaledHeight / 2 - panelHeight / 2 + 13;
			rowTable = rows;
			// Id -1 is the value OnItemChanged treats as close.
			DefaultItem = new Unit(Strings.CloseLabel, -1, this);
			DefaultItem = FrameRenderer.AlignPosition(DefaultItem,2);
			if(GameClient.CanUseFullFeatures())
			{
				RightOrnament = DefaultItem;
				DownButton = DefaultItem;
			}
			// Images are loaded if any of the three sprites used by Render2 is missing.
			if(FrameRenderer.FillSprite35 == null || FrameRenderer.FillSprite34 == null || FrameRenderer.TextureFrame34 == null) {
				ContentLoader.LoadImages();
			}
		}
	}
	public override void OnItemChanged(int itemId, int index)
	{
		if(itemId == -1) {
			GameClient.ClearOverlayState();
		}
	}
}
