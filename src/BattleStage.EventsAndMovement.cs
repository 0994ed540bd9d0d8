/*
 * Sets up and runs timed battle effects for one actor. Setup methods choose anchor points, sprite
 * sheets, Priority and StepLimit. Update methods branch on Ticks to play sounds, spawn effects
 * through GameScreen.FireAimedShot, move or lock Target and Target2, and hit actors listed in
 * LastCollision. Each update method calls OnReset once Ticks reaches StepLimit, and some also end
 * early on IsDead. A setup must therefore set StepLimit before its update method runs, and Target
 * and Target2 must be set wherever they are read without a null check. FrameTable is a static
 * cache shared by every instance.
 */
using UnityEngine;

public partial class BattleStage : ActorBase2
{
	private void Setup2()
	{
		// Priority is 4027 once HasReachedKillQuota reports true, otherwise 4024.
		this.Priority = ((!this.HasReachedKillQuota()) ? 4024 : 4027);
		this.Ticks = 0;
		this.StepLimit = 72;
		BattleStage.BuildFrameTable();
		// With no Target the effect is centred on the actor's own X and Y.
		int originX = (this.Target != null) ? this.Target.PositionX : this.X;
		int originY = (this.Target != null) ? this.Target.PositionY : this.Y;
		this.CenterX = originX;
		this.CenterY = originY;
		int side = 1;
		if (this.Target != null)
		{
			// side is -1 unless the target faces direction 2. With no Target it stays 1.
			side = ((this.Target.FacingDirection != 2) ? -1 : 1);
		}
		// A found anchor overrides side: side follows which side of the origin the anchor lies on.
		// For example, an anchor at X=100 with the origin at 160 gives side -1.
		this.FirstAnchor = this.FindTarget(0);
		if (this.FirstAnchor != null)
		{
			side = ((this.FirstAnchor.PositionX < originX) ? -1 : 1);
			this.TargetX = this.FirstAnchor.PositionX;
			this.TargetY = this.FirstAnchor.PositionY;
		}
		else
		{
			// Without an anchor the target point is 140 units toward side. For example, an origin
			// at X=200 with side -1 gives TargetX 60.
			this.TargetX = originX + side * 140;
			this.TargetY = originY;
		}
		if (this.Target != null)
		{
			// side 1 maps to Mode 2 and side -1 to Mode 0. Writing Mode into the target's facing
			// and next state keeps the later Mode == 0 checks, which move things left, in step
			// with it.
			this.Mode = (sbyte)((side != 1) ? 0 : 2);
			this.Target.FacingDirection = this.Mode;
			this.Target.NextState = this.Mode;
		}
		this.SecondAnchor = this.FindTarget(1);
		if (this.SecondAnchor != null)
		{
			this.Corner2X = this.SecondAnchor.PositionX;
			this.Corner2Y = this.SecondAnchor.PositionY;
		}
		else
		{
			// Default corners sit on either side of the target point. For TargetX 60, TargetY 100
			// and side -1, Corner2 is (95, 88) and Corner3 is (25, 112).
			this.Corner2X = this.TargetX - side * 35;
			this.Corner2Y = this.TargetY - 12;
		}
		this.TertiaryTarget = this.FindTarget(2);
		if (this.TertiaryTarget != null)
		{
			this.Corner3X = this.TertiaryTarget.PositionX;
			this.Corner3Y = this.TertiaryTarget.PositionY;
		}
		else
		{
			this.Corner3X = this.TargetX + side * 35;
			this.Corner3Y = this.TargetY + 12;
		}
		// Global actor pause is set only for the player. UpdateEvents2 clears it when the effect
		// ends.
		if (this.Target == GameScreen.Player)
		{
			Actor.IsPaused = true;
		}
		// SpawnTicks records wall-clock milliseconds, not game ticks.
		this.SpawnTicks = RuntimeUtils.UnixTimeMilliseconds();
		this.FrameCounter2 = 0;
		this.PlaySound(10);
		this.PlaySound(51);
	}

	public static void BuildFrameTable()
	{
		// The table is built only once. Later calls return at once, so PendingIndex is reset only
		// on the first build.
		if (BattleStage.FrameTable != null)
		{
			return;
		}
		BattleStage.PendingIndex = 0;
		BattleStage.FrameTable = new TileSheet[31];
		// Slots 0 to 19 hold sheets 501 to 520, each with 8 frames.
		for (int i = 0; i <= 19; i++)
		{
			int sheetId = 501 + i;
			int frameCount = 8;
			BattleStage.FrameTable[i] = CreateFlippedSheet(sheetId, frameCount);
		}
		BattleStage.FrameTable[20] = new TileSheet(272, 1);
		BattleStage.FrameTable[21] = new TileSheet(224, 22, 28, 5);
		// Slots 22 to 30 hold sheets 521 to 529 with 8 frames each, except sheet 521 with 11
		// frames and sheet 522 with 13.
		for (int j = 22; j <= 30; j++)
		{
			int sheetId2 = 521 + (j - 22);
			int frameCount2 = 8;
			if (sheetId2 == 521)
			{
				frameCount2 = 11;
			}
			if (sheetId2 == 522)
			{
				frameCount2 = 13;
			}
			BattleStage.FrameTable[j] = CreateFlippedSheet(sheetId2, frameCount2);
		}
		BattleStage.FrameTable[24] = CreateFlippedSheet(523, 8);
	}

	public void ResetAnimations()
	{
		this.StepLimit = 30;
		this.Delay = 0;
		this.Sprite = new TileSheet(317, 90, 50);
		this.Shadow = new TileSheet(27, 24, 32);
		this.Icon = new TileSheet(8, 40, 47, 40, 47);
		// Reads Target without a null check, so Target must be set before this call.
		this.Mode = Target.FacingDirection;
	}

	private void UpdateEvents2()
	{
		// Stage 1004 skips every timed event and only waits for StepLimit. It also skips the
		// Target release done at the end of the normal path.
		if (this.StageNumber == 1004)
		{
			if (this.Ticks >= this.StepLimit)
			{
				this.OnReset();
			}
			return;
		}
		// The two branches share one timeline at ticks 5, 12, 35, 46 and 52. The IsDone branch
		// shakes longer (14, 35 and 18 ticks against 8, 28 and 16), plays its third sound at 26
		// instead of 24, and also lifts hit enemies to Elevation -4.
		if (this.IsDone())
		{
			if (this.Ticks == 5)
			{
				this.PlaySound(10);
			}
			else if (this.Ticks == 12)
			{
				this.PlaySound(14);
				TileMap.ShakeTicks = 14;
			}
			else if (this.Ticks == 26)
			{
				this.PlaySound(5);
			}
			else if (this.Ticks == 35)
			{
				this.PlaySound(14);
				this.PlaySound(51);
				this.PlaySound(18);
				TileMap.ShakeTicks = 35;
				if (this.LastCollision != null)
				{
					// At most the first 6 collision entries are examined. Null entries and enemies
					// that are missing, invulnerable, out of hit points or finished still use up
					// one of those 6 slots.
					for (int i = 0; i < this.LastCollision.CountNullSafe(); i++)
					{
						if (i >= 6)
						{
							break;
						}
						Point3D point = (Point3D)this.LastCollision.LookupAt(i);
						if (point != null)
						{
							Actor3 enemy = Actor3.Find(point.Identifier, point.Level);
							if (enemy != null && !enemy.IsInvulnerable && enemy.HitPoints > 0 && !enemy.IsFinished)
							{
								this.ApplyTargetState(2, enemy);
								enemy.Elevation = -4;
							}
						}
					}
				}
			}
			else if (this.Ticks == 46)
			{
				this.PlaySound(10);
			}
			else if (this.Ticks == 52)
			{
				this.PlaySound(51);
				this.PlaySound(14);
				TileMap.ShakeTicks = 18;
			}
			// This is a separate if, so at tick 46 it runs alongside the sound above. It puts the
			// enemies lifted at tick 35 back to Elevation 0.
			if (this.Ticks == 46 && this.LastCollision != null)
			{
				for (int j = 0; j < this.LastCollision.CountNullSafe(); j++)
				{
					if (j >= 6)
					{
						break;
					}
					Point3D point2 = (Point3D)this.LastCollision.LookupAt(j);
					if (point2 != null)
					{
						Actor3 enemy2 = Actor3.Find(point2.Identifier, point2.Level);
						if (enemy2 != null)
						{
							enemy2.Elevation = 0;
						}
					}
				}
			}
		}
		else
		{
			if (this.Ticks == 5)
			{
				this.PlaySound(10);
			}
			else if (this.Ticks == 12)
			{
				this.PlaySound(14);
				TileMap.ShakeTicks = 8;
			}
			else if (this.Ticks == 24)
			{
				this.PlaySound(5);
			}
			else if (this.Ticks == 35)
			{
				this.PlaySound(14);
				this.PlaySound(51);
				this.PlaySound(18);
				TileMap.ShakeTicks = 28;
				if (this.LastCollision != null)
				{
					for (int k = 0; k < this.LastCollision.CountNullSafe(); k++)
					{
						if (k >= 6)
						{
							break;
						}
						Point3D point3 = (Point3D)this.LastCollision.LookupAt(k);
						if (point3 != null)
						{
							Actor3 enemy3 = Actor3.Find(point3.Identifier, point3.Level);
							if (enemy3 != null && !enemy3.IsInvulnerable && enemy3.HitPoints > 0 && !enemy3.IsFinished)
							{
								this.ApplyTargetState(2, enemy3);
							}
						}
					}
				}
			}
			else if (this.Ticks == 46)
			{
				this.PlaySound(10);
			}
			else if (this.Ticks == 52)
			{
				this.PlaySound(51);
				this.PlaySound(14);
				TileMap.ShakeTicks = 16;
			}
			// In this branch elevation is reset at tick 44, two ticks before the tick 46 sound.
			if (this.Ticks == 44 && this.LastCollision != null)
			{
				for (int l = 0; l < this.LastCollision.CountNullSafe(); l++)
				{
					if (l >= 6)
					{
						break;
					}
					Point3D point4 = (Point3D)this.LastCollision.LookupAt(l);
					if (point4 != null)
					{
						Actor3 enemy4 = Actor3.Find(point4.Identifier, point4.Level);
						if (enemy4 != null)
						{
							enemy4.Elevation = 0;
						}
					}
				}
			}
		}
		// On finish the Target is released from IsBusy. For the player, the pause is lifted and
		// ControlState 2 is returned to 0.
		if (this.Ticks >= this.StepLimit)
		{
			if (this.Target != null)
			{
				this.Target.IsBusy = false;
				if (this.Target == GameScreen.Player)
				{
					Actor.IsPaused = false;
					if (this.Target.ControlState == 2)
					{
						this.Target.ControlState = 0;
					}
				}
			}
			this.OnReset();
		}
	}

	private void UpdateAttack()
	{
		// The effect ends at StepLimit or as soon as IsDead(3) holds. Target is unlocked and
		// Target2 stopped only when it did not end through IsDead(3).
		if (this.Ticks >= this.StepLimit || this.IsDead(3))
		{
			if (!this.IsDead(3))
			{
				this.Target.IsLocked = false;
				this.Target2.VelocityX = 0;
			}
			this.OnReset();
			return;
		}
		if (this.Ticks == 1)
		{
			// On tick 1 Target is placed Score * 30 units horizontally from Target2. For example,
			// Score 1 puts it 30 units to the left.
			this.Target.PositionX = this.Target2.PositionX - Score * 30;
			this.Target.PositionY = this.Target2.PositionY;
		}
		// Only ticks 7, 10 and 13 get past this line, which gives three bursts.
		if (this.Ticks != 7 && this.Ticks != 10 && this.Ticks != 13)
		{
			return;
		}
		if (this.SoundEnabled)
		{
			AudioManager.PlayEffectSlotShifted(2, AudioManager.MusicVolume);
		}
		this.ApplyTargetState(0, this.Target2);
		sbyte variant = 1;
		// variant stays 1 only when Priority is 218 and the tick is not 10.
		if (this.Priority != 218 || this.Ticks == 10)
		{
			variant = 0;
		}
		GameScreen.FireAimedShot(36, variant, this.Target.PositionX + Score * 25, this.Target.PositionY - this.Target.Elevation - this.Target.Size / 3 * 2 + 10, this.Mode, this.Leader);
		variant = 0;
		if (this.Priority == 186)
		{
			variant = 4;
		}
		GameScreen.FireAimedShot(25, variant, this.Target2.PositionX - Score * 5, this.Target2.PositionY - this.Target2.Size / 2 + TrigLookup.RandomPositiveNonZeroB(10), this.Mode, this.Leader);
		// Tick 10 is the middle burst and adds extra effects. Priorities 186 and 218 each add one
		// more, at different horizontal offsets.
		if (this.Ticks == 10)
		{
			GameScreen.FireAimedShot(108, 7, this.Target.PositionX + Score * 25, this.Target.PositionY - this.Target.Elevation - this.Target.Size / 3 * 2 + 10, this.Mode, this.Leader);
			if (this.Priority == 186)
			{
				GameScreen.FireAimedShot(119, 1, this.Target.PositionX + Score * 25, this.Target.PositionY - this.Target.Size / 2 + 2, this.Mode, this.Leader);
			}
			if (this.Priority == 218)
			{
				GameScreen.FireAimedShot(119, 4, this.Target.PositionX + Score * 20, this.Target.PositionY - this.Target.Size / 2 + 2, this.Mode, this.Leader);
			}
		}
	}

	public void ConfigureAnimations()
	{
		this.StartAttackByLevel();
		// Priorities 259, 260 and 261 map to Phase 1, 2 and 3, and that phase is passed to all
		// three sheets.
		if (this.Priority == 259 || this.Priority == 260 || this.Priority == 261)
		{
			if (this.Priority == 259)
			{
				this.Phase = 1;
			}
			else if (this.Priority == 260)
			{
				this.Phase = 2;
			}
			else if (this.Priority == 261)
			{
				this.Phase = 3;
			}
			this.Shadow = new TileSheet(336, 74, 30, (sbyte)3, this.Phase);
			this.Icon = new TileSheet(78, 22, 28, (sbyte)5, this.Phase);
			this.Sprite = new TileSheet(7, 34, 64, (sbyte)2, this.Phase);
		}
		else
		{
			this.Sprite = new TileSheet(7, 34, 64, 2);
			// For other priorities only 228 gets Shadow and Icon sheets.
			if (this.Priority == 228)
			{
				this.Shadow = new TileSheet(336, 74, 30, 3);
				this.Icon = new TileSheet(78, 22, 28, 5);
			}
		}
		this.StepLimit = 30;
		GameScreen.FireAimedShot(30, 0, this.X, this.Y, 250, this.Mode, this.Leader);
		// Target2 must be non-null here. ClipTop is later replaced at tick 15 of UpdateProjectile.
		this.ClipTop = this.Target2.PositionY;
	}

	private void UpdateProjectile()
	{
		if (this.Ticks >= this.StepLimit)
		{
			this.Target.IsLocked = false;
			this.OnReset();
			return;
		}
		// Tick 15 locks the strike point at Target2's mid-height and moves the actor 30 units
		// toward Mode and 6 up. DeltaX of ±12 and DeltaY of ±2 then point toward that point. For
		// example, X 100 with Mode 2 becomes 130, and ClipLeft 200 gives DeltaX 12.
		if (this.Ticks == 15)
		{
			if (this.SoundEnabled)
			{
				AudioManager.PlayEffectSlotShifted(23, AudioManager.MusicVolume);
			}
			this.ClipLeft = this.Target2.PositionX;
			this.ClipTop = this.Target2.PositionY - this.Target2.Size / 2;
			this.Y -= 6;
			if (this.Mode == 0)
			{
				this.X -= 30;
			}
			else
			{
				this.X += 30;
			}
			if (this.ClipLeft > this.X)
			{
				this.DeltaX = 12;
			}
			else
			{
				this.DeltaX = -12;
			}
			if (this.ClipTop > this.Y)
			{
				this.DeltaY = 2;
			}
			else
			{
				this.DeltaY = -2;
			}
			this.SetSideStateRight();
			GameScreen.FireAimedShot(168, 2, this.X, this.Y, this.Mode, this.Leader);
			this.SetRandomFlag(5, 5, 10, true);
		}
		// A trail effect is spawned every tick after 15, unless low graphics is on.
		if (this.Ticks > 15 && this.Ticks < this.StepLimit && !GameClient.IsLowGraphics)
		{
			GameScreen.FireAimedShot(167, 0, this.X, this.Y + 40, this.Mode, this.Leader);
		}
		// Two hits land at StepLimit - 16 and StepLimit - 10. For example, StepLimit 30 gives
		// ticks 14 and 20.
		if (this.Ticks == this.StepLimit - 10 || this.Ticks == this.StepLimit - 16)
		{
			this.ApplyTargetState(2, this.Target2);
			if (!this.IsDead(2))
			{
				int spread = 12;
				GameScreen.FireAimedShot(4, 2, this.Target2.PositionX + TrigLookup.RandomPositiveNonZeroB(spread), this.Target2.PositionY - this.Target2.Size / 2 + TrigLookup.RandomPositiveNonZeroB(spread), this.Mode, this.Leader);
				GameScreen.FireAimedShot(108, 7, this.Target2.PositionX, this.Target2.PositionY - this.Target2.Size / 2, this.Mode, this.Leader);
			}
		}
		// Ticks 3 to 5 steer the first entry of Bullets, which must exist and be a SteeringAgent.
		if (this.Ticks > 2 && this.Ticks < 6)
		{
			((SteeringAgent)this.Bullets.LookupAt(0)).SteerSquareTrue();
		}
		// Target stays locked for ticks 3 to 14 and is unlocked on every other tick.
		if (this.Ticks > 2 && this.Ticks < 15)
		{
			this.Target.IsLocked = true;
			return;
		}
		this.Target.IsLocked = false;
	}

	public BattleStage(SpawnInfo arena, Actor3 target)
	{
		this.Arena = arena;
		this.SpawnIndex = 0;
		this.Layer = 0;
		// All fields beyond Arena, SpawnIndex and Layer are set only while auto mode is active.
		// Ticks starts at -1, one step before tick 0.
		if (AutoPlayBot.IsAutoModeActive)
		{
			this.Weight = -1;
			this.Target2 = target;
			this.IsActive = false;
			this.IsVisible = false;
			this.Ticks = -1;
			this.Gravity = 0;
			this.Priority = arena.Cost;
			this.StageNumber = arena.Stage;
			this.Seed = arena.Seed;
			this.Target = target;
			this.IsFlipped = true;
			this.Direction = 1;
		}
	}

	private void UpdateChildren3()
	{
		for (int i = 0; i < this.Bullets.CountNullSafe(); i++)
		{
			SteeringAgent agent = (SteeringAgent)this.Bullets.LookupAt(i);
			agent.CountAndAdvanceThird();
			// Phase alternates between 2 and 3 with the parity of StepCount.
			agent.Phase = 2 + agent.StepCount % 2;
			// An agent is removed once StepCount reaches its Stage. The i-- keeps the next agent,
			// which shifts into slot i, from being skipped.
			if (agent.StepCount >= agent.Stage)
			{
				GameScreen.FireAimedShot(122, 0, agent.PosX, agent.PosY, this.Mode, this.Leader);
				this.Bullets.DeleteSlot(i);
				i--;
			}
		}
		if (this.Ticks == 8)
		{
			// On tick 8 each collision entry with a found enemy gets a spark aimed at that enemy's
			// mid-height. Stage is raised to at least 3.
			for (int j = 0; j < this.LastCollision.CountNullSafe(); j++)
			{
				Point3D point = (Point3D)this.LastCollision.LookupAt(j);
				if (point != null)
				{
					Actor3 enemy = Actor3.Find(point.Identifier, point.Level);
					if (enemy != null)
					{
						SteeringAgent spark = new SteeringAgent();
						spark.PosX = this.X;
						spark.PosY = this.Y;
						int dx = enemy.PositionX - spark.PosX;
						int dy = enemy.PositionY - enemy.Size / 2 - spark.PosY;
						spark = base.ComputeFractionK(dx, dy, spark);
						spark.Behavior = enemy;
						spark.Phase = 1;
						if (spark.Stage < 3)
						{
							spark.Stage = 3;
						}
						this.Bullets.PushBack(spark);
					}
				}
				// SpawnIndex grows for every entry, including null or missing ones. This limits
				// how many strays follow.
				this.SpawnIndex++;
			}
			// Strays fill up to 5 sparks in all. For example, 2 entries give 3 strays, and 5 or
			// more give none.
			for (int k = this.SpawnIndex; k < 5; k++)
			{
				SteeringAgent stray = new SteeringAgent();
				stray.PosX = this.X;
				stray.PosY = this.Y;
				int dx2 = 110 * Score + TrigLookup.RandomPositiveNonZeroB(50);
				int dy2 = TrigLookup.RandomPositiveNonZeroB(40);
				stray = base.ComputeFractionK(dx2, dy2, stray);
				stray.Behavior = null;
				stray.Phase = 1;
				if (stray.Stage < 3)
				{
					stray.Stage = 3;
				}
				this.Bullets.PushBack(stray);
			}
		}
		// The effect ends only when time is up and every spark has been removed.
		if (this.Ticks >= this.StepLimit && this.Bullets.CountNullSafe() == 0)
		{
			this.OnReset();
		}
	}

	public void SpawnParticles()
	{
		this.StepLimit = 40;
		this.Sprite = new TileSheet(179, 54, 25);
		// Five particles get random vertical offsets, vertical speeds and phases.
		for (int i = 0; i < 5; i++)
		{
			SpriteObject particle = new SpriteObject();
			particle.Y = -TrigLookup.RandomWithSign(30);
			particle.VelocityY = TrigLookup.RandomSignedInRangeC(3, 8);
			particle.Phase = TrigLookup.RandomWithSign(3);
			this.Bullets.PushBack(particle);
		}
	}

	public void UpdateMovement()
	{
		if (this.Ticks >= this.StepLimit || this.IsDead(3))
		{
			// Landing effects and the Target stop run only when IsDead(1) does not hold.
			// TargetOffset is set to the current position so that no move target remains.
			if (!this.IsDead(1))
			{
				int offset = 30;
				if (this.Mode == 0)
				{
					offset = -30;
				}
				int effect = 0;
				if (this.Priority == 184)
				{
					effect = 2;
				}
				if (this.Priority == 482)
				{
					effect = 5;
				}
				GameScreen.FireAimedShot(26, effect, this.Target.PositionX + offset, this.Target.PositionY - 5, this.Mode, this.Leader);
				GameScreen.FireAimedShot(26, effect, this.Target2.PositionX, this.Target2.PositionY, this.Mode, this.Leader);
				GameScreen.FireAimedShot(108, 3, this.Target.PositionX + offset, this.Target.PositionY - 35, this.Mode, this.Leader);
				this.Target.VelocityX = 0;
				this.Target.VelocityY = 0;
				this.Target.TargetOffsetX = this.Target.PositionX;
				this.Target.TargetOffsetY = this.Target.PositionY;
				this.Target.IsLocked = false;
			}
			this.OnReset();
			return;
		}
		// Target is locked for ticks 3 to 9, 13 to 15 and 19 to 21, and free in the gaps around
		// each strike.
		if ((this.Ticks > 2 && this.Ticks < 10) || (this.Ticks > 12 && this.Ticks < 16) || (this.Ticks > 18 && this.Ticks < 22))
		{
			this.Target.IsLocked = true;
		}
		else
		{
			this.Target.IsLocked = false;
		}
		// lift raises some effect heights by 5 units.
		int lift = 5;
		if (this.Ticks == 7)
		{
			this.Target.PositionY = this.Target2.PositionY;
			this.BounceSpeed = 8;
		}
		// BounceSpeed starts at 8 on tick 7 and is halved after each add. Over ticks 7, 8 and 9
		// Target2 rises by 8, 4 and 2, so 14 in all.
		if (this.Ticks < 10 && this.Ticks >= 7)
		{
			this.Target2.Elevation += this.BounceSpeed;
			this.BounceSpeed /= 2;
		}
		if (this.Ticks >= 10 && this.Ticks < 16)
		{
			this.BounceSpeed = 0;
			this.Target2.Elevation = 20;
			this.Target.Elevation = 15;
		}
		// First strike. Target is set beside the point locked by ClipLeft and ClipTop, on the side
		// given by Mode's sign.
		if (this.Ticks == 10)
		{
			if (this.SoundEnabled)
			{
				AudioManager.PlayEffectSlotShifted(7, AudioManager.MusicVolume);
			}
			this.SetRandomFlag(5, 5, 10, true);
			int pushBack = 20;
			if (this.Mode == 0)
			{
				pushBack = -20;
			}
			this.Target.PositionX = this.ClipLeft - pushBack;
			this.Target.PositionY = this.ClipTop + this.Target2.Size / 2;
			this.ApplyTargetState(0, this.Target2);
			GameScreen.FireAimedShot(10, 0, this.Target2.PositionX, this.Target2.PositionY - this.Target2.Elevation - this.Target2.Size / 2, this.Mode, this.Leader);
			GameScreen.FireAimedShot(16, 1, this.Target.PositionX + pushBack, this.Target.PositionY - this.Target.Elevation - this.Target.Size / 2 - 10 + lift, this.Mode, this.Leader);
		}
		if (this.Ticks >= 16 && this.Ticks < 22)
		{
			this.Target2.Elevation = 30;
			this.Target.Elevation = 25;
		}
		if (this.Ticks == 16)
		{
			if (this.SoundEnabled)
			{
				AudioManager.PlayEffectSlotShifted(7, AudioManager.MusicVolume);
			}
			this.SetRandomFlag(5, 5, 10, true);
			// Direction is toggled before pushBack2 is chosen, so Target switches to the other
			// side of Target2.
			this.ToggleDirection();
			this.Target.NextState = this.Mode;
			int pushBack2 = 30;
			if (this.Mode == 0)
			{
				pushBack2 = -30;
			}
			this.Target.PositionX = this.ClipLeft - pushBack2;
			this.Target.PositionY = this.ClipTop + this.Target2.Size / 2;
			this.ApplyTargetState(0, this.Target2);
			GameScreen.FireAimedShot(10, 0, this.Target2.PositionX, this.Target2.PositionY - this.Target2.Elevation - this.Target2.Size / 2, this.Mode, this.Leader);
			GameScreen.FireAimedShot(16, 2, this.Target.PositionX + pushBack2, this.Target.PositionY - this.Target.Elevation - this.Target.Size / 2 + lift, this.Mode, this.Leader);
		}
		// The third strike sets the highest elevations, 40 and 35. It adds a hit through state 2
		// only when IsDead(2) does not hold.
		if (this.Ticks == 22)
		{
			if (this.SoundEnabled)
			{
				AudioManager.PlayEffectSlotShifted(7, AudioManager.MusicVolume);
			}
			this.ToggleDirection();
			this.Target.NextState = this.Mode;
			int pushBack3 = 20;
			if (this.Mode == 0)
			{
				pushBack3 = -20;
			}
			this.Target.PositionX = this.ClipLeft - pushBack3;
			this.Target.PositionY = this.ClipTop + this.Target2.Size / 2;
			this.ApplyTargetState(0, this.Target2);
			this.Target2.Elevation = 40;
			this.Target.Elevation = 35;
			GameScreen.FireAimedShot(19, 0, this.Target2.PositionX, this.Target2.PositionY - this.Target2.Elevation - this.Target2.Size / 2, this.Mode, this.Leader);
			GameScreen.FireAimedShot(16, 1, this.Target.PositionX + pushBack3, this.Target.PositionY - this.Target.Elevation - this.Target.Size / 2 - 10 + lift, this.Mode, this.Leader);
			if (this.SoundEnabled)
			{
				AudioManager.PlayEffectSlotShifted(9, AudioManager.MusicVolume);
			}
			if (!this.IsDead(2))
			{
				this.ApplyTargetState(2, this.Target2);
				GameScreen.FireAimedShot(19, 0, this.Target2.PositionX, this.Target2.PositionY - this.Target2.Elevation - this.Target2.Size / 2, this.Mode, this.Leader);
			}
		}
		// After tick 23 Target stops once it is within Tolerance of its move target.
		if (this.Ticks > 23 && Actor3.Distance(this.Target.PositionX, this.Target.PositionY, this.Target.TargetOffsetX, this.Target.TargetOffsetY) < this.Tolerance)
		{
			this.Target.VelocityX = 0;
			this.Target.VelocityY = 0;
			this.Target.TargetOffsetX = this.Target.PositionX;
			this.Target.TargetOffsetY = this.Target.PositionY;
		}
	}

	public void ConfigureHitboxes()
	{
		this.StartAttackByLevel();
		this.Sprite = new TileSheet(-21, -49, -122);
		this.Shadow = new TileSheet(1, -69, -28, 106, 90);
		this.Icon = new TileSheet(-120, 3, 16);
		this.Overlay = new TileSheet(73, -52, -95);
		// Only Priority 131 gets a Glyph sheet.
		if (this.Priority == 131)
		{
			this.Glyph = new TileSheet(36, 29, 115, 81, 78);
		}
		this.StepLimit = 30;
		// Tolerance is the distance UpdateMovement compares against after tick 23.
		this.Tolerance = -78;
	}
}
