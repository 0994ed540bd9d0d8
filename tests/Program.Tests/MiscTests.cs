// Tests of the MISC jobs: the first-run download (a file stored, the version written), the typed
// server address, the sync of monsters and players the client does not know, and quit/log out.
using System;
using System.IO;
using System.Linq;
using System.Text;
using UnityEngine;
using Xunit;
using static TestPeer;

public class MiscTests
{
	private static string Stored(string key) => Path.Combine(Application.persistentDataPath, "rms_" + key);

	/// <summary>A first start whose download (-38) brings no files; the client goes on to its screens.</summary>
	private static GameRunner StartPastDownload(TestPeer peer)
	{
		peer.Reply(-38, -40, "", (short)0);
		peer.Reply(-38, -41);
		GameClient.LoginScreen = null;
		var game = new GameRunner();
		Assert.True(game.RunUntil(() => GameClient.LoginScreen != null, 2000));
		return game;
	}

	/// <summary>After the download the client has closed; it connects again, as at login.</summary>
	private static void Reconnect(GameRunner game, TestPeer peer)
	{
		Assert.True(game.RunUntil(() => !GameSession.GetSessionInstance().IsConnectedNow(), 300));
		int connections = peer.Connections + 1;
		GameClient.ConnectToServer();
		Assert.True(game.RunUntil(() => peer.Connections == connections && GameSession.GetSessionInstance().IsConnectedNow(), 300));
	}

	[Fact]
	public void FirstRunDownloadStoresTheFileWritesTheVersionAndShowsTheTitle()
	{
		using (var peer = new TestPeer())
		{
			byte[] file = { 1, 2, 3, 250, 5 };
			// Status text and file count (-40), the file: name, length, bytes (-39), the end (-41).
			peer.Reply(-38, -40, "", (short)1);
			peer.Reply(-38, -39, "x2_new_load.png", file.Length, file);
			peer.Reply(-38, -41);
			var game = new GameRunner();
			Assert.True(game.RunUntil(() => peer.First(-38) != null, 300));
			Assert.Equal(CustomGuiRenderer.Scale, peer.First(-38).Byte());
			Assert.True(game.RunUntil(() => game.Shows(Strings.DetailCaption), 2000));
			Assert.Equal(file, File.ReadAllBytes(Stored("Main_Image_x2_new_load.png")));
			byte[] version = File.ReadAllBytes(Stored("Main_Load_Image_Android_OK"));
			Assert.EndsWith(GameClient.ClientVersion, Encoding.UTF8.GetString(version));
		}
	}

	[Fact]
	public void TypedServerAddressIsStoredAndReadBackWhileTheConnectionStaysLocal()
	{
		using (var peer = new TestPeer())
		{
			GameRunner game = StartPastDownload(peer);
			// Login screen menu: enter an address (8), OK (9).
			MainMenuScreen login = GameClient.LoginScreen;
			login.OnItemChanged(8, 0);
			SelectionPanel panel = Assert.IsType<SelectionPanel>(GameClient.OverlayDialog);
			panel.InputField.SetText(" 10.0.0.5-2239 ");
			login.OnItemChanged(9, 0);
			Assert.Equal("10.0.0.5-2239", GameClient.ServerAddress);
			byte[] stored = File.ReadAllBytes(Stored("Main_IPNEW"));
			Assert.Equal(TestPeer.Encode("10.0.0.5-2239"), stored);
			// A new login screen reads it back; the connection still goes to GAME_SERVER_HOST.
			GameClient.ServerAddress = "";
			new MainMenuScreen();
			Assert.Equal("10.0.0.5-2239", GameClient.ServerAddress);
			Reconnect(game, peer);
			// Clearing it (14) drops the stored address.
			login.OnItemChanged(14, 0);
			Assert.False(File.Exists(Stored("Main_IPNEW")));
		}
	}

	[Fact]
	public void UnknownMonsterAndPlayerInPositionListAreAddedAndAskedFor()
	{
		using (var peer = new TestPeer())
		{
			GameRunner game = StartPastDownload(peer);
			Reconnect(game, peer);
			Assert.True(game.RunUntil(() => GameClient.MainGameScreen != null, 300));
			GameScreen.ActorList.DropAll();
			GameScreen.Player = new Actor();
			TileMap.VisibleMapIds = new short[0];
			TileMap.IsLoaded = true;
			AutoPlayBot.IsAutoModeActive = true;
			GameClient.MainGameScreen.StartIdle();
			// Positions (-59): records of kind, id, x, y; kind 1 is a monster, 0 a player's ship.
			Receive(-59, (sbyte)1, (short)40, (short)120, (short)130, (sbyte)0, (short)41, (short)150, (short)160);
			game.Frames(2);
			Assert.IsType<Monster>(Actor3.Find(40, 1));
			Assert.IsType<RemoteShip>(Actor3.Find(41, 0));
			Assert.True(game.RunUntil(() => peer.First(4) != null && peer.First(-5) != null));
			Assert.Equal(40, peer.First(4).Short());
			Assert.Equal(41, peer.First(-5).Short());
		}
	}

	[Fact]
	public void AutoFightOnAttacksTheNearestMonsterWithAReadySkill()
	{
		using (var peer = new TestPeer())
		{
			GameRunner game = StartPastDownload(peer);
			Reconnect(game, peer);
			GameScreen.ActorList.DropAll();
			GameScreen.Player = null;
			Receive(3, (short)77, "Tester", 500, 100, 450, 90, (short)1, (short)2, (short)3, (short)4, 0, (sbyte)1, 10, (short)0, (sbyte)0, (sbyte)0, (sbyte)0, (sbyte)0);
			Actor player = GameScreen.Player;
			TileMap.VisibleMapIds = new short[0];
			TileMap.IsLoaded = true;
			GameClient.MainGameScreen.StartIdle();
			player.PositionX = 300;
			player.PositionY = 300;
			// A monster near the player, nobody targeted yet; a learned attack skill (key 7, kind 1) on the first hotkey.
			var monster = new Actor3 { Identifier = 5, Kind = 1, HitPoints = 90, MaxHp = 90, PositionX = 340, PositionY = 300 };
			GameScreen.ActorList.PushBack(monster);
			GameScreen.ActiveBoss = null;
			var skill = new SkillInfo(1, 7, 0, 1, 3, "Bolt", 1, 1, 0);
			skill.ApplyStats(1, 0, 0, 0, 0, 0, "", 0, 0, 0);
			skill.Range = 100;
			// Skills and cooldowns left by other tests are dropped (both are statics).
			Actor.LearnedMoves.DropAll();
			Actor.SpriteTable = new NamedTable();
			Actor.LearnedMoves.PushBack(skill);
			Actor.ActionSlots[Actor.ActiveGroup][0].Link = new SpawnInfo(7, -1);
			game.Frames(5);

			// The auto button (shortcut 6) with the attack state on: the player picks the monster
			// and attacks it with the skill, unasked.
			GameScreen3.IsMenuExpanded = false;
			GameScreen.ActionQueueRef.HandleShortcut(6);
			Assert.True(GameScreen3.IsMenuExpanded);
			Actor.SetAutoAttack(true);
			Assert.True(game.RunUntil(() => peer.All(2).Exists(m => m.Body[1] == 7) || peer.All(6).Exists(m => m.Body[1] == 7), 300));
			Assert.Same(monster, GameScreen.ActiveBoss);
			TestPeer.Message attack = peer.All(6).Find(m => m.Body[1] == 7) ?? peer.All(2).Find(m => m.Body[1] == 7);
			Assert.Equal(1, attack.Body[3]);
			Assert.Equal(5, attack.Body[5]);
			GameScreen3.IsMenuExpanded = false;
			Actor.SetAutoAttack(false);

			// Auto play from the pause menu (101, Yes = 102) attacks the nearest monster; off again (101), no more attacks.
			var nearer = new Actor3 { Identifier = 6, Kind = 1, HitPoints = 90, MaxHp = 90, PositionX = 310, PositionY = 300 };
			GameScreen.ActorList.PushBack(nearer);
			GameScreen.ActiveBoss = null;
			Actor.SpriteTable = new NamedTable();
			GameClient.MainGameScreen.OnItemChanged(101, 0);
			GameClient.MainGameScreen.OnItemChanged(102, 0);
			Assert.True(game.RunUntil(() => peer.All(2).Exists(m => m.Body[5] == 6), 300));
			Assert.Same(nearer, GameScreen.ActiveBoss);
			GameClient.MainGameScreen.OnItemChanged(101, 0);
			int attacks = peer.All(2).Count;
			game.Frames(100);
			Assert.Equal(attacks, peer.All(2).Count);
		}
	}

	[Fact]
	public void AutoSettingsSavedOnTheServerComeBackAsSaved()
	{
		using (var peer = new TestPeer())
		{
			GameRunner game = StartPastDownload(peer);
			Reconnect(game, peer);
			// Save sends the auto-skill choices (-124 [b 0][b 5]) and auto path (-33 [b 1][b 1]), each [short length][blob].
			Actor.AllowAutoSkill = true;
			SettingsMenu.SelectedIndices = new[] { 2, 1, 3 };
			Actor.AllowAutoPath = true;
			GameMenuPanel.OnePageValue = 40;
			GameMenuPanel.ZeroPageValue = 50;
			GameMenuPanel.SubPageIndex = 1;
			GameClient.Session.Save();
			Func<TestPeer.Message> skills = () => peer.All(-124).Find(m => m.Body[0] == 0 && m.Body[1] == 5);
			Func<TestPeer.Message> path = () => peer.All(-33).Find(m => m.Body[0] == 1 && m.Body[1] == 1);
			Assert.True(game.RunUntil(() => skills() != null && path() != null, 300));

			// At the next login the server hands each blob back (-66 [b kind][short length][blob]): 2 the skills, 1 the path.
			Actor.AllowAutoSkill = false;
			SettingsMenu.SelectedIndices = new int[3];
			Actor.AllowAutoPath = false;
			GameMenuPanel.OnePageValue = GameMenuPanel.ZeroPageValue = GameMenuPanel.SubPageIndex = 0;
			byte[] skillBlob = skills().Body.Skip(4).ToArray(), pathBlob = path().Body.Skip(4).ToArray();
			Receive(-66, (sbyte)2, (short)skillBlob.Length, skillBlob);
			Receive(-66, (sbyte)1, (short)pathBlob.Length, pathBlob);
			Assert.True(Actor.AllowAutoSkill);
			Assert.Equal(new[] { 2, 1, 3 }, SettingsMenu.SelectedIndices);
			Assert.True(Actor.AllowAutoPath);
			Assert.Equal(new[] { 40, 50, 1 }, new[] { GameMenuPanel.OnePageValue, GameMenuPanel.ZeroPageValue, GameMenuPanel.SubPageIndex });
		}
	}

	[Fact]
	public void QuestBotTurnedOnFromTheMenuTalksToTheQuestGiverAndAsksForItsQuest()
	{
		using (var peer = new TestPeer())
		{
			GameRunner game = StartPastDownload(peer);
			Reconnect(game, peer);
			GameScreen.ActorList.DropAll();
			Actor.QuestList.DropAll();
			GameScreen.Player = new Actor { PositionX = 200, PositionY = 200, HitPoints = 100, MaxHp = 100 };
			TileMap.VisibleMapIds = new short[0];
			TileMap.IsLoaded = true;
			GameClient.MainGameScreen.StartIdle();
			// The quest giver where the player stands, and a quest (id 12, kind 0) that it gives.
			var giver = new Actor3 { Identifier = 60, Kind = 2, Name = Strings.MerchantLabel, CharacterType = 2, PositionX = 200, PositionY = 200 };
			GameScreen.ActorList.PushBack(giver);
			Actor.QuestList.PushBack(new QuestNode(12) { Kind = 0, TargetId = 60, Description = "1Ahoy" });
			Actor.HealBonus = 5;
			// Its steps wait 1 to 10 s, shortened by the speed setting.
			GameClient.ScrollOffset = 9900;

			// Its menu entry (99) asks first; the dialog's Ok is menu 100.
			GameClient.MainGameScreen.OnItemChanged(99, 0);
			((Unit)((MessageWindow)GameClient.OverlayDialog).Children.LookupAt(0)).Engage();
			Assert.True(GameScreen.BuyPending);
			// Auto quest on (menu 100): the bot talks to the giver, then asks for the quest (-23 [b 1][short id]).
			GameClient.MainGameScreen.OnItemChanged(100, 0);
			Assert.True(GameScreen.BuyPending);
			Assert.True(game.RunUntil(() => peer.First(-23) != null, 500));
			TestPeer.Message ask = peer.First(-23);
			Assert.Equal(1, ask.Byte());
			Assert.Equal(12, ask.Short());
			// No dialog comes back here: the bot's later steps are left idle.
			AutoTradeController.CurrentStage = -1;
			AutoTradeController.ResetTradeState();
			GameClient.ScrollOffset = 0;
		}
	}

	[Fact]
	public void SwitchCharacterLogOutAndQuitLeaveTheGameAsTheyShould()
	{
		using (var peer = new TestPeer())
		{
			GameRunner game = StartPastDownload(peer);
			Assert.True(game.RunUntil(() => !GameSession.GetSessionInstance().IsConnectedNow(), 300));
			// Switch character from the game's menu (13): back to the login screen, no slot chosen.
			Assert.True(game.RunUntil(() => GameClient.MainGameScreen != null));
			GameScreen.Player = new Actor();
			TileMap.VisibleMapIds = new short[0];
			TileMap.IsLoaded = true;
			GameClient.MainGameScreen.StartIdle();
			CharacterSelectScreen.SelectedSlot = 2;
			GameClient.MainGameScreen.OnItemChanged(13, 0);
			Assert.Equal(-1, CharacterSelectScreen.SelectedSlot);
			Assert.Same(GameClient.LoginScreen, GameClient.CurrentScreen);
			// Log out (15 asks, 16 does it): channel 2 starts the download screen again.
			MainMenuScreen.IsConnected = true;
			GameClient.LoginScreen.OnItemChanged(16, 0);
			Assert.False(MainMenuScreen.IsConnected);
			Assert.True(game.RunUntil(() => peer.All(-38).Count == 2, 1000));
			Assert.True(game.RunUntil(() => GameClient.CurrentScreen == GameClient.StartScreen, 2000));
			// Quit (4 asks, 5 does it) while connected.
			Reconnect(game, peer);
			GameClient.LoginScreen.OnItemChanged(4, 0);
			GameClient.LoginScreen.OnItemChanged(5, 0);
			Assert.True(Application.quitRequested);
			Assert.False(GameSession.GetSessionInstance().IsConnectedNow());
		}
	}

	/// <summary>A character picked, then switched (13) and picked again in the same process: both choices go out (-9).</summary>
	[Fact]
	public void CharacterPickedAgainAfterSwitchingSendsTheChoiceAgain()
	{
		using (var peer = new TestPeer())
		{
			GameRunner game = StartPastDownload(peer);
			for (int pick = 1; pick <= 2; pick++)
			{
				// The login connects and the server answers with the character list.
				Reconnect(game, peer);
				Receive(-2, (sbyte)1, (short)31, "Sailor", (sbyte)0, (short)5, (short)1, (short)2, (short)-1, (sbyte)0, (sbyte)0);
				game.Key(KeyCode.Return);
				Assert.True(game.RunUntil(() => peer.All(-9).Count == pick, 400));
				// The world's answer closes the "Please wait" notice; then the switch.
				GameClient.ClearOverlayState();
				GameClient.MainGameScreen.OnItemChanged(13, 0);
				Assert.Same(GameClient.LoginScreen, GameClient.CurrentScreen);
				// A second choice goes out only after the choice's cooldown (100 frames).
				game.Frames(100);
			}
		}
	}

	/// <summary>The character list (-2) opens the select screen, which draws each character's name.</summary>
	[Fact]
	public void CharacterSelectDrawsTheCharactersNames()
	{
		using (var peer = new TestPeer())
		{
			GameRunner game = StartPastDownload(peer);
			Reconnect(game, peer);
			Receive(-2, (sbyte)1, (short)7, "Bob", (sbyte)0, (short)12, (short)1, (short)2, (short)-1, (sbyte)0, (sbyte)0);
			Assert.True(game.RunUntil(() => game.Shows("Bob"), 100));
			// The figure's head (1) and body (2) part tables are asked for once (-82), not on each frame drawn.
			game.Frames(150);
			Assert.True(game.RunUntil(() => peer.All(-82).Exists(m => m.ShortAt(0) == 2), 100));
			Assert.Equal(peer.All(-82).Count, peer.All(-82).ConvertAll(m => m.ShortAt(0)).Distinct().Count());
			Assert.Contains(peer.All(-82), m => m.ShortAt(0) == 1);
		}
	}

	/// <summary>A surface drawn centred (alignment 0) and an item list's second button (slot 1) are placed without a division by zero.</summary>
	[Fact]
	public void CentredSurfaceAndSecondListButtonArePlacedWithoutThrowing()
	{
		new GameRunner();
		var canvas = new CustomGuiRenderer();
		canvas.DrawSurfaceTransformed(new AudioHub { Texture = new Texture2D(8, 8) }, 0, 0, 8, 8, 0, 10f, 10f, 0);
		GameClient.ClearScreenEachFrame = false;
		Unit remove = FrameRenderer.ArrangeSecondaryButton(new Unit(Strings.Remove, 6), 1);
		Assert.Equal(InputRouter.ScaledHeight - Unit.DefaultHeight + 5, remove.Y);
	}

	/// <summary>No art ships: the world screen's HUD (a monster placeholder targeted) and the trade window still draw their texts.</summary>
	[Fact]
	public void WithoutArtTheWorldHudAndTheTradeWindowDraw()
	{
		using (var peer = new TestPeer())
		{
			GameRunner game = StartPastDownload(peer);
			Receive(-7, (sbyte)4, (sbyte)2, (sbyte)10, (sbyte)20);
			Receive(-7, (sbyte)10, (sbyte)0);
			Receive(-7, (sbyte)15, 2, (short)0);
			GameScreen.Player = null;
			Receive(3, (short)77, "Tester", 500, 100, 450, 90, (short)1, (short)2, (short)3, (short)4, 0, (sbyte)1, 10, (short)0, (sbyte)0, (sbyte)0, (sbyte)0, (sbyte)0);
			byte[] header = { 3, 2, 0, 0, 12, 25, 5, 0, 0 };
			Receive(7, (short)2, (sbyte)0, (sbyte)0, (short)48, (short)24, 600, 550, 100, 80, (sbyte)1, (sbyte)0,
				header.Length, header, 0, (sbyte)0, (sbyte)0, (short)0, (sbyte)-1, (sbyte)0, (sbyte)0, "Harbor");
			Assert.True(game.RunUntil(() => game.Shows("550/600"), 300));
			// A position list (-59) with an unknown monster: its placeholder, as the target, leaves the HUD drawing.
			Receive(-59, (sbyte)1, (short)9, (short)100, (short)100);
			Assert.True(game.RunUntil(() => Actor3.Find(9, 1) != null, 100));
			GameScreen.ActiveBoss = Actor3.Find(9, 1);
			game.Frames(2);
			Assert.True(game.Shows("550/600"));
			// A trade request (-49 opens with the other's name) opens the trade window.
			Receive(-49, (sbyte)0, (sbyte)0, "Bob");
			Assert.True(game.RunUntil(() => game.Shows("Bob") && game.Shows(Strings.MoneyLabel), 100));
		}
	}

	/// <summary>A message with a line revealed, a speech bubble's text and a visible effect sprite draw and return.</summary>
	[Fact]
	public void RevealedTextBubbleLinesAndEffectSpriteDraw()
	{
		LoadedImage[] sheets = SpeechBubble.Sheets;
		TileSheet[] sprites = SpriteObject.SpriteSheets;
		using (var peer = new TestPeer())
		{
			StartPastDownload(peer);
			var canvas = new CustomGuiRenderer();
			try
			{
				// Two wrapped lines, the first revealed whole.
				var text = new ScrollingText();
				text.ShowText("Ahoy", 0, 10, 10, 200, TextTheme.Preset15);
				text.Lines = new[] { "Ahoy", "sailor" };
				text.LineIndex = 1;
				GUI.Labels.Clear();
				text.DrawPlain(canvas);
				// The bubble's frame pieces come from its two shared sheets.
				var sheet = new LoadedImage { Picture = new AudioHub { Texture = new Texture2D(8, 8) } };
				SpeechBubble.Sheets = new[] { sheet, sheet };
				new SpeechBubble { Lines = new[] { "Land", "ho" }, TextWidth = 60, TextHeight = 30 }.DrawBubbleRound(canvas);
				Assert.Equal(new[] { "Ahoy", "Land", "ho" }, GUI.Labels.ConvertAll(l => l.text).FindAll(t => t == "Ahoy" || t == "Land" || t == "ho"));
				// The draws that start at the second line, on a thread so one that never ends fails.
				text.Lines = new[] { "Ahoy", "sailor", "ho" };
				text.LineIndex = 2;
				GUI.Labels.Clear();
				Assert.True(System.Threading.Tasks.Task.Run(() =>
				{
					text.DrawFromSecond(canvas);
					new SpeechBubble { Lines = new[] { "Land", "ahoy" }, TextWidth = 60, TextHeight = 30 }.DrawBubbleTall(canvas);
				}).Wait(5000));
				Assert.Equal(new[] { "sailor", "ahoy" }, GUI.Labels.ConvertAll(l => l.text).FindAll(t => t == "sailor" || t == "ahoy"));
				// The hidden-layer pass of a sprite picks its frame from the phase.
				SpriteObject.SpriteSheets = new[] { new TileSheet(new LoadedImage[0], 1) };
				new SpriteObject(40, 50) { Phase = 4 }.DrawHidden(canvas);
			}
			finally
			{
				SpeechBubble.Sheets = sheets;
				SpriteObject.SpriteSheets = sprites;
			}
		}
	}

	/// <summary>Entries stamped more than maxAge seconds before the server time are pruned; newer ones stay.</summary>
	[Fact]
	public void PruneDropsOnlyEntriesOlderThanMaxAge()
	{
		long now = GameClient.LastServerTime;
		try
		{
			GameClient.LastServerTime = 1000000000L;
			var table = new NamedTable("cache");
			// Entries are stamped in seconds (server time / 1000), as GetOrCreateEntry12 does.
			table.SetValue("old", new SlotTable { SelectedIndex = 1000000L - 300 });
			table.SetValue("new", new SlotTable { SelectedIndex = 1000000L - 100 });
			table.SetValue("unstamped", new SlotTable());
			StaticDataTables.PruneExpiredEntries10(table, 240);
			Assert.Null(table.GetValue("old"));
			Assert.NotNull(table.GetValue("new"));
			Assert.NotNull(table.GetValue("unstamped"));
		}
		finally
		{
			GameClient.LastServerTime = now;
		}
	}

	/// <summary>The route's nearest-site searches pass over the player (kind 0) in the actor list and pick the wanted monster near it.</summary>
	[Fact]
	public void RouteSiteSearchesFindTheWantedMonsterNextToThePlayer()
	{
		short primary = RouteController.PrimaryTargetIndex, secondary = RouteController.SecondaryTargetIndex;
		Actor player = GameScreen.Player;
		try
		{
			// The map enter puts the player in the actor list, as one of its entries.
			GameScreen.ActorList.DropAll();
			GameScreen.Player = new Actor { Kind = 0, PositionX = 200, PositionY = 200 };
			GameScreen.ActorList.PushBack(GameScreen.Player);
			RouteController.PrimaryTargetIndex = 9;
			RouteController.SecondaryTargetIndex = -1;
			var wanted = new Monster(5, 240, 200) { MonsterId = 9 };
			GameScreen.ActorList.PushBack(new Monster(4, 210, 200) { MonsterId = 8 });
			GameScreen.ActorList.PushBack(wanted);
			Assert.Same(wanted, RouteController.FindNearestSecondarySite());
			Assert.Same(wanted, RouteController.FindNearestTertiarySite());
			Assert.Same(wanted, RouteController.FindNearestSiteFromTarget());
		}
		finally
		{
			GameScreen.ActorList.DropAll();
			GameScreen.Player = player;
			RouteController.PrimaryTargetIndex = primary;
			RouteController.SecondaryTargetIndex = secondary;
		}
	}
}
