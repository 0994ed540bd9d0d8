/// <summary>
/// Shows an auction list as a scrolling table with item, bid price, buyout and time-left columns.
/// The constructor builds a bid, buyout and claim button for each row and keeps them in three lists
/// indexed in step with Entries. The buttons carry action codes 7, 8 and 9, which OnItemChanged
/// turns into server requests, and OnBidUpdateResult writes the server's reply back into the
/// matching row. UpdateSlots routes pointer input to the buttons and to row selection, Initialize
/// counts down each row's seconds and advances queued effects, and Render2 draws the table, then
/// controls and effects in a second pass. The static PendingRequests list is shared by every
/// instance.
/// </summary>
public class AuctionScreen2 : MenuPanel2
{
	public const sbyte StatusIdle = 0;

	public const sbyte StatusBusy = 1;

	public const sbyte StatusReady = 2;

	public const sbyte StatusDone = 3;

	public const sbyte StatusClosed = 4;

	public static AuctionScreen2 Instance;

	/// <summary>
	/// Bid, buyout and claim buttons, one of each per entry, looked up by the same row index as
	/// Entries.
	/// </summary>
	private ObjectList bidButtons = new ObjectList();

	private ObjectList buyoutButtons = new ObjectList();

	private ObjectList claimButtons = new ObjectList();

	/// <summary>
	/// Left x offsets of the item, price, buyout and time columns, relative to OriginX.
	/// </summary>
	private int[] columnOffsets = new int[4];

	private int iconSize = 29;

	private int rowGap = 2;

	/// <summary>
	/// Stays 0 in touch mode and becomes 10 otherwise. When non-zero it pushes the price icons down
	/// and suppresses the wrapped descriptions.
	/// </summary>
	private int compactOffset;

	/// <summary>
	/// Millisecond mark of the last one-second countdown step applied in Initialize.
	/// </summary>
	private long lastTickTime;

	private string[][] descriptionLines;

	/// <summary>
	/// Shared effect slots; null entries are reused by QueueBuyRequest before the list grows.
	/// </summary>
	public static ObjectList PendingRequests = new ObjectList();

	public AuctionScreen2(ObjectList entries)
		: base(0, entries, "", 320, 200)
	{
		// Width is the scaled screen minus 188. On a 400-wide screen that is 212; in touch mode it
		// is raised to 250 and shifted left by half the excess (19) to stay centred.
		AreaWidth = InputRouter.ScaledWidth - 148 - 40;
		int shift = 0;
		if (GameClient.IsTouchMode && AreaWidth < 250)
		{
			shift = (250 - AreaWidth) / 2;
			AreaWidth = 250;
		}
		if (!GameClient.IsTouchMode)
		{
			AreaWidth = InputRouter.ScaledWidth - 20;
			compactOffset = 10;
			OriginY += 10;
		}
		columnOffsets[0] = 0;
		// The item column gets 3/9 of the width, price and buyout 2/9 each, and time the
		// remainder. For a width of 250, 250/9 is 27, giving offsets 0, 81, 135 and 189.
		columnOffsets[1] = AreaWidth / 9 * 3;
		columnOffsets[2] = columnOffsets[1] + AreaWidth / 9 * 2;
		columnOffsets[3] = columnOffsets[2] + AreaWidth / 9 * 2;
		OriginX = InputRouter.ViewportWidth - AreaWidth / 2 - shift;
		RowOffset = 35;
		Padding = 38;
		// Used below as the vertical extent of the scrolling row area, for the cursor, the
		// visibility test and click hit-testing.
		ContentWidth = AreaHeight - RowOffset - 10;
		HeaderText = Strings.ListEmptyMessage;
		lastTickTime = RuntimeUtils.UnixTimeMilliseconds();
		OptionButtonOne.Faction = 10;
		Children.DropAll();
		if (!GameClient.IsTouchMode)
		{
			Children.PushBack(PrimaryButton);
		}
		if (GameClient.IsTouchMode)
		{
			BackButton.Place(OriginX + AreaWidth, OriginY + 11 + 8, TextStyle.SheetA, "");
		}
		else
		{
			Children.PushBack(BackButton);
		}
		ArrangeItemsBottomEdge(Children);
		// Button and description arrays are sized to Entries at construction; every later loop
		// indexes them by the same row.
		descriptionLines = new string[Entries.CountNullSafe()][];
		for (int i = 0; i < Entries.CountNullSafe(); i++)
		{
			ItemSlot entry = (ItemSlot)Entries.LookupAt(i);
			Unit bidButton = new Unit(Strings.BidLabel, 7, i, this);
			// Rows are Padding + rowGap = 40 pixels apart, so row i's buttons sit at 40*i below
			// the first row. The bid and claim buttons share the price column position.
			bidButton.Place(OriginX + columnOffsets[1] + 26 + 10, OriginY + RowOffset + (Padding + rowGap) * i + 26, FrameRenderer.TextureFrame54, bidButton.Name);
			if (entry.Status == 1)
			{
				bidButton.HandleInput();
			}
			bidButtons.PushBack(bidButton);
			Unit buyoutButton = new Unit(Strings.BuyNowLabel, 8, i, this);
			buyoutButton.Place(OriginX + columnOffsets[2] + 26 + 10, OriginY + RowOffset + (Padding + rowGap) * i + 26, FrameRenderer.TextureFrame54, buyoutButton.Name);
			buyoutButtons.PushBack(buyoutButton);
			Unit claimButton = new Unit(Strings.ClaimButtonLabel, 9, i, this);
			claimButton.Place(OriginX + columnOffsets[1] + 26 + 10, OriginY + RowOffset + (Padding + rowGap) * i + 26, FrameRenderer.TextureFrame54, claimButton.Name);
			claimButton.HandleInput();
			claimButtons.PushBack(claimButton);
			// Item names are wrapped to the item column width minus the icon and a 5-pixel margin.
			descriptionLines[i] = TextTheme.Preset10.WrapTextArrayG(entry.Sound.ItemName, columnOffsets[1] - 5 - iconSize);
		}
	}

	public static void QueueBuyRequest(string text, int x, int y, sbyte kind, TileSheet sheet, int duration)
	{
		TimedEffect effect = new TimedEffect(text, x, y, kind, sheet, duration);
		// When no empty slot exists the search returns the list count, so the effect is appended;
		// otherwise it overwrites the free slot.
		int slot = GameScreen.FindFirstEmptySlot(PendingRequests);
		if (slot == PendingRequests.CountNullSafe())
		{
			PendingRequests.PushBack(effect);
		}
		else
		{
			PendingRequests.ModifyAt(effect, slot);
		}
	}

	public override void OnConfirm()
	{
		string title = Strings.ChooseActionTitle;
		ObjectList commands = new ObjectList();
		if (Entries.CountNullSafe() > 0)
		{
			SelectedEntry = (ItemSlot)Entries.LookupAt(SelectedIndex);
			// In the IsTouchMode layout the command list stays empty.
			if (SelectedEntry != null && !GameClient.IsTouchMode)
			{
				commands.PushBack(OptionButtonOne);
				// The claim command is offered only for a row whose Status is 1, the value
				// OnBidUpdateResult sets when the local player holds the bid.
				if (SelectedEntry.Status == 1)
				{
					Unit claimButton = (Unit)claimButtons.LookupAt(SelectedIndex);
					commands.PushBack(claimButton);
				}
				Unit bidButton = (Unit)bidButtons.LookupAt(SelectedIndex);
				Unit buyoutButton = (Unit)buyoutButtons.LookupAt(SelectedIndex);
				commands.PushBack(bidButton);
				commands.PushBack(buyoutButton);
			}
		}
		GameClient.DefaultMessageBox.OpenStandardMenu(commands, 2, title);
	}

	public override void DrawEntryTitle(CustomGuiRenderer renderer)
	{
		DrawFrame(renderer, OriginX, OriginY, AreaWidth, AreaHeight, AreaWidth, FrameRenderer.DefaultFrame);
		renderer.SetColorFromInt(ColorPrimary);
		renderer.DrawPlainRect(OriginX + 5, OriginY + 12, AreaWidth - 10, 16, 4, 4);
		// Each header is centred in its column. The time header uses the space from the last
		// offset to AreaWidth, moved 5 pixels left.
		FrameRenderer.DrawSurround(renderer, GameClient.IsTouchMode ? Strings.ItemColumnHeaderAlt : Strings.ItemColumnHeader, OriginX + columnOffsets[0] + (columnOffsets[1] - columnOffsets[0]) / 2, OriginY + 14, 2, 6, 5);
		FrameRenderer.DrawSurround(renderer, GameClient.IsTouchMode ? Strings.BidLabel : Strings.PriceColumnHeader, OriginX + columnOffsets[1] + (columnOffsets[2] - columnOffsets[1]) / 2, OriginY + 14, 2, 6, 5);
		FrameRenderer.DrawSurround(renderer, GameClient.IsTouchMode ? Strings.BuyoutTouchLabel : Strings.BuyoutColumnHeader, OriginX + columnOffsets[2] + (columnOffsets[3] - columnOffsets[2]) / 2, OriginY + 14, 2, 6, 5);
		FrameRenderer.DrawSurround(renderer, GameClient.IsTouchMode ? Strings.TimeColumnHeader : Strings.TimeLeftColumnHeader, OriginX + columnOffsets[3] + (AreaWidth - columnOffsets[3]) / 2 - 5, OriginY + 14, 2, 6, 5);
	}

	public override void DrawEntryRow(CustomGuiRenderer renderer, ItemSlot entry, int x, int y, int index, int width)
	{
		if (entry == null)
		{
			return;
		}
		renderer.SetColorFromInt(14203529);
		DrawCornerFrame(renderer, x, y, width, Padding);
		entry.Sound.DrawOverlay(renderer, x + 4 + iconSize / 2, y + 4 + iconSize / 2, iconSize);
		// Descriptions are drawn only when compactOffset is 0, which holds only in the IsTouchMode
		// layout.
		if (compactOffset == 0 && descriptionLines[index] != null)
		{
			int lineY = y + 5;
			for (int i = 0; i < descriptionLines[index].Length; i++)
			{
				TextTheme.Preset10.DrawTextBlock(renderer, descriptionLines[index][i], x + 2 + 33, lineY, 0);
				lineY += 12;
			}
		}
		int columnX = x;
		// Outside touch mode the columns are measured from OriginX rather than the row's x, which
		// is OriginX + 10.
		if (!GameClient.IsTouchMode)
		{
			columnX = OriginX;
		}
		FrameRenderer.TextureFrame16.DrawTop(8, columnX + columnOffsets[1] + 2, y + 2 + compactOffset, 0, 0, renderer);
		FrameRenderer.DrawTileWithShadow(renderer, entry.Sound.BidPrice.ToString() ?? "", columnX + columnOffsets[1] + 15, y + 3 + compactOffset, 0, 5);
		TextTheme timeTheme = TextTheme.Preset06;
		if (GameClient.IsBackgroundOff)
		{
			timeTheme = TextTheme.Preset16;
		}
		// A TimeLeft of -1 shows the ended label instead of a formatted countdown.
		if (entry.Sound.TimeLeft == -1)
		{
			TextTheme.Preset02.DrawTextBlock(renderer, Strings.AuctionEndedLabel, columnX + columnOffsets[3] + (width - columnOffsets[3]) / 2, y + 13, 2);
		}
		else
		{
			timeTheme.DrawTextBlock(renderer, GameScreen3.FormatTime(entry.Sound.TimeLeft), columnX + columnOffsets[3] + (width - columnOffsets[3]) / 2, y + 13, 2);
		}
		// A Level of zero or below shows "---" in the buyout column.
		if (entry.Sound.Level > 0)
		{
			FrameRenderer.TextureFrame16.DrawTop(8, columnX + columnOffsets[2] + 2, y + 2 + compactOffset, 0, 0, renderer);
			FrameRenderer.DrawTileWithShadow(renderer, entry.Sound.Level.ToString() ?? "", columnX + columnOffsets[2] + 15, y + 3 + compactOffset, 0, 5);
		}
		else
		{
			TextTheme.Preset16.DrawTextBlock(renderer, "---", columnX + columnOffsets[2] + 26, y + 13, 2);
		}
		if (GameClient.IsTouchMode)
		{
			// In touch mode a row draws its bid button while time remains or Status is 0.
			// Otherwise it draws the claim button only when Status is 1.
			if (entry.Sound.TimeLeft > 0 || entry.Status == 0)
			{
				Unit bidButton = (Unit)bidButtons.LookupAt(index);
				bidButton.Render(renderer, bidButton.X, bidButton.Y);
			}
			else if (entry.Status == 1)
			{
				Unit claimButton = (Unit)claimButtons.LookupAt(index);
				claimButton.Render(renderer, claimButton.X, claimButton.Y);
			}
			if (entry.Sound.Level > 0)
			{
				Unit buyoutButton = (Unit)buyoutButtons.LookupAt(index);
				buyoutButton.Render(renderer, buyoutButton.X, buyoutButton.Y);
			}
		}
		// The accent sprite marks rows whose time has run out, meaning TimeLeft is 0 or a negative
		// value other than -1.
		if (entry.Sound.TimeLeft <= 0 && entry.Sound.TimeLeft != -1)
		{
			renderer.DrawSpriteScaled(FrameRenderer.AccentSprite03, x + iconSize + 8, y + 1, 0);
		}
	}

	public override void OnItemChanged(int action, int index)
	{
		// Actions 7, 8 and 9 send subcodes 1, 3 and 2 with the row's MessageId narrowed to sbyte.
		// Action 10 opens a MenuScreen for the selected row rather than for index.
		ItemSlot entry = (ItemSlot)Entries.LookupAt(index);
		switch (action)
		{
		case 7:
			GameActionSender.GetInstance().SendThreeSbyteB(-91, 1, (sbyte)entry.MessageId);
			break;
		case 8:
			GameActionSender.GetInstance().SendThreeSbyteB(-91, 3, (sbyte)entry.MessageId);
			break;
		case 9:
			GameActionSender.GetInstance().SendThreeSbyteB(-91, 2, (sbyte)entry.MessageId);
			break;
		case 10:
			entry = (ItemSlot)Entries.LookupAt(SelectedIndex);
			MenuScreen.Instance = new MenuScreen(LayoutKind, entry);
			MenuScreen.Instance.EnterIdleFromState(this);
			break;
		case 2:
			GameActionSender.GetInstance().SendSbyteK(-91, 4);
			break;
		}
		base.OnItemChanged(action, index);
	}

	public override void CreateCursorForRows()
	{
		// The scroll range is the total row height minus the visible height plus Spacing. For
		// example, 10 rows at 40 pixels with a visible height of 155 gives 245 + Spacing.
		int scrollLimit = Entries.CountNullSafe() * (Padding + rowGap) - ContentWidth + Spacing;
		Cursor = new LevelTracker(OriginX + 10, OriginY + RowOffset, AreaWidth - 20, ContentWidth, 0, 0, scrollLimit, true);
		// Clamps the scroll so the selected row sits near mid-view. Selected index 5 with a
		// visible height of 155 gives 6*40 - 77 = 163.
		Cursor.SetLevelCeilingClamp((SelectedIndex + 1) * (Padding + rowGap) - ContentWidth / 2);
	}

	public void OnBidUpdateResult(sbyte itemId, short bidderId, int price, int remainingTime)
	{
		RuntimeUtils.LogEntry("id = " + itemId + " Set new value dau gia = " + price + " time = " + remainingTime);
		for (int i = 0; i < Entries.CountNullSafe(); i++)
		{
			ItemSlot entry = (ItemSlot)Entries.LookupAt(i);
			// Rows are matched on the sbyte-narrowed MessageId, and only the first match is
			// updated.
			if ((sbyte)entry.MessageId != itemId)
			{
				continue;
			}
			// A bid by the local player marks the row Status 1; anyone else's bid sets Status 0
			// and resets the row's bid button state.
			if (bidderId == GameScreen.Player.Identifier)
			{
				entry.Status = 1;
				((Unit)bidButtons.LookupAt(i)).HandleInput();
			}
			else
			{
				entry.Status = 0;
				((Unit)bidButtons.LookupAt(i)).SetState(Unit.StateNone);
			}
			entry.Sound.BidPrice = price;
			entry.Sound.TimeLeft = remainingTime;
			break;
		}
	}

	public override void UpdateSlots()
	{
		Cursor.TickPrimary();
		// In touch mode each ornament either keeps handling input while it has a target or is
		// engaged by a press in its bottom-screen zone: left, right or centre.
		if (GameClient.IsTouchMode)
		{
			if (LeftOrnament != null)
			{
				if (LeftOrnament.HasTarget())
				{
					LeftOrnament.HandleInput();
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
					RightOrnament.HandleInput();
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
					BottomOrnament.HandleInput();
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
				((Unit)Children.LookupAt(i)).HandleInput();
			}
		}
		// Row buttons receive input with the scroll offset. Bid, and buyout when Level > 0, accept
		// input while time remains; claim accepts input after that only for Status 1.
		for (int j = 0; j < Entries.CountNullSafe(); j++)
		{
			ItemSlot entry = (ItemSlot)Entries.LookupAt(j);
			if (entry.Sound.TimeLeft > 0)
			{
				((Unit)bidButtons.LookupAt(j)).HandleInput(Cursor.TargetLevel);
				if (entry.Sound.Level > 0)
				{
					((Unit)buyoutButtons.LookupAt(j)).HandleInput(Cursor.TargetLevel);
				}
			}
			else if (entry.Status == 1)
			{
				((Unit)claimButtons.LookupAt(j)).HandleInput(Cursor.TargetLevel);
			}
		}
		if (GameClient.IsPointerClicked && Entries.CountNullSafe() > 0 && GameClient.IsMouseInArea(OriginX, OriginY + RowOffset, AreaWidth, ContentWidth))
		{
			// The click is consumed here so later handlers in the same frame do not see it.
			GameClient.IsPointerClicked = false;
			// The row is the pointer's depth below the list top plus the scroll, divided by 40. A
			// pointer 95 pixels down with a scroll of 40 gives 135/40 = 3. A first click on a row
			// selects it, and a second click on it activates it.
			int row = (GameClient.MouseY - (OriginY + RowOffset) + Cursor.TargetLevel) / (Padding + rowGap);
			if (row >= 0 && row < Entries.CountNullSafe())
			{
				if (SelectedIndex != row)
				{
					SelectedIndex = row;
				}
				else
				{
					OnSelectionActivated();
				}
			}
		}
	}

	public override void DrawHeaderLine(CustomGuiRenderer renderer, int x, int y, int width)
	{
		renderer.SetColorFromInt(11936290);
		// The outline is placed SelectedIndex row steps below the given y and is one pixel larger
		// than a row on each axis.
		renderer.DrawBoxOutline(x - 1, y + SelectedIndex * (Padding + rowGap), width + 1, Padding + 1);
	}

	public override void OnSelectionActivated()
	{
		if (Entries.CountNullSafe() != 0)
		{
			SelectedEntry = (ItemSlot)Entries.LookupAt(SelectedIndex);
			if (SelectedEntry != null)
			{
				ObjectList commands = new ObjectList();
				commands.PushBack(OptionButtonOne);
				GameClient.DefaultMessageBox.OpenStandardMenu(commands, 2, Strings.DetailsLabel);
			}
		}
	}

	public override void Initialize()
	{
		base.Initialize();
		// At most one second is deducted per call. Each step advances lastTickTime by exactly
		// 1000, so a backlog of 2500 ms is worked off over two calls.
		if (GameClient.LastServerTime - lastTickTime >= 1000)
		{
			lastTickTime += 1000L;
			for (int i = 0; i < Entries.CountNullSafe(); i++)
			{
				ItemSlot entry = (ItemSlot)Entries.LookupAt(i);
				if (entry.Sound.TimeLeft > 0)
				{
					entry.Sound.TimeLeft--;
				}
			}
		}
		for (int j = 0; j < PendingRequests.CountNullSafe(); j++)
		{
			ActorBase2 effect = (ActorBase2)PendingRequests.LookupAt(j);
			// Queued effects advance only while both IsVisible and IsActive are false; Render2
			// draws them under the same test.
			if (effect != null && !effect.IsVisible && !effect.IsActive)
			{
				effect.AdvanceTicks();
			}
		}
	}

	public override void Render2(CustomGuiRenderer renderer)
	{
		// Any next state is drawn first so this screen paints over it.
		if (nextState != null)
		{
			nextState.Render2(renderer);
		}
		GameClient.ResetCanvasTransform(renderer);
		DrawEntryTitle(renderer);
		BackButton.Render(renderer, BackButton.X, BackButton.Y);
		int rowX = OriginX + 10;
		int rowY = OriginY + RowOffset;
		DrawEntryTitle(renderer);
		if (Entries.CountNullSafe() == 0)
		{
			TextTheme.Preset16.DrawTextBlock(renderer, HeaderText, OriginX + AreaWidth / 2, OriginY + (AreaHeight - 20) / 2, 2);
		}
		else
		{
			if (SelectedIndex >= 0)
			{
				DrawHeaderLine(renderer, rowX, rowY - 1, AreaWidth - 20);
			}
			for (int i = 0; i < Entries.CountNullSafe(); i++)
			{
				// A row is drawn only if, after subtracting the scroll, it overlaps the visible
				// area by up to one row height on either side.
				if (rowY - Cursor.TargetLevel + Padding >= RowOffset + OriginY && rowY - Cursor.TargetLevel - Padding <= RowOffset + ContentWidth + OriginY)
				{
					ItemSlot entry = (ItemSlot)Entries.LookupAt(i);
					DrawEntryRow(renderer, entry, rowX, rowY, i, AreaWidth - 20);
				}
				rowY += Padding + rowGap;
			}
		}
		// The renderer is released and a new frame begun, so controls, the stats panel and effects
		// are drawn in a separate pass above the table.
		CustomGuiRenderer.Release(renderer);
		renderer.BeginFrame();
		GameClient.ResetCanvasTransform(renderer);
		if (Children != null)
		{
			for (int j = 0; j < Children.CountNullSafe(); j++)
			{
				Unit child = (Unit)Children.LookupAt(j);
				child.Render(renderer, child.X, child.Y);
			}
		}
		if (RightOrnament != null)
		{
			RightOrnament.Render(renderer, RightOrnament.X, RightOrnament.Y);
		}
		TextStyle.DrawStatsPanel(renderer, InputRouter.ScaledWidth - 78, 4 + GameScreen.LevelCounter);
		for (int k = 0; k < PendingRequests.CountNullSafe(); k++)
		{
			ActorBase2 effect = (ActorBase2)PendingRequests.LookupAt(k);
			if (effect != null && !effect.IsVisible && !effect.IsActive)
			{
				effect.DrawEffect(renderer);
			}
		}
	}
}
