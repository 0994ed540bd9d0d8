// Tests of battle and skills (BATTLE part): a skill used from a hotkey on a target sends its attack
// message, a hit message lowers the target's HP, and the hits a skill carries are applied through
// BattleStage.ResolveHits by (id, kind) and only ever lower HP.
using System;
using UnityEngine;
using Xunit;
using static TestPeer;

public class BattleTests
{
	/// <summary>Starts the game past the first-run download and connects again, as the login does.</summary>
	private static GameRunner Connect(TestPeer peer)
	{
		peer.Reply(-38, -40, "", (short)0);
		peer.Reply(-38, -41);
		GameClient.LoginScreen = null;
		var game = new GameRunner();
		Assert.True(game.RunUntil(() => GameClient.LoginScreen != null, 2000));
		Assert.True(game.RunUntil(() => !GameSession.GetSessionInstance().IsConnectedNow(), 300));
		GameClient.ConnectToServer();
		Assert.True(game.RunUntil(() => peer.Connections == 2 && GameSession.GetSessionInstance().IsConnectedNow(), 300));
		return game;
	}

	/// <summary>Connects, takes the tables and the player, then a map enter (7) without map data of that map type, as the server sends a scene.</summary>
	private static GameRunner EnterScene(TestPeer peer, short mapId, sbyte mapType, string title)
	{
		GameRunner game = Connect(peer);
		Receive(-7, (sbyte)4, (sbyte)2, (sbyte)10, (sbyte)20);
		Receive(-7, (sbyte)10, (sbyte)0);
		Receive(-7, (sbyte)15, 2, (short)0);
		GameScreen.Player = null;
		Receive(3, (short)77, "Tester", 500, 100, 450, 90, (short)1, (short)2, (short)3, (short)4, 0, (sbyte)1, 10, (short)0, (sbyte)0, (sbyte)0, (sbyte)0, (sbyte)0);
		// Slot, index, overlay -1, variant, auto mode, title.
		Receive(7, mapId, (sbyte)0, (sbyte)0, (short)100, (short)100, 600, 550, 100, 80, (sbyte)0, mapType, (sbyte)0, (short)0, (sbyte)-1, (sbyte)0, (sbyte)0, title);
		Assert.True(game.RunUntil(() => GameClient.CurrentScreen == GameClient.MainGameScreen, 300));
		return game;
	}

	[Fact]
	public void SkillOnATargetSendsTheAttackAndTheHitMessageLowersItsHp()
	{
		using (var peer = new TestPeer())
		{
			GameRunner game = Connect(peer);
			GameScreen.ActorList.DropAll();
			GameScreen.Player = null;
			Receive(3, (short)77, "Tester", 500, 100, 450, 90, (short)1, (short)2, (short)3, (short)4, 0, (sbyte)1, 10, (short)0, (sbyte)0, (sbyte)0, (sbyte)0, (sbyte)0);
			Actor player = GameScreen.Player;
			TileMap.VisibleMapIds = new short[0];
			TileMap.IsLoaded = true;
			GameClient.MainGameScreen.StartIdle();
			player.PositionX = 300;
			player.PositionY = 300;
			// A monster beside the player is the current target.
			var monster = new Actor3 { Identifier = 5, Kind = 1, HitPoints = 90, MaxHp = 90, PositionX = 330, PositionY = 300 };
			GameScreen.ActorList.PushBack(monster);
			GameScreen.ActiveBoss = monster;
			// A learned skill (key 7) of kind 2 aimed at the current target (PkMode 3), in reach, on the first hotkey.
			var skill = new SkillInfo(1, 7, 0, 2, 3, "Bolt", 1, 1, 0);
			skill.ApplyStats(1, 0, 0, 0, 0, 0, "", 0, 0, 0);
			skill.Range = 100;
			// Skills and cooldowns left by other tests are dropped (both are statics).
			Actor.LearnedMoves.DropAll();
			Actor.SpriteTable = new NamedTable();
			Actor.LearnedMoves.PushBack(skill);
			Actor.ActionSlots[Actor.ActiveGroup][0].Link = new SpawnInfo(7, -1);
			game.Frames(5);

			player.HandleHotkey(0);
			// The attack (2 or 6): skill key, target kind, count, then the target ids.
			Assert.True(game.RunUntil(() => peer.All(2).Exists(m => m.ShortAt(0) == 7) || peer.All(6).Exists(m => m.ShortAt(0) == 7), 300));
			TestPeer.Message attack = peer.All(6).Find(m => m.ShortAt(0) == 7) ?? peer.All(2).Find(m => m.ShortAt(0) == 7);
			Assert.Equal(1, attack.Body[3]);
			Assert.Equal(5, attack.ShortAt(4));
			// Sending the attack leaves the target's hp to the server.
			Assert.Equal(90, monster.HitPoints);

			// The server's hit (11): actor id, kind, display mode, max hp, hp, change.
			Receive(11, (short)5, (sbyte)1, (sbyte)1, 90, 60, -30);
			Assert.Equal(60, monster.HitPoints);
			Actor.ActionSlots[Actor.ActiveGroup][0].Link = null;
			Actor.LearnedMoves.UnlinkItem(skill);
			GameScreen.ActiveBoss = null;
		}
	}

	[Fact]
	public void WithNoTargetThePlayerPicksTheNearestMonsterInReach()
	{
		using (var peer = new TestPeer())
		{
			GameRunner game = Connect(peer);
			GameScreen.ActorList.DropAll();
			GameScreen.ActiveBoss = null;
			GameScreen.Player = null;
			Receive(3, (short)77, "Tester", 500, 100, 450, 90, (short)1, (short)2, (short)3, (short)4, 0, (sbyte)1, 10, (short)0, (sbyte)0, (sbyte)0, (sbyte)0, (sbyte)0);
			GameScreen.Player.PositionX = 300;
			GameScreen.Player.PositionY = 300;
			// Two monsters in reach, the farther one listed first.
			var far = new Actor3 { Identifier = 5, Kind = 1, HitPoints = 90, MaxHp = 90, PositionX = 400, PositionY = 300 };
			var near = new Actor3 { Identifier = 6, Kind = 1, HitPoints = 90, MaxHp = 90, PositionX = 330, PositionY = 300 };
			GameScreen.ActorList.PushBack(far);
			GameScreen.ActorList.PushBack(near);
			TileMap.VisibleMapIds = new short[0];
			TileMap.IsLoaded = true;
			GameClient.MainGameScreen.StartIdle();
			Assert.True(game.RunUntil(() => GameScreen.ActiveBoss != null, 50));
			Assert.Same(near, GameScreen.ActiveBoss);
			GameScreen.ActiveBoss = null;
		}
	}

	[Fact]
	public void HotkeysFromTheServerPutTheSkillOnItsSlot()
	{
		using (var peer = new TestPeer())
		{
			Connect(peer);
			Actor.LearnedMoves.DropAll();
			Actor.LearnedMoves.PushBack(new SkillInfo(1, 7, 0, 2, 3, "Bolt", 1, 1, 0));
			Actor.ActionSlots[0][0].Link = null;
			// Hotkey sync (-66, sync 0): length, then per slot a kind (1 skill, -1 empty) and its key: skill 7 first.
			byte[] slots = { 1, 0, 7, 255, 255, 255, 255, 255, 255, 255, 255, 255 };
			Receive(-66, (sbyte)0, (short)slots.Length, slots);
			Assert.Equal(7, Actor.ActionSlots[0][0].Link.ItemId2);
		}
	}

	[Fact]
	public void ServerHitsOnlyLowerHpAndDropTargetsThatAreGone()
	{
		var game = new GameRunner();
		game.Frames(5);
		GameScreen.ActorList.DropAll();
		var attacker = new Actor3 { Identifier = 1, Kind = 0, HitPoints = 100, MaxHp = 100 };
		var monster = new Actor3 { Identifier = 5, Kind = 1, HitPoints = 90, MaxHp = 90 };
		GameScreen.ActorList.PushBack(attacker);
		GameScreen.ActorList.PushBack(monster);
		// Each hit names its victim by (id, kind) and carries the damage (X) and the hp left (Y).
		var lower = new Point3D(5, 1);
		lower.CopyPosition(30, 60, 0);
		var gone = new Point3D(6, 1);
		gone.CopyPosition(10, 5, 0);
		var hits = new ObjectList();
		hits.PushBack(lower);
		hits.PushBack(gone);
		BattleStage.ResolveHits(hits, attacker, false);
		Assert.Equal(60, monster.HitPoints);
		Assert.Equal(1, hits.CountNullSafe());
		// A later hit that says more hp is left does not heal the target.
		lower.CopyPosition(0, 80, 0);
		BattleStage.ResolveHits(hits, attacker, false);
		Assert.Equal(60, monster.HitPoints);
	}
	[Fact]
	public void BeamAttackRampsWithoutThrowingAndThePatternBuildsItsBullet()
	{
		var game = new GameRunner();
		game.Frames(5);
		GameScreen.ActiveBoss = null;
		// Setup leaves Ticks at 1, so the first update is tick 2, inside the rising ramp (ticks 1 to 5).
		var script = new BattleAnimationScript();
		var beam = new BattleStage();
		script.Setup(beam);
		script.UpdateAttackPattern(beam);
		Assert.Equal(2, beam.Ticks);
		// EnterPattern builds the one bullet its delay table is for.
		var pattern = new BattleStage();
		script.EnterPattern(pattern);
		Assert.Equal(1, pattern.Bullets.GetItemCount());
		// The clips asked for above wait in the shared animation cache; later starts expect it empty.
		SpriteAnimation.Cache.ClearAll();
	}

	[Fact]
	public void WaveWobbleAndSpiralEndAtTheirStepLimitAndTheirBulletsLand()
	{
		var game = new GameRunner();
		game.Frames(5);
		var script = new BattleAnimationScript();
		// The wave holds its attacker in place until StepLimit ticks have run, then lets it move;
		// with the player as attacker, the input paused at the attack's start resumes.
		Actor3 attacker = GameScreen.Player = new Actor { PositionX = 300, PositionY = 300 };
		Actor.IsPaused = true;
		var wave = new BattleStage { StepLimit = 3, Target = attacker };
		// The wobble and spiral paths fly the bullet at index 1; aging a tick per update, one that
		// flies 2 ticks lands on its destination (Scale, Rotation) before the step limit.
		var wobble = new BattleStage { StepLimit = 3, Target = new Actor3(), Bullets = new ObjectList() };
		var spiral = new BattleStage { StepLimit = 3, Target = new Actor3(), Bullets = new ObjectList() };
		var wobbleBullet = new SpriteObject { MaxAge = 2, Scale = 500, Rotation = 400 };
		var spiralBeam = new SpriteObject { MaxAge = 2, Scale = 500, Rotation = 400 };
		wobble.Bullets.PushBack(new SpriteObject());
		wobble.Bullets.PushBack(wobbleBullet);
		spiral.Bullets.PushBack(new SpriteObject());
		spiral.Bullets.PushBack(spiralBeam);
		for (int i = 0; i < 3; i++)
		{
			script.UpdateWaveAttack(wave);
			script.UpdateWobblePath(wobble);
			script.UpdateSpiralAttack(spiral);
		}
		Assert.True(attacker.CanMove);
		Assert.False(Actor.IsPaused);
		// The wobble and spiral paths end there too: OnReset leaves Ticks at -1.
		Assert.Equal(-1, wobble.Ticks);
		Assert.Equal(-1, spiral.Ticks);
		Assert.Equal((500, 400), (wobbleBullet.X, wobbleBullet.Y));
		Assert.Equal((500, 400), (spiralBeam.X, spiralBeam.Y));
		// The landing effects, and the clips they ask for in the shared animation cache, are dropped:
		// later starts expect the cache empty.
		GameScreen.Effects.DropAll();
		SpriteAnimation.Cache.ClearAll();
	}

	[Fact]
	public void StageOpeningsShakeOnceOnTheirTick()
	{
		var game = new GameRunner();
		game.Frames(5);
		var script = new BattleAnimationScript();
		// The shake each of three updates leaves: the opening sound, shake and effect come on one
		// tick only (stage four on tick 0, after a reset left -1; stage eight on 2; the intro on 1).
		int[] Shakes(Action<BattleStage> update, BattleStage stage)
		{
			var shakes = new int[3];
			for (int i = 0; i < 3; i++)
			{
				TileMap.ShakeTicks = 0;
				update(stage);
				shakes[i] = TileMap.ShakeTicks;
			}
			return shakes;
		}
		Assert.Equal(new[] { 4, 0, 0 }, Shakes(script.UpdateStageFour, new BattleStage { Ticks = -1 }));
		Assert.Equal(new[] { 0, 8, 0 }, Shakes(script.UpdateStageEight, new BattleStage()));
		Assert.Equal(new[] { 7, 0, 0 }, Shakes(script.UpdateIntro, new BattleStage()));
	}

	[Fact]
	public void DefenseResultWaitsItsFramesBeforeTheMessage()
	{
		using (var peer = new TestPeer())
		{
			Connect(peer);
			// Mode 1 runs the defense phase; its result wait (phase 7) lasts 81 updates, as the attack's.
			var scene = new BattleScene2(1, -1) { Phase = 7 };
			scene.UpdateWave();
			Assert.Equal(7, scene.Phase);
			for (int i = 1; i < 81; i++)
			{
				scene.UpdateWave();
			}
			Assert.Equal(1, scene.Phase);
			// The message it shows would hold the input of the tests after this one.
			GameClient.ClearOverlayState();
		}
	}

	[Fact]
	public void StageShotsAimAtTheMiddleOfTheActorTheyHit()
	{
		var game = new GameRunner();
		game.Frames(5);
		GameScreen.ActorList.DropAll();
		// Tick 1 of this motion ends with a shot 2 below the middle of Target (height 40): y 300 - 20 + 2.
		var stage = new BattleStage { Ticks = 1, StepLimit = 40, Target = new Actor3 { PositionX = 300, PositionY = 300, Size = 40 }, Target2 = new Actor3 { PositionX = 330, PositionY = 300, Size = 40 } };
		GameScreen.EventBundle.DropAll();
		// Effects still counted from earlier tests would hold new shots back.
		GameScreen.ActiveEffectCount = 0;
		stage.UpdateMotion2();
		Assert.Equal(282, ((BossAttack)GameScreen.EventBundle.LookupAt(GameScreen.EventBundle.CountNullSafe() - 1)).Y);
		GameScreen.EventBundle.DropAll();
		// A hit actor is aimed at by its own height, also when the stage has no Target.
		var hit = new Actor3 { Identifier = 5, Kind = 1, PositionX = 400, PositionY = 300, Height = 40 };
		GameScreen.ActorList.PushBack(hit);
		var spawner = new BattleStage { Ticks = 4, StepLimit = 40, Tolerance = 12, LastCollision = new ObjectList() };
		spawner.LastCollision.PushBack(new Point3D(5, 1));
		spawner.UpdateSpawning2();
		Assert.Equal(1, spawner.Bullets.CountNullSafe());
		GameScreen.ActorList.DropAll();
	}
	[Fact]
	public void CarryAcrossLeavesASparkEachTickAndATrailEveryFifth()
	{
		var game = new GameRunner();
		game.Frames(5);
		GameScreen.ActiveEffectCount = 0;
		// Tick 10 of the carry (before 115): a spark at the carried actor and, on a fifth tick, a trail behind it.
		var carried = new Actor3 { PositionX = 300, PositionY = 300, Height = 40, Speed = 4 };
		var carry = new BattleStage { Ticks = 10, StepLimit = 40, Target = carried, Target2 = new Actor3 { PositionX = 330, PositionY = 300, Height = 40 }, Overlay = new TileSheet(new LoadedImage[1]) };
		carry.UpdateState();
		Assert.Equal(1, carry.Effects.CountNullSafe());
		Assert.Equal(1, carry.Bullets.CountNullSafe());
		GameScreen.EventBundle.DropAll();
	}
	[Fact]
	public void BossEventMovesTheBossOfItsKindTheFirstOneToo()
	{
		var game = new GameRunner();
		game.Frames(5);
		GameScreen.Backgrounds.DropAll();
		// Boss event (-100) type 0 [kind][hp][max hp] adds a boss; type 1 [kind][x][y] moves the one of that kind.
		Receive(-100, (sbyte)0, (sbyte)1, 500, 1000);
		Receive(-100, (sbyte)0, (sbyte)2, 700, 900);
		Receive(-100, (sbyte)1, (sbyte)1, 300, 260);
		Receive(-100, (sbyte)1, (sbyte)2, 350, 280);
		Boss first = (Boss)GameScreen.Backgrounds.LookupAt(0);
		Boss second = (Boss)GameScreen.Backgrounds.LookupAt(1);
		Assert.Equal((300, 260), (first.PosX, first.PosY));
		Assert.Equal((350, 280), (second.PosX, second.PosY));
		GameScreen.Backgrounds.DropAll();
	}
	[Fact]
	public void SkySceneAdvancesEachFrameAndTheArenaSceneDrawsItsSeconds()
	{
		using (var peer = new TestPeer())
		{
			GameRunner game = EnterScene(peer, 68, 8, "Sky");
			int frame = SkyGame.FrameCount;
			game.Frames(10);
			Assert.True(SkyGame.FrameCount >= frame + 10);
			// Map type 12 (arena): its draw shows the seconds it has run.
			Receive(7, (short)72, (sbyte)0, (sbyte)0, (short)100, (short)100, 600, 550, 100, 80, (sbyte)0, (sbyte)12, (sbyte)0, (short)0, (sbyte)-1, (sbyte)0, (sbyte)0, "Arena");
			Assert.True(game.RunUntil(() => GameClient.CurrentScreen == GameClient.MainGameScreen && game.Texts.Contains("2"), 300));
			TileMap.MapType = 0;
		}
	}
	[Fact]
	public void BattlePlayerLeavesTheLaneOfAComingFaller()
	{
		using (var peer = new TestPeer())
		{
			// Map type 5 (battle, main view): the player starts in lane 2.
			GameRunner game = EnterScene(peer, 65, 5, "Scene5");
			int lane2 = BattleScene.RightSpawnX;
			// A faller in the player's lane, placed as SpawnWallObject places one.
			var faller = new SpriteObject { Size = 2, X = InputRouter.ScaledWidth + 48, Y = lane2 - (InputRouter.ScaledWidth - BattleScene.ThirdWidth) / 48 * 10 };
			BattleScene.FallingObjects.PushBack(faller);
			// The player moves to lane 1 or 3 (24 pixels from lane 2) before it comes.
			Assert.True(game.RunUntil(() => GameScreen.Player.PositionY == lane2 - 24 || GameScreen.Player.PositionY == lane2 + 24, 100));
			TileMap.MapType = 0;
		}
	}
	[Fact]
	public void SkyPlayerWalksItsCheckpointsAndThenItsArrowKeysSendTheSceneMove()
	{
		using (var peer = new TestPeer())
		{
			// Map type 8 (sky): the player starts at (50, 670).
			GameRunner game = EnterScene(peer, 68, 8, "Sky");
			// The five start checkpoints are walked, then the player drifts in MoveMode 1.
			Assert.True(game.RunUntil(() => GameScreen.Player.MoveMode == 1, 400));
			Assert.Equal(5, SkyGame.CheckpointIndex);
			Assert.Equal(350, GameScreen.Player.PositionY);
			// In MoveMode 1 an arrow key is the scene's move (-72): action 3, key 1 for Up.
			game.Key(KeyCode.UpArrow);
			Assert.True(game.RunUntil(() => peer.First(-72) != null));
			TestPeer.Message move = peer.First(-72);
			Assert.Equal(3, move.Byte());
			Assert.Equal(1, move.Byte());
			TileMap.MapType = 0;
		}
	}
	[Fact]
	public void AuctionItemBlockWritesItsEnhancement()
	{
		var game = new GameRunner();
		game.Frames(5);
		// An auction item at +5 (texture 67 has no required-level line) lists its enhancement.
		var item = new BattleMoveAnimation(1, 40, 21, "Sword", 0);
		item.ConfigureAuctionState(1, 0, 1, 0, 67, 5, 0, new short[0], 10, 0, 0);
		item.WriteExtendedBlock(new ConfigEntry[0], 0);
		bool listed = false;
		for (int i = 0; i < item.Lines.CountNullSafe(); i++)
		{
			listed |= ((ItemDescriptor)item.Lines.LookupAt(i)).DefaultText == Strings.EnhancementPlusPrefix + 5;
		}
		Assert.True(listed);
	}
	[Fact]
	public void TransferPromptShowsThePlayersBonus()
	{
		var game = new GameRunner();
		game.Frames(5);
		ConfigEntry[] table = GameItem.ItemTable;
		GameItem.ItemTable = new[] { new ConfigEntry("Str", 0, 0) };
		GameScreen.Player = new Actor();
		// The prompt reads effects and their buffs from index 1: the second effect's second buff adds 5 to stat 0.
		var effect = new SkillEffect(0);
		effect.AttributeBuffs.PushBack(new ConfigEntry(1, 1));
		effect.AttributeBuffs.PushBack(new ConfigEntry(0, 5));
		GameScreen.Player.AppliedEffects.PushBack(new SkillEffect(0));
		GameScreen.Player.AppliedEffects.PushBack(effect);
		GUI.Labels.Clear();
		new BackgroundSelectPanel("Info").ShowTransferPrompt(new CustomGuiRenderer(), "Str", 0, 100);
		GameItem.ItemTable = table;
		Assert.Contains(GUI.Labels, l => l.text == "5");
	}
}
