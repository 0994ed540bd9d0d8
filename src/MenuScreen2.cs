/// <summary>
/// A modal dialog screen, kept as a lazily created singleton, that draws over the screen in
/// nextState: a framed panel with two columns of six slots, two captions and an OK/cancel button
/// pair. In touch mode the buttons sit in widgets and get input and drawing here; otherwise they
/// become the left and right ornaments. Clicking a slot records its index and column, and the
/// buttons call back through OnItemChanged, which clears or starts BossAttack effects. UpdateItems
/// advances those effects and DrawLasers draws them.
/// </summary>
public class MenuScreen2 : GameState
{
	public ObjectList HeaderItems = new ObjectList();

	public ObjectList FooterItems = new ObjectList();

	/// <summary>
	/// BossAttack effects in flight. They are added by AddLaser, advanced and removed by
	/// UpdateItems, and all dropped when item -1 fires.
	/// </summary>
	private ObjectList effects = new ObjectList();

	public ObjectList widgets = new ObjectList();

	private int dialogX;

	private int dialogY;

	private int dialogWidth;

	private int dialogHeight;

	private int slotSize;

	private int columnOffset;

	/// <summary>
	/// Top-left corners of the six left-column slots; the right column reuses them shifted right by
	/// columnOffset.
	/// </summary>
	private int[] slotX;

	private int[] slotY;

	/// <summary>
	/// -1 means nothing is selected. It is set only in the constructor and by slot clicks in
	/// UpdateSlots.
	/// </summary>
	public sbyte SelectedIndex;

	public sbyte SelectedColumn;

	public Unit OkButton;

	public Unit CancelButton;

	public static MenuScreen2 instance;

	public static MenuScreen2 GetInstance()
	{
		if (instance == null)
		{
			instance = new MenuScreen2();
		}
		return instance;
	}

	public void UpdateItems()
	{
		for (int a = 0; a < effects.CountNullSafe(); a++)
		{
			ActorBase2 effect = (ActorBase2)effects.LookupAt(a);
			effect.AdvanceTicks();
			// An effect leaves the list once it reports IsActive. A Priority-75 effect first
			// starts a kind-53 effect whose start and end both sit at the center of right-column
			// slot 0.
			if (effect.IsActive)
			{
				if (effect.Priority == 75)
				{
					AddLaser(53, 0, slotX[0] + columnOffset + slotSize / 2, slotY[0] + slotSize / 2, slotX[0] + columnOffset + slotSize / 2, slotY[0] + slotSize / 2);
				}
				effects.UnlinkItem(effect);
				// Unlinking shifts the next item into index a, so stepping back keeps it from
				// being skipped.
				a--;
			}
		}
	}

	public override void UpdateSlots()
	{
		if (widgets != null)
		{
			for (int a = 0; a < widgets.CountNullSafe(); a++)
			{
				((Unit)widgets.LookupAt(a)).HandleInput();
			}
		}
		for (int b = 0; b < slotX.Length; b++)
		{
			if (GameClient.IsMouseDownInArea(slotX[b], slotY[b], slotSize, slotSize))
			{
				SelectedIndex = (sbyte)b;
				SelectedColumn = 0;
				// Clearing the flag consumes the click so later handlers do not act on it.
				GameClient.IsPointerClicked = false;
			}
			// Tested after the left column, so if both areas hold the pointer, column 1 wins.
			if (GameClient.IsMouseDownInArea(slotX[b] + columnOffset, slotY[b], slotSize, slotSize))
			{
				SelectedIndex = (sbyte)b;
				SelectedColumn = 1;
				GameClient.IsPointerClicked = false;
			}
		}
		base.UpdateSlots();
	}

	public override void Initialize()
	{
		// The screen beneath is initialized before this dialog's own effects are advanced.
		if (nextState != null)
		{
			nextState.Initialize();
		}
		UpdateItems();
	}

	public override void OnItemChanged(int itemId, int index)
	{
		switch (itemId)
		{
		// -1 is OkButton's id. It returns the screen beneath, or the main screen, to idle and
		// drops pending effects.
		case -1:
			if (nextState != null)
			{
				nextState.EnterIdleFromState(nextState.nextState);
			}
			else
			{
				GameClient.MainGameScreen.StartIdle();
			}
			effects.DropAll();
			break;
		// 0 is CancelButton's id. It starts a kind-75 effect at the center of left slot 0, which
		// UpdateItems later chains into a kind-53 one.
		case 0:
			AddLaser(75, 0, slotX[0] + slotSize / 2, slotY[0] + slotSize / 2, slotX[0] + slotSize / 2, slotY[0] + slotSize / 2);
			break;
		}
	}

	public void DrawSlotLayoutI(CustomGuiRenderer canvas)
	{
		DrawFrame(canvas, dialogX, dialogY - 17, dialogWidth, dialogHeight + 17, dialogWidth, FrameRenderer.DefaultFrame);
		canvas.SetColorFromInt(14203529);
		// Title bar, 120 wide and centered on the dialog, carrying the CancelDialogLabel caption.
		canvas.DrawPlainRect(dialogX + dialogWidth / 2 - 60, dialogY - 15 + 10, 120, 16, 4, 4);
		FrameRenderer.DrawSurround(canvas, Strings.CancelDialogLabel, dialogX + dialogWidth / 2, dialogY - 15 + 12, 2, 6, 5);
		for (int a = 0; a < slotX.Length; a++)
		{
			FrameRenderer.DrawPortrait(canvas, slotX[a], slotY[a], slotSize, slotSize, 1, 0);
			FrameRenderer.DrawPortrait(canvas, slotX[a] + columnOffset, slotY[a], slotSize, slotSize, 1, 0);
			if (SelectedIndex >= 0)
			{
				canvas.SetColorFromInt(16711680);
				if (SelectedColumn == 0)
				{
					canvas.DrawBoxOutline(slotX[SelectedIndex] + 1, slotY[SelectedIndex] + 1, slotSize - 2, slotSize - 2);
				}
				else
				{
					canvas.DrawBoxOutline(slotX[SelectedIndex] + 1 + columnOffset, slotY[SelectedIndex] + 1, slotSize - 2, slotSize - 2);
				}
			}
		}
		// Both captions sit under the bottom row, which is slotY[2], one under each column.
		FrameRenderer.DrawSurround(canvas, Strings.ResultLabel, slotX[0] + slotSize + 1, slotY[2] + slotSize + 5, 2, 6, 7);
		FrameRenderer.DrawSurround(canvas, Strings.ChanceCaption, slotX[0] + slotSize + 1 + columnOffset, slotY[2] + slotSize + 5, 2, 1, 7);
	}

	public void AddLaser(short kind, int variant, int startX, int startY, int endX, int endY)
	{
		BossAttack attack = new BossAttack(kind, (sbyte)variant, startX, startY, endX, endY, 0, null);
		effects.PushBack(attack);
	}

	public void DrawLasers(CustomGuiRenderer canvas, int layer)
	{
		for (int a = 0; a < effects.CountNullSafe(); a++)
		{
			((ActorBase2)effects.LookupAt(a)).DrawEffect(canvas);
		}
	}

	public MenuScreen2()
	{
		dialogWidth = 240;
		dialogHeight = 185;
		slotSize = 24;
		if (GameClient.IsTouchMode)
		{
			slotSize = 28;
		}
		if (dialogWidth > InputRouter.ScaledWidth)
		{
			dialogWidth = InputRouter.ScaledWidth;
		}
		// Keeps ButtonHeight clear above and below the dialog.
		if (dialogHeight > InputRouter.ScaledHeight - GameClient.ButtonHeight * 2)
		{
			dialogHeight = InputRouter.ScaledHeight - GameClient.ButtonHeight * 2;
		}
		// ViewportWidth and ViewportHeight serve as the center point, so the dialog is centered on
		// them.
		dialogX = InputRouter.ViewportWidth - dialogWidth / 2;
		dialogY = InputRouter.ViewportHeight - dialogHeight / 2 + 5;
		OkButton = new Unit(Strings.CloseButtonText, -1, this);
		CancelButton = new Unit(Strings.CancelDialogLabel, 0, this);
		if (GameClient.IsTouchMode)
		{
			OkButton.Place(dialogX + dialogWidth / 2 + 60, dialogY - 15 + 10 + 8, TextStyle.SheetA, "");
			CancelButton.Place(InputRouter.ViewportWidth, dialogY + dialogHeight + 8, null, Strings.CancelDialogLabel);
			widgets.PushBack(OkButton);
			widgets.PushBack(CancelButton);
		}
		else
		{
			OkButton.Name = Strings.CloseButtonText;
			OkButton.Place(InputRouter.ViewportWidth - GameClient.ButtonWidth / 2 - 18, dialogY + dialogHeight + 5 + GameClient.ButtonHeight, null, Strings.CloseButtonText);
			CancelButton.Place(InputRouter.ViewportWidth + GameClient.ButtonWidth / 2 + 18, dialogY + dialogHeight + 5 + GameClient.ButtonHeight, null, Strings.CancelDialogLabel);
			RightOrnament = CancelButton;
			LeftOrnament = OkButton;
		}
		slotX = new int[6];
		slotY = new int[6];
		for (int i = 0; i < slotX.Length; i++)
		{
			if (i < slotX.Length / 2)
			{
				// With width 240 and slotSize 24, slots 0-2 sit at dialogX+38 and slots 3-5 at
				// dialogX+65. With height 185, rows fall at dialogY+30, +57 and +84.
				slotX[i] = dialogX + dialogWidth / 5 - 10;
				slotY[i] = dialogY + dialogHeight / 6 + (slotSize + 3) * i;
			}
			else
			{
				slotX[i] = dialogX + dialogWidth / 5 + 3 + slotSize - 10;
				slotY[i] = dialogY + dialogHeight / 6 + (slotSize + 3) * (i - 3);
			}
		}
		SelectedIndex = -1;
		// With width 240, the right column is shifted 107 pixels to the right.
		columnOffset = dialogWidth / 2 - 13;
	}

	public override bool CanStartGuard()
	{
		// When the base check fails, the OK button is engaged instead. The method returns false
		// either way.
		if (!base.CanStartGuard() && OkButton != null)
		{
			OkButton.Engage();
		}
		return false;
	}

	public override void Render2(CustomGuiRenderer canvas)
	{
		// The underlying screen is drawn first, so the dialog appears over it.
		if (nextState != null)
		{
			nextState.Render2(canvas);
		}
		GameClient.ResetCanvasTransform(canvas);
		DrawSlotLayoutI(canvas);
		// Widgets only has entries in touch mode, and they are drawn only while the client is
		// idle.
		if (widgets != null && GameClient.IsIdle())
		{
			for (int a = 0; a < widgets.CountNullSafe(); a++)
			{
				Unit unit = (Unit)widgets.LookupAt(a);
				unit.Render(canvas, unit.X, unit.Y);
			}
		}
		DrawLasers(canvas, 0);
		base.Render2(canvas);
	}
}
