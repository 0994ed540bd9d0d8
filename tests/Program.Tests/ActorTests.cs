// Tests of the map actors (ACTOR part): the player made from the player-info message, its walking
// on a direction key with the move message it sends, and the (id, kind) lookup the messages use.
using System;
using UnityEngine;
using Xunit;
using static TestPeer;

public class ActorTests
{
	/// <summary>Starts the game against the peer and waits for its first message (the first-run request).</summary>
	private static GameRunner Start(TestPeer peer)
	{
		peer.Reply(-38, -40, "", (short)0);
		peer.Reply(-38, -41);
		var game = new GameRunner();
		Assert.True(game.RunUntil(() => peer.First(-38) != null, 300));
		return game;
	}

	[Fact]
	public void PlayerInfoMakesThePlayerThatWalksOnADirectionKeyAndSendsItsMove()
	{
		using (var peer = new TestPeer())
		{
			GameRunner game = Start(peer);
			// After the first-run exchange the client closes; the login connects again.
			Assert.True(game.RunUntil(() => !GameSession.GetSessionInstance().IsConnectedNow(), 200));
			GameSession.GetSessionInstance().ConnectInBackground("127.0.0.1", peer.Port);
			Assert.True(game.RunUntil(() => peer.Connections == 2 && GameSession.GetSessionInstance().IsConnectedNow(), 300));

			// The character screens clear the player; the player-info message (3) makes the new one:
			// id, name, max hp, max mp, hp, mp, then the rest of the player's state.
			GameScreen.Player = null;
			Receive(3, (short)77, "Tester", 500, 100, 450, 90, (short)1, (short)2, (short)3, (short)4, 0, (sbyte)1, 10, (short)0, (sbyte)0, (sbyte)0, (sbyte)0, (sbyte)0);
			Actor player = GameScreen.Player;
			Assert.NotNull(player);
			Assert.Equal(77, player.Identifier);
			Assert.Equal("Tester", player.Name);
			Assert.Equal(450, player.HitPoints);
			Assert.Equal(500, player.MaxHp);
			Assert.True(GameScreen.ActorList.HoldsItem(player));

			// What the map-enter messages leave behind: a loaded map with the game screen on top.
			TileMap.VisibleMapIds = new short[0];
			TileMap.IsLoaded = true;
			GameClient.MainGameScreen.StartIdle();
			player.PositionX = 300;
			player.PositionY = 300;
			game.Frames(30);
			Assert.Equal(300, player.PositionX);

			game.Key(KeyCode.RightArrow);
			Assert.True(player.PositionX > 300);
			Assert.Equal(300, player.PositionY);
			// Once the player stands still, its new position goes to the server in a move message (1).
			int x = player.PositionX;
			Assert.True(game.RunUntil(() => peer.All(1).Exists(m => m.ShortAt(0) == x && m.ShortAt(2) == 300), 200));
		}
	}

	[Fact]
	public void StatMessageChangesOnlyTheActorWithThatIdAndKind()
	{
		var game = new GameRunner();
		game.Frames(5);
		GameScreen.ActorList.DropAll();
		var monster = new Actor3 { Identifier = 5, Kind = 1, HitPoints = 90, MaxHp = 90 };
		var npc = new Actor3 { Identifier = 5, Kind = 2, HitPoints = 90, MaxHp = 90 };
		GameScreen.ActorList.PushBack(monster);
		GameScreen.ActorList.PushBack(npc);
		// Stat change (16): actor id, kind, hp, max hp, effect id (-1: none), effect level.
		Receive(16, (short)5, (sbyte)2, 40, 90, (short)-1, (short)0);
		Assert.Equal(40, npc.HitPoints);
		Assert.Equal(90, monster.HitPoints);
	}

	[Fact]
	public void PositionMessageMakesAnotherShipWalkToIt()
	{
		using (var peer = new TestPeer())
		{
		GameRunner game = Start(peer);
		Assert.True(game.RunUntil(() => GameClient.MainGameScreen != null, 300));
		GameScreen.ActorList.DropAll();
		GameScreen.Player = new Actor();
		var ship = new RemoteShip(9, 1, "Other", 100, 100);
		GameScreen.ActorList.PushBack(ship);
		TileMap.VisibleMapIds = new short[0];
		TileMap.IsLoaded = true;
		GameClient.MainGameScreen.StartIdle();
		// Unit position (1): ship id, state, x, y; the ship then walks there frame by frame.
		Receive(1, (short)9, (sbyte)0, (short)140, (short)100);
		game.Frames(2);
		Assert.InRange(ship.PositionX, 101, 139);
		game.Frames(20);
		Assert.Equal(140, ship.PositionX);
		Assert.Equal(100, ship.PositionY);
		}
	}

	[Fact]
	public void MonsterInfoReplacesThePlaceholderOnceAndTheMonsterWalksToTheNextList()
	{
		using (var peer = new TestPeer())
		{
			GameRunner game = Start(peer);
			Assert.True(game.RunUntil(() => !GameSession.GetSessionInstance().IsConnectedNow(), 200));
			GameClient.ConnectToServer();
			Assert.True(game.RunUntil(() => peer.Connections == 2 && GameSession.GetSessionInstance().IsConnectedNow(), 300));
			GameScreen.ActorList.DropAll();
			GameScreen.Player = new Actor();
			TileMap.VisibleMapIds = new short[0];
			TileMap.IsLoaded = true;
			TileMap.MapType = 0;
			GameClient.Map.PixelWidth = 960;
			AutoPlayBot.IsAutoModeActive = true;
			GameClient.MainGameScreen.StartIdle();
			// Monster table (-7 type 15): byte length, count, then id 3 "Crab", kind 1, variant 1 (walks), tier, amount, quantity;
			// then id 4 "Shark" of variant 0.
			Receive(-7, (sbyte)15, 37, (short)2, (short)3, "Crab", (sbyte)1, (sbyte)1, (sbyte)1, 100, (short)10, (short)4, "Shark", (sbyte)1, (sbyte)0, (sbyte)1, 200, (short)20);
			// Monster info (4): id, template, x, y, level, hp, max hp, spawn value, variant, tier, rank length.
			peer.Reply(4, 4, (short)9, (short)3, (short)100, (short)100, (short)2, 90, 100, (short)0, (short)0, (sbyte)0, 0);
			// Position list (-59) with the unknown monster 9: a placeholder, then the request (4 [9]).
			Receive(-59, (sbyte)1, (short)9, (short)100, (short)100);
			Assert.True(game.RunUntil(() => Actor3.Find(9, 1) is WanderingCreature));
			// In 300 frames the table's template 3 is not asked for (48 [1, template]).
			Assert.False(game.RunUntil(() => peer.All(48).Exists(m => m.Body[2] == 3), 300));
			int copies = 0;
			for (int i = 0; i < GameScreen.ActorList.CountNullSafe(); i++)
			{
				copies += ((Actor3)GameScreen.ActorList.LookupAt(i)).Identifier == 9 ? 1 : 0;
			}
			Assert.Equal(1, copies);
			Assert.Single(peer.All(4));
			Actor3 monster = Actor3.Find(9, 1);
			Receive(-59, (sbyte)1, (short)9, (short)140, (short)100);
			game.Frames(3);
			Assert.InRange(monster.PositionX, 101, 139);
			game.Frames(20);
			Assert.Equal(140, monster.PositionX);
			// A monster of variant 0 walks to the next list too, once the list's delay (1 to 10 frames) has run out.
			Receive(4, (short)11, (short)4, (short)100, (short)120, (short)2, 90, 100, (short)0, (short)0, (sbyte)0, 0);
			Actor3 shooter = Actor3.Find(11, 1);
			Assert.IsType<EnemyShooter>(shooter);
			Receive(-59, (sbyte)1, (short)11, (short)140, (short)150);
			Assert.True(game.RunUntil(() => shooter.PositionX > 100, 15));
			Assert.True(game.RunUntil(() => shooter.PositionX == 140 && shooter.PositionY == 150, 15));
		}
	}

	[Fact]
	public void OrdersOfTypeZeroSendTheActorToAPointBesideItsTarget()
	{
		using (var peer = new TestPeer())
		{
			GameRunner game = Start(peer);
			Assert.True(game.RunUntil(() => GameClient.MainGameScreen != null, 300));
			GameScreen.ActorList.DropAll();
			var ship = new Actor3 { Identifier = 8, Kind = 1, HitPoints = 90, MaxHp = 90, PositionX = 200, PositionY = 300 };
			var target = new Actor3 { Identifier = 5, Kind = 1, HitPoints = 90, MaxHp = 90, PositionX = 330, PositionY = 300 };
			GameScreen.ActorList.PushBack(ship);
			GameScreen.ActorList.PushBack(target);
			var route = new ObjectList();
			route.PushBack(new Point3D(5, 1));
			// Range 0: the ship is never close enough to engage, so each move probes for a point near the target.
			var moves = new Action<UnitMovementController>[] { m => m.ApproachFromSide(), m => m.StrafeTarget(), m => m.SweepAroundTarget() };
			foreach (Action<UnitMovementController> move in moves)
			{
				ship.TargetOffsetX = ship.PositionX;
				ship.TargetOffsetY = ship.PositionY;
				move(new UnitMovementController(ship, route, new SpawnInfo(7, 1)));
				Assert.NotEqual((200, 300), (ship.TargetOffsetX, ship.TargetOffsetY));
			}
			GameScreen.ActorList.DropAll();
		}
	}

	/// <summary>On map state 1 the ornament update puts the panel and map keys on the sides and clears the bottom one.</summary>
	[Fact]
	public void OrnamentUpdateOnMapStateOneShowsThePanelAndTheMap()
	{
		using (var peer = new TestPeer())
		{
			GameRunner game = Start(peer);
			Assert.True(game.RunUntil(() => GameClient.MainGameScreen != null, 300));
			GameScreen screen = GameClient.MainGameScreen;
			screen.LeftOrnament = null;
			screen.RightOrnament = null;
			screen.BottomOrnament = screen.Menu;
			GameScreen.MapState = 1;
			new Actor().UpdateMovement3();
			GameScreen.MapState = 0;
			Assert.Same(screen.Panel, screen.LeftOrnament);
			Assert.Same(screen.Map, screen.RightOrnament);
			Assert.Null(screen.BottomOrnament);
		}
	}
}
