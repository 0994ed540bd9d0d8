/*
 * Runs a tabbed chat panel. The constructor sizes the panel to fit the scaled screen, lays out a
 * row of equal-width tab cells, builds the list panels and the InputBox unit, and binds them to
 * the clan model. Each frame, UpdateSlots and HandleInput change the selected tab by mouse click
 * or by keys 4 and 6, and both go through SelectTab. Render2 draws the tab strip inside a clip
 * rectangle and then the selected tab. The static finders and the remover search the player
 * model's MemberList by name or by id.
 */
using System;

public class ChatWindow : ChatTabScreen
{
	public const sbyte KindText = 0;

	public const sbyte KindEmote = 1;

	public const sbyte KindWhisper = 2;

	public const sbyte KindSystem = 3;

	public const sbyte KindJoin = 4;

	public const sbyte KindLeave = 5;

	public const sbyte KindTrade = 7;

	public const sbyte KindParty = 8;

	public const sbyte KindGuild = 9;

	public const sbyte KindRaid = 10;

	public const sbyte KindClan = 11;

	public const sbyte KindTeam = 12;

	public const sbyte KindFriend = 13;

	public const sbyte KindAlert = 15;

	public const sbyte KindNotice = 16;

	public const sbyte KindReward = 17;

	public const sbyte KindQuest = 18;

	public const sbyte KindEvent = 19;

	public const sbyte KindReport = 20;

	private int tabsStartX;

	public static Unit InputBox;

	public ClanProfile2 Model;

	public static ItemSlot SelectedChannel;

	public AutoBattlePanel TopicList;

	public ItemListScreen ChannelList;

	public MenuTab MessageList;

	public ActionMenuPanel UserList;

	public static bool NeedsRedraw;

	public override void UpdateSlots()
	{
		if (ControlList2 != null)
		{
			for (int i = 0; i < ControlList2.CountNullSafe(); i++)
			{
				((Unit)ControlList2.LookupAt(i)).UpdateSlots();
			}
		}
		if (SelectedTab != null)
		{
			SelectedTab.UpdateSlots();
		}
		// The hit strip is 28 pixels tall, just above the content frame. The tab index is the
		// pointer's x offset divided by RowHeight; for example, with RowHeight 47, a click 60
		// pixels into the strip selects tab 1. The click is consumed even when the index falls
		// outside the tab count.
		if (GameClient.IsPointerClicked && GameClient.IsMouseHeldInArea(ContentX - Spacing, PanelY + Padding - 24, ContentWidth + Spacing * 2, 28))
		{
			int num = (GameClient.MouseX - (ContentX - Spacing)) / RowHeight;
			if (num >= 0 && num < Tabs.CountNullSafe())
			{
				RuntimeUtils.LogEntry("click tab " + num + " vecTabChat.size() " + Tabs.CountNullSafe());
				SelectedIndex = num;
				SelectTab(SelectedIndex);
			}
			GameClient.IsPointerClicked = false;
		}
	}

	public void ActivateTabAndMarkDirty(ChatMessage tab)
	{
		// Only a tab other than the selected one is flagged active. Render2 draws HeldItemIcon
		// over flagged tabs, and Initialize clears the flag on the selected tab. The redraw flag
		// is set in every case.
		if (SelectedTab != null && SelectedTab != tab)
		{
			tab.SetActive(true);
		}
		NeedsRedraw = true;
	}

	public void SyncModelBindingsB()
	{
		if (Model != null)
		{
			ChannelList.Messages = Model.MemberList;
			MessageList.Player = Model;
			TopicList.Messages = Model.ChatMembers;
			UserList.Messages = Model.Achievements;
		}
	}

	public override void SelectTab(int index)
	{
		// SelectedIndex is stored even when it is out of range, but SelectedTab then keeps its
		// previous value.
		SelectedIndex = index;
		if (index >= 0 && index < Tabs.CountNullSafe())
		{
			SelectedTab = (ChatMessage)Tabs.LookupAt(index);
			// Resets the control list to InputBox alone before the new tab receives OnBlur.
			ApplyChatInputSelection(null, -1);
			SelectedTab.OnBlur();
		}
	}

	private ObjectList ControlList2 = new ObjectList();

	public ChatWindow(ClanProfile2 model)
	{
		this.Model = model;
		// Starts at 240 by 220. Width is clamped to the scaled screen, and height to the screen
		// minus the button height and 10 more pixels.
		PanelWidth = 240;
		PanelHeight = 220;
		SelectedIndex = 0;
		if (PanelWidth > InputRouter.ScaledWidth)
		{
			PanelWidth = InputRouter.ScaledWidth;
		}
		if (PanelHeight > InputRouter.ScaledHeight - GameClient.ButtonHeight - 10)
		{
			PanelHeight = InputRouter.ScaledHeight - GameClient.ButtonHeight - 10;
		}
		PanelX = InputRouter.ViewportWidth - PanelWidth / 2;
		if (GameClient.IsTouchMode)
		{
			PanelY = InputRouter.ViewportHeight - PanelHeight / 2;
		}
		else
		{
			PanelY = InputRouter.ViewportHeight - PanelHeight / 2 - GameClient.ButtonHeight / 2;
		}
		Padding = 24;
		ContentX = PanelX + Padding + Spacing;
		ContentY = PanelY + Padding + Spacing;
		ContentHeight = PanelHeight - Padding - Spacing - Spacing * 2;
		ContentWidth = PanelWidth - Padding * 2 - Spacing * 2;
		// RowHeight is a quarter of the inner strip. ContentWidth is then recomputed so that four
		// cells tile exactly. For example, if ContentWidth plus 2 times Spacing is 190, RowHeight
		// becomes 47, and ContentWidth becomes 188 minus 2 times Spacing, dropping the 2-pixel
		// remainder.
		RowHeight = (ContentWidth + Spacing * 2) / 4;
		ContentWidth = RowHeight * 4 - Spacing * 2;
		VisibleRows = ContentHeight / GameClient.RowHeight + 2;
		TopicList = new AutoBattlePanel(Strings.TopicTabTitle, 3);
		TopicList.OnBoundsChanged(ContentX, ContentY, ContentWidth, ContentHeight, Spacing, VisibleRows);
		ChannelList = new ItemListScreen(Strings.ChannelTabTitle, 4);
		ChannelList.OnBoundsChanged(ContentX, ContentY, ContentWidth, ContentHeight, Spacing, VisibleRows);
		// Only ChannelList and MessageList become tab entries. TopicList and UserList are laid out
		// but are reached only through SyncModelBindingsB.
		Tabs.DropAll();
		Tabs.PushBack(ChannelList);
		MessageList = new MenuTab(Strings.MessagesTitle, 5, GameScreen.Player.ClanInfo);
		MessageList.OnBoundsChanged(ContentX, ContentY, ContentWidth, ContentHeight, Spacing, VisibleRows);
		Tabs.PushBack(MessageList);
		UserList = new ActionMenuPanel(Strings.MessagesTitle, 5);
		UserList.OnBoundsChanged(ContentX, ContentY, ContentWidth, ContentHeight, Spacing, VisibleRows);
		// Centres the strip of tab cells on the panel's middle. The extra term shifts the strip by
		// half a cell when the tab count is odd.
		tabsStartX = PanelX + PanelWidth / 2 - Tabs.CountNullSafe() * RowHeight / 2 - Tabs.CountNullSafe() % 2 * RowHeight / 2;
		SelectedIndex = 0;
		InputBox = new Unit(Strings.CloseLabel, 5, this);
		// In touch mode, InputBox sits 13 pixels in from the top-right corner. Otherwise it is
		// placed by AlignPosition and also serves as the right ornament.
		if (GameClient.IsTouchMode)
		{
			InputBox.OnBoundsChanged(PanelX + PanelWidth - 13, PanelY + 13, TextStyle.SheetA, "");
		}
		else
		{
			InputBox = AlignPosition(InputBox, 2);
			RightOrnament = InputBox;
		}
		// Side -1 changes no ornament, so this only fills ControlList2 before DownButton points at
		// the same unit.
		ApplyChatInputSelection(null, -1);
		SyncModelBindingsB();
		DownButton = InputBox;
		GameActionSender.GetInstance().SendByte(2);
		GameActionSender.GetInstance().SendByte(3);
	}

	public static void RemoveFirstChannelByName(string target)
	{
		if (GameScreen.Player.Model == null)
		{
			return;
		}
		for (int i = 0; i < GameScreen.Player.Model.MemberList.CountNullSafe(); i++)
		{
			if (((ItemSlot)GameScreen.Player.Model.MemberList.LookupAt(i)).Target.CompareTo(target) == 0)
			{
				// The loop stops after the first match, so later entries with the same Target stay
				// in the list.
				GameScreen.Player.Model.MemberList.DeleteSlot(i);
				break;
			}
		}
	}

	public void ApplyChatInputSelection(Unit unit, sbyte side)
	{
		ControlList2.DropAll();
		ControlList2.PushBack(InputBox);
		if (side == 1)
		{
			LeftOrnament = unit;
		}
		if (side == 0)
		{
			BottomOrnament = unit;
		}
	}

	public override void OnItemChanged(int actionId, int index)
	{
		if (actionId == 5)
		{
			GameClient.MainGameScreen.StartIdle();
		}
	}

	public static ItemSlot FindChannelByIdF(short id)
	{
		if (GameScreen.Player.Model == null)
		{
			return null;
		}
		for (int i = 0; i < GameScreen.Player.Model.MemberList.CountNullSafe(); i++)
		{
			ItemSlot itemSlot = (ItemSlot)GameScreen.Player.Model.MemberList.LookupAt(i);
			// Entries whose MessageId is -1 never match, even when the requested id is -1.
			if (itemSlot.MessageId != -1 && itemSlot.MessageId == id)
			{
				return itemSlot;
			}
		}
		return null;
	}

	public override void Render2(CustomGuiRenderer canvas)
	{
		// The screen underneath is drawn first, so this panel overlays it.
		if (nextState != null)
		{
			nextState.Render2(canvas);
		}
		GameClient.ResetCanvasTransform(canvas);
		TextStyle.DrawPanelBackground(canvas, PanelX, PanelY, PanelWidth, PanelHeight);
		FrameRenderer.DrawPortrait(canvas, ContentX - Spacing, ContentY - Spacing, ContentWidth + Spacing * 2 - 1, ContentHeight + Spacing * 2, 0, 4);
		// The clip covers only the tab strip above the content. It is released before the selected
		// tab's body is drawn.
		canvas.SetClipRect(PanelX + Padding / 2, PanelY, PanelWidth - Padding, Padding + Spacing * 2);
		canvas.EndFrame();
		canvas.PlaceholderPaint(PanelX + Padding / 2, PanelY, PanelWidth - Padding, Padding + Spacing * 2);
		for (int i = 0; i < Tabs.CountNullSafe(); i++)
		{
			ChatMessage chatMessage = (ChatMessage)Tabs.LookupAt(i);
			int num = 0;
			// Index 1 picks the second 19-pixel row of FillSprite24 for the highlighted tab. Each
			// cell draws a left cap and, with flag 2, a right cap at its far edge.
			if (i == SelectedIndex)
			{
				num = 1;
			}
			canvas.DrawHolderScaled(FillSprite24, 0, num * 19, 25, 19, 0, ContentX - Spacing + i * RowHeight, PanelY + Padding - 18, 0);
			canvas.DrawHolderScaled(FillSprite24, 0, num * 19, 25, 19, 2, ContentX - Spacing + i * RowHeight + RowHeight - 25, PanelY + Padding - 18, 0);
			if (i == 1)
			{
				// The frame for tab 1 is 8 plus the highlight. Other tabs use (i+1)*2 plus the
				// highlight, so tab 0 uses frame 2 or 3.
				TextureFrame27.DrawFrame(8 + num, ContentX - Spacing + i * RowHeight + RowHeight / 2, PanelY + Padding / 2 + 3, 0, 3, canvas);
			}
			else
			{
				TextureFrame27.DrawFrame((i + 1) * 2 + num, ContentX - Spacing + i * RowHeight + RowHeight / 2, PanelY + Padding / 2 + 3, 0, 3, canvas);
			}
			if (chatMessage.IsActive)
			{
				canvas.DrawSpriteScaled(PartyMenuPanel.HeldItemIcon, ContentX - Spacing + i * RowHeight + 5, PanelY + 7, 0);
			}
		}
		CustomGuiRenderer.Release(canvas);
		canvas.BeginFrame();
		GameClient.ResetCanvasTransform(canvas);
		if (SelectedTab != null)
		{
			GameClient.ResetCanvasTransform(canvas);
			SelectedTab.Render2(canvas);
		}
		// While a dialog is open, InputBox and the other controls are not drawn.
		if (GameClient.HasActiveDialog())
		{
			return;
		}
		for (int j = 0; j < ControlList2.CountNullSafe(); j++)
		{
			Unit unit = (Unit)ControlList2.LookupAt(j);
			unit.Render2(canvas, unit.X, unit.Y);
		}
	}

	public override void Initialize()
	{
		if (nextState != null)
		{
			nextState.Initialize();
		}
		if (SelectedTab != null)
		{
			SelectedTab.Initialize();
			// Showing the selected tab clears its activity marker.
			if (SelectedTab.IsActive)
			{
				SelectedTab.IsActive = false;
			}
		}
		TextStyle.TimerE.CatchUpTicksE();
	}

	public static ItemSlot FindChannelByNameC(string target)
	{
		if (GameScreen.Player.Model == null)
		{
			return null;
		}
		for (int i = 0; i < GameScreen.Player.Model.MemberList.CountNullSafe(); i++)
		{
			ItemSlot itemSlot = (ItemSlot)GameScreen.Player.Model.MemberList.LookupAt(i);
			if (target.CompareTo(itemSlot.Target) == 0)
			{
				return itemSlot;
			}
		}
		return null;
	}

	public override void HandleInput()
	{
		int previousIndex = SelectedIndex;
		// Key 4 moves left and key 6 moves right, clamped to the tab range. Each key is cleared so
		// the same press is not handled twice. SelectTab runs only when the index actually
		// changed.
		if (GameClient.KeyDownBuffer[4])
		{
			GameClient.ClearKeyDown(4);
			if (SelectedIndex > 0)
			{
				SelectedIndex--;
			}
		}
		else if (GameClient.KeyDownBuffer[6])
		{
			GameClient.ClearKeyDown(6);
			if (SelectedIndex < Tabs.CountNullSafe() - 1)
			{
				SelectedIndex++;
			}
		}
		if (previousIndex != SelectedIndex)
		{
			SelectTab(SelectedIndex);
		}
		if (SelectedTab != null)
		{
			// The selected tab sees the input before the base arrow and menu handlers run.
			SelectedTab.HandleInput();
		}
		ProcessArrowKeys();
		HandleMenuInput2();
	}
}
