// Chat, friends, party and clan (the social jobs): server messages sent by the TestPeer through the
// client's own session and dispatch reach their handlers and change what the screens show, and the
// screens' actions send their messages with their fields in order.
using System.Linq;
using Xunit;

public class SocialTests
{
	/// <summary>A first start past the resource download, then connected again as at login.</summary>
	private static GameRunner StartConnected(TestPeer peer)
	{
		peer.Reply(-38, -40, "", (short)0);
		peer.Reply(-38, -41);
		GameClient.LoginScreen = null;
		var game = new GameRunner();
		Assert.True(game.RunUntil(() => GameClient.LoginScreen != null, 2000));
		GameClient.ConnectToServer();
		Assert.True(game.RunUntil(() => peer.Connections == 2 && GameSession.GetSessionInstance().IsConnectedNow(), 300));
		// In the world there is a player with the name its player info gave it.
		GameScreen.Player = new Actor();
		GameScreen.Player.Name = "Ann";
		return game;
	}

	/// <summary>The request/invitation list entry (the party menu's rows) with this name.</summary>
	private static ItemSlot Entry(string target)
	{
		return Enumerable.Range(0, Actor.EventList2.CountNullSafe()).Select(i => (ItemSlot)Actor.EventList2.LookupAt(i)).FirstOrDefault(s => s.Target == target);
	}

	/// <summary>Picks a row of the party menu (the request list) and presses one of its commands.</summary>
	private static void Answer(ItemSlot entry, int command)
	{
		PartyMenuPanel menu = GameClient.PartyMenu;
		menu.SelectedIndex = menu.Entries.SearchIndex(entry);
		menu.OnItemChanged(15, 0);
		menu.OnItemChanged(command, 0);
	}

	[Fact]
	public void PrivateMessageOpensATabWhoseReplyGoesToTheSender()
	{
		using (var peer = new TestPeer())
		{
			GameRunner game = StartConnected(peer);
			ChatTabScreen chat = GameClient.ChatTabs;
			// -42 [UTF from][UTF text] from a player opens a tab of its own with the line.
			peer.Send(-42, "Bob", "hi there");
			ChatMessage tab = null;
			Assert.True(game.RunUntil(() => (tab = Enumerable.Range(0, chat.Messages.CountNullSafe()).Select(i => (ChatMessage)chat.Messages.LookupAt(i)).FirstOrDefault(t => t.Channel == "Bob")) != null));
			Assert.Contains(Enumerable.Range(0, tab.Messages.CountNullSafe()), i => ((TimedNotice)tab.Messages.LookupAt(i)).Code.Contains("Bob: hi there"));

			// Its send command (3) sends 18 [UTF to][UTF text] and adds the line to the tab.
			chat.SelectTab(chat.Messages.SearchIndex(tab));
			tab.Input.SetTextAndCaret("hello Bob");
			int lines = tab.Messages.CountNullSafe();
			chat.OnItemChanged(3, 0);
			Assert.True(game.RunUntil(() => peer.First(18) != null));
			TestPeer.Message reply = peer.First(18);
			Assert.Equal("Bob", reply.Utf());
			Assert.Equal("hello Bob", reply.Utf());
			Assert.True(reply.AtEnd);
			Assert.True(tab.Messages.CountNullSafe() > lines);
		}
	}

	[Fact]
	public void TypedMapChatSendsTheLineAndShowsItInTheChat()
	{
		using (var peer = new TestPeer())
		{
			GameRunner game = StartConnected(peer);
			// The chat box (the world screen's chat key locks it for typing) sends 17 [UTF text] on Enter.
			PopupMenu.IsLocked = false;
			PopupMenu.GetActiveInstance().ToggleLock();
			game.Type("hello all");
			game.Key(UnityEngine.KeyCode.Return);
			Assert.True(game.RunUntil(() => peer.First(17) != null));
			TestPeer.Message line = peer.First(17);
			Assert.Equal("hello all", line.Utf());
			Assert.True(line.AtEnd);
			Assert.False(PopupMenu.IsLocked);
			Assert.Equal("", PopupMenu.GetActiveInstance().Control.GetTextValue());
			ChatTabScreen chat = GameClient.ChatTabs;
			Assert.Contains(Enumerable.Range(0, chat.Messages.CountNullSafe()).Select(i => (ChatMessage)chat.Messages.LookupAt(i)), t => Enumerable.Range(0, t.Messages.CountNullSafe()).Any(i => ((TimedNotice)t.Messages.LookupAt(i)).Code.Contains("Ann: hello all")));
		}
	}

	[Fact]
	public void OneLineTextsForChannelsWithoutATabOpenTheirTabs()
	{
		using (var peer = new TestPeer())
		{
			GameRunner game = StartConnected(peer);
			ChatTabScreen chat = GameClient.ChatTabs;
			chat.Tabs.DropAll();
			// A text that wraps to one line gives the notice its first line, and its channel a tab:
			// here an image tab, then the server's 18 [UTF key][UTF text] for the Destroy key.
			chat.AddTabImage("Sky", "", "hi", 0, false, -1);
			peer.Send(18, Strings.BackgroundDestroy, "hi");
			Assert.True(game.RunUntil(() => chat.Tabs.CountNullSafe() == 2));
			Assert.Equal(new[] { "Sky", Strings.BackgroundDestroy }, Enumerable.Range(0, 2).Select(i => ((ChatMessage)chat.Tabs.LookupAt(i)).Channel));
		}
	}

	[Fact]
	public void FriendRequestIsListedAndAcceptingItSendsTheFriendMessage()
	{
		using (var peer = new TestPeer())
		{
			GameRunner game = StartConnected(peer);
			Actor.EventList2.DropAll();
			// -29 [b 0][short id][UTF name]: someone asks to be a friend.
			peer.Send(-29, (sbyte)0, (short)41, "Carol");
			Assert.True(game.RunUntil(() => Entry("Carol") != null));
			ItemSlot request = Entry("Carol");
			Assert.Equal(0, request.Channel);

			// Accepting it (View on a friend request) sends -29 [b 3][int id] and drops the row.
			Answer(request, 16);
			Assert.True(game.RunUntil(() => peer.First(-29) != null));
			TestPeer.Message accept = peer.First(-29);
			Assert.Equal(3, accept.Byte());
			Assert.Equal(41, accept.Int());
			Assert.Null(Entry("Carol"));
		}
	}

	[Fact]
	public void PartyInviteIsListedAcceptingItSendsThePartyMessageAndTheRosterFillsTheParty()
	{
		using (var peer = new TestPeer())
		{
			GameRunner game = StartConnected(peer);
			Actor.EventList2.DropAll();
			// -25 [b 0][short id][UTF name]: a player invites us to a party.
			peer.Send(-25, (sbyte)0, (short)52, "Dave");
			Assert.True(game.RunUntil(() => Entry("Dave") != null));
			Assert.Equal(1, Entry("Dave").Channel);

			// Accepting (Confirm on a party invite) sends -25 [b 4][short id].
			Answer(Entry("Dave"), 17);
			Assert.True(game.RunUntil(() => peer.First(-25) != null));
			TestPeer.Message accept = peer.First(-25);
			Assert.Equal(4, accept.Byte());
			Assert.Equal(52, accept.Short());
			Assert.True(accept.AtEnd);

			// -25 [b 5][b n] n x {short id, UTF name, short level, b, b}: the party's members.
			peer.Send(-25, (sbyte)5, (sbyte)2, (short)52, "Dave", (short)30, (sbyte)1, (sbyte)0, (short)53, "Erin", (short)31, (sbyte)2, (sbyte)0);
			Assert.True(game.RunUntil(() => Actor.ActiveObjects.CountNullSafe() == 2));
			Assert.Equal("Erin", ((ItemSlot)Actor.ActiveObjects.LookupAt(1)).Target);
		}
	}

	[Fact]
	public void ClanButtonAsksForTheClanAndItsInfoOpensTheClanScreen()
	{
		using (var peer = new TestPeer())
		{
			GameRunner game = StartConnected(peer);
			// The world screen's clan button (action 40), before any clan screen was opened, asks for the clan: -52 [b 9].
			Actor.NoneState = -1;
			GameClient.MainGameScreen.OnItemChanged(40, 0);
			Assert.True(game.RunUntil(() => peer.First(-52) != null));
			TestPeer.Message ask = peer.First(-52);
			Assert.Equal(9, ask.Byte());
			Assert.True(ask.AtEnd);

			// The reply: -52 [b 0][short kind][UTF name] makes the player's clan, then [b 2] with its
			// details [short, UTF text, short, int, int, b, b, int, UTF][b][int] opens the clan screen.
			peer.Send(-52, (sbyte)0, (short)3, "Dragons");
			peer.Send(-52, (sbyte)2, (short)17, "Fire and claws", (short)2, 1500, 20, (sbyte)1, (sbyte)3, 60, "Our hall", (sbyte)4, 777);
			Assert.True(game.RunUntil(() => GameClient.CurrentScreen is ListMenu));
			Assert.Same(GameScreen.Player.Clan, ((ListMenu)GameClient.CurrentScreen).Source);
			Assert.Equal("Dragons", GameScreen.Player.Clan.Title);
			Assert.Equal("Fire and claws", GameScreen.Player.Clan.Text);
			Assert.Equal(777, GameScreen.Player.Clan.Health);
		}
	}
	[Fact]
	public void PlayerInThePositionListIsAskedForOnceAndDrawnByTheNameItsInfoGives()
	{
		using (var peer = new TestPeer())
		{
			// The client's -5 [id] is answered by the actor info 35: id 40, kind 0, ..., name Wren, ...
			peer.Reply(-5, 35, (short)40, (sbyte)0, (sbyte)0, (sbyte)1, (sbyte)0, (sbyte)0, (sbyte)1, "Wren", (short)1, 300, 250, (short)1, 5, (sbyte)0, (sbyte)0, (sbyte)0, (sbyte)1);
			GameRunner game = StartConnected(peer);
			GameScreen.ActorList.DropAll();
			TileMap.VisibleMapIds = new short[0];
			TileMap.IsLoaded = true;
			AutoPlayBot.IsAutoModeActive = true;
			GameClient.MainGameScreen.StartIdle();
			GameScreen.Player.PositionX = 300;
			GameScreen.Player.PositionY = 300;
			// Positions (-59): player 40 (kind 0) beside us.
			peer.Send(-59, (sbyte)0, (short)40, (short)330, (short)300);
			Assert.True(game.RunUntil(() => game.Shows("Wren")));
			// Asked at once when listed; the ask repeated 11 s on while he is unknown stays quiet once known.
			Actor3.Find(40, 0).LastUpdateTime -= 11000;
			game.Frames(40);
			Assert.Single(peer.All(-5));
			Assert.Equal(40, peer.First(-5).Short());
			Assert.True(game.Shows("Wren"));
			TileMap.IsLoaded = false;
		}
	}
	[Fact]
	public void TappingAnotherPlayerShowsItsActionsWhoseFriendCommandSendsItsId()
	{
		using (var peer = new TestPeer())
		{
			GameRunner game = StartConnected(peer);
			GameScreen.ActorList.DropAll();
			TileMap.VisibleMapIds = new short[0];
			TileMap.IsLoaded = true;
			GameClient.MainGameScreen.StartIdle();
			GameScreen.Player.PositionX = 300;
			GameScreen.Player.PositionY = 300;
			// Objects (39): Bob, id 41, 30 px right of the player.
			peer.Send(39, (sbyte)1, (short)41, "k41", "Bob", "", (short)330, (short)300, (sbyte)0, (sbyte)0, (sbyte)0, (sbyte)0, (sbyte)0, (sbyte)0, (sbyte)0);
			Assert.True(game.RunUntil(() => Actor3.Find(41) != null));
			game.Frames(20);
			GameClient.DefaultMessageBox.Items.DropAll();
			game.ClickCanvas(330 - GameState.enterSignal.X, 300 - GameState.enterSignal.Y);
			// The tap only selects him: no actions open on its press, where its release would shut them at once.
			Assert.Same(Actor3.Find(41), GameScreen.ActiveBoss);
			Assert.False(GameClient.DefaultMessageBox.Items.HoldsItem(GameClient.MainGameScreen.Minimap));
			// A tap on the target frame (top right) lists his actions; add-friend sends -29 [b 0][int id].
			game.ClickCanvas(InputRouter.ScaledWidth - 37, 20);
			Assert.True(GameClient.DefaultMessageBox.IsRunning);
			Assert.True(GameClient.DefaultMessageBox.Items.HoldsItem(GameClient.MainGameScreen.Minimap));
			GameClient.MainGameScreen.Minimap.Engage();
			Assert.True(game.RunUntil(() => peer.First(-29) != null));
			Assert.Equal(0, peer.First(-29).Byte());
			Assert.Equal(41, peer.First(-29).Int());
			TileMap.IsLoaded = false;
		}
	}
	[Fact]
	public void WorldChatButtonOpensTheChatBoxAndRequestButtonTheRequestList()
	{
		using (var peer = new TestPeer())
		{
			GameRunner game = StartConnected(peer);
			TileMap.VisibleMapIds = new short[0];
			TileMap.IsLoaded = true;
			GameClient.MainGameScreen.StartIdle();
			PopupMenu.IsLocked = false;
			game.Frames(5);
			// The world's chat button (HUD button 1) locks the chat box for typing.
			game.ClickCanvas(GameScreen3.LabelPoints[1][0] + 2, GameScreen3.LabelPoints[1][1] + 15);
			Assert.True(PopupMenu.IsLocked);
			// The request button (shortcut 7) opens the request/invitation list.
			GameScreen.ActionQueueRef.HandleShortcut(7);
			Assert.Same(GameClient.PartyMenu, GameClient.CurrentScreen);
			PopupMenu.IsLocked = false;
			TileMap.IsLoaded = false;
		}
	}

	[Fact]
	public void ChannelListDrawnWhileLoadingAfterARefreshLeavesNoClipOrScrollBehind()
	{
		using (var peer = new TestPeer())
		{
			StartConnected(peer);
			// The chat window's channel list, scrolled 30 down.
			var list = new ItemListScreen(Strings.ChannelTabTitle, 4);
			list.OnBoundsChanged(20, 40, 200, 150, 4, 3);
			list.Scroller.TargetLevel = 30;
			// Refresh (1) starts the loading animation; while it runs only the spinner is drawn.
			list.OnItemChanged(1, 0);
			var canvas = new CustomGuiRenderer();
			list.Render2(canvas);
			list.OnBlur();
			// What is drawn after the list is neither shifted by its scroll nor cut to its rectangle.
			Assert.Equal(0, canvas.GetOffsetY());
			Assert.Equal(InputRouter.ScaledHeight * CustomGuiRenderer.Scale, canvas.ClipHeight);
		}
	}

	[Fact]
	public void AlertWithASenderOfSixtyCharactersIsListedWithAllOfIt()
	{
		// An alert (channel 7) lists its sender text as the line; only one past 98 characters is cut.
		string sender = new string('a', 60);
		ItemSlot.AddOrUpdateMessage(-1, 7, sender, " is here", 0, 0);
		var slot = (ItemSlot)Actor.EventList2.ReadLastItem();
		Actor.EventList2.RemoveItem(slot);
		GameScreen3.EventList.RemoveItem(slot);
		Assert.Equal(sender, slot.Body);
		Assert.Equal(sender + " is here", slot.FullText);
	}

	[Fact]
	public void ChatFieldLeftWithDeactivateFieldLosesFocusAndItsKeyboard()
	{
		bool touch = GameClient.IsTouchMode;
		GameClient.IsTouchMode = true;
		try
		{
			var field = new TextInputField();
			field.ActivateField();
			Assert.Same(field, TextInputField.ActiveField);
			field.DeactivateField();
			Assert.False(field.Focused);
			Assert.Null(TextInputField.ActiveField);
		}
		finally
		{
			GameClient.IsTouchMode = touch;
		}
	}

	[Fact]
	public void NameDrawnOverAnOutlineThemeOfLevelThirteenIsDrawn()
	{
		// The outline theme's colour index (5) picks the outline colour, whatever its level.
		var canvas = new CustomGuiRenderer();
		UnityEngine.GUI.Labels.Clear();
		new TextTheme(18, 0).DrawTextBlock(canvas, "Ann", 10, 10, 0, new TextTheme(13, 5));
		Assert.Equal(2, UnityEngine.GUI.Labels.FindAll(l => l.text == "Ann").Count);
	}
}
