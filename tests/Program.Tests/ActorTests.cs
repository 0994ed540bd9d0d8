// Tests of the map actors (ACTOR part): the player made from the player-info message, its walking
// on a direction key with the move message it sends, and the (id, kind) lookup the messages use.
using UnityEngine;
using Xunit;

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

	/// <summary>What the map-enter messages leave behind: a loaded map and the game screen on top.</summary>
	private static void EnterLoadedMap(GameRunner game)
	{
		TileMap.VisibleMapIds = new short[0];
		TileMap.IsLoaded = true;
		GameClient.MainGameScreen.StartIdle();
		game.Frames(1);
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
			// Gives the key exchange of the new connection time to finish.
			game.RunUntil(() => false, 50);
			// The character screens clear the player; the player-info message (3) makes the new one.
			GameScreen.Player = null;
			peer.Send(3, (short)77, "Tester", 500, 100, 450, 90, (short)1, (short)2, (short)3, (short)4, 0, (sbyte)1, 10, (short)0, (sbyte)0, (sbyte)0, (sbyte)0, (sbyte)0);
			Assert.True(game.RunUntil(() => GameScreen.Player != null && GameScreen.Player.Identifier == 77));
			Actor player = GameScreen.Player;
			Assert.Equal("Tester", player.Name);
			Assert.Equal(450, player.HitPoints);
			Assert.Equal(500, player.MaxHp);
			Assert.True(GameScreen.ActorList.HoldsItem(player));

			EnterLoadedMap(game);
			player.PositionX = 300;
			player.PositionY = 300;
			game.Frames(30);
			Assert.Equal(300, player.PositionX);

			game.Key(KeyCode.RightArrow);
			Assert.True(player.PositionX > 300);
			Assert.Equal(300, player.PositionY);
			// Once the player stands still, its new position goes to the server in a move message (1).
			int x = player.PositionX;
			Assert.True(game.RunUntil(() => peer.All(1).Exists(m => m.Short() == x && m.Short() == 300), 100));
		}
	}

	[Fact]
	public void StatMessageChangesOnlyTheActorWithThatIdAndKind()
	{
		using (var peer = new TestPeer())
		{
			GameRunner game = Start(peer);
			var monster = new Actor3 { Identifier = 5, Kind = 1, HitPoints = 90, MaxHp = 90 };
			var npc = new Actor3 { Identifier = 5, Kind = 2, HitPoints = 90, MaxHp = 90 };
			GameScreen.ActorList.PushBack(monster);
			GameScreen.ActorList.PushBack(npc);
			// Stat change (16): actor id, kind, hp, max hp, effect id (-1: none), effect level.
			peer.Send(16, (short)5, (sbyte)2, 40, 90, (short)-1, (short)0);
			Assert.True(game.RunUntil(() => npc.HitPoints == 40));
			Assert.Equal(90, monster.HitPoints);
		}
	}
}
