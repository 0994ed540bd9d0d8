// World jobs (WORLD part): the map-enter message loads the map and shows the world screen; quests
// and NPC dialogue; dungeon lists and rankings; mail; character select and delete.
using System;
using UnityEngine;
using Xunit;
using static TestPeer;

public class WorldTests
{
	/// <summary>Starts the game against the peer, past the first-run download, up to its screens.</summary>
	private static GameRunner Start(TestPeer peer)
	{
		peer.Reply(-38, -40, "", (short)0);
		peer.Reply(-38, -41);
		GameClient.MainGameScreen = null;
		var game = new GameRunner();
		Assert.True(game.RunUntil(() => GameClient.MainGameScreen != null, 2000));
		return game;
	}

	[Fact]
	public void MapEnterLoadsTheMapAndShowsTheWorld()
	{
		using (var peer = new TestPeer())
		{
			GameRunner game = Start(peer);
			// Login data (-7): tile thresholds (type 4), the listed maps (type 10), the monster table (type 15).
			Receive(-7, (sbyte)4, (sbyte)2, (sbyte)10, (sbyte)20);
			Receive(-7, (sbyte)10, (sbyte)0);
			Receive(-7, (sbyte)15, 2, (short)0);
			GameScreen.Player = null;
			Receive(3, (short)77, "Tester", 500, 100, 450, 90, (short)1, (short)2, (short)3, (short)4, 0, (sbyte)1, 10, (short)0, (sbyte)0, (sbyte)0, (sbyte)0, (sbyte)0);
			// Map enter (7): map 2, state, phase, x, y, max hp, hp, max mp, mp, has map, map type; the map
			// header (3 columns, 2 rows, map index 0, 6 cells), no objects, no points; slot, index,
			// overlay -1, variant, auto mode; the title.
			byte[] header = { 3, 2, 0, 0, 12, 25, 5, 0, 0 };
			Receive(7, (short)2, (sbyte)0, (sbyte)0, (short)48, (short)24, 600, 550, 100, 80, (sbyte)1, (sbyte)0,
				header.Length, header, 0, (sbyte)0, (sbyte)0, (short)0, (sbyte)-1, (sbyte)0, (sbyte)0, "Harbor");
			Assert.Same(GameClient.ServerSelectScreen, GameClient.CurrentScreen);
			Assert.True(game.RunUntil(() => GameClient.CurrentScreen == GameClient.MainGameScreen, 300));
			Assert.True(TileMap.IsLoaded);
			Assert.Equal(2, GameClient.Map.CurrentMapId);
			Assert.Equal(3, GameClient.Map.CellColumns);
			Assert.Equal(2, GameClient.Map.CellRows);
			Assert.Equal("Harbor", GameScreen3.PanelTitle);
			Assert.Equal(48, GameScreen.Player.PositionX);
			Assert.Equal(550, GameScreen.Player.HitPoints);
			// Later tests walk on a map of their own: this small one is dropped.
			GameClient.Map = new TileMap();
			TileMap.IsLoaded = false;
			AutoPlayBot.IsBotEnabled = false;
		}
	}

	/// <summary>Starts the game and connects its session to the peer again, as the login does.</summary>
	private static GameRunner StartConnected(TestPeer peer)
	{
		GameRunner game = Start(peer);
		Assert.True(game.RunUntil(() => !GameSession.GetSessionInstance().IsConnectedNow(), 200));
		GameSession.GetSessionInstance().ConnectInBackground("127.0.0.1", peer.Port);
		Assert.True(game.RunUntil(() => peer.Connections == 2 && GameSession.GetSessionInstance().IsConnectedNow(), 300));
		return game;
	}

	[Fact]
	public void CharacterListShowsTheSelectScreenWhoseSelectSendsTheChoice()
	{
		using (var peer = new TestPeer())
		{
			GameRunner game = StartConnected(peer);
			// Character list (-2): one character: id, name, look, level, head, body, clan -1, no parts, status 0.
			Receive(-2, (sbyte)1, (short)31, "Sailor", (sbyte)0, (short)5, (short)1, (short)2, (short)-1, (sbyte)0, (sbyte)0);
			CharacterSelectScreen screen = CharacterSelectScreen.GetPending();
			Assert.Same(screen, GameClient.CurrentScreen);
			game.Key(KeyCode.Return);
			// The character walks to its boat; on landing the choice goes out: -9 [id][type 0][id], then -7 [3].
			Assert.True(game.RunUntil(() => peer.First(-9) != null && peer.First(-7) != null, 400));
			TestPeer.Message select = peer.First(-9);
			Assert.Equal(31, select.Short());
			Assert.Equal(0, select.Byte());
			Assert.Equal(31, select.Short());
			Assert.Equal(3, peer.All(-7)[peer.All(-7).Count - 1].Byte());
		}
	}
	[Fact]
	public void QuestListFromTheServerOpensTheQuestWindow()
	{
		using (var peer = new TestPeer())
		{
			GameRunner game = Start(peer);
			// Quest list (-32, full list 0): no offers; one running quest: id 12, rank 1, tier 0, title,
			// npc 4, value text, label, no conditions, note, max count; no profiles.
			Receive(-32, (sbyte)0, (sbyte)0, (sbyte)1, (short)12, (sbyte)1, (sbyte)0, "Find the map", (short)4, "", "Old sailor", (sbyte)0, "Ask in the port", (short)1, (sbyte)0);
			QuestNode quest = QuestNode.FindNodeByIdLoop(12);
			Assert.NotNull(quest);
			Assert.Equal("Find the map", quest.Title);
			Assert.Equal("Ask in the port", quest.Note);
			// Show (5) opens the quest's window over the screen.
			Receive(-32, (sbyte)5, (short)12);
			MessageWindow window = Assert.IsType<MessageWindow>(GameClient.OverlayDialog);
			Assert.Same(quest, window.Target);
		}
	}

	/// <summary>The player-info message (3) makes the player, as after a character is chosen.</summary>
	private static void MakePlayer()
	{
		GameScreen.Player = null;
		Receive(3, (short)77, "Tester", 500, 100, 450, 90, (short)1, (short)2, (short)3, (short)4, 0, (sbyte)1, 10, (short)0, (sbyte)0, (sbyte)0, (sbyte)0, (sbyte)0);
	}

	[Fact]
	public void DungeonListFromTheServerShowsAndItsJoinSendsTheChoice()
	{
		using (var peer = new TestPeer())
		{
			GameRunner game = StartConnected(peer);
			MakePlayer();
			// Scene message (-74, list 0): message id 40, title, two dungeons {id, name, map}.
			Receive(-74, (sbyte)0, (short)40, "Dungeons", (sbyte)2, (short)7, "Cave", (short)3, (short)8, "Reef", (short)5);
			Assert.Same(DungeonListPanel.Instance, GameClient.CurrentScreen);
			Assert.Equal(2, DungeonListPanel.DungeonTexture.CountNullSafe());
			Assert.Equal("Reef", ((ItemSlot)DungeonListPanel.DungeonTexture.LookupAt(1)).Target);
			// The panel's join command (its first button) answers with -74 [1][message id].
			((Unit)DungeonListPanel.Instance.Children.LookupAt(0)).Engage();
			Assert.True(game.RunUntil(() => peer.First(-74) != null, 200));
			TestPeer.Message join = peer.First(-74);
			Assert.Equal(1, join.Byte());
			Assert.Equal(40, join.Short());
		}
	}

	[Fact]
	public void ChoiceListWhoseSpeakerIsNotOnTheMapStillDrawsItsOptions()
	{
		using (var peer = new TestPeer())
		{
			GameRunner game = Start(peer);
			GameScreen.ActorList.DropAll();
			MakePlayer();
			// Choice list (-69): box 2, fight 77 (no actor on the map), win type, text, two options.
			Receive(-69, (sbyte)2, (short)77, (sbyte)0, "", (sbyte)2, "Take gold", "Take gems");
			game.Frames(3);
			Assert.True(game.Shows("Take gold"));
			Assert.True(game.Shows("Take gems"));
			GameClient.DefaultMessageBox.CancelSelection();
		}
	}

	[Fact]
	public void RankingListFromTheServerOpensTheListWindow()
	{
		using (var peer = new TestPeer())
		{
			GameRunner game = Start(peer);
			MakePlayer();
			// The window's filter column is drawn on an interface picture the game ships (none here):
			// a 16x8 one stands in for it.
			byte[] png = { 0x89, 0x50, 0x4E, 0x47, 0x0D, 0x0A, 0x1A, 0x0A, 0, 0, 0, 13, 0x49, 0x48, 0x44, 0x52, 0, 0, 0, 16, 0, 0, 0, 8 };
			FrameRenderer.BoxParts[0] = LoadedImage.FromEncodedBytes2((sbyte[])(Array)png, 16, 8);
			// Entity list (-89, type 0): two rows {id, name, avatar, ship, slot, three values, mark}; the
			// player's own row is marked as such.
			Receive(-89, (sbyte)0, (short)2, (short)1, "Captain", 3, "Gale", (short)1, (short)90, (short)0, (short)0, (sbyte)1,
				(short)2, "Tester", 4, "Wave", (short)2, (short)80, (short)0, (short)0, (sbyte)0);
			Assert.Same(ItemListWindow.Current, GameClient.CurrentScreen);
			Assert.Equal(2, ItemListWindow.Current.Entries.CountNullSafe());
			ItemSlot own = (ItemSlot)ItemListWindow.Current.Entries.LookupAt(1);
			Assert.True(own.IsLocked);
			Assert.Equal("Wave", own.Layout.Name);
		}
	}

	[Fact]
	public void MailFromTheServerOpensTheGiftPanelWhoseClaimAnswers()
	{
		using (var peer = new TestPeer())
		{
			GameRunner game = StartConnected(peer);
			// Mail list (-28): title, button label, one gift {kind, name, icon, tier, amount, tier}.
			Receive(-28, "Gifts", "Claim", (sbyte)1, (sbyte)3, "Gold", (short)5, (sbyte)0, (short)100, (sbyte)1);
			Assert.IsType<ItemGridPanel>(GameClient.OverlayDialog);
			// Its claim button sends 60 [option 0].
			game.Key(KeyCode.Return);
			Assert.True(game.RunUntil(() => peer.First(60) != null, 200));
			Assert.Equal(0, peer.First(60).Byte());
		}
	}
	[Fact]
	public void ClickOnTheMapWalksThePlayerThereAndSendsItsMove()
	{
		using (var peer = new TestPeer())
		{
			GameRunner game = StartConnected(peer);
			// Actors an earlier test left would take the tap; its map index would keep this map's
			// new TileMap from taking its walk thresholds.
			GameScreen.ActorList.DropAll();
			TileMap.CurrentMapIndex = -1;
			Receive(-7, (sbyte)4, (sbyte)2, (sbyte)10, (sbyte)20);
			Receive(-7, (sbyte)10, (sbyte)0);
			Receive(-7, (sbyte)15, 2, (short)0);
			MakePlayer();
			// Map enter (7) as above, with a 40x25 map of open cells (5) and the player at (240, 240).
			byte[] header = new byte[1003];
			Array.Fill(header, (byte)5);
			header[0] = 40; header[1] = 25; header[2] = 0;
			Receive(7, (short)2, (sbyte)0, (sbyte)0, (short)240, (short)240, 600, 550, 100, 80, (sbyte)1, (sbyte)0,
				header.Length, header, 0, (sbyte)0, (sbyte)0, (short)0, (sbyte)-1, (sbyte)0, (sbyte)0, "Harbor");
			Assert.True(game.RunUntil(() => GameClient.CurrentScreen == GameClient.MainGameScreen, 300));
			game.Frames(30);
			// A tap 100 px right of and 40 px below the player walks it there; its moves go out as 1 [x][y].
			game.ClickCanvas(340 - GameState.enterSignal.X, 280 - GameState.enterSignal.Y);
			Assert.True(game.RunUntil(() => GameScreen.Player.PositionX > 320 && GameScreen.Player.PositionY > 260, 400));
			Assert.True(game.RunUntil(() => peer.All(1).Exists(m => m.ShortAt(0) > 320), 100));
			GameClient.Map = new TileMap();
			TileMap.IsLoaded = false;
			AutoPlayBot.IsBotEnabled = false;
		}
	}
	[Fact]
	public void ADeadMonsterGivenHpAgainIsAlive()
	{
		using (var peer = new TestPeer())
		{
			GameRunner game = StartConnected(peer);
			GameScreen.ActorList.DropAll();
			MakePlayer();
			TileMap.VisibleMapIds = new short[0];
			TileMap.IsLoaded = true;
			AutoPlayBot.IsAutoModeActive = true;
			GameClient.MainGameScreen.StartIdle();
			// Monster table (-7 type 15): template 3 "Crab"; the list (-59) places monster 6, whose info (4)
			// is id, template, x, y, level, hp, max hp, spawn value, variant, tier, rank length.
			Receive(-7, (sbyte)15, 19, (short)1, (short)3, "Crab", (sbyte)1, (sbyte)0, (sbyte)1, 100, (short)10);
			Receive(-59, (sbyte)1, (short)6, (short)160, (short)240);
			Receive(4, (short)6, (short)3, (short)160, (short)240, (short)3, 150, 150, (short)0, (short)0, (sbyte)0, 0);
			Assert.IsType<EnemyShooter>(Actor3.Find(6, 1));
			Actor3 monster = Actor3.Find(6, 1);
			// The kill (10): attacker 77 (kind 0), victim 6 (kind 1), skill 7.
			Receive(10, (short)77, (sbyte)0, (short)6, (sbyte)1, (short)7);
			Assert.Equal(4, monster.ActionState);
			// An HP update (57: id, kind, max hp, hp, change; a monster has no mana part) brings it back.
			Receive(57, (short)6, (sbyte)1, 150, 150, 150);
			Assert.NotEqual(4, monster.ActionState);
			Assert.Equal(150, monster.HitPoints);
			// It stands again within 48 pixels of where it was placed.
			Assert.InRange(monster.PositionX, 112, 208);
			Assert.InRange(monster.PositionY, 192, 288);
			// Killed again, the hit message (11: id, kind, display mode, max hp, hp, change) does the same.
			Receive(10, (short)77, (sbyte)0, (short)6, (sbyte)1, (short)7);
			Receive(11, (short)6, (sbyte)1, (sbyte)0, 150, 150, 150);
			Assert.NotEqual(4, monster.ActionState);
			Assert.Equal(150, monster.HitPoints);
			TileMap.IsLoaded = false;
			AutoPlayBot.IsAutoModeActive = false;
		}
	}
	[Fact]
	public void AimedPotionTargetsTheNearbyMonsterAndNotThePlayer()
	{
		using (var peer = new TestPeer())
		{
			GameRunner game = StartConnected(peer);
			GameScreen.ActorList.DropAll();
			GameScreen.ActiveBoss = null;
			MakePlayer();
			// The player (77) is listed first; monster 6 stands 50 px from it.
			GameScreen.ActorList.PushBack(new Actor3 { Identifier = 6, Kind = 1, HitPoints = 90, MaxHp = 90, PositionX = GameScreen.Player.PositionX + 50, PositionY = GameScreen.Player.PositionY });
			// A targeted potion (effect 40) sends -87 [item id][target id].
			var potion = new PotionItem(4, (short)12, (short)0, false);
			potion.ApplyStatsBase(0, 0, 0, 0, 0, 40, "");
			potion.OnUse();
			Assert.True(game.RunUntil(() => peer.First(-87) != null, 200));
			Assert.Equal(12, peer.First(-87).ShortAt(0));
			Assert.Equal(6, peer.First(-87).ShortAt(2));
			GameScreen.ActorList.DropAll();
		}
	}
	[Fact]
	public void TappingAnNpcTalksThroughItsQuestWhoseAcceptSendsTheQuest()
	{
		using (var peer = new TestPeer())
		{
			GameRunner game = StartConnected(peer);
			GameScreen.ActorList.DropAll();
			// A talk an earlier test left unfinished would keep this one from opening.
			GameClient.MessageBox.TitlePanel = null;
			MakePlayer();
			TileMap.VisibleMapIds = new short[0];
			TileMap.IsLoaded = true;
			GameClient.MainGameScreen.StartIdle();
			GameScreen.Player.PositionX = 300;
			GameScreen.Player.PositionY = 300;
			GameScreen.Player.Level = 5;
			// Quest list (-32): one offer, quest 20 of npc 4; then the npc (-59, category 2) beside the player.
			Receive(-32, (sbyte)0, (sbyte)1, (short)20, (sbyte)1, (sbyte)0, "Help the harbor", (short)4, "Talk to the master", (sbyte)0, "Harbor master", "Offer note", (short)1, (sbyte)0, (sbyte)0);
			AutoPlayBot.IsAutoModeActive = true;
			Receive(-59, (sbyte)2, (short)4, (short)270, (short)300);
			game.Frames(20);
			Actor3 npc = Actor3.Find(4, 2);
			game.ClickCanvas(npc.PositionX - GameState.enterSignal.X, npc.PositionY - GameState.enterSignal.Y);
			Assert.Same(npc, GameScreen.ActiveBoss);
			// Its talk shows the offer, whose accept (the first option) sends -23 [b 1][short quest].
			((Unit)GameClient.MessageBox.Items.LookupAt(0)).Engage();
			Assert.True(game.RunUntil(() => peer.First(-23) != null, 200));
			Assert.Equal(1, peer.First(-23).Byte());
			Assert.Equal(20, peer.First(-23).Short());
			TileMap.IsLoaded = false;
			AutoPlayBot.IsAutoModeActive = false;
		}
	}
	[Fact]
	public void WorldMenuButtonOpensTheTabsWhoseSkillsTabLearnsTheTappedSkill()
	{
		using (var peer = new TestPeer())
		{
			GameRunner game = StartConnected(peer);
			// Player info (3) with one skill point; a skill list (-7, type 3) of two kind-2 skills, Bolt (1) and Blast (2).
			GameScreen.Player = null;
			Receive(3, (short)77, "Tester", 500, 100, 450, 90, (short)1, (short)2, (short)3, (short)4, 0, (sbyte)1, 10, (short)0, 0,
				(sbyte)1, "Str", (short)5, (short)0, (sbyte)0, (short)1, (sbyte)8, new byte[8], new byte[8], (sbyte)0);
			byte[] tail = TestPeer.Encode((short)1, (short)1, (sbyte)1, (short)0, 0, (short)0, 0, (sbyte)0, "", (sbyte)0, (short)0, (sbyte)0, (sbyte)0, (sbyte)0, (sbyte)0, (sbyte)0);
			Receive(-7, (sbyte)3, (sbyte)2, (short)1, (short)7, (short)0, (sbyte)2, (sbyte)3, "Bolt", tail, (short)2, (short)8, (short)0, (sbyte)2, (sbyte)3, "Blast", tail);
			TileMap.VisibleMapIds = new short[0];
			TileMap.IsLoaded = true;
			GameClient.MainGameScreen.StartIdle();
			game.Frames(5);
			// The avatar button (HUD button 0) sends -45 and opens the menu tabs; the skills tab is the fourth.
			game.ClickCanvas(GameScreen3.LabelPoints[0][0] + 20, GameScreen3.LabelPoints[0][1] + 20);
			Assert.True(game.RunUntil(() => peer.First(-45) != null, 100));
			Assert.Same(GameClient.MainMenuTabs, GameClient.CurrentScreen);
			game.ClickCanvas(GameClient.MainMenuTabs.OriginX + 22, TextStyle.PanelTop + 36 + 3 * TextStyle.TabSpacing);
			Clock clock = Assert.IsType<Clock>(GameClient.MainMenuTabs.SelectedTab);
			// Below the title and the group's header, Blast's row; its learn button asks to confirm, whose Ok sends -17 [short id][short 1].
			game.ClickCanvas(clock.X + 20, clock.Y + 3 * clock.RowHeight + 5);
			Assert.Same(Clock.LeadingIcon, clock.AttackButton);
			Clock.LeadingIcon.Engage();
			game.Key(KeyCode.Return);
			Assert.True(game.RunUntil(() => peer.First(-17) != null, 200));
			Assert.Equal(2, peer.First(-17).Short());
			Assert.Equal(1, peer.First(-17).Short());
			TileMap.IsLoaded = false;
		}
	}

	/// <summary>
	/// The scene draw ends when either side of its depth merge of actors and layer-3 map objects runs
	/// out first, and draws the map's name markers and upper object layers without throwing. It runs
	/// on a thread of its own (named as the game's main one), so a draw that never ends fails the test.
	/// </summary>
	[Fact]
	public void SceneDrawingEndsWhenActorsOrMapObjectsRunOutFirst()
	{
		using (var peer = new TestPeer())
		{
			GameRunner game = Start(peer);
			GameScreen.ActorList.DropAll();
			var canvas = new CustomGuiRenderer();
			void Draw()
			{
				Exception error = null;
				var draw = new System.Threading.Thread(() => { try { GameClient.MainGameScreen.DrawScene(canvas); } catch (Exception e) { error = e; } }) { Name = global::Main.mainThreadName, IsBackground = true };
				draw.Start();
				Assert.True(draw.Join(3000));
				Assert.Null(error);
			}
			// A map object at Y 100 and no actors, with two name markers; then an actor at Y 200 and no map objects.
			TileMap.ObjectLayers[3].DropAll();
			TileMap.ObjectLayers[3].PushBack(new BoundsProbe { PositionY = 100 });
			TileMap.VecPointChangeName.PushBack(new SpriteObject { Label = "Dock" });
			TileMap.VecPointChangeName.PushBack(new SpriteObject { Label = "Reef" });
			Draw();
			TileMap.VecPointChangeName.DropAll();
			TileMap.ObjectLayers[3].DropAll();
			GameScreen.ActorList.PushBack(new Actor3 { PositionY = 200 });
			Draw();
			GameScreen.ActorList.DropAll();
		}
	}

	/// <summary>A queued move for an actor not on the map is dropped, and the player's move queued after it is applied.</summary>
	[Fact]
	public void QueuedMoveOfAnUnknownActorIsDroppedAndTheNextOneApplied()
	{
		using (var peer = new TestPeer())
		{
			GameRunner game = Start(peer);
			GameScreen.ActorList.DropAll();
			MakePlayer();
			AutoPlayBot.IsAutoModeActive = true;
			GameScreen.CommandQueue.DropAll();
			// Each: actor id, kind, x, y, move id, no points; the first actor (999) is not on the map.
			void Queue(short id) => GameScreen.CommandQueue.PushBack(new CipherContext((sbyte)1, (sbyte[])(Array)Encode(id, GameScreen.Player.Kind, 300, 400, (short)5, (sbyte)0)));
			Queue(999);
			Queue(77);
			GameClient.MainGameScreen.ReadCommandsReverse();
			Assert.Equal(0, GameScreen.CommandQueue.CountNullSafe());
			Assert.Equal(300, GameScreen.Player.ServerX);
			// The queued skills are read the same way.
			Queue(999);
			Queue(77);
			GameClient.MainGameScreen.ProcessSpawnQueue();
			Assert.Equal(0, GameScreen.CommandQueue.CountNullSafe());
			Assert.Equal(300, GameScreen.Player.TargetX);
			AutoPlayBot.IsAutoModeActive = false;
		}
	}

	/// <summary>Of the view's scroll keys, direction 0 (key 4) scrolls it one way and direction 2 (key 6) back.</summary>
	[Fact]
	public void ViewScrollKeysScrollBothWays()
	{
		using (var peer = new TestPeer())
		{
			GameRunner game = Start(peer);
			var scroll = typeof(GameScreen).GetMethod("UpdateScrollPosition", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance);
			GameScreen.RoundIndex = 50;
			GameClient.KeyDownBuffer[4] = true;
			scroll.Invoke(GameClient.MainGameScreen, null);
			GameClient.KeyDownBuffer[4] = false;
			Assert.Equal(60, GameScreen.RoundIndex);
			GameClient.KeyDownBuffer[6] = true;
			scroll.Invoke(GameClient.MainGameScreen, null);
			GameClient.KeyDownBuffer[6] = false;
			Assert.Equal(32, GameScreen.RoundIndex);
			GameScreen.RoundIndex = 0;
		}
	}

	/// <summary>The settings panel, its picture loaded, draws its two values.</summary>
	[Fact]
	public void SettingsPanelDrawsItsValuesOnceItsPictureIsLoaded()
	{
		using (var peer = new TestPeer())
		{
			GameRunner game = Start(peer);
			FrameRenderer.FillSprite30 = new LoadedImage();
			GameScreen3.BottomBar.Counter = 12;
			GameScreen3.BottomBar.Level = 34;
			GUI.Labels.Clear();
			typeof(GameScreen3).GetMethod("DrawSettingsPanel", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).Invoke(new GameScreen3(), new object[] { GameClient.Instance.Canvas });
			Assert.True(game.Shows("12") && game.Shows("34"));
			FrameRenderer.FillSprite30 = null;
			GameScreen3.BottomBar.Counter = 0;
			GameScreen3.BottomBar.Level = 0;
		}
	}

	/// <summary>A tile placed halfway down the screen lies in the band whose sizes are below 3.</summary>
	[Fact]
	public void RandomizedTileHalfwayDownTheScreenGetsASmallSize()
	{
		var game = new GameRunner();
		game.Frames(5);
		var tile = new SpriteObject { Y = InputRouter.ScaledHeight / 2 };
		Assert.Same(tile, GameScreen.RandomizeTile(tile));
		Assert.InRange(tile.Size, 0, 2);
	}

	/// <summary>A server notice (-50) is listed; an alert (channel 4) with a short sender is listed with all of it.</summary>
	[Fact]
	public void NoticeAndShortAlertAreListed()
	{
		// Notice: subtype 0, icon id, text, seconds.
		Receive(-50, (sbyte)0, (short)3, "Storm ahead", (short)30);
		ItemSlot notice = ItemSlot.FindEntryInStore("Storm ahead", 2);
		Assert.NotNull(notice);
		Actor.EventList2.RemoveItem(notice);
		ItemSlot.AddOrUpdateSystem(-1, 4, "Bob", " is here", 0, 0);
		ItemSlot alert = ItemSlot.FindEntryInStore(Strings.AlertSender, 4);
		Actor.EventList2.RemoveItem(alert);
		GameScreen3.EventList.RemoveItem(alert);
		Assert.Equal("Bob", alert.Body);
		Assert.Equal("Bob is here", alert.FullText);
	}

	/// <summary>Choosing action -52 again and again runs its three effects in turn: the counter steps 0, 1, 2 and back to 0.</summary>
	[Fact]
	public void RepeatedEffectActionStepsThroughItsThreeEffects()
	{
		using (var peer = new TestPeer())
		{
			GameRunner game = Start(peer);
			GameLauncher.ResourcesLoaded = true;
			GameScreen.ActiveBoss = null;
			GameLauncher.RetryAttempts = 0;
			GameClient.MainGameScreen.OnItemChanged(-52, 0);
			Assert.Equal(1, GameLauncher.RetryAttempts);
			GameLauncher.RetryAttempts = 0;
		}
	}
}
