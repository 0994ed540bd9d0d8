public class SelectionMenu : GameState
{
	//this is the data array for the board
	private ObjectList entries = new ObjectList();

	//empty constructor
	public SelectionMenu()
	{
	}

	//this does screen input logic
	public override void HandleInput()
	{
		if (GameClient.CheckDirectionKey(0))
		{
			if (this.selectedIndex > 0)
			{
				this.selectedIndex--;
			}
			GameClient.ClearKeyGroupAlt(0);
		}
		else if (GameClient.CheckDirectionKey(2))
		{
			// On an empty list the bound is -1, so the index never moves.
			if (this.selectedIndex < this.entries.CountNullSafe() - 1)
			{
				this.selectedIndex++;
			}
			GameClient.ClearKeyGroupAlt(2);
		}
		base.HandleInput();
	}

	public void DrawSelector20(CustomGuiRenderer canvas, int x, int y)
	{
		// The frame state follows the position in the list: 3 for a single entry, 1 at the first,
		// 0 at the last, 2 in between. The count is tested first so a single entry gets 3 rather
		// than 1.
		sbyte state = 2;
		if (this.entries.CountNullSafe() == 1)
		{
			state = 3;
		}
		else if (this.selectedIndex == 0)
		{
			state = 1;
		}
		else if (this.selectedIndex == this.entries.CountNullSafe() - 1)
		{
			state = 0;
		}
		FrameRenderer.DrawPanel(canvas, x, y, this.width, this.height, state);
	}

	//this handles screen click input
	public override void UpdateSlots()
	{
		base.UpdateSlots();
		// Clearing the flag stops the right-half check below from also acting on the same click.
		if (GameClient.IsPointerClicked && GameClient.IsMouseInArea(0, 0, InputRouter.ViewportWidth, InputRouter.ScaledHeight))
		{
			GameClient.IsPointerClicked = false;
			if (this.selectedIndex > 0)
			{
				this.selectedIndex--;
			}
		}
		if (GameClient.IsPointerClicked && GameClient.IsMouseInArea(InputRouter.ViewportWidth, 0, InputRouter.ViewportWidth, InputRouter.ScaledHeight))
		{
			GameClient.IsPointerClicked = false;
			if (this.selectedIndex < this.entries.CountNullSafe() - 1)
			{
				this.selectedIndex++;
			}
		}
	}

	public override void Render2(CustomGuiRenderer canvas)
	{
		// The previous screen is drawn first so this menu paints over it.
		if (this.nextState != null)
		{
			this.nextState.Render2(canvas);
		}
		GameClient.ResetCanvasTransform(canvas);
		DrawSelector20(canvas, this.PositionX, this.PositionY);
		// The bounds check skips drawing an entry when the list is empty.
		if (this.selectedIndex >= 0 && this.selectedIndex < this.entries.CountNullSafe())
		{
			ItemSlot slot = (ItemSlot)this.entries.LookupAt(this.selectedIndex);
			DrawEntryFrame26(canvas, slot, this.PositionX, this.PositionY, this.width, this.height);
		}
		this.DrawSprites(canvas);
	}

	public static void DrawEntryFrame26(CustomGuiRenderer canvas, ItemSlot entry, int x, int y, int w, int h)
	{
		if (entry != null)
		{
			FrameRenderer.DrawSurround(canvas, entry.Target, x + w / 2, y + 102, 2, 0, 8);
			if (entry.Layout != null)
			{
				entry.Layout.DrawIcon(canvas, x + w / 2, y + 80, 0, false);
				NumberPainter.DrawTenBaseSeries(canvas, entry.Layout.OLIFAHOCFIP, x + w / 2 + 4, y + 130);
			}
		}
	}

	public override void OnItemChanged(int id, int index)
	{
		if (id == -1 && this.nextState != null)
		{
			// -1 is the id given to TextLabel, so pressing it sends the underlying screen back to
			// idle.
			this.nextState.EnterIdleFromState(this.nextState.nextState);
		}
	}

	public override void Initialize()
	{
		if (this.nextState != null)
		{
			this.nextState.Initialize();
		}
		base.Initialize();
	}

	//this causes a specific page to be passed into this
	public SelectionMenu(ObjectList list, sbyte mode, sbyte variant)
	{
		this.mode = mode;
		this.variant = variant;
		this.entries = list;
		this.width = FrameRenderer.MenuWidth;
		this.height = FrameRenderer.MenuHeight;
		// The left edge is this value minus half the width, e.g. 400 and 200 give 300.
		this.PositionX = InputRouter.ViewportWidth - this.width / 2;
		this.PositionY = InputRouter.ViewportHeight - this.height / 2;
		this.TextLabel = new Unit(Strings.CloseButtonText, -1, this);
		this.TextLabel = FrameRenderer.AlignPosition(this.TextLabel, 2);
		this.RightOrnament = this.TextLabel;
	}

	private sbyte mode;
	private sbyte variant;
	public static SelectionMenu ActiveMenu;
	//this is a button to exit this gui
	private Unit TextLabel;
	//this stores where the top left corner of this gui is located on the X axis
	private int PositionX;
	//this stores where the top left corner of this gui is located on the Y axis
	private int PositionY;
	//this stores how many pixels wide this gui is
	private int width;
	//this stores how many pixels tall this gui is
	private int height;
	//this stores the index of the selected item
	public int selectedIndex;
	public ObjectList EntryList { get { return entries; } set { entries = value; } }
}
