/*
 * Shows a scrollable list of ItemSlot entries from Messages, where each row is ColorIndex pixels
 * tall (30 once OnBoundsChanged runs). OnBoundsChanged must run first, because it sets the
 * geometry and creates the Scroller and both buttons, and the UpdateScrollRange methods use
 * Scroller without a null check. HandleInput and UpdateSlots move the selection with keys or a
 * pointer click. A click also engages selectButton or refreshButton, which reach OnItemChanged as
 * action 0 or 1. Action 0 opens the selected slot as a pending dialog; action 1 sends a request
 * and starts the static FlashFrames countdown. While that countdown is positive, Render2 draws an
 * animated icon instead of the rows.
 */
using System;

public class ItemMenuPanel : ChatMessage
{
	private Unit selectButton;

	private Unit refreshButton;

	private int firstVisibleRow;

	private int lastVisibleRow;

	/// <summary>
	/// Shared by every instance. It is set to 40 by the refresh action, lowered by one per
	/// Initialize call and zeroed by OnBlur.
	/// </summary>
	public static int FlashFrames;

	/// <summary>
	/// Only raises MaxLevel when content overflows the height by more than 1 pixel, otherwise
	/// leaving it alone; e.g. 8 items × 30 − 200 = 40 becomes the new MaxLevel.
	/// </summary>
	public void UpdateScrollRangeTop()
	{
		int num = Messages.GetItemCount() * ColorIndex - Height;
		if (num > 1)
		{
			Scroller.MaxLevel = num;
		}
	}

	public void UpdateScrollRangeMiddle()
	{
		int num = Messages.GetItemCount() * ColorIndex - Height;
		if (num > 0)
		{
			Scroller.MaxLevel = num;
		}
	}

	private void OpenSelectedItem()
	{
		// Rejects a negative offset and an empty list, so GetItemAt is never called out of range.
		if (ScrollOffset >= 0 && ScrollOffset < Messages.GetItemCount())
		{
			GameClient.SetPendingDialog(new ActionMenuPanel3((ItemSlot)Messages.GetItemAt(ScrollOffset)));
		}
	}

	public ItemMenuPanel(string title, sbyte kind)
		: base(title, kind)
	{
	}

	public void UpdateScrollRangeBottom()
	{
		int num = Messages.GetItemCount() * ColorIndex - Height;
		if (num > 0)
		{
			Scroller.MaxLevel = num;
		}
	}

	public override void OnBoundsChanged(int x, int y, int width, int height, int padding, int frame)
	{
		PosX = x;
		PosY = y;
		LineWidth = width;
		Height = height;
		Padding = padding;
		Frame = frame;
		ColorIndex = 30;
		// The maximum can be negative for short lists, since it is not clamped here as it is in
		// the RefreshScrollRange methods.
		Scroller = new LevelTracker(x, y, width, height, ColorIndex, 0, Messages.GetItemCount() * ColorIndex - height, true);
		selectButton = new Unit(Strings.MenuButtonLabel, 0, this);
		refreshButton = new Unit(Strings.RefreshButtonLabel, 1, this);
		// In touch mode the buttons are not attached as ornaments, but selectButton still becomes
		// the AttackButton.
		if (!GameClient.IsTouchMode)
		{
			BottomOrnament = selectButton;
			LeftOrnament = refreshButton;
		}
		AttackButton = selectButton;
	}

	public override void OnBlur()
	{
		FlashFrames = 0;
	}

	public override void Initialize()
	{
		Scroller.GlideTowardTargetFast();
		if (FlashFrames > 0)
		{
			FlashFrames--;
		}
	}

	public override void HandleInput()
	{
		// Kept so the view only scrolls when the selection actually moved.
		int previousIndex = ScrollOffset;
		// Key 2 moves up and stops at 0, while key 8 moves down and stops at the last row. Each
		// key is cleared once handled, and at most one of them acts per call.
		if (GameClient.KeyDownBuffer[2])
		{
			GameClient.ClearKeyDown(2);
			if (ScrollOffset > 0)
			{
				ScrollOffset--;
			}
		}
		else if (GameClient.KeyDownBuffer[8])
		{
			GameClient.ClearKeyDown(8);
			if (ScrollOffset < Messages.GetItemCount() - 1)
			{
				ScrollOffset++;
			}
		}
		if (previousIndex != ScrollOffset)
		{
			ScrollToSelection();
		}
		base.HandleInput();
		HandleMenuInput2();
	}

	public void UpdateScrollRangeFiltered()
	{
		int num = Messages.GetItemCount() * ColorIndex - Height;
		if (num > 1)
		{
			Scroller.MaxLevel = num;
		}
	}

	/// <summary>
	/// Creates the Scroller lazily, or otherwise floors MaxLevel at 1.
	/// </summary>
	public void RefreshScrollRange()
	{
		if (Scroller == null)
		{
			Scroller = new LevelTracker(PosX, PosY, LineWidth, Height, ColorIndex, 1, Messages.GetItemCount() * ColorIndex - Height, true);
			return;
		}
		Scroller.MaxLevel = Messages.GetItemCount() * ColorIndex - Height;
		if (Scroller.MaxLevel < 1)
		{
			Scroller.MaxLevel = 1;
		}
	}

	public override void Render2(CustomGuiRenderer canvas)
	{
		canvas.SetClipRect(PosX - Padding, PosY - 2, LineWidth + Padding * 2, Height + 2);
		canvas.EndFrame();
		canvas.PlaceholderPaint(PosX - Padding, PosY - 2, LineWidth + Padding * 2, Height + 2);
		// Shifts drawing up by the scroll level, so row i, drawn at PosY + i × ColorIndex, appears
		// scrolled.
		canvas.AddOffsetToggle(0, -Scroller.TargetLevel);
		firstVisibleRow = 0;
		lastVisibleRow = 0;
		if (Messages != null)
		{
			// Equals one past the last index, and the range check inside the loop skips that extra
			// index.
			lastVisibleRow = Messages.GetItemCount();
		}
		if (FlashFrames > 0)
		{
			// Cycles through the sheet's columns, moving on every 6 frames, centred in the panel;
			// the rows are skipped for the whole flash.
			MessageWindow.IconSheet.DrawTile(GameClient.FrameCounter / 6 % MessageWindow.IconSheet.Columns, PosX + LineWidth / 2, PosY + Height / 2, 0, CustomGuiRenderer.AlignVCenter | CustomGuiRenderer.AlignHCenter, canvas);
			CustomGuiRenderer.Release(canvas);
			canvas.BeginFrame();
			base.Render2(canvas);
			return;
		}
		for (int i = firstVisibleRow; i <= lastVisibleRow; i++)
		{
			if (i >= Messages.GetItemCount() || i < 0)
			{
				continue;
			}
			ItemSlot slot = (ItemSlot)Messages.GetItemAt(i);
			int num = PosY + i * ColorIndex;
			// Style 5 marks slots whose Target equals the current screen's Name, and style 4
			// everything else; the same value picks the accent colour.
			sbyte b = (sbyte)((slot.Target.CompareTo(GameScreen.Current2.Name) == 0) ? 5 : 4);
			DrawBubble(canvas, b, -1, 0, ColorIndex - 2, num, i == ScrollOffset);
			// The row is widened by 2 pixels on each side, so right-side items are placed from
			// PosX + LineWidth + 2.
			int num2 = PosX - 2;
			int num3 = LineWidth + 4;
			canvas.DrawSpriteScaled(FrameRenderer.FillSprite26, num2 + num3 - 47, num - 1 + 2, 0);
			canvas.SetColorFromInt(GetAccentColor(b));
			canvas.DrawRect(num2 + num3 - 51, num - 1 + 17, 22, 9);
			canvas.DrawSpriteScaled(FrameRenderer.FillSprite27, num2 + num3 - 28, num - 1 + 1, 0);
			FrameRenderer.DrawSurround(canvas, slot.Target, PosX + Padding * 2 + 16, num + Padding / 2, 0, 0, 7);
			TextTheme.Preset09.DrawTextBlock(canvas, slot.GetKindLabel(slot.Mode), PosX + Padding * 2 + 16 + 6, num + GameClient.RowHeight - 1, 0);
			object obj = slot.Stock;
			TextTheme.Flat.DrawTextBlock(canvas, ((obj != null) ? obj.ToString() : null) ?? "", PosX - 2 + LineWidth + 4 - 40, num + 15, 2);
			obj = slot.Slot;
			TextTheme.Preset04.DrawTextBlock(canvas, ((obj != null) ? obj.ToString() : null) ?? "", PosX - 2 + LineWidth + 4 - 15, num + 7, 2);
			Actor3.DrawFigure(canvas, slot.Left, slot.Top, slot.Right, PosX + Padding * 2 + 2, num + Padding + 45, 2);
			FrameRenderer.TextureFrame13.DrawTile(slot.Lifetime, PosX + Padding * 2 + 16 + 1, num + Padding + GameClient.RowHeight, 0, 3, canvas);
		}
		// The canvas is released and a frame begun before the base render, in the same order as
		// the flash path.
		CustomGuiRenderer.Release(canvas);
		canvas.BeginFrame();
		base.Render2(canvas);
	}

	private void ScrollToSelection()
	{
		// Places the selected row a quarter of the height below the top; e.g. offset 5, row 30,
		// height 200 gives 150 − 50 = 100.
		int num = ScrollOffset * ColorIndex - Height / 4;
		Scroller.SetLevelCeilingClamp(num);
	}

	public void RefreshScrollRangeClamped()
	{
		if (Scroller == null)
		{
			// Creates a Scroller whose last argument is false, or otherwise floors MaxLevel at 0.
			Scroller = new LevelTracker(PosX, PosY, LineWidth, Height, ColorIndex, 0, Messages.GetItemCount() * ColorIndex - Height, false);
			return;
		}
		Scroller.MaxLevel = Messages.GetItemCount() * ColorIndex - Height;
		if (Scroller.MaxLevel < 0)
		{
			Scroller.MaxLevel = 0;
		}
	}

	public void RefreshScrollRangeMinOne()
	{
		if (Scroller == null)
		{
			Scroller = new LevelTracker(PosX, PosY, LineWidth, Height, ColorIndex, 1, Messages.GetItemCount() * ColorIndex - Height, false);
			return;
		}
		Scroller.MaxLevel = Messages.GetItemCount() * ColorIndex - Height;
		if (Scroller.MaxLevel < 1)
		{
			Scroller.MaxLevel = 1;
		}
	}

	public override void OnItemChanged(int action, int index)
	{
		switch (action)
		{
		case 0:
			OpenSelectedItem();
			break;
		case 1:
			// Sends code 17 with empty arguments, then starts a 40-frame flash; any other action
			// number is ignored.
			GameActionSender.GetInstance().SendTypedStringItemB(17, "", 0, 0);
			FlashFrames = 40;
			break;
		}
	}

	public void RefreshScrollRangeFromBottom()
	{
		if (Scroller == null)
		{
			Scroller = new LevelTracker(PosX, PosY, LineWidth, Height, ColorIndex, 1, Messages.GetItemCount() * ColorIndex - Height, true);
			return;
		}
		Scroller.MaxLevel = Messages.GetItemCount() * ColorIndex - Height;
		// Any value below 1, including 0, becomes 0.
		if (Scroller.MaxLevel < 1)
		{
			Scroller.MaxLevel = 0;
		}
	}

	public void UpdateScrollRangeAll()
	{
		int num = Messages.GetItemCount() * ColorIndex - Height;
		if (num > 0)
		{
			Scroller.MaxLevel = num;
		}
	}

	public override void UpdateSlots()
	{
		Scroller.TickPrimary();
		if (GameClient.IsPointerClicked && Messages.GetItemCount() > 0 && GameClient.IsMouseInArea(PosX, PosY, LineWidth, Height))
		{
			GameClient.IsPointerClicked = false;
			// Converts the click into a row; e.g. a click 75 pixels below PosY with TargetLevel 60
			// gives 135 / 30 = row 4, which is then selected and opened.
			int num = (GameClient.MouseY - PosY + Scroller.TargetLevel) / ColorIndex;
			if (num >= 0 && num < Messages.GetItemCount())
			{
				ScrollOffset = num;
				selectButton.Engage();
			}
		}
		// When the list is scrolled more than one row above its top and no flash is running, a
		// click engages refresh and is consumed.
		if (GameClient.IsPointerClicked && Scroller.TargetLevel < -ColorIndex && FlashFrames <= 0)
		{
			refreshButton.Engage();
			GameClient.IsPointerClicked = false;
		}
	}

	public void RefreshScrollRangeFromTop()
	{
		// Floors MaxLevel at 1, with the same lazy creation as RefreshScrollRange except that the
		// sixth argument is 0.
		if (Scroller == null)
		{
			Scroller = new LevelTracker(PosX, PosY, LineWidth, Height, ColorIndex, 0, Messages.GetItemCount() * ColorIndex - Height, true);
			return;
		}
		Scroller.MaxLevel = Messages.GetItemCount() * ColorIndex - Height;
		if (Scroller.MaxLevel < 1)
		{
			Scroller.MaxLevel = 1;
		}
	}

	public void RefreshScrollRangeFromStart()
	{
		if (Scroller == null)
		{
			Scroller = new LevelTracker(PosX, PosY, LineWidth, Height, ColorIndex, 0, Messages.GetItemCount() * ColorIndex - Height, true);
			return;
		}
		// Identical to RefreshScrollRangeFromTop except that the floor here is 0.
		Scroller.MaxLevel = Messages.GetItemCount() * ColorIndex - Height;
		if (Scroller.MaxLevel < 0)
		{
			Scroller.MaxLevel = 0;
		}
	}
}
