/// <summary>
/// Shows a scrollable list of LabelEntry rows in a bordered panel, with an icon, name, counter and
/// a status badge or scrolling text on each row. Rows can be claimed with the claim button, by
/// clicking a KindBasic row, or through the action path, and each claim sends the row index with
/// SendTwoSbyteF. ShowSummaryList sets the list, panel geometry, Scrollbar and buttons that
/// rendering and input read. Up/down keys or pointer clicks change selectedIndex, and
/// RefreshButtons then rebuilds Children so the claim button appears only for a KindBasic
/// selection. MenuData is static, so every ListPanel shares one list.
/// </summary>
public class ListPanel : MessageWindow
{
	private Unit claimButton;

	public override void Render2(CustomGuiRenderer canvas)
	{
		FrameRenderer.DrawBorderedPanel(canvas, panelLeft, panelTop, panelWidth, panelHeight, 0);
		if (FrameRenderer.BodySprites == null)
		{
			// Without body sprites the heading sits at panelTop; with them it is raised 19 pixels.
			FrameRenderer.DrawSurround(canvas, Heading, panelLeft + panelWidth / 2, panelTop, 2, 0, 8);
		}
		else
		{
			FrameRenderer.DrawSurround(canvas, Heading, panelLeft + panelWidth / 2, panelTop - 19, 2, 0, 8);
		}
		int left = panelLeft + 30;
		int top = panelTop + 38;
		int width = panelWidth - 60;
		canvas.EndFrame();
		canvas.PlaceholderPaint(panelLeft + 30 - 2, panelTop + 38 - 2, panelWidth - 60 + 4, panelHeight - 60);
		// Rows below are drawn in list coordinates, clipped to the list area and shifted up by the
		// scroll level.
		DrawSelectionHighlight(canvas);
		for (int i = 0; i < MenuData.CountNullSafe(); i++)
		{
			canvas.SetColorFromInt(10653032);
			if (selectedIndex == i)
			{
				canvas.SetColorFromInt(11828531);
				canvas.DrawRect(left - 1, top + 5 - 1, width + 2, RowHeight - 10 + 2);
				canvas.SetColorFromInt(14733208);
			}
			canvas.DrawRect(left, top + 5, width, RowHeight - 10);
			canvas.DrawSpriteScaled(FrameRenderer.FillSprite32, left + 2 + 16, top + RowHeight / 2, 3);
			LabelEntry entry = (LabelEntry)MenuData.LookupAt(i);
			short imageId = entry.Flags;
			// KindUnset rows use image 19 instead of Flags, and later show the hidden name with no
			// counter.
			if (entry.Kind == LabelEntry.KindUnset)
			{
				imageId = 19;
			}
			SeriesAverager image = ImageResources.LoadImageById(imageId, ImageResources.DialogPath, 9000);
			if (image.Series != null)
			{
				canvas.DrawSpriteScaled(image.Series, left + 2 + 16, top + RowHeight / 2, 3);
			}
			canvas.SetColorFromInt(13216120);
			if (selectedIndex == i)
			{
				canvas.SetColorFromInt(16181424);
			}
			canvas.DrawRect(left + 40, top + 5 + 4, width - 44, 12);
			if (entry.Kind == LabelEntry.KindUnset)
			{
				TextTheme.Preset06.DrawTextBlock(canvas, Strings.HiddenEntryName, left + 42, top + 9, 0);
			}
			else
			{
				TextTheme.Preset06.DrawTextBlock(canvas, entry.Key, left + 42, top + 9, 0);
				TextTheme.Preset16.DrawTextBlock(canvas, entry.Row.ToString() + "/" + entry.Column.ToString(), left + width - 6, top + 9, 1);
			}
			// The row's second line at top+24, shifted by the scroll level, must fall inside the
			// visible list area (panelTop+36 up to panelHeight-70 below it), or the badge and text
			// are skipped.
			if (-Scrollbar.TargetLevel + top + 12 + 12 > panelTop + 38 - 2 && -Scrollbar.TargetLevel + top + 12 + 12 < panelTop + 38 - 2 + panelHeight - 70)
			{
				if (entry.Padding > 0 && entry.Kind == LabelEntry.KindNone)
				{
					canvas.SetClipRect(left + 40, top + 5 + 12, width - 44, 20);
					// Marquee effect: the text moves left one pixel per frame and jumps back every
					// Padding frames, so with Padding 100 at frame 250 it starts at left+5.
					TextTheme.Preset16.DrawTextBlock(canvas, entry.Text, left + 55 - GameClient.FrameCounter % entry.Padding, top + 12 + 12, 0);
					// Restores the list clip and scroll offset that the narrower clip above
					// replaced.
					DrawSelectionHighlight(canvas);
				}
				else if (entry.Kind == LabelEntry.KindBasic)
				{
					canvas.DrawHolderScaled(FrameRenderer.FillSprite33, 0, 0, 28, 15, 0, left + width - 20, top + 30, 3);
					TextTheme.Preset14.DrawTextBlock(canvas, Strings.ClaimLabel, left + width - 30, top + 25, 1);
				}
				else if (entry.Kind == LabelEntry.KindAdvanced)
				{
					canvas.DrawHolderScaled(FrameRenderer.FillSprite33, 0, 15, 28, 15, 0, left + width - 20, top + 30, 3);
					TextTheme.Preset15.DrawTextBlock(canvas, Strings.ClaimedLabel, left + width - 30, top + 25, 1);
				}
				else if (entry.Kind == LabelEntry.KindUnset)
				{
					canvas.DrawHolderScaled(FrameRenderer.FillSprite33, 0, 30, 28, 15, 0, left + width - 20, top + 30, 3);
					TextTheme.Preset15.DrawTextBlock(canvas, Strings.LockedLabel, left + width - 30, top + 25, 1);
				}
				else
				{
					TextTheme.Preset16.DrawTextBlock(canvas, entry.Text, left + 42, top + 12 + 12, 0);
				}
			}
			top += RowHeight;
			// Separators go between rows only, not after the last one.
			if (i < MenuData.CountNullSafe() - 1)
			{
				canvas.SetColorFromInt(14203529);
				canvas.DrawRect(left + 6, top - 1, width - 12, 2);
			}
		}
		// Undoes the list drawing state so the child buttons are drawn unscrolled and unclipped.
		CustomGuiRenderer.Release(canvas);
		canvas.BeginFrame();
		GameClient.ResetCanvasTransform(canvas);
		if (Children != null)
		{
			for (int j = 0; j < Children.CountNullSafe(); j++)
			{
				Unit child = (Unit)Children.LookupAt(j);
				child.Render(canvas, child.X, child.Y);
			}
		}
	}

	public override void OnItemChanged(int actionId, int index)
	{
		if (actionId != -1)
		{
			// Id 13 belongs to the claim button and -1 to the close button, both created in
			// ShowSummaryList.
			if (actionId == 13)
			{
				GameActionSender.GetInstance().SendTwoSbyteF((sbyte)selectedIndex, 1);
				return;
			}
		}
		else
		{
			GameClient.ClearOverlayState();
		}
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
			// After the bounding, the claim button is refreshed, and in full-feature mode the
			// scroll tries to centre the row: index 3 gives 4*46 - 120/2 = 124.
			selectedIndex = FrameRenderer.ClampOrWrap2(selectedIndex, MenuData.CountNullSafe() - 1, false);
			RefreshButtons();
			if (GameClient.CanUseFullFeatures())
			{
				Scrollbar.SetLevelCeilingClamp((selectedIndex + 1) * RowHeight - (panelHeight - 60) / 2);
			}
		}
		HandleMenuInput2();
		if (!GameClient.IsTouchMode)
		{
			HandleInputBase();
		}
	}

	public void DrawSelectionHighlight(CustomGuiRenderer canvas)
	{
		GameClient.ResetCanvasTransform(canvas);
		canvas.SetClipRect(panelLeft + 30 - 2, panelTop + 38 - 2, panelWidth - 60 + 4, panelHeight - 60);
		canvas.AddOffsetToggle(0, -Scrollbar.TargetLevel);
	}

	public static ObjectList MenuData = new ObjectList("MsgArchiDaily.vecArchi");

	private void ClaimIfReady(int index)
	{
		if (((LabelEntry)MenuData.LookupAt(index)).Kind == LabelEntry.KindBasic)
		{
			GameActionSender.GetInstance().SendTwoSbyteF((sbyte)index, 1);
		}
	}

	public void ShowSummaryList(string title, ObjectList list)
	{
		// The previous shared list is emptied before it is replaced.
		MenuData.DropAll();
		MenuData = list;
		panelWidth = 260;
		panelHeight = 180;
		if (panelWidth > InputRouter.ScaledWidth)
		{
			panelWidth = InputRouter.ScaledWidth;
		}
		if (panelHeight > InputRouter.ScaledHeight - 26)
		{
			Value2 = GameClient.ScaledHeight - 26;
		}
		panelLeft = InputRouter.ScaledWidth / 2 - panelWidth / 2;
		panelTop = InputRouter.ScaledHeight / 2 - panelHeight / 2 + 13;
		RowHeight = 46;
		Heading = title;
		// The scroll range is the total row height minus the visible height (panelHeight-60), so 5
		// rows give 5*46 - 120 = 110.
		Scrollbar = new LevelTracker(panelLeft, panelTop + 38, panelWidth, panelHeight - 40, 0, 0, list.CountNullSafe() * RowHeight - (panelHeight - 60), false);
		// Action id 13 routes presses to OnItemChanged.
		claimButton = new Unit(Strings.ClaimLabel, 13, this);
		claimButton = FrameRenderer.AlignPosition(claimButton, 0);
		DefaultItem = new Unit(Strings.CloseLabel, -1, this);
		if (!GameClient.IsTouchMode)
		{
			selectedIndex = 0;
			RightOrnament = DefaultItem;
			DefaultItem = FrameRenderer.AlignPosition(DefaultItem, 2);
			RefreshButtons();
		}
		else
		{
			// In touch mode, only full-feature mode starts with a selected row; otherwise -1 means
			// nothing is selected.
			if (GameClient.CanUseFullFeatures())
			{
				selectedIndex = 0;
			}
			else
			{
				selectedIndex = -1;
			}
			DefaultItem.Place(Value3 + Value1 / 2 + 72, Value4 - 14, TextStyle.SheetA, "");
			if (FrameRenderer.BodySprites == null)
			{
				// Keeps the close button level with the heading, which is 19 pixels lower without
				// body sprites.
				DefaultItem.Y += 19;
			}
		}
		DownButton = DefaultItem;
		Children.PushBack(DefaultItem);
	}

	private void RefreshButtons()
	{
		// Children is rebuilt from scratch, with the close button always added last.
		Children.DropAll();
		if (selectedIndex >= 0 && selectedIndex < MenuData.CountNullSafe())
		{
			if (((LabelEntry)MenuData.LookupAt(selectedIndex)).Kind == LabelEntry.KindBasic)
			{
				BottomOrnament = claimButton;
				AttackButton = claimButton;
				Children.PushBack(claimButton);
			}
			else
			{
				BottomOrnament = null;
				AttackButton = null;
			}
		}
		Children.PushBack(DefaultItem);
	}

	public override void UpdateSlots()
	{
		Scrollbar.TickPrimary();
		if (GameClient.IsPointerReleased && MenuData.CountNullSafe() > 0)
		{
			int areaX = panelLeft + 30;
			int areaY = panelTop + 38;
			int areaWidth = panelWidth - 60;
			int areaHeight = panelHeight - 60;
			if (GameClient.IsMouseInArea(areaX, areaY, areaWidth, areaHeight))
			{
				// Maps the pointer to a row by adding the scroll level: 50 pixels into the area
				// with scroll 92 gives 142/46 = row 3.
				int row = (GameClient.MouseY - areaY + Scrollbar.TargetLevel) / RowHeight;
				if (row >= 0 && row < MenuData.CountNullSafe())
				{
					// A KindBasic row is claimed on the click itself, before it becomes selected.
					ClaimIfReady(row);
					selectedIndex = row;
				}
				// The release is consumed for any click inside the area, even below the last row.
				GameClient.IsPointerReleased = false;
			}
		}
		base.UpdateSlots();
	}

	public ListPanel()
	{
	}

	public override void Initialize()
	{
		Scrollbar.GlideTowardTargetFast();
		UpdateSlots();
		HandleInput();
		// A touch drag clears an existing selection so that no row stays highlighted while
		// scrolling.
		if (GameClient.IsTouchMode && GameClient.IsDragging && SelectedIndex != -1)
		{
			selectedIndex = -1;
		}
	}
}
