/// <summary>
/// Shows the shared static itemCatalog as a scrolling list of 48-pixel rows, each drawn by
/// DrawBlankRowEntry. Pointer clicks and the up/down keys set ScrollOffset, and the select action
/// opens a MemberListItem dialog for that row. The refresh action, or pulling the list down past
/// its top and releasing, sends a byte through GameActionSender and sets transitionFrames to 40.
/// While it is above zero, Render2 draws a spinner instead of rows, until Initialize counts it down
/// or OnBlur clears it. OnBoundsChanged must run first, since it creates the Scroller and both
/// buttons.
/// </summary>
public class ItemListScreen : ChatMessage
{
	/// <summary>
	/// Static, so every instance of the screen shows the same rows.
	/// </summary>
	public static ObjectList itemCatalog = new ObjectList();

	/// <summary>
	/// Any value above zero hides the rows in Render2 and blocks pull-to-refresh in UpdateSlots.
	/// </summary>
	public static int transitionFrames = 0;

	private Unit selectButton;

	private Unit refreshButton;

	private int drawnRowCount;

	private int itemCount;

	private void ScrollToSelection()
	{
		// Puts the selected row a quarter of the view below the top: with ScrollOffset 5, 48-pixel
		// rows and Height 200, the ceiling is 240 - 50 = 190.
		this.Scroller.SetLevelCeilingClamp(this.ScrollOffset * this.ColorIndex - this.Height / 4);
	}

	/// <summary>
	/// The ids match the buttons built in OnBoundsChanged: 0 for select, 1 for refresh; other ids
	/// do nothing.
	/// </summary>
	public override void OnItemChanged(int actionId, int index)
	{
		int num = actionId;
		if (num != 0)
		{
			if (num != 1)
			{
				return;
			}
			GameActionSender.GetInstance().SendByte(2);
			ItemListScreen.transitionFrames = 40;
		}
		else
		{
			this.OpenSelectedItem();
		}
	}

	public override void Render2(CustomGuiRenderer canvas)
	{
		canvas.SetClipRect(this.PosX - this.Padding, this.PosY - 2, this.LineWidth + this.Padding * 2, this.Height + 2);
		canvas.EndFrame();
		canvas.PlaceholderPaint(this.PosX - this.Padding, this.PosY - 2, this.LineWidth + this.Padding * 2, this.Height + 2);
		// Shifts drawing by the scroll position, so the rows below are laid out in list
		// coordinates.
		canvas.AddOffsetToggle(0, -this.Scroller.TargetLevel);
		this.drawnRowCount = 0;
		this.itemCount = 0;
		if (ItemListScreen.itemCatalog != null)
		{
			this.itemCount = ItemListScreen.itemCatalog.CountNullSafe();
		}
		// While loading, only the spinner is drawn and the method returns before the rows and
		// base.Render2, releasing the clip and scroll offset itself.
		if (ItemListScreen.transitionFrames > 0)
		{
			MessageWindow.IconSheet.DrawFrame((int)(GameClient.FrameCounter / 6 % (long)MessageWindow.IconSheet.Columns), this.PosX + this.LineWidth / 2, this.PosY + this.Height / 2, 0, CustomGuiRenderer.AlignVCenter | CustomGuiRenderer.AlignHCenter, canvas);
			CustomGuiRenderer.Release(canvas);
			canvas.BeginFrame();
			GameClient.ResetCanvasTransform(canvas);
			return;
		}
		// Row i starts i * ColorIndex below PosY and reaches 2 pixels past each side of LineWidth.
		for (int i = 0; i < ItemListScreen.itemCatalog.CountNullSafe(); i++)
		{
			int rowY = this.PosY + i * this.ColorIndex;
			int rowX = this.PosX - 2;
			int rowWidth = this.LineWidth + 4;
			ItemSlot slot = (ItemSlot)ItemListScreen.itemCatalog.LookupAt(i);
			this.DrawBlankRowEntry(canvas, slot, rowX, rowY, i, rowWidth);
		}
		CustomGuiRenderer.Release(canvas);
		canvas.BeginFrame();
		base.Render2(canvas);
	}

	public ItemListScreen(string title, sbyte kind) : base(title, kind)
	{
	}

	public override void Initialize()
	{
		this.Scroller.GlideTowardTargetFast();
		if (ItemListScreen.transitionFrames > 0)
		{
			ItemListScreen.transitionFrames--;
		}
	}

	public override void OnBlur()
	{
		ItemListScreen.transitionFrames = 0;
	}

	public override void UpdateSlots()
	{
		this.Scroller.TickPrimary();
		if (GameClient.IsPointerClicked && ItemListScreen.itemCatalog.CountNullSafe() > 0 && GameClient.IsMouseInArea(this.PosX, this.PosY, this.LineWidth, this.Height))
		{
			GameClient.IsPointerClicked = false;
			// Maps the click to a row in list coordinates: with PosY 100, MouseY 220, TargetLevel
			// 50 and 48-pixel rows, (220 - 100 + 50) / 48 = 3.
			int num = (GameClient.MouseY - this.PosY + this.Scroller.TargetLevel) / this.ColorIndex;
			if (num >= 0 && num < ItemListScreen.itemCatalog.CountNullSafe())
			{
				this.ScrollOffset = num;
				this.selectButton.Engage();
			}
		}
		// A TargetLevel below minus one row means the list was pulled down past its top.
		if (GameClient.IsPointerReleased && this.Scroller.TargetLevel < -this.ColorIndex && ItemListScreen.transitionFrames <= 0)
		{
			this.refreshButton.Engage();
			GameClient.IsPointerReleased = false;
		}
	}

	public override void HandleInput()
	{
		int previousIndex = this.ScrollOffset;
		// Key 2 moves the selection up and key 8 moves it down, each clamped to the list. Clearing
		// the key makes one press move one row.
		if (GameClient.KeyDownBuffer[2])
		{
			GameClient.ClearKeyDown(2);
			if (this.ScrollOffset > 0)
			{
				this.ScrollOffset--;
			}
		}
		else if (GameClient.KeyDownBuffer[8])
		{
			GameClient.ClearKeyDown(8);
			if (this.ScrollOffset < ItemListScreen.itemCatalog.CountNullSafe() - 1)
			{
				this.ScrollOffset++;
			}
		}
		if (previousIndex != this.ScrollOffset)
		{
			this.ScrollToSelection();
		}
		base.HandleInput();
		this.HandleMenuInput2();
	}

	public void DrawBlankRowEntry(CustomGuiRenderer canvas, ItemSlot item, int x, int y, int index, int width)
	{
		// Null slots leave their row blank. The 40-pixel frame leaves an 8-pixel gap inside each
		// 48-pixel row.
		if (item != null)
		{
			FrameRenderer.DrawPortrait(canvas, x, y, width - 1, 40, 1, 3);
			FrameRenderer.DrawPortrait(canvas, x + 45, y + 2, width - 42 - 10, 14, 1, 1);
			TextTheme.Preset06.DrawTextBlock(canvas, item.Label, x + 45 + (width - 52) / 2, y + 3, 2);
			TextTheme.Preset04.DrawTextBlock(canvas, item.Target, x + 45 + (width - 52) / 2, y + 22, 2);
			canvas.DrawSpriteScaled(FrameRenderer.FillSprite32, x + 4 + 16, y + 4 + 16, 3);
			Actor3.DrawFigure(canvas, item.Left, item.Top, item.Right, x + 2 + 16, y + 54, 0);
			FrameRenderer.TextureFrame13.DrawFrame(item.Lifetime, x + 45 + (width - 52) / 10, y + 22 + 6, 0, 3, canvas);
			canvas.DrawSpriteScaled(FrameRenderer.FillSprite27, x + 45 + (width - 52) / 5 * 4 + 5, y + 22 - 5, 0);
			TextTheme.Preset04.DrawTextBlock(canvas, item.Slot.ToString() ?? "", x + 45 + (width - 52) / 5 * 4 + 18, y + 22 + 2, 2);
		}
	}

	private void OpenSelectedItem()
	{
		// An empty catalog or an out-of-range selection opens nothing.
		if (this.ScrollOffset >= 0 && this.ScrollOffset < ItemListScreen.itemCatalog.CountNullSafe())
		{
			GameClient.SetPendingDialog(new MemberListItem((ItemSlot)ItemListScreen.itemCatalog.LookupAt(this.ScrollOffset)));
		}
	}

	public override void OnBoundsChanged(int x, int y, int width, int height, int padding, int frame)
	{
		this.PosX = x;
		this.PosY = y;
		this.LineWidth = width;
		this.Height = height;
		this.Padding = padding;
		this.Frame = frame;
		this.ColorIndex = 48;
		// The count * 48 - height value is taken from the catalog size at this call: 10 items in a
		// 200-pixel view give 480 - 200 = 280.
		this.Scroller = new LevelTracker(x, y, width, height, this.ColorIndex, 0, ItemListScreen.itemCatalog.CountNullSafe() * this.ColorIndex - height, true);
		this.selectButton = new Unit(Strings.Select, 0, this);
		this.refreshButton = new Unit(Strings.Refresh, 1, this);
		// The select button is the AttackButton in both modes. Outside touch mode, both buttons
		// also fill the ornament slots.
		if (!GameClient.IsTouchMode)
		{
			this.BottomOrnament = this.selectButton;
			this.LeftOrnament = this.refreshButton;
		}
		this.AttackButton = this.selectButton;
	}
}
