/// <summary>
/// Shows a scrollable list of offer rows, each with its amount, a payload drawing and an action
/// button, under a header that shows the currency balance. The constructor builds one button per
/// entry and picks its label and action code from the payload status: 7 views, 8 claims and 9 is
/// already claimed. Each tick, UpdateSlots moves those buttons by the scroll level and turns clicks
/// in the list area into selection or activation. Render2 draws only the rows that fall in the
/// visible band. OnItemChanged handles the action codes, and the many slot methods relabel a row's
/// button as claimed and set its Faction.
/// </summary>
public class BoardScreen : MenuPanel2
{
	public const sbyte Idle = 0;

	public const sbyte Active = 1;

	public const sbyte Done = 2;

	public static BoardScreen Instance;

	/// <summary>
	/// Currency amount shown in the header by DrawEntryTitle; only the constructor sets it.
	/// </summary>
	private int balance;

	/// <summary>
	/// Hit width of the first row button. In touch mode DrawEntryRow subtracts it, plus 5, when
	/// centring the payload.
	/// </summary>
	private int buttonWidth;

	/// <summary>
	/// Draws one offer row: a 48-high background, an inset title strip with the amount, the row
	/// button in touch mode, then the payload. The payload is highlighted only when this row is
	/// selected and fully inside the visible band.
	/// </summary>
	public override void DrawEntryRow(CustomGuiRenderer canvas, ItemSlot slot, int x, int y, int index, int width)
	{
		// Null slots leave their row blank.
		if (slot == null)
		{
			return;
		}
		canvas.SetColorFromInt(14203529);
		canvas.DrawRect(x, y, width, 48);
		canvas.SetColorFromInt(11506025);
		canvas.DrawRect(x + 2, y + 2, width - 4, 11);
		FrameRenderer.DrawTileWithShadow(canvas, Strings.OfferTitle + " " + GameScreen3.FormatNumber(slot.Payload.Amount) + " " + Strings.Currency, x + width / 2, y + 2, 2, 5);
		if (GameClient.IsTouchMode)
		{
			((Unit)rowButtons.LookupAt(index)).Render(canvas, ((Unit)rowButtons.LookupAt(index)).X, ((Unit)rowButtons.LookupAt(index)).Y);
		}
		// Centres the payload in the space left over. With width 120 and payloadWidth 93 the
		// offset is (120-93)/2 = 13 in non-touch mode. In touch mode with buttonWidth 40 it is
		// (120-93-40-5)/2 = -9, which the next check clamps to 0.
		int offsetX = (GameClient.IsTouchMode ? ((width - payloadWidth - buttonWidth - 5) / 2) : ((width - payloadWidth) / 2));
		if (offsetX < 0)
		{
			offsetX = 0;
		}
		int highlightHeight = 29;
		// Takes the plain path unless this is the selected row and its scrolled payload area stays
		// clear of both the top and bottom edges of the list band. Otherwise a selected row half
		// scrolled out of view is drawn unhighlighted.
		if (SelectedIndex != index || y - Cursor.TargetLevel + 16 <= OriginY + RowOffset || y - Cursor.TargetLevel + 16 + highlightHeight >= OriginY + RowOffset + ContentWidth - Spacing)
		{
			slot.Payload.Highlighted = false;
			slot.Payload.Draw(canvas, x + offsetX, y + 2 + 14);
			return;
		}
		// The highlighted payload is drawn clipped to its own area between EndFrame and
		// BeginFrame. The panel frame and header are then repainted through DrawEntryTitle.
		canvas.SetClipRect(x + offsetX, y, payloadWidth + 1, Padding);
		canvas.EndFrame();
		canvas.PlaceholderPaint(x + offsetX, y, payloadWidth + 1, Padding);
		slot.Payload.Highlighted = true;
		slot.Payload.Draw(canvas, x + offsetX, y + 2 + 14);
		canvas.BeginFrame();
		DrawEntryTitle(canvas);
	}

	/// <summary>
	/// After base setup, initializes every entry's payload and sets the scrollbar from the cursor's
	/// current and maximum level.
	/// </summary>
	public override void Initialize()
	{
		base.Initialize();
		for (int i = 0; i < Entries.CountNullSafe(); i++)
		{
			((ItemSlot)Entries.LookupAt(i)).Payload.Initialize();
		}
		scrollBar.ApplyScaledOffsetJ(Cursor.TargetLevel, Cursor.MaxLevel);
	}

	public override void OnItemChanged(int action, int index)
	{
		switch (action)
		{
		case 7:
		{
			// An index of -1, which OptionButtonOne carries, keeps the current selection.
			if (index != -1)
			{
				SelectedIndex = index;
			}
			ItemSlot detailSlot = (ItemSlot)Entries.LookupAt(SelectedIndex);
			// Opens a detail page for the selected slot, stores it in GameOptionsPage.Instance and
			// enters it from the current screen.
			GameOptionsPage.Instance = new GameOptionsPage(LayoutKind, detailSlot);
			GameOptionsPage.Instance.EnterIdleFromState(GameClient.CurrentScreen);
			break;
		}
		case 8:
		{
			SelectedIndex = index;
			ItemSlot claimSlot = (ItemSlot)Entries.LookupAt(SelectedIndex);
			// The cast to sbyte wraps MessageId values above 127 into negatives.
			GameActionSender.GetInstance().SendTwoSbyteG(1, (sbyte)claimSlot.MessageId);
			break;
		}
		case 9:
		{
			SelectedIndex = index;
			ItemSlot claimedSlot = (ItemSlot)Entries.LookupAt(SelectedIndex);
			GameActionSender.GetInstance().SendTwoSbyteG(1, (sbyte)claimedSlot.MessageId);
			break;
		}
		}
		// The base handler runs for every action, including codes not matched above.
		base.OnItemChanged(action, index);
	}

	public override void Render2(CustomGuiRenderer canvas)
	{
		// The next state is drawn first, beneath this panel.
		if (nextState != null)
		{
			nextState.Render2(canvas);
		}
		// While the overlay screen is current, only the next state is drawn.
		if (GameClient.CurrentScreen == GameClient.OverlayScreen)
		{
			return;
		}
		GameClient.ResetCanvasTransform(canvas);
		DrawEntryTitle(canvas);
		BackButton.Draw(canvas, BackButton.X, BackButton.Y);
		int rowX = OriginX + 20;
		int rowY = OriginY + RowOffset;
		DrawEntryTitle(canvas);
		// When ShowsIcon is set, an animated icon replaces the list, advancing one frame every 6
		// ticks.
		if (ShowsIcon)
		{
			MessageWindow.IconSheet.DrawFrame(GameClient.FrameCounter / 6 % MessageWindow.IconSheet.FrameCount, OriginX + AreaWidth / 2, rowY + Padding, 0, 3, canvas);
		}
		else
		{
			if (SelectedIndex >= 0)
			{
				DrawHeaderLine(canvas, rowX, rowY - 1, AreaWidth - 40);
			}
			for (int i = 0; i < Entries.CountNullSafe(); i++)
			{
				// Rows are culled against the visible band with one row pitch of slack, but rowY
				// still advances for skipped rows so later rows keep their positions.
				if (rowY - Cursor.TargetLevel + Padding >= RowOffset + OriginY && rowY - Cursor.TargetLevel - Padding <= RowOffset + ContentWidth + OriginY)
				{
					DrawEntryRow(canvas, (ItemSlot)Entries.LookupAt(i), rowX, rowY, i, AreaWidth - 40);
				}
				rowY += Padding;
			}
		}
		CustomGuiRenderer.Release(canvas);
		canvas.BeginFrame();
		GameClient.ResetCanvasTransform(canvas);
		// The scrollbar appears only when there is something to scroll.
		if (Cursor.MaxLevel > 0)
		{
			scrollBar.DrawFrameS(canvas);
		}
		if (Children != null)
		{
			for (int j = 0; j < Children.CountNullSafe(); j++)
			{
				Unit child = (Unit)Children.LookupAt(j);
				child.Draw(canvas, child.X, child.Y);
			}
		}
		if (RightOrnament != null)
		{
			RightOrnament.Draw(canvas, RightOrnament.X, RightOrnament.Y);
		}
	}

	/// <summary>
	/// One button per entry, in the same order as Entries, so a row index addresses both lists.
	/// </summary>
	private ObjectList rowButtons = new ObjectList();

	private AnimatedSprite scrollBar = new AnimatedSprite();

	/// <summary>
	/// Width of the payload area, used to centre it and to size the highlight clip.
	/// </summary>
	private int payloadWidth = 93;

	public BoardScreen(ObjectList entries, int balance)
		: base(0, entries, Strings.OfferTitle, 200, 180)
	{
		this.balance = balance;
		// In non-touch mode the panel is at most 160 wide and its OriginX is set from the viewport
		// width.
		if (!GameClient.IsTouchMode)
		{
			if (AreaWidth > 160)
			{
				AreaWidth = 160;
			}
			OriginX = InputRouter.ViewportWidth - AreaWidth / 2;
		}
		RowOffset = 55;
		// Padding is the row pitch. ContentWidth is the visible list height; with an AreaHeight of
		// 180 it is 180-55-10 = 115.
		Padding = 53;
		ContentWidth = AreaHeight - RowOffset - 10;
		Children.DropAll();
		// Touch mode leaves PrimaryButton out of Children and places BackButton near the panel's
		// top-right instead of listing it.
		if (!GameClient.IsTouchMode)
		{
			Children.PushBack(PrimaryButton);
		}
		if (GameClient.IsTouchMode)
		{
			BackButton.Place(OriginX + 20 + AreaWidth - 36, OriginY + 16 + 8, TextStyle.SheetA, "");
		}
		else
		{
			Children.PushBack(BackButton);
		}
		// Action 7 with index -1 makes this option open the detail page for whatever row is
		// selected.
		OptionButtonOne.Faction = 7;
		OptionButtonOne.Index = -1;
		for (int i = 0; i < Entries.CountNullSafe(); i++)
		{
			Unit button;
			// Status 0 gives a View button with action 7, and status 1 gives an alerting Claim
			// button with action 8. Any other status gives an idle Claimed button with action 9.
			if (((ItemSlot)Entries.LookupAt(i)).Payload.Status == 0)
			{
				button = new Unit(Strings.ViewLabel, 7, i, this);
			}
			else if (((ItemSlot)Entries.LookupAt(i)).Payload.Status == 1)
			{
				button = new Unit(Strings.ClaimLabel, 8, i, this);
				button.SetStateAlert();
			}
			else
			{
				button = new Unit(Strings.ClaimedLabel, 9, i, this);
				button.SetStateIdle();
			}
			// Buttons start at the row top plus 28; UpdateSlots later shifts them by the scroll
			// level.
			button.Place(OriginX + 150, OriginY + RowOffset + Padding * i + 28, FrameRenderer.TextureFrame54, button.Name);
			rowButtons.PushBack(button);
			// Only the first button's width is kept.
			if (buttonWidth == 0)
			{
				buttonWidth = button.HitWidth;
			}
		}
		ArrangeItemsBottomEdge(Children);
		scrollBar.SetPlacement(OriginX + AreaWidth - 20 + Spacing, OriginY + RowOffset - 1, ContentWidth - Spacing, 8809550);
	}

	/// <summary>
	/// Relabels the button at slotIndex as claimed, sets a Faction value and makes it idle. The
	/// similar slot methods below do the same with their own lookup call and Faction value.
	/// </summary>
	public void ExpandSlot(sbyte slotIndex)
	{
		Unit button = (Unit)rowButtons.ReadItemAt(slotIndex);
		button.Name = Strings.ClaimedLabel;
		button.Faction = -125;
		button.SetStateIdle();
	}

	public void CollapseSlot(sbyte slotIndex)
	{
		Unit button = (Unit)rowButtons.RetrieveAt(slotIndex);
		button.Name = Strings.ClaimedLabel;
		button.Faction = 118;
		button.SetStateIdle();
	}

	public void HighlightSlot(sbyte slotIndex)
	{
		Unit button = (Unit)rowButtons.PickAt(slotIndex);
		button.Name = Strings.ClaimedLabel;
		button.Faction = 86;
		button.SetStateIdle();
	}

	public void ResetSlot(sbyte slotIndex)
	{
		Unit button = (Unit)rowButtons.RetrieveAt(slotIndex);
		button.Name = Strings.ClaimedLabel;
		button.Faction = 93;
		button.SetStateIdle();
	}

	public void FadeSlotOut(sbyte slotIndex)
	{
		Unit button = (Unit)rowButtons.GetItemAt(slotIndex);
		button.Name = Strings.ClaimedLabel;
		button.Faction = -76;
		button.SetStateIdle();
	}

	public void MarkSlotReady(sbyte slotIndex)
	{
		Unit button = (Unit)rowButtons.SelectAt(slotIndex);
		button.Name = Strings.ClaimedLabel;
		button.Faction = 119;
		button.SetStateIdle();
	}

	/// <summary>
	/// Outlines the selected row, offset by SelectedIndex row pitches from y.
	/// </summary>
	public override void DrawHeaderLine(CustomGuiRenderer canvas, int x, int y, int width)
	{
		canvas.SetColorFromInt(11936290);
		canvas.DrawBoxOutline(x - 1, y + SelectedIndex * Padding, width + 1, 49);
	}

	public void DismissSlot(sbyte slotIndex)
	{
		Unit button = (Unit)rowButtons.GetEntryAt(slotIndex);
		button.Name = Strings.ClaimedLabel;
		button.Faction = -102;
		button.SetStateIdle();
	}

	/// <summary>
	/// The scroll range is the total row height minus the visible height plus 2. For example, 5
	/// rows give 5*53-115+2 = 152. The ceiling clamp aims to keep the selected row near mid-view:
	/// selection 3 gives 4*53-57 = 155.
	/// </summary>
	public override void CreateCursorForRows()
	{
		int scrollRange = Entries.CountNullSafe() * Padding - ContentWidth + 2;
		Cursor = new LevelTracker(OriginX + 20, OriginY + GameClient.ButtonHeight, AreaWidth - 40, ContentWidth, 0, 0, scrollRange, true);
		Cursor.SetLevelCeilingClamp((SelectedIndex + 1) * Padding - ContentWidth / 2);
	}

	public void HideSlot(sbyte slotIndex)
	{
		Unit button = (Unit)rowButtons.LookupAt(slotIndex);
		button.Name = Strings.ClaimedLabel;
		button.Faction = -63;
		button.SetStateIdle();
	}

	public void FadeSlotIn(sbyte slotIndex)
	{
		Unit button = (Unit)rowButtons.GetItemAt(slotIndex);
		button.Name = Strings.ClaimedLabel;
		button.Faction = -62;
		button.SetStateIdle();
	}

	public void ShakeSlot(sbyte slotIndex)
	{
		Unit button = (Unit)rowButtons.SelectAt(slotIndex);
		button.Name = Strings.ClaimedLabel;
		button.Faction = -112;
		button.SetStateIdle();
	}

	public void PulseSlot(sbyte slotIndex)
	{
		Unit button = (Unit)rowButtons.PickAt(slotIndex);
		button.Name = Strings.ClaimedLabel;
		button.Faction = 101;
		button.SetStateIdle();
	}

	public void DropSlot(sbyte slotIndex)
	{
		Unit button = (Unit)rowButtons.FetchAt(slotIndex);
		button.Name = Strings.ClaimedLabel;
		button.Faction = -94;
		button.SetStateIdle();
	}

	public void PressSlot(sbyte slotIndex)
	{
		Unit button = (Unit)rowButtons.LookupAt(slotIndex);
		button.Name = Strings.ClaimedLabel;
		button.Faction = 62;
		button.SetStateIdle();
	}

	public void ReleaseSlot(sbyte slotIndex)
	{
		Unit button = (Unit)rowButtons.LookupAt(slotIndex);
		button.Name = Strings.ClaimedLabel;
		button.Faction = 9;
		button.SetStateIdle();
	}

	/// <summary>
	/// With no entries nothing opens. Otherwise a confirm menu offers OptionButtonOne.
	/// </summary>
	public override void OnSelectionActivated()
	{
		if (Entries.CountNullSafe() == 0)
		{
			return;
		}
		SelectedEntry = (ItemSlot)Entries.LookupAt(SelectedIndex);
		if (SelectedEntry != null)
		{
			ObjectList options = new ObjectList();
			options.PushBack(OptionButtonOne);
			GameClient.DefaultMessageBox.OpenStandardMenu(options, 2, Strings.ConfirmText);
		}
	}

	/// <summary>
	/// Unlike most of the slot methods, this one and RestoreSlot finish with SetStateIdleAlt.
	/// </summary>
	public void MarkSlotDone(sbyte slotIndex)
	{
		Unit button = (Unit)rowButtons.GetItemAt(slotIndex);
		button.Name = Strings.ClaimedLabel;
		button.Faction = 60;
		button.SetStateIdleAlt();
	}

	/// <summary>
	/// Draws the panel frame and title strip, then the currency label just left of centre and the
	/// balance just right of it.
	/// </summary>
	public override void DrawEntryTitle(CustomGuiRenderer canvas)
	{
		DrawFrame(canvas, OriginX, OriginY, AreaWidth, AreaHeight, AreaWidth, FrameRenderer.DefaultFrame);
		canvas.SetColorFromInt(ColorPrimary);
		canvas.DrawPlainRect(OriginX + 20, OriginY + 16, AreaWidth - 40, 16, 4, 4);
		FrameRenderer.DrawSurround(canvas, Label, OriginX + AreaWidth / 2, OriginY + 18, 2, 6, 5);
		FrameRenderer.DrawSurround(canvas, Strings.Currency + " :", OriginX + AreaWidth / 2 - 2, OriginY + 37, 1, 1, 7);
		TextTheme.Preset06.DrawTextBlock(canvas, GameScreen3.FormatNumber(balance), OriginX + AreaWidth / 2 + 2, OriginY + 38, 0);
	}

	/// <summary>
	/// Opens the prompt menu. In non-touch mode it offers the selected row's button; otherwise the
	/// option list is empty.
	/// </summary>
	public override void OnConfirm()
	{
		ObjectList options = new ObjectList();
		string promptText = Strings.PromptText;
		if (Entries.CountNullSafe() > 0)
		{
			SelectedEntry = (ItemSlot)Entries.LookupAt(SelectedIndex);
			if (SelectedEntry != null && !GameClient.IsTouchMode)
			{
				Unit button = (Unit)rowButtons.LookupAt(SelectedIndex);
				options.PushBack(button);
			}
		}
		GameClient.DefaultMessageBox.OpenStandardMenu(options, 2, promptText);
	}

	public override void UpdateSlots()
	{
		// The cursor is ticked first so that the button positions below use this tick's scroll
		// level.
		Cursor.TickPrimary();
		if (GameClient.IsTouchMode)
		{
			if (LeftOrnament != null)
			{
				if (LeftOrnament.HasTarget())
				{
					LeftOrnament.UpdateSlots();
				}
				else if (GameClient.IsMouseDownInArea(0, InputRouter.ScaledHeight - GameClient.ButtonHeight - 5, GameClient.ButtonWidth * 2, GameClient.ButtonHeight + 10))
				{
					LeftOrnament.Engage();
				}
			}
			if (RightOrnament != null)
			{
				if (RightOrnament.HasTarget())
				{
					RightOrnament.UpdateSlots();
				}
				else if (GameClient.IsMouseDownInArea(InputRouter.ScaledWidth - GameClient.ButtonWidth * 2, InputRouter.ScaledHeight - GameClient.ButtonHeight - 5, GameClient.ButtonWidth * 2, GameClient.ButtonHeight + 10))
				{
					RightOrnament.Engage();
				}
			}
			if (BottomOrnament != null)
			{
				if (BottomOrnament.HasTarget())
				{
					BottomOrnament.UpdateSlots();
				}
				else if (GameClient.IsMouseDownInArea(InputRouter.ViewportWidth - GameClient.ButtonWidth, InputRouter.ScaledHeight - GameClient.ButtonHeight - 5, GameClient.ButtonWidth * 2, GameClient.ButtonHeight + 10))
				{
					BottomOrnament.Engage();
				}
			}
		}
		if (Children != null)
		{
			for (int i = 0; i < Children.CountNullSafe(); i++)
			{
				((Unit)Children.LookupAt(i)).UpdateSlots();
			}
		}
		for (int j = 0; j < rowButtons.CountNullSafe(); j++)
		{
			// Uses the same position formula as the constructor, minus the scroll level, so the
			// buttons track their rows.
			int buttonY = OriginY + RowOffset + Padding * j + 28 - Cursor.TargetLevel;
			((Unit)rowButtons.LookupAt(j)).MoveTo(OriginX + 150, buttonY);
		}
		// Clicks are handled only when entries exist and the pointer lands inside the list band.
		if (!GameClient.IsPointerClicked || Entries.CountNullSafe() <= 0 || !GameClient.IsMouseInArea(OriginX, OriginY + RowOffset, AreaWidth, ContentWidth))
		{
			return;
		}
		// Consumes the click so it is not handled again.
		GameClient.IsPointerClicked = false;
		// Example: a click 60 below the list top with scroll 50 gives (60+50)/53 = row 2. A first
		// click on a row selects it, and a second click on the same row activates it.
		int clickedRow = (GameClient.MouseY - (OriginY + RowOffset) + Cursor.TargetLevel) / Padding;
		if (clickedRow >= 0 && clickedRow < Entries.CountNullSafe())
		{
			if (SelectedIndex != clickedRow)
			{
				SelectedIndex = clickedRow;
			}
			else
			{
				OnSelectionActivated();
			}
		}
	}

	public void RestoreSlot(sbyte slotIndex)
	{
		Unit button = (Unit)rowButtons.GetItemAt(slotIndex);
		button.Name = Strings.ClaimedLabel;
		button.Faction = 7;
		button.SetStateIdleAlt();
	}
}
