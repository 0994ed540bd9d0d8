/// <summary>
/// A scrollable list panel that draws Entries as rows of Padding pixels inside a clipped region,
/// under a title bar and above a row of buttons held in Children. Clicks on a row in UpdateSlots
/// and direction keys 1 and 3 in HandleInput set SelectedIndex, while direction keys 0 and 2 move
/// hover focus across Children. Cursor holds the vertical scroll offset: UpdateSlots ticks it,
/// Render2 shifts the row drawing by its TargetLevel, and CreateCursorForRows rebuilds it for the
/// current row count. EnterIdleFromState runs OnRefresh and then ClampSelectionAfterRefresh, so an
/// override of OnRefresh can change Entries before the scroll range and selection are recomputed.
/// Button command ids set in the constructor are handled in OnItemChanged, and subclasses fill in
/// the empty hooks such as DrawEntryRow and ActivateEntry.
/// </summary>
public class MenuPanel2 : FlowLayout
{
	public const sbyte CodeMinus4 = -4;
	public const sbyte CodeMinus3 = -3;
	public const sbyte CodeMinus2 = -2;
	public const sbyte CodeMinus1 = -1;
	public const sbyte CodePlus2 = 2;
	public const sbyte CodePlus3 = 3;
	public const sbyte CodePlus4 = 4;
	public const sbyte CodePlus5 = 5;
	public const sbyte CodePlus6 = 6;
	public const sbyte CodePlus7 = 7;
	public const sbyte CodePlus9 = 9;
	public const sbyte CodePlus11 = 11;
	public const sbyte CodePlus12 = 12;
	public const sbyte CodePlus13 = 13;
	public const sbyte CodePlus14 = 14;
	public const sbyte CodePlus15 = 15;
	public const sbyte CodePlus16 = 16;
	public const sbyte CodePlus17 = 17;
	/// <summary>
	/// Vertical size in pixels of the row area below the title bar; it is used as the clip height,
	/// as the visible span in the scroll range and for centring the selected row.
	/// </summary>
	public int ContentWidth;
	public LevelTracker Cursor;
	public ItemSlot SelectedEntry;
	/// <summary>
	/// Set to 5 by a click and counted down in Initialize; while above zero the selection highlight
	/// is drawn even when CanUseFullFeatures is false.
	/// </summary>
	public int HighlightTimer;
	/// <summary>
	/// Row index into Entries; -1 means no row selected, which ClampSelectionAfterRefresh sets when
	/// the list is empty outside touch mode.
	/// </summary>
	public int SelectedIndex;
	/// <summary>
	/// Index into Children of the button that is hovered and that key 5 engages.
	/// </summary>
	public int FocusIndex;
	public ObjectList Entries;
	public Unit PrimaryButton;
	public Unit BackButton;
	public Unit OptionButtonOne;
	public Unit OptionButtonTwo;
	public Unit OptionButtonThree;
	public Unit ScrollUpButton;
	public Unit HiddenButton;
	public int RowOffset;
	public bool ShowsIcon;
	public bool IsPointerHeld;
	/// <summary>
	/// Unscrolled y of row 0, recorded on each Render2 that draws the list.
	/// </summary>
	public int FirstEntryY;

	public override void UpdateSlots()
	{
		Cursor.TickPrimary();
		base.UpdateSlots();
		int num;
		if (Children != null)
		{
			for (int i = 0; i < Children.CountNullSafe(); i++)
			{
				((Unit)Children.LookupAt(i)).HandleInput();
			}
		}
		if (GameClient.IsPointerClicked && Entries.CountNullSafe() > 0 && GameClient.IsMouseInArea(OriginX, OriginY + GameClient.ButtonHeight, AreaWidth, ContentWidth))
		{
			GameClient.IsPointerClicked = false;
			// Maps the click to a row by adding the scroll offset to the distance below the list
			// top; e.g. with Padding 34, a click 80 px down and TargetLevel 22 gives (80 + 22) /
			// 34 = row 3.
			num = (GameClient.MouseY - (OriginY + GameClient.ButtonHeight) + Cursor.TargetLevel) / Padding;
			if (num >= 0 && num < Entries.CountNullSafe())
			{
				if (IsPointerHeld)
				{
					// When IsPointerHeld is set, a click within 15 px of x = OriginX + 30 +
					// (AreaWidth - 60), the right end of the width given to DrawEntryRow,
					// activates that row instead of selecting it; row 0 is excluded and falls
					// through to selection.
					if (GameClient.MouseX < OriginX + 30 + (AreaWidth - 60) + 15 && GameClient.MouseX > OriginX + 30 + (AreaWidth - 60) - 15 && num > 0)
					{
						ItemSlot entry = (ItemSlot)Entries.LookupAt(num);
						ActivateEntry(entry);
					}
					else
					{
						SelectedIndex = num;
						OnSelectionActivated();
						HighlightTimer = 5;
					}
				}
				else
				{
					SelectedIndex = num;
					OnSelectionActivated();
					HighlightTimer = 5;
				}
			}
		}
	}

	public override void HandleInput()
	{
		bool flag;
		if (Children != null)
		{
			int num = Children.CountNullSafe();
			if (GameClient.CanUseFullFeatures() && num > 0)
			{
				// The old focus is kept so hover flags are only rewritten when the focus actually
				// moves.
				int value = FocusIndex;
				if (GameClient.CheckDirectionKey(0))
				{
					FocusIndex--;
					GameClient.ClearKeyGroupAlt(0);
				}
				else if (GameClient.CheckDirectionKey(2))
				{
					FocusIndex++;
					GameClient.ClearKeyGroupAlt(2);
				}
				FocusIndex = FrameRenderer.ClampOrWrap2(FocusIndex, num - 1, false);
				if (value != FocusIndex && GameClient.CanUseFullFeatures())
				{
					for (int i = 0; i < num; i++)
					{
						Unit unit = (Unit)Children.LookupAt(i);
						if (i == FocusIndex)
						{
							unit.IsHovered = true;
						}
						else
						{
							unit.IsHovered = false;
						}
					}
				}
			}
		}
		flag = false;
		if (GameClient.CheckDirectionKey(1))
		{
			SelectedIndex--;
			GameClient.ClearKeyGroupAlt(1);
			flag = true;
		}
		else if (GameClient.CheckDirectionKey(3))
		{
			SelectedIndex++;
			GameClient.ClearKeyGroupAlt(3);
			flag = true;
		}
		if (flag)
		{
			SelectedIndex = FrameRenderer.ClampOrWrap2(SelectedIndex, Entries.CountNullSafe() - 1, false);
			// Scrolls so the selected row sits near the middle; e.g. SelectedIndex 4, Padding 34
			// and ContentWidth 200 give a target of 170 - 100 = 70.
			Cursor.SetLevelCeilingClamp((SelectedIndex + 1) * Padding - ContentWidth / 2);
		}
		if (GameClient.KeyDownBuffer[5])
		{
			// The key is cleared before engaging so one press fires only once, and FocusIndex is
			// checked against the count before the lookup.
			GameClient.ClearKeyDown(5);
			if (Children != null && FocusIndex < Children.CountNullSafe())
			{
				((Unit)Children.LookupAt(FocusIndex)).Engage();
			}
		}
		HandleMenuInput2();
	}

	public void ClampSelectionAfterRefresh()
	{
		// The scroll range is rebuilt first so it matches the refreshed row count; in touch mode
		// SelectedIndex is left unchanged.
		CreateCursorForRows();
		if (!GameClient.IsTouchMode)
		{
			if (Entries.CountNullSafe() == 0)
			{
				SelectedIndex = -1;
			}
			if (SelectedIndex >= Entries.CountNullSafe())
			{
				SelectedIndex = 0;
			}
		}
	}

	public virtual void OnRefresh()
	{
	}

	public virtual void OnSelectionActivated()
	{
	}

	public virtual void DrawEntryTitle(CustomGuiRenderer canvas)
	{
		DrawFrame2(canvas, OriginX, OriginY, AreaWidth, AreaHeight, AreaHeight);
		canvas.SetColorFromInt(ColorPrimary);
		canvas.DrawPlainRect(OriginX + 20, OriginY + GameClient.ButtonHeight / 2 - 2, AreaWidth - 40, 16, 4, 4);
		TextTheme.Preset02.DrawTextBlock(canvas, Label, OriginX + AreaWidth / 2, OriginY + GameClient.ButtonHeight / 2, 2);
	}

	public override bool CanStartGuard()
	{
		// When the base refuses, the back button is engaged instead; the result is false in every
		// case.
		if (!base.CanStartGuard() && BackButton != null)
		{
			BackButton.Engage();
		}
		return false;
	}

	public string HeaderText = "";

	public ObjectList Children = new ObjectList();

	public int Spacing = 5;

	public string Label = "";

	/// <summary>
	/// Width is the smaller of ScaledWidth - 30 and maxWidth, height the smaller of maxHeight and
	/// ScaledHeight - ButtonHeight, and the panel is centred on (ViewportWidth, ViewportHeight).
	/// The second number passed to each Unit is its command id, handled in OnItemChanged.
	/// </summary>
	public MenuPanel2(sbyte layoutKind, ObjectList entries, string label, int maxWidth, int maxHeight) : base(layoutKind)
	{
		Entries = entries;
		HeaderText = Strings.ListEmptyText;
		Label = label;
		AreaWidth = InputRouter.ScaledWidth - 30;
		Padding = 34;
		if (AreaWidth > maxWidth)
		{
			AreaWidth = maxWidth;
		}
		AreaHeight = maxHeight;
		if (AreaHeight > InputRouter.ScaledHeight - GameClient.ButtonHeight)
		{
			AreaHeight = InputRouter.ScaledHeight - GameClient.ButtonHeight;
		}
		OriginX = InputRouter.ViewportWidth - AreaWidth / 2;
		OriginY = InputRouter.ViewportHeight - AreaHeight / 2;
		// E.g. AreaHeight 300, ButtonHeight 40 and DefaultHeight 30 leave 300 - 40 - 10 - 30 = 220
		// px for rows.
		ContentWidth = AreaHeight - GameClient.ButtonHeight - 10 - Unit.DefaultHeight;
		PrimaryButton = new Unit(Strings.BackButtonCaption, 0, 0, this);
		BackButton = new Unit(Strings.CloseButtonText, 2, 0, this);
		ScrollUpButton = new Unit(Strings.ScrollUpLabel, -1, 0, this);
		HiddenButton = new Unit(Strings.ChooseActionTitle, 100, 0, this);
		Children.DropAll();
		Children.PushBack(PrimaryButton);
		if (GameClient.IsTouchMode)
		{
			// In touch mode the back button sits at the right end of the title bar as
			// RightOrnament and stays out of Children, so key focus only reaches PrimaryButton.
			BackButton.Place(OriginX + 20 + AreaWidth - 40, OriginY + GameClient.ButtonHeight / 2 - 2 + 8, TextStyle.SheetA, "");
			RightOrnament = BackButton;
		}
		else
		{
			Children.PushBack(BackButton);
		}
		FocusIndex = 0;
		Cursor = new LevelTracker();
		ArrangeItemsMirrored(0, Children);
		// These option buttons are not added to Children here, so they are neither drawn nor
		// focused by this class.
		OptionButtonOne = new Unit(Strings.DetailsLabel, 4, 0, this);
		OptionButtonTwo = new Unit(Strings.SendButtonLabel, 5, 0, this);
		OptionButtonThree = new Unit(Strings.PrivateChannelName, 6, 0, this);
		DownButton = BackButton;
		AttackButton = HiddenButton;
		CancelCommand = PrimaryButton;
	}

	public virtual void DrawHeaderLine(CustomGuiRenderer canvas, int x, int y, int width)
	{
		x -= 10;
		canvas.SetColorFromInt(12629427);
		// The rectangle is drawn in the scrolled coordinate space, SelectedIndex rows below the
		// list start.
		canvas.DrawRect(x + Spacing / 2, y + SelectedIndex * Padding, width - Spacing / 2, Padding);
	}

	public override void OnItemChanged(int command, int index)
	{
		// Cases match the constructor's button ids; the entry actions do nothing when
		// SelectedEntry is null, and case 2 returns to nextState, or to the main screen when there
		// is none.
		switch (command)
		{
		case -1:
			if (SelectedEntry != null)
			{
				GameActionSender.GetInstance().SendSbyteInt2(0, SelectedEntry.MessageId);
			}
			return;
		case 0:
			OnConfirm();
			return;
		case 1:
			OnSelectionActivated();
			return;
		case 2:
			if (nextState != null)
			{
				nextState.EnterIdleFromState(nextState.nextState);
			}
			else
			{
				GameClient.MainGameScreen.StartIdle();
			}
			return;
		case 4:
			if (SelectedEntry != null)
			{
				GameClient.MainGameScreen.ShowAddPointDialog(SelectedEntry.Target);
			}
			return;
		case 5:
			if (SelectedEntry != null)
			{
				GameClient.ChatTabs.AddTabMessageDefault(SelectedEntry.Target, "", "", 0, true);
				GameClient.ChatTabs.EnterIdleFromState(GameClient.MainGameScreen);
			}
			return;
		case 6:
			if (SelectedEntry != null)
			{
				GameActionSender.GetInstance().SendByteAndInt(0, SelectedEntry.MessageId);
			}
			return;
		case 100:
			OnSelectionActivated();
			break;
		default:
			return;
		}
	}

	public override void EnterIdleFromState(GameState previous)
	{
		base.EnterIdleFromState(previous);
		OnRefresh();
		ClampSelectionAfterRefresh();
	}

	public override void Render2(CustomGuiRenderer canvas)
	{
		if (nextState != null)
		{
			nextState.Render2(canvas);
		}
		// The underlying state is drawn first, and nothing of this panel is drawn while the chat
		// tabs are the current screen.
		if (GameClient.CurrentScreen == GameClient.ChatTabs)
		{
			return;
		}
		GameClient.ResetCanvasTransform(canvas);
		DrawEntryTitle(canvas);
		// Rows are clipped to the list area and offset by -TargetLevel so they scroll under the
		// title bar.
		canvas.SetClipRect(OriginX, OriginY + GameClient.ButtonHeight + Spacing, AreaWidth - 30, ContentWidth - Spacing);
		canvas.EndFrame();
		canvas.PlaceholderPaint(OriginX, OriginY + GameClient.ButtonHeight + Spacing, AreaWidth, ContentWidth - Spacing);
		canvas.AddOffsetToggle(0, -Cursor.TargetLevel);
		int num = OriginX + 30;
		int num2 = OriginY + GameClient.ButtonHeight + 10;
		if (ShowsIcon)
		{
			// The animated tile replaces the list and advances one column every 6 frames.
			MessageWindow.IconSheet.DrawTile(GameClient.FrameCounter / 6 % MessageWindow.IconSheet.Columns, OriginX + AreaWidth / 2, num2 + Padding, 0, 3, canvas);
		}
		else if (Entries.CountNullSafe() == 0)
		{
			TextTheme.Preset16.DrawTextBlock(canvas, HeaderText, OriginX + AreaWidth / 2, OriginY + AreaHeight / 2, 2);
		}
		else
		{
			if (SelectedIndex >= 0 && (GameClient.CanUseFullFeatures() || HighlightTimer > 0))
			{
				DrawHeaderLine(canvas, num, num2 - 2, AreaWidth - 40);
			}
			for (int i = 0; i < Entries.CountNullSafe(); i++)
			{
				ItemSlot entry = (ItemSlot)Entries.LookupAt(i);
				if (i == 0)
				{
					FirstEntryY = num2;
				}
				DrawEntryRow(canvas, entry, num, num2, i, AreaWidth - 60);
				num2 += Padding;
			}
		}
		// The clipped, offset drawing ends here so the buttons below are drawn at fixed screen
		// positions.
		CustomGuiRenderer.Release(canvas);
		canvas.BeginFrame();
		GameClient.ResetCanvasTransform(canvas);
		if (Children != null)
		{
			for (int j = 0; j < Children.CountNullSafe(); j++)
			{
				Unit unit = (Unit)Children.LookupAt(j);
				unit.Render(canvas, unit.X, unit.Y);
			}
		}
		if (RightOrnament != null)
		{
			RightOrnament.Render(canvas, RightOrnament.X, RightOrnament.Y);
		}
	}

	public virtual void ActivateEntry(ItemSlot entry)
	{
	}

	public virtual void CreateCursorForRows()
	{
		// Maximum scroll is the total row height minus the visible span plus two spacings; e.g. 10
		// rows at 34 with ContentWidth 220 and Spacing 5 give 340 - 220 + 10 = 130, and the value
		// is negative when all rows fit.
		int num = Entries.CountNullSafe() * Padding - ContentWidth + Spacing * 2;
		Cursor = new LevelTracker(OriginX, OriginY + GameClient.ButtonHeight, AreaWidth, ContentWidth, 0, 0, num, true);
	}

	public override void Initialize()
	{
		Cursor.GlideTowardTargetFast();
		if (nextState != null)
		{
			nextState.Initialize();
		}
		// The highlight countdown pauses while a message box runs or an overlay dialog is open.
		if (!GameClient.MessageBox.IsRunning && GameClient.OverlayDialog == null && HighlightTimer > 0)
		{
			HighlightTimer--;
		}
	}

	public virtual void OnConfirm()
	{
	}

	public virtual void DrawEntryRow(CustomGuiRenderer canvas, ItemSlot entry, int x, int y, int index, int width)
	{
	}
}
