/*
 * Shows a scrollable list of item slots, each with a price, a rendered payload and an action
 * button, under a header with the owned currency amount. The constructor lays out the rows and
 * builds one button per entry, choosing its label, action id (7, 8 or 9) and state from the
 * payload kind. CreateCursorForRows sets the scroll range for the Cursor. Each tick, UpdateSlots
 * moves the buttons by the scroll offset and turns clicks into row selection. Render2 draws the
 * header, the visible rows and then the overlays. OnItemChanged runs the row actions: id 7 opens a
 * MatchLobby for the entry, and ids 8 and 9 send the entry's MessageId.
 */
using System;

public class InventoryPanel : MenuPanel2
{
    /// <summary>
    /// These values match the literal kinds tested in the constructor: 0 gets a select button (id
    /// 7), 1 a linked button (id 8), and any other value a locked button (id 9).
    /// </summary>
    public const sbyte KindPlain = 0;

	public const sbyte KindLinked = 1;

	public const sbyte KindLocked = 2;

	public static InventoryPanel Instance;

	/// <summary>
	/// Shown formatted in the header by DrawEntryTitle.
	/// </summary>
	private int ownedAmount;

	/// <summary>
	/// Set to the HitWidth of the first row button. In touch mode DrawEntryRow uses it to leave
	/// room beside the item.
	/// </summary>
	private int buttonWidth;

	/// <summary>
	/// One button per entry, in the same order as Entries, so a row index selects both.
	/// </summary>
	private ObjectList rowButtons = new ObjectList();

	private AnimatedSprite scrollIndicator = new AnimatedSprite();

	/// <summary>
	/// Width kept for the payload drawing. With a row width of 120 in non-touch mode, the payload
	/// offset is (120 - 93) / 2 = 13.
	/// </summary>
	private int itemWidth = 93;

	public override void OnSelectionActivated()
	{
		// With no entries there is nothing to confirm.
		if (Entries.CountNullSafe() != 0)
		{
			SelectedEntry = (ItemSlot)Entries.LookupAt(SelectedIndex);
			if (SelectedEntry != null)
			{
				ObjectList list = new ObjectList();
				// OptionButtonOne is set up in the constructor with 7 and -1. Case 7 of
				// OnItemChanged keeps the current SelectedIndex when the index is -1.
				list.PushBack(OptionButtonOne);
				GameClient.DefaultMessageBox.OpenStandardMenu(list, 2, Strings.ConfirmSelection);
			}
		}
	}

	public InventoryPanel(ObjectList entries, int amount)
		: base(0, entries, Strings.InventoryTitle, 200, 180)
	{
		ownedAmount = amount;
		if (!GameClient.IsTouchMode)
		{
			if (AreaWidth > 160)
			{
				AreaWidth = 160;
			}
			// Once the width is clamped to 160, this gives OriginX = ViewportWidth - 80.
			OriginX = InputRouter.ViewportWidth - AreaWidth / 2;
		}
		RowOffset = 55;
		Padding = 53;
		// Height of the scrolling row band: AreaHeight minus the 55 header offset and a 10 margin.
		ContentWidth = AreaHeight - RowOffset - 10;
		Children.DropAll();
		if (!GameClient.IsTouchMode)
		{
			Children.PushBack(PrimaryButton);
		}
		// In touch mode the back button is placed by hand and kept out of Children. Render2 draws
		// it directly.
		if (GameClient.IsTouchMode)
		{
			BackButton.Place(OriginX + 20 + AreaWidth - 36, OriginY + 16 + 8, TextStyle.SheetA, "");
		}
		else
		{
			Children.PushBack(BackButton);
		}
		OptionButtonOne.Faction = 7;
		OptionButtonOne.Index = -1;
		for (int i = 0; i < Entries.CountNullSafe(); i++)
		{
			ItemSlot slot = (ItemSlot)Entries.LookupAt(i);
			Unit button;
			if (slot.Payload.Kind == 0)
			{
				button = new Unit(Strings.SelectLabel, 7, i, this);
			}
			else if (slot.Payload.Kind == 1)
			{
				button = new Unit(Strings.LinkedLabel, 8, i, this);
				button.SetStateAlert();
			}
			else
			{
				button = new Unit(Strings.LockedLabel, 9, i, this);
				button.SetStateIdle();
			}
			// Rows are 53 apart. Row 2 starts at OriginY + 55 + 106 + 28 = OriginY + 189.
			// UpdateSlots recomputes this every tick with the scroll offset subtracted.
			button.Place(OriginX + 150, OriginY + RowOffset + Padding * i + 28, FrameRenderer.TextureFrame54, button.Name);
			rowButtons.PushBack(button);
			if (buttonWidth == 0)
			{
				buttonWidth = button.HitWidth;
			}
		}
		ArrangeItemsBottomEdge(Children);
		// The scroll track runs down the right edge and spans the row band.
		scrollIndicator.SetPlacement(OriginX + AreaWidth - 20 + Spacing, OriginY + RowOffset - 1, ContentWidth - Spacing, 8809550);
	}

	public override void CreateCursorForRows()
	{
		// Total row height minus the visible band, plus 2. For example, 5 rows with a band of 115
		// give 265 - 115 + 2 = 152.
		int scrollRange = Entries.CountNullSafe() * Padding - ContentWidth + 2;
		Cursor = new LevelTracker(OriginX + 20, OriginY + GameClient.ButtonHeight, AreaWidth - 40, ContentWidth, 0, 0, scrollRange, true);
		// For index 3 with a band of 115, this passes 4 * 53 - 57 = 155, which puts the selected
		// row's bottom edge near mid-band.
		Cursor.SetLevelCeilingClamp((SelectedIndex + 1) * Padding - ContentWidth / 2);
	}

	public override void OnConfirm()
	{
		ObjectList list = new ObjectList();
		string text = Strings.ConfirmPrompt;
		if (Entries.CountNullSafe() > 0)
		{
			SelectedEntry = (ItemSlot)Entries.LookupAt(SelectedIndex);
			// Only in non-touch mode does the menu get the selected row's button. Otherwise it
			// opens with an empty list.
			if (SelectedEntry != null && !GameClient.IsTouchMode)
			{
				Unit button = (Unit)rowButtons.LookupAt(SelectedIndex);
				list.PushBack(button);
			}
		}
		GameClient.DefaultMessageBox.OpenStandardMenu(list, 2, text);
	}

	public override void DrawEntryTitle(CustomGuiRenderer canvas)
	{
		DrawFrame(canvas, OriginX, OriginY, AreaWidth, AreaHeight, AreaWidth, FrameRenderer.DefaultFrame);
		canvas.SetColorFromInt(ColorPrimary);
		canvas.DrawPlainRect(OriginX + 20, OriginY + 16, AreaWidth - 40, 16, 4, 4);
		FrameRenderer.DrawSurround(canvas, Label, OriginX + AreaWidth / 2, OriginY + 18, 2, 6, 5);
		FrameRenderer.DrawSurround(canvas, Strings.CurrencyName + " :", OriginX + AreaWidth / 2 - 2, OriginY + 37, 1, 1, 7);
		TextTheme.Preset06.DrawTextBlock(canvas, GameScreen3.FormatNumber(ownedAmount), OriginX + AreaWidth / 2 + 2, OriginY + 38, 0);
	}

	public override void Initialize()
	{
		base.Initialize();
		for (int i = 0; i < Entries.CountNullSafe(); i++)
		{
			((ItemSlot)Entries.LookupAt(i)).Payload.Initialize();
		}
		// Matches the indicator to the cursor, so Cursor must exist once base.Initialize has run.
		scrollIndicator.ApplyScaledOffsetJ(Cursor.TargetLevel, Cursor.MaxLevel);
	}

	public override void Render2(CustomGuiRenderer canvas)
	{
		// The next state is drawn first, underneath this panel.
		if (nextState != null)
		{
			nextState.Render2(canvas);
		}
		if (GameClient.CurrentScreen == GameClient.ServerSelectScreen)
		{
			return;
		}
		GameClient.ResetCanvasTransform(canvas);
		DrawEntryTitle(canvas);
		BackButton.Render2(canvas, BackButton.X, BackButton.Y);
		int left = OriginX + 20;
		int top = OriginY + RowOffset;
		DrawEntryTitle(canvas);
		if (ShowsIcon)
		{
			MessageWindow.IconSheet.DrawTile(GameClient.FrameCounter / 6 % MessageWindow.IconSheet.FrameCount, OriginX + AreaWidth / 2, top + Padding, 0, 3, canvas);
		}
		else
		{
			if (SelectedIndex >= 0)
			{
				DrawHeaderLine(canvas, left, top - 1, AreaWidth - 40);
			}
			for (int i = 0; i < Entries.CountNullSafe(); i++)
			{
				// A row is drawn only when its scrolled top lies within one Padding of the visible
				// band.
				if (top - Cursor.TargetLevel + Padding >= RowOffset + OriginY && top - Cursor.TargetLevel - Padding <= RowOffset + ContentWidth + OriginY)
				{
					ItemSlot entry = (ItemSlot)Entries.LookupAt(i);
					DrawEntryRow(canvas, entry, left, top, i, AreaWidth - 40);
				}
				// top advances for skipped rows too, so each row keeps its slot position.
				top += Padding;
			}
		}
		// Restarts the canvas frame so the indicator, children and ornament are drawn over the
		// rows.
		CustomGuiRenderer.Release(canvas);
		canvas.BeginFrame();
		GameClient.ResetCanvasTransform(canvas);
		if (Cursor.MaxLevel > 0)
		{
			scrollIndicator.DrawFrameS(canvas);
		}
		if (Children != null)
		{
			for (int j = 0; j < Children.CountNullSafe(); j++)
			{
				Unit child = (Unit)Children.LookupAt(j);
				child.Render2(canvas, child.X, child.Y);
			}
		}
		if (RightOrnament != null)
		{
			RightOrnament.Render2(canvas, RightOrnament.X, RightOrnament.Y);
		}
	}

	public override void DrawHeaderLine(CustomGuiRenderer canvas, int x, int y, int width)
	{
		canvas.SetColorFromInt(11936290);
		// The outline is 49 high around the 48-high row rectangle of the selected row.
		canvas.DrawBoxOutline(x - 1, y + SelectedIndex * Padding, width + 1, 49);
	}

	public override void OnItemChanged(int id, int index)
	{
		switch (id)
		{
		case 7:
			// An index of -1 keeps the current selection.
			if (index != -1)
			{
				SelectedIndex = index;
			}
			ItemSlot entry = (ItemSlot)Entries.LookupAt(SelectedIndex);
			MatchLobby.Instance = new MatchLobby(LayoutKind, entry);
			MatchLobby.Instance.EnterIdleFromState(GameClient.CurrentScreen);
			break;
		case 8:
			SelectedIndex = index;
			ItemSlot linkedEntry = (ItemSlot)Entries.LookupAt(SelectedIndex);
			GameActionSender.GetInstance().SendTwoSbyteC(1, (sbyte)linkedEntry.MessageId);
			break;
		case 9:
			SelectedIndex = index;
			ItemSlot lockedEntry = (ItemSlot)Entries.LookupAt(SelectedIndex);
			GameActionSender.GetInstance().SendTwoSbyteC(1, (sbyte)lockedEntry.MessageId);
			break;
		}
		// The base handler runs for every id, including those not listed here.
		base.OnItemChanged(id, index);
	}

	public override void DrawEntryRow(CustomGuiRenderer canvas, ItemSlot entry, int x, int y, int index, int width)
	{
		if (entry == null)
		{
			return;
		}
		canvas.SetColorFromInt(14203529);
		canvas.DrawRect(x, y, width, 48);
		canvas.SetColorFromInt(11506025);
		canvas.DrawRect(x + 2, y + 2, width - 4, 11);
		FrameRenderer.DrawTileWithShadow(canvas, Strings.PricePrefix + " " + GameScreen3.FormatNumber(entry.Payload.Price) + " " + Strings.CurrencyName, x + width / 2, y + 2, 2, 5);
		if (GameClient.IsTouchMode)
		{
			Unit button = (Unit)rowButtons.LookupAt(index);
			button.Render(canvas, button.X, button.Y);
		}
		// Touch mode subtracts the button width and a 5 gap before centring, and negative results
		// are clamped to 0.
		int offset = (GameClient.IsTouchMode ? ((width - itemWidth - buttonWidth - 5) / 2) : ((width - itemWidth) / 2));
		if (offset < 0)
		{
			offset = 0;
		}
		int rowHeight = 29;
		// Unselected rows, and selected rows that reach past the band edges, get a plain render.
		// Only a selected row fully inside the band is drawn clipped and highlighted.
		if (SelectedIndex != index || y - Cursor.TargetLevel + 16 <= OriginY + RowOffset || y - Cursor.TargetLevel + 16 + rowHeight >= OriginY + RowOffset + ContentWidth - Spacing)
		{
			entry.Payload.IsSelected = false;
			entry.Payload.Render2(canvas, x + offset, y + 2 + 14);
			return;
		}
		// Clips to the payload area, one row tall, for the highlighted render.
		canvas.SetClipRect(x + offset, y, itemWidth + 1, Padding);
		canvas.EndFrame();
		canvas.PlaceholderPaint(x + offset, y, itemWidth + 1, Padding);
		entry.Payload.IsSelected = true;
		entry.Payload.Render2(canvas, x + offset, y + 2 + 14);
		// Restarts the frame and redraws the title after the clipped drawing.
		CustomGuiRenderer.Release(canvas);
		canvas.BeginFrame();
		GameClient.ResetCanvasTransform(canvas);
		DrawEntryTitle(canvas);
	}

	public override void UpdateSlots()
	{
		// Ticks first so the TargetLevel used below is current for this frame.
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
			// Buttons follow the scroll by subtracting TargetLevel.
			int rowY = OriginY + RowOffset + Padding * j + 28 - Cursor.TargetLevel;
			((Unit)rowButtons.LookupAt(j)).MoveTo(OriginX + 150, rowY);
		}
		if (!GameClient.IsPointerClicked || Entries.CountNullSafe() <= 0 || !GameClient.IsMouseInArea(OriginX, OriginY + RowOffset, AreaWidth, ContentWidth))
		{
			return;
		}
		// Consumes the click so no other handler acts on it.
		GameClient.IsPointerClicked = false;
		// For example, a click 40 px below the band top with TargetLevel 100 gives (40 + 100) / 53
		// = row 2.
		int row = (GameClient.MouseY - (OriginY + RowOffset) + Cursor.TargetLevel) / Padding;
		if (row >= 0 && row < Entries.CountNullSafe())
		{
			// A first click selects the row, and a second click on the same row activates it.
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
	/// <summary>
	/// Runs the select action (id 7) for the given slot index.
	/// </summary>
	public void TriggerSlotAction07(int slotIndex) { OnItemChanged(7, slotIndex); }
}
