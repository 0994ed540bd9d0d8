/// <summary>
/// Shows a paged list of ItemSlot entries, ten per page, with the absolute entry index always
/// computed as row plus currentPage times 10. LayoutKind 0 and 3 choose which label and extra
/// markers each row gets, and also pick which of the three filter buttons is treated as active.
/// When GameLauncher.DefaultChannel is nonzero the filter buttons sit in a side panel that the
/// window shifts right by half its width to make room for; otherwise they are offered through the
/// confirm menu instead. Buttons report back through OnItemChanged by command id: 12 and 13 turn
/// pages, 14 to 16 send filter requests, and 20 acts on the selected entry. RecountPages must run
/// after every page change so rowsOnPage, which bounds the selection and scroll range, matches the
/// new page.
/// </summary>
public class ItemListWindow : MenuPanel2
{
	public const sbyte KindNone = 0;

	public const sbyte KindBrowse = 1;

	public const sbyte KindSelect = 2;

	public const sbyte KindTrade = 3;

	public const sbyte KindDetail = 4;

	public const sbyte KindSummary = 5;

	public const sbyte FirstSlot = 0;

	public const sbyte SecondSlot = 1;

	public const sbyte ThirdSlot = 2;

	public const sbyte FourthSlot = 3;

	public static ItemListWindow Current;

	/// <summary>
	/// Command id 12; handled in OnItemChanged by advancing currentPage.
	/// </summary>
	private Unit nextPageButton;

	/// <summary>
	/// Command id 13; handled in OnItemChanged by stepping currentPage back.
	/// </summary>
	private Unit previousPageButton;

	private Unit firstFilterButton;

	private Unit secondFilterButton;

	private Unit thirdFilterButton;

	/// <summary>
	/// Zero-based page index; kept as sbyte, so OnItemChanged casts the clamped result back.
	/// </summary>
	private sbyte currentPage;

	private int pageCount;

	/// <summary>
	/// Number of entries actually on the current page, from 0 up to 10; set only by RecountPages.
	/// </summary>
	private int rowsOnPage;

	/// <summary>
	/// Stays 0 unless the side-panel layout is used, in which case it is 100 and OriginX has been
	/// shifted right by half of it.
	/// </summary>
	private int sidePanelWidth;

	/// <summary>
	/// Index into filterButtons of the button for the current list kind; that button is highlighted
	/// and left out of menus and input.
	/// </summary>
	private int activeFilterIndex;

	public override void ArrangeItemsMirrored(int direction, ObjectList items)
	{
		// Undo the constructor's half-panel shift for the base arrangement, then restore it so
		// OriginX stays shifted afterwards.
		this.OriginX -= this.sidePanelWidth / 2;
		base.ArrangeItemsMirrored(direction, items);
		this.OriginX += this.sidePanelWidth / 2;
	}

	private void LayoutFilterButtons(int x, int y)
	{
		int buttonY = y;
		for (int i = 0; i < this.filterButtons.CountNullSafe(); i++)
		{
			Unit button = (Unit)this.filterButtons.LookupAt(i);
			// Each button is offset 39 right and 11 down from the column origin; buttonY then
			// advances 30 per button, so three buttons span y+11 to y+71.
			button.Place(x + 39, buttonY + 11, FrameRenderer.BoxParts[0], button.Name, 2);
			buttonY += 30;
		}
	}

	public override void UpdateSlots()
	{
		base.UpdateSlots();
		// Filter buttons only take input when they are shown in the side panel, which needs a
		// nonzero channel.
		if (GameLauncher.DefaultChannel == 0)
		{
			return;
		}
		for (int i = 0; i < this.filterButtons.CountNullSafe(); i++)
		{
			if (i != this.activeFilterIndex)
			{
				((Unit)this.filterButtons.LookupAt(i)).HandleInput();
			}
		}
	}

	private void SelectActiveFilter()
	{
		// Maps list kind to filter index: kind 0 to button 0, kind 3 to button 1, kind 4 to button
		// 2; any other kind leaves the index as it was.
		if (this.LayoutKind == 0)
		{
			this.activeFilterIndex = 0;
			return;
		}
		if (this.LayoutKind == 3)
		{
			this.activeFilterIndex = 1;
			return;
		}
		if (this.LayoutKind == 4)
		{
			this.activeFilterIndex = 2;
		}
	}

	public override void OnConfirm()
	{
		ObjectList buttons = new ObjectList();
		string title = Strings.ChooseActionTitle;
		if (Entries.CountNullSafe() > 0)
		{
			// Row index is relative to the page, so page 1 (second page) with row 3 selected reads
			// entry 13.
			this.SelectedEntry = (ItemSlot)Entries.LookupAt(this.SelectedIndex + this.currentPage * 10);
			if (this.SelectedEntry != null)
			{
				// The entry action button is added here only in the default channel; the
				// side-panel layout omits it from this menu.
				if (GameLauncher.DefaultChannel == 0)
				{
					buttons.PushBack(this.OptionButtonOne);
				}
				// The selected entry's name replaces the generic title when an entry exists.
				title = this.SelectedEntry.Layout.Target;
			}
		}
		buttons.PushBack(this.nextPageButton);
		buttons.PushBack(this.previousPageButton);
		if (GameLauncher.DefaultChannel == 0)
		{
			// Without a side panel, the non-active filters are reachable only through this menu.
			for (int i = 0; i < this.filterButtons.CountNullSafe(); i++)
			{
				if (i != this.activeFilterIndex)
				{
					buttons.PushBack((Unit)this.filterButtons.LookupAt(i));
				}
			}
		}
		GameClient.DefaultMessageBox.OpenStandardMenu(buttons, 2, title);
	}

	public override void DrawEntryRow(CustomGuiRenderer canvas, ItemSlot entry, int x, int y, int index, int width)
	{
		if (entry == null)
		{
			return;
		}
		// Frame width matches the row width used by the highlight in DrawHeaderLine (AreaWidth
		// minus 60).
		DrawCornerFrame(canvas, x + 1, y, this.AreaWidth - 61, 39);
		int textIndent = 42;
		// Text columns are indented 42 past the figure; the indent is removed again before the
		// icons and figure are drawn.
		x += textIndent;
		TextTheme.Preset06.DrawTextBlock(canvas, entry.Layout.Target, x, y + 1, 0);
		if (this.LayoutKind == 0)
		{
			TextTheme.Preset16.DrawTextBlock(canvas, Strings.PlayerLabel + ": " + entry.Target, x, y + GameClient.RowHeight - 2, 0);
		}
		else if (this.LayoutKind == 3)
		{
			TextTheme.Preset16.DrawTextBlock(canvas, Strings.ClaimButtonLabel + ": " + entry.Caption, x, y + GameClient.RowHeight - 2, 0);
		}
		FrameRenderer.TextureFrame16.DrawTile(0, x - 1, y + GameClient.RowHeight * 2 - 6, 0, 0, canvas);
		// Third text line, below an icon tile, with the value formatted by FormatThousands.
		TextTheme.Preset16.DrawTextBlock(canvas, FrameRenderer.FormatThousands(entry.Layout.OLIFAHOCFIP), x + 12, y + GameClient.RowHeight * 2 - 5, 0);
		x -= textIndent;
		if (this.LayoutKind == 3 && entry.Tier == 1)
		{
			canvas.DrawSpriteScaled(FrameRenderer.AccentSprite03, x + (this.AreaWidth - 60) / 2 - 7, y + 1, 0);
		}
		if (this.LayoutKind == 0)
		{
			// Lifetime 0 reads the 7x7 marker from source y 14 of the effect sheet, any other
			// value from source y 7.
			if (entry.Lifetime == 0)
			{
				canvas.DrawHolderScaled(GameScreen3.EffectImages[3], 0, 14, 7, 7, 0, x + this.AreaWidth - 60 - 10 - 1, y + GameClient.RowHeight * 2 - 3, 0);
			}
			else
			{
				canvas.DrawHolderScaled(GameScreen3.EffectImages[3], 0, 7, 7, 7, 0, x + this.AreaWidth - 60 - 10 - 1, y + GameClient.RowHeight * 2 - 3, 0);
			}
		}
		Actor3.DrawFigure(canvas, entry.Layout.Left, entry.Layout.Top, entry.Layout.Right, x + 21, y + this.Padding / 2 + 35 - 4, 0);
		canvas.DrawHolderScaled(GameScreen3.BorderSprite, 0, 22, 10, 11, 0, x + 11, y + GameClient.RowHeight * 2 - 3, 0);
		TextTheme.Preset16.DrawTextBlock(canvas, entry.Layout.Slot.ToString() ?? "", x + 24, y + GameClient.RowHeight * 2 - 5, 0);
	}

	public override void DrawHeaderLine(CustomGuiRenderer canvas, int x, int y, int width)
	{
		canvas.SetColorFromInt(11936290);
		// Outlines the selected row: with Padding 42 and row 2 selected the box starts at y+85 and
		// is 40 high.
		canvas.DrawBoxOutline(x, y + this.SelectedIndex * this.Padding + 1, this.AreaWidth - 60, this.Padding - 2);
	}

	public override void OnSelectionActivated()
	{
		if (Entries.CountNullSafe() != 0)
		{
			// Same page-relative lookup as OnConfirm, but the menu holds only the entry action
			// button.
			this.SelectedEntry = (ItemSlot)Entries.LookupAt(this.SelectedIndex + this.currentPage * 10);
			if (this.SelectedEntry != null)
			{
				ObjectList buttons = new ObjectList();
				buttons.PushBack(this.OptionButtonOne);
				GameClient.DefaultMessageBox.OpenStandardMenu(buttons, 2, this.SelectedEntry.Layout.Target);
			}
		}
	}

	public override void HandleInput()
	{
		base.HandleInput();
		// Keeps the selection within the rows present on this page, since the base input handling
		// may move it past them.
		this.SelectedIndex = FrameRenderer.ClampOrWrap2(this.SelectedIndex, this.rowsOnPage - 1, false);
	}

	public override void Render2(CustomGuiRenderer canvas)
	{
		// The next state is drawn first, so this window paints over it.
		if (this.nextState != null)
		{
			this.nextState.Render2(canvas);
		}
		// While the chat tabs are showing only the next state is drawn.
		if (GameClient.CurrentScreen == GameClient.ChatTabs)
		{
			return;
		}
		GameClient.ResetCanvasTransform(canvas);
		this.DrawEntryTitle(canvas);
		canvas.SetClipRect(this.OriginX, this.OriginY + GameClient.ButtonHeight + this.Spacing, this.AreaWidth, this.ContentWidth - this.Spacing);
		canvas.EndFrame();
		canvas.PlaceholderPaint(this.OriginX, this.OriginY + GameClient.ButtonHeight + this.Spacing, this.AreaWidth, this.ContentWidth - this.Spacing);
		// Everything drawn until the frame is released is shifted up by the cursor's scroll level.
		canvas.AddOffsetToggle(0, -this.Cursor.TargetLevel);
		int rowX = this.OriginX + 30;
		int rowY = this.OriginY + GameClient.ButtonHeight + 10;
		if (this.ShowsIcon)
		{
			MessageWindow.IconSheet.DrawTile(GameClient.FrameCounter / 6 % MessageWindow.IconSheet.Columns, this.OriginX + this.AreaWidth / 2, rowY + this.Padding, 0, 3, canvas);
		}
		else if (Entries.CountNullSafe() == 0)
		{
			TextTheme.Preset16.DrawTextBlock(canvas, this.HeaderText, this.OriginX + this.AreaWidth / 2, this.OriginY + (this.AreaHeight - 20) / 2, 2);
		}
		else
		{
			if (this.SelectedIndex >= 0)
			{
				this.DrawHeaderLine(canvas, rowX, rowY - 2, this.AreaWidth - 40);
			}
			for (int i = 0; i < 10; i++)
			{
				// Skips rows whose band, widened by one Padding each way, lies outside the clipped
				// content area after scrolling.
				if (rowY - this.Cursor.TargetLevel + this.Padding >= GameClient.ButtonHeight + this.OriginY && rowY - this.Cursor.TargetLevel - this.Padding <= GameClient.ButtonHeight + this.ContentWidth + this.OriginY)
				{
					// Past the last entry the lookup yields no entry, and DrawEntryRow returns
					// early for null.
					ItemSlot entry = (ItemSlot)Entries.LookupAt(i + currentPage * 10);
					this.DrawEntryRow(canvas, entry, rowX, rowY, i, this.AreaWidth - 60);
				}
				rowY += this.Padding;
			}
		}
		// Ends the clipped, scrolled pass; children and buttons below are drawn without clip or
		// scroll.
		CustomGuiRenderer.Release(canvas);
		canvas.BeginFrame();
		GameClient.ResetCanvasTransform(canvas);
		if (this.Children != null)
		{
			for (int j = 0; j < this.Children.CountNullSafe(); j++)
			{
				Unit child = (Unit)this.Children.LookupAt(j);
				child.Render(canvas, child.X, child.Y);
			}
		}
		if (GameLauncher.DefaultChannel != 0)
		{
			for (int k = 0; k < this.filterButtons.CountNullSafe(); k++)
			{
				Unit filterButton = (Unit)this.filterButtons.LookupAt(k);
				filterButton.Render(canvas, filterButton.X, filterButton.Y);
			}
		}
		if (this.RightOrnament != null)
		{
			this.RightOrnament.Render(canvas, this.RightOrnament.X, this.RightOrnament.Y);
		}
	}

	private ObjectList filterButtons = new ObjectList();

	/// <summary>
	/// The base is given the kind, the entries, an empty label, and 190 and 180 as size values;
	/// Label is replaced for kinds 0 and 3.
	/// </summary>
	public ItemListWindow(sbyte kind, ObjectList entries) : base(kind, entries, "", 190, 180)
	{
		if (kind == 0)
		{
			this.Label = Strings.PlayersLabel;
		}
		else if (kind == 3)
		{
			this.Label = Strings.CharactersLabel;
		}
		this.currentPage = 0;
		this.Padding = 42;
		this.HeaderText = Strings.ListEmptyMessage;
		// Must run before any row-based layout, since rowsOnPage and pageCount start at zero.
		this.RecountPages();
		this.SelectActiveFilter();
		this.nextPageButton = new Unit(Strings.NextPageButtonLabel, 12, this);
		this.previousPageButton = new Unit(Strings.PreviousPageButtonLabel, 13, this);
		// 20 is the command id that OnItemChanged handles for the selected-entry action.
		this.OptionButtonOne.Faction = 20;
		this.firstFilterButton = new Unit(Strings.PlayersLabel, 14, this);
		this.secondFilterButton = new Unit(Strings.CharactersFilterLabel, 15, this);
		this.thirdFilterButton = new Unit(Strings.ThirdFilterLabel, 16, this);
		this.filterButtons.PushBack(this.firstFilterButton);
		this.filterButtons.PushBack(this.secondFilterButton);
		this.filterButtons.PushBack(this.thirdFilterButton);
		if (GameLauncher.DefaultChannel != 0)
		{
			this.sidePanelWidth = 100;
			// Shift the list right by 50 and place the filter column 81 left of the new origin,
			// inside the widened frame drawn by DrawEntryTitle.
			this.OriginX += this.sidePanelWidth / 2;
			this.LayoutFilterButtons(this.OriginX - this.sidePanelWidth + 19, this.OriginY + 17);
			this.RefreshFilterButtons();
		}
		if (GameClient.IsTouchMode)
		{
			this.BackButton.Place(this.OriginX + 20 + this.AreaWidth - 34, this.OriginY - 10, TextStyle.SheetA, "");
			this.RightOrnament = this.BackButton;
		}
		this.ArrangeItemsBottomEdge(this.Children);
		if (GameScreen3.EffectImages == null)
		{
			GameScreen3.LoadPvpImages2();
		}
	}

	private void RefreshFilterButtons()
	{
		for (int i = 0; i < this.filterButtons.CountNullSafe(); i++)
		{
			Unit button = (Unit)this.filterButtons.LookupAt(i);
			if (i == this.activeFilterIndex)
			{
				// Facing and UsesAltAttack are set together: 1 and true mark the active filter, 0
				// and false mark the others.
				button.Facing = 1;
				button.UsesAltAttack = true;
			}
			else
			{
				button.Facing = 0;
				button.UsesAltAttack = false;
			}
		}
	}

	public override void CreateCursorForRows()
	{
		// Scrollable distance is all rows minus the visible height plus spacing on both sides; 10
		// rows at 42 with ContentWidth 300 and Spacing 5 gives 130.
		int scrollRange = this.rowsOnPage * this.Padding - this.ContentWidth + this.Spacing * 2;
		this.Cursor = new LevelTracker(this.OriginX, this.OriginY + GameClient.ButtonHeight, this.AreaWidth, this.ContentWidth, 0, 0, scrollRange, true);
		// Ceiling is set so the selected row sits roughly mid-view: row 4 with ContentWidth 300
		// gives 5*42-150 = 60.
		this.Cursor.SetLevelCeilingClamp((this.SelectedIndex + 1) * this.Padding - this.ContentWidth / 2);
	}

	public override void DrawEntryTitle(CustomGuiRenderer canvas)
	{
		if (GameLauncher.DefaultChannel == 0)
		{
			FrameRenderer.DrawBorderedPanel(canvas, this.OriginX, this.OriginY - 20, this.AreaWidth, this.AreaHeight + 20, 1);
		}
		else
		{
			// In the side-panel layout the frame starts half a panel left of OriginX so it covers
			// the filter column too.
			FrameRenderer.DrawListBox(canvas, this.OriginX - this.sidePanelWidth / 2, this.OriginY - 20, this.AreaWidth, this.AreaHeight + 20, 1, 100);
		}
		TextTheme.Preset10.DrawTextBlock(canvas, this.Label, this.OriginX + this.AreaWidth / 2, this.OriginY + GameClient.ButtonHeight / 2 + 3, 2);
		// Shows the one-based page, e.g. "3/3" on the last page of 23 entries.
		TextTheme.Preset06.DrawTextBlock(canvas, Strings.PageLabelPrefix + (this.currentPage + 1).ToString() + "/" + this.pageCount.ToString(), this.OriginX + this.AreaWidth / 2, this.OriginY + this.AreaHeight - GameClient.ButtonHeight / 2 - 20, 2);
	}

	private void RecountPages()
	{
		// Entries left from this page onward, capped at 10; with 23 entries, page 2 has 3 rows.
		this.rowsOnPage = Entries.CountNullSafe() - this.currentPage * 10;
		this.rowsOnPage = FrameRenderer.ClampOrWrap2(this.rowsOnPage, (this.rowsOnPage < 10) ? this.rowsOnPage : 10, false);
		// Ceiling division: 23 entries give 3 pages, 20 give 2; an empty list still reports one
		// page.
		this.pageCount = Entries.CountNullSafe() / 10 + ((Entries.CountNullSafe() % 10 == 0) ? 0 : 1);
		if (this.pageCount == 0)
		{
			this.pageCount = 1;
		}
	}

	public override void OnItemChanged(int commandId, int index)
	{
		bool pageChanged = false;
		int previousPage = currentPage;
		switch (commandId)
		{
		case 12:
			this.currentPage += 1;
			// If the clamp leaves the page where it was, the list was already at its last page and
			// a notice is shown instead.
			this.currentPage = (sbyte)FrameRenderer.ClampOrWrap2(currentPage, this.pageCount - 1, false);
			if (previousPage == currentPage)
			{
				GameClient.ShowDialog(Strings.LastPageNotice, new ObjectList(), true);
			}
			else
			{
				pageChanged = true;
			}
			break;
		case 13:
			this.currentPage -= 1;
			this.currentPage = (sbyte)FrameRenderer.ClampOrWrap2(currentPage, this.pageCount - 1, false);
			if (previousPage == currentPage)
			{
				GameClient.ShowDialog(Strings.FirstPageNotice, new ObjectList(), true);
			}
			else
			{
				pageChanged = true;
			}
			break;
		case 14:
			// The first arguments 0, 3 and 4 are the same list kinds SelectActiveFilter maps to
			// buttons 0, 1 and 2.
			GameActionSender.GetInstance().SendSbyteShortO(0, -1);
			break;
		case 15:
			GameActionSender.GetInstance().SendSbyteShortO(3, -1);
			break;
		case 16:
			GameActionSender.GetInstance().SendSbyteTriple(4, -1, 0);
			break;
		case 20:
			// Kind 0 sends action 1 and kind 3 sends action 5 with the selected entry's id; both
			// return without reaching the base handler.
			if (this.LayoutKind == 0)
			{
				GameActionSender.GetInstance().SendSbyteTriple(1, (short)this.SelectedEntry.MessageId, 0);
				return;
			}
			if (this.LayoutKind == 3)
			{
				GameActionSender.GetInstance().SendSbyteTriple(5, (short)this.SelectedEntry.MessageId, 0);
			}
			return;
		}
		if (pageChanged)
		{
			// A new page resets the selection to its first row and recounts rows before clamping,
			// and skips the base handler.
			this.SelectedIndex = 0;
			this.RecountPages();
			this.ClampSelectionAfterRefresh();
			return;
		}
		base.OnItemChanged(commandId, index);
	}
}
