/// <summary>
/// Shows a details panel for one ItemSlot (figure, target name, kind label, and slot, stock, cost,
/// frame and tint values) above a column of action buttons, and turns button presses into requests
/// or further menus. The constructor picks the buttons by whether the slot's Target matches the
/// player's Target and by Actor.TradeLimit, and gives each Unit an action number that comes back
/// through OnItemChanged. That switch sends a request through GameActionSender, clears the overlay,
/// or opens a submenu or dialog whose Units loop back into the same switch with new numbers.
/// Initialize runs each update: either the close animation, or scrolling, input and slot updates.
/// </summary>
public class ActionMenuPanel3 : MessageWindow
{
	/// <summary>
	/// Set once in the constructor; its Target and MessageId go into the targeted requests, and
	/// Render2 draws its values.
	/// </summary>
	private ItemSlot slot;
	/// <summary>
	/// The buttons from here to roleButton are created only for another player's slot, which is the
	/// only case where the more button (action 2) appears to show them.
	/// </summary>
	private Unit moreButton;
	private Unit targetActionButton;
	private Unit roleButton;
	private Unit requestButton;
	private Unit chatButton;
	private Unit clearInviteButton;
	private Unit idActionButton;
	private Unit selfActionButton;
	private Unit frameButton;
	private Unit inventoryButton;
	private Unit inputButton;
	private Unit toggleButton;
	/// <summary>
	/// Created the first time action 15 runs and then kept, so later openings only clear its text;
	/// action 16 reads the typed text from it.
	/// </summary>
	private SelectionPanel inputPanel;
	/// <summary>
	/// Width of the filled bar drawn behind the title in Render2, centred on the panel.
	/// </summary>
	private int titleWidth = 120;
	/// <summary>
	/// Dispatches on the action number of the engaged Unit; index is that Unit's extra value and
	/// only action 13 uses it. Unlisted numbers do nothing.
	/// </summary>
	public override void OnItemChanged(int action, int index)
	{
		switch (action)
		{
		default:
			return;
		case 1:
			GameClient.ClearOverlayState();
			return;
		case 2:
		{
			// Chat, clear invite and id action are always listed; role and target action are added
			// only when TradeLimit is 0 or 1.
			ObjectList subMenu = new ObjectList();
			subMenu.PushBack(chatButton);
			subMenu.PushBack(clearInviteButton);
			subMenu.PushBack(idActionButton);
			if (Actor.TradeLimit == 0 || Actor.TradeLimit == 1)
			{
				subMenu.PushBack(roleButton);
				subMenu.PushBack(targetActionButton);
			}
			GameClient.DefaultMessageBox.OpenStandardMenu(subMenu, 2, slot.Target);
			return;
		}
		case 3:
			// Action 3 belongs to the confirm button of the dialog opened by action 10, so this
			// request is sent only after the user confirms.
			GameActionSender.GetInstance().SendTypedStringItemB(1, slot.Target, (short)slot.MessageId, 0);
			GameClient.ClearOverlayState();
			return;
		case 4:
			GameActionSender.GetInstance().SendTypedStringItemB(2, slot.Target, (short)slot.MessageId, 0);
			return;
		case 5:
			GameClient.MainGameScreen.SendChatMessage(slot.Target);
			return;
		case 6:
			GameClient.MainGameScreen.ClearPlayerInvite(slot.Target);
			return;
		case 7:
			GameActionSender.GetInstance().SendByteAndInt(0, slot.MessageId);
			return;
		case 8:
		{
			ObjectList roleMenu = new ObjectList();
			// TradeLimit 0 offers levels 1, 2 and 10, TradeLimit 1 offers 2 and 10, and any other
			// value gives an empty menu. Each option carries action 13 with its level as index, so
			// picking level 10 reaches case 13 with index 10.
			if (Actor.TradeLimit == 0)
			{
				Unit roleOption1 = new Unit(Strings.RoleLevel1, 13, 1, this);
				Unit roleOption2 = new Unit(Strings.RoleLevel2, 13, 2, this);
				Unit roleOption10 = new Unit(Strings.RoleLevel10, 13, 10, this);
				roleMenu.PushBack(roleOption1);
				roleMenu.PushBack(roleOption2);
				roleMenu.PushBack(roleOption10);
			}
			if (Actor.TradeLimit == 1)
			{
				Unit roleOption2 = new Unit(Strings.RoleLevel2, 13, 2, this);
				Unit roleOption10 = new Unit(Strings.RoleLevel10, 13, 10, this);
				roleMenu.PushBack(roleOption2);
				roleMenu.PushBack(roleOption10);
			}
			GameClient.DefaultMessageBox.OpenStandardMenu(roleMenu, 2, slot.Target);
			return;
		}
		case 9:
			// Reached from the confirm button of action 11's dialog; it sends an empty target
			// string instead of the slot's Target.
			GameActionSender.GetInstance().SendTypedStringItemB(4, "", (short)slot.MessageId, 0);
			GameClient.ClearOverlayState();
			return;
		case 10:
			GameClient.ShowDialog(Strings.ConfirmPrefix + slot.Target + " " + Strings.ConfirmSuffix, new Unit(Strings.TargetActionLabel, 3, this), true);
			return;
		case 11:
			GameClient.ShowDialog(Strings.ConfirmPrefix + Strings.ConfirmSuffix, new Unit(Strings.SelfActionLabel, 9, this), true);
			return;
		case 12:
			GameActionSender.GetInstance().SendTypedStringItemB(15, "", 0, 0);
			GameClient.ClearOverlayState();
			return;
		case 13:
			GameActionSender.GetInstance().SendTypedStringItemB(3, slot.Target, (short)slot.MessageId, (sbyte)index);
			return;
		case 14:
		{
			// The overlay is cleared before a new secondary tab screen replaces the old one. That
			// screen gets a single combat-screen tab over the clan inventory list, whose controls
			// are created before the tab list is bound. The tab is then selected, and the screen
			// leaves the current screen before it is made active.
			GameClient.ClearOverlayState();
			GameClient.SecondaryTabs = new TabScreen(TextStyle.PanelLeft, 0);
			ObjectList tabs = new ObjectList();
			GameClient.SecondaryTabs.IsFocused = true;
			GameClient.SecondaryCombatMenu = new CombatScreen(Strings.InventoryTitle, Actor.ClanInventoryList, 4, TextStyle.PanelLeft);
			GameClient.SecondaryCombatMenu.CreateControls();
			tabs.PushBack(GameClient.SecondaryCombatMenu);
			GameClient.SecondaryTabs.BindTabListFirstAlt(tabs);
			GameClient.SecondaryTabs.SelectedIndex = 0;
			GameClient.SecondaryTabs.EnterIdleFromState(GameClient.CurrentScreen);
			GameClient.SecondaryTabs.ActiveState = 1;
			GameClient.SecondaryTabs.SelectTabAtCurrentIndex();
			return;
		}
		case 15:
			if (inputPanel == null)
			{
				inputPanel = new SelectionPanel();
				Unit sendButton = new Unit(Strings.SendLabel, 16, this);
				inputPanel.ShowTextMessage(Strings.InputPrompt, sendButton, false, Strings.InputTitle);
			}
			else
			{
				// A reused panel keeps its old text unless it is cleared here.
				inputPanel.InputField.SetText("");
			}
			GameClient.SetPendingDialog(inputPanel);
			return;
		case 16:
			// Only the send button built in action 15 carries action 16, so inputPanel has been
			// created by the time this runs.
			GameActionSender.GetInstance().SendSbyteString(1, inputPanel.InputField.GetText());
			GameClient.ClearOverlayState();
			return;
		case 17:
			GameActionSender.GetInstance().SendSbyteK(-95, 1);
			return;
		}
	}
	public override void HandleInput()
	{
		// Directions 0 and 2 move the selection with wraparound: with three children, moving up
		// from 0 lands on 2, and moving down from 2 lands on 0.
		if (GameClient.CheckDirectionKey(0))
		{
			if (SelectedIndex > 0)
			{
				SelectedIndex--;
			}
			else
			{
				SelectedIndex = Children.CountNullSafe() - 1;
			}
			GameClient.ClearKeyGroupAlt(0);
		}
		else if (GameClient.CheckDirectionKey(2))
		{
			if (SelectedIndex < Children.CountNullSafe() - 1)
			{
				SelectedIndex++;
			}
			else
			{
				SelectedIndex = 0;
			}
			GameClient.ClearKeyGroupAlt(2);
		}
		else if (GameClient.KeyDownBuffer[5])
		{
			// The key is cleared first; engaging a Unit routes its action back into OnItemChanged.
			GameClient.ClearKeyDown(5);
			if (Children != null && SelectedIndex < Children.CountNullSafe())
			{
				((Unit)Children.LookupAt(SelectedIndex)).Engage();
			}
		}
		if (GameClient.CanUseFullFeatures())
		{
			// A selected Unit with an empty name sends the selection back to the first item; then
			// only the selected Unit is marked hovered.
			if (SelectedIndex >= 0 && SelectedIndex < Children.CountNullSafe() && ((Unit)Children.LookupAt(SelectedIndex)).Name.Length == 0)
			{
				SelectedIndex = 0;
			}
			for (int i = 0; i < Children.CountNullSafe(); i++)
			{
				Unit item = (Unit)Children.LookupAt(i);
				if (i == SelectedIndex)
				{
					item.IsHovered = true;
				}
				else
				{
					item.IsHovered = false;
				}
			}
		}
		HandleMenuInput2();
	}
	public override void Initialize()
	{
		// While closing, only the close animation runs, with no input or slot updates.
		if (IsClosing)
		{
			AnimateClose();
			return;
		}
		AnimateScroll();
		if (GameClient.CanUseFullFeatures())
		{
			HandleInput();
		}
		UpdateSlots();
	}
	public ActionMenuPanel3(ItemSlot slot)
	{
		this.slot = slot;
		if (slot == null)
		{
			return;
		}
		Children.DropAll();
		DefaultItem = new Unit(Strings.CloseLabel, 1, this);
		// A non-zero CompareTo means the slot belongs to someone else. Only the request and more
		// buttons go in the column; the other buttons wait for the submenu.
		if (slot.Target.CompareTo(GameScreen.Player.Target) != 0)
		{
			moreButton = new Unit(Strings.MoreLabel, 2, this);
			targetActionButton = new Unit(Strings.TargetActionLabel, 10, this);
			requestButton = new Unit(Strings.RequestLabel, 4, this);
			chatButton = new Unit(Strings.ChatLabel, 5, this);
			clearInviteButton = new Unit(Strings.ClearInviteLabel, 6, this);
			idActionButton = new Unit(Strings.IdActionLabel, 7, this);
			roleButton = new Unit(Strings.RoleLabel, 8, this);
			Children.PushBack(requestButton);
			Children.PushBack(moreButton);
		}
		else
		{
			// For the player's own slot, TradeLimit 0 gives inventory, input and toggle, 1 gives
			// inventory, self action and input, and any other value gives self action only. The
			// frame button is always added last.
			if (Actor.TradeLimit == 0)
			{
				inventoryButton = new Unit(Strings.InventoryTitle, 14, this);
				Children.PushBack(inventoryButton);
				inputButton = new Unit(Strings.InputTitle, 15, this);
				Children.PushBack(inputButton);
				toggleButton = new Unit(Strings.ToggleLabel, 17, this);
				Children.PushBack(toggleButton);
			}
			else if (Actor.TradeLimit == 1)
			{
				inventoryButton = new Unit(Strings.InventoryTitle, 14, this);
				Children.PushBack(inventoryButton);
				selfActionButton = new Unit(Strings.SelfActionLabel, 11, this);
				Children.PushBack(selfActionButton);
				inputButton = new Unit(Strings.InputTitle, 15, this);
				Children.PushBack(inputButton);
			}
			else
			{
				selfActionButton = new Unit(Strings.SelfActionLabel, 11, this);
				Children.PushBack(selfActionButton);
			}
			frameButton = new Unit(Strings.FrameLabel, 12, this);
			Children.PushBack(frameButton);
		}
		// Outside touch mode the close button is laid out with the others at the end of the
		// column; in touch mode it is added after layout and placed on its own.
		if (!GameClient.IsTouchMode)
		{
			Children.PushBack(DefaultItem);
		}
		Value1 = 160;
		Value2 = 140;
		// Both branches add the same amount, so the base height of 140 is kept only in touch mode
		// with TradeLimit other than 0 or 1. With ButtonHeight 30, Value2 becomes 180 and Value4
		// is ViewportHeight minus 90.
		if (Actor.TradeLimit == 1 || Actor.TradeLimit == 0)
		{
			Value2 += GameClient.ButtonHeight + 10;
		}
		else if (!GameClient.IsTouchMode)
		{
			Value2 += GameClient.ButtonHeight + 10;
		}
		Value3 = InputRouter.ViewportWidth - Value1 / 2;
		Value4 = InputRouter.ViewportHeight - Value2 / 2;
		RowHeight = 27;
		LayoutButtonRow(15, false);
		if (GameClient.IsTouchMode)
		{
			Children.PushBack(DefaultItem);
			DefaultItem.Place(InputRouter.ViewportWidth + (Value1 - 50) / 2, Value4 - GameClient.ButtonHeight / 2, TextStyle.SheetA, "");
		}
		// The close button also serves as DownButton.
		DownButton = DefaultItem;
	}
	public override void Render2(CustomGuiRenderer canvas)
	{
		GameClient.ResetCanvasTransform(canvas);
		int top = Value4 + 4;
		int left = Value3 + Padding * 3;
		// The frame starts 5 left of and 32 above the panel origin, leaving room for the title,
		// and is 44 taller than Value2.
		DrawFrame2(canvas, Value3 - 5, Value4 - 32, MaxWidth + 10, Value2 + 44, MaxWidth + 10);
		canvas.SetColorFromInt(ColorPrimary);
		canvas.DrawPlainRect(Value3 + Value1 / 2 - titleWidth / 2, Value4 - 20, titleWidth, 16, 4, 4);
		FrameRenderer.DrawSurround(canvas, Strings.InfoTitle, Value3 + MaxWidth / 2, Value4 - 18, 2, 6, 5);
		Actor3.DrawFigure(canvas, slot.Left, slot.Top, slot.Right, left + Padding * 2, top + Padding + 45, 2);
		FrameRenderer.DrawSurround(canvas, slot.Target, left + Padding * 2 + 16, top + Padding / 2, 0, 0, 7);
		TextTheme.Preset06.DrawTextBlock(canvas, slot.GetKindLabel(slot.Mode), left + Padding * 2 + 16, top + GameClient.LineScale - 1, 0);
		// Text rows step down by LineScale from top. Name and kind sit 16 to the right of the
		// figure column; rows 2 to 6 start at left.
		TextTheme.Preset06.DrawTextBlock(canvas, Strings.SlotLabel + ": " + slot.Slot, left, top + GameClient.LineScale * 2 - 1, 0);
		TextTheme.Preset06.DrawTextBlock(canvas, Strings.StockLabel + ": " + slot.Stock, left, top + GameClient.LineScale * 3 - 1, 0);
		TextTheme.Preset06.DrawTextBlock(canvas, Strings.CostLabel + ": " + slot.Cost, left, top + GameClient.LineScale * 4 - 1, 0);
		TextTheme.Preset06.DrawTextBlock(canvas, Strings.FrameLabel + ": " + slot.Frame + " " + Strings.FrameUnit, left, top + GameClient.LineScale * 5 - 1, 0);
		TextTheme.Preset06.DrawTextBlock(canvas, Strings.TintLabel + ": " + slot.Tint + " " + Strings.TintUnit, left, top + GameClient.LineScale * 6 - 1, 0);
		if (Children != null)
		{
			for (int i = 0; i < Children.CountNullSafe(); i++)
			{
				Unit item = (Unit)Children.LookupAt(i);
				item.Render2(canvas, item.X, item.Y);
			}
		}
	}
	public override void UpdateSlots()
	{
		// Base updates run first, then each child's.
		base.UpdateSlots();
		if (Children != null)
		{
			for (int i = 0; i < Children.CountNullSafe(); i++)
			{
				((Unit)Children.LookupAt(i)).UpdateSlots();
			}
		}
	}
}
