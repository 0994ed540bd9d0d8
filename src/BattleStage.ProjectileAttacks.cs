/*
 * Runs a battle stage's attack effects, one call per frame, each handler keyed on the Ticks
 * counter compared against StepLimit. The setup methods (ResetState, LoadLevelData, FireAimedShot)
 * assign tile sheets, StepLimit and Tolerance. The update methods spawn entries into Effects or
 * Bullets at set ticks, age or move them, remove expired ones, and call OnReset once Ticks reaches
 * StepLimit; most of them also wait until their list is empty. Several walk LastCollision,
 * resolving each Point3D through Actor3.Find, and SpawnIndex is a cursor into that list that
 * persists across calls. Hits are emitted through GameScreen.FireAimedShot or FireSkillShot with
 * Mode and Leader.
 */
using UnityEngine;

public partial class BattleStage : ActorBase2
{
	/// <summary>
	/// Aligns the stage's Y with Target and sets StepLimit to 79, the tick bound the update methods
	/// check.
	/// </summary>
	public void ResetState()
	{
		Y = Target.PositionY;
		Sprite = new TileSheet(189, 40, -22);
		StepLimit = 79;
	}

	public void LoadLevelData()
	{
		StartAttackByLevel();
		Sprite = new TileSheet(58, 40, 27);
		Shadow = new TileSheet(57, 42, 50, 32, 38);
		Icon = new TileSheet(61, 24, 30);
		// Only priority 232 assigns Overlay; any other priority leaves Overlay as it was.
		if (Priority == 232)
		{
			Overlay = new TileSheet(85, 34, 34, 28, 28);
		}
		StepLimit = 30;
		Tolerance = 12;
	}

	public void SpawnAndUpdateProjectiles()
	{
		// Spawns only on every fourth tick strictly between 10 and StepLimit; with StepLimit 30
		// that is ticks 12, 16, 20, 24 and 28, five spawns.
		if (Ticks > 10 && Ticks < StepLimit && Ticks % 4 == 0)
		{
			PlaySound(19);
			// SpawnIndex takes one LastCollision entry per spawn tick and advances even when the
			// entry is null or its actor is not found, so such a tick spawns nothing. After the
			// list is used up, shots go to random points near Target2 unless IsDead(2).
			if (SpawnIndex < LastCollision.CountNullSafe())
			{
				Point3D point = (Point3D)LastCollision.LookupAt(SpawnIndex);
				SpawnIndex++;
				if (point != null)
				{
					Actor3 enemy = Actor3.Find(point.Identifier, point.Level);
					if (enemy != null)
					{
						int dx = enemy.PositionX - X;
						// Aims at the enemy's vertical middle, PositionY minus half its Size.
						int dy = enemy.PositionY - enemy.Size / 2 - Y;
						SteeringAgent agent = new SteeringAgent();
						agent = ComputeFractionK(dx, dy, agent);
						agent.Phase = TrigLookup.RandomWithSign(3);
						// Setting Behavior makes the agent a homing hit: when it arrives, the
						// skill shot goes to the actor's current position, not the agent's
						// PosX/PosY.
						agent.Behavior = enemy;
						Effects.PushBack(agent);
					}
				}
			}
			else if (!IsDead(2))
			{
				int dx = Target2.PositionX + TrigLookup.RandomPositiveNonZeroB(30) - X;
				int dy = Target2.PositionY + TrigLookup.RandomPositiveNonZeroB(30) - Target2.Size / 2 - Y;
				SteeringAgent agent = new SteeringAgent();
				agent = ComputeFractionK(dx, dy, agent);
				agent.Phase = TrigLookup.RandomWithSign(3);
				Effects.PushBack(agent);
			}
		}
		// Each call advances every agent. An agent whose StepCount has reached Stage fires its hit
		// and is unlinked, and i-- keeps the entry that slid into index i from being skipped.
		for (int i = 0; i < Effects.CountNullSafe(); i++)
		{
			SteeringAgent agent = (SteeringAgent)Effects.LookupAt(i);
			agent.CountAndAdvanceThird();
			if (agent.StepCount >= agent.Stage)
			{
				if (agent.Behavior != null)
				{
					GameScreen.FireSkillShot(55, 0, agent.Behavior.PositionX, agent.Behavior.PositionY - agent.Behavior.Size / 2, agent.Behavior.Identifier, agent.Behavior.TeamIndex, Mode, Leader);
				}
				else
				{
					GameScreen.FireAimedShot(55, 0, agent.PosX, agent.PosY, Mode, Leader);
				}
				Effects.UnlinkItem(agent);
				i--;
			}
		}
		// Finishes only once the spawn window has closed and every agent in flight has landed.
		if (Ticks >= StepLimit && Effects.CountNullSafe() == 0)
		{
			OnReset();
		}
	}

	public void UpdateEntrance3()
	{
		// Ends on StepLimit or IsDead(1); when Target is the player, input is unlocked before
		// returning.
		if (Ticks >= StepLimit || IsDead(1))
		{
			OnReset();
			if (Target == GameScreen.Player)
			{
				GameScreen.SetInputLocked(false);
			}
			return;
		}
		// On ticks 0 to 5, Target is pushed at three times its Tolerance, left when Mode is 0 and
		// right otherwise; Tolerance 12 gives DeltaX -36 or 36. On odd ticks a trail sprite is
		// left half a step behind.
		if (Ticks < 6)
		{
			if (Mode == 0)
			{
				Target.DeltaX = -Target.Tolerance * 3;
			}
			else
			{
				Target.DeltaX = Target.Tolerance * 3;
			}
			if (Ticks % 2 == 1)
			{
				SpriteObject trail = new SpriteObject(Target.PositionX - Target.DeltaX / 2, Target.PositionY);
				Bullets.PushBack(trail);
			}
		}
		else
		{
			Target.DeltaX = 0;
		}
		for (int i = 0; i < Bullets.CountNullSafe(); i++)
		{
			SpriteObject trail = (SpriteObject)Bullets.LookupAt(i);
			trail.Age++;
			// Integer division, so a trail is dropped when its Age reaches 6.
			if (trail.Age / 2 >= 3)
			{
				Bullets.UnlinkItem(trail);
				i--;
			}
		}
		// At tick 6, after the push stops, Target2 receives state 2 and two shots are fired: one
		// at Target2, one 20 pixels to Target's Mode side.
		if (Ticks == 6)
		{
			if (SoundEnabled)
			{
				AudioManager.PlayEffectSlotShifted(3, AudioManager.MusicVolume);
			}
			ApplyTargetState(2, Target2);
			int offsetX = 20;
			if (Mode == 0)
			{
				offsetX = -20;
			}
			GameScreen.FireAimedShot(8, 0, Target2.PositionX, Target2.PositionY - Target.Size / 2, Mode, Leader);
			GameScreen.FireAimedShot(0, 0, Target.PositionX + offsetX, Target.PositionY - Target.Size / 2 + 2, Mode, Leader);
		}
	}

	private void UpdateSpiralAttack()
	{
		for (int i = 0; i < Bullets.CountNullSafe(); i++)
		{
			SpriteObject spark = (SpriteObject)Bullets.LookupAt(i);
			spark.Age++;
			// Sparks spawned here live 12 ticks before DeleteSlot removes them.
			if (spark.Age >= spark.MaxAge)
			{
				Bullets.DeleteSlot(i);
				i--;
			}
		}
		if (Ticks == 10)
		{
			// At tick 10 X moves by Score*20, plus 30 left when Mode is 0, and DeltaX becomes
			// Score*5.
			X += Score * 20;
			if (Mode == 0)
			{
				X -= 30;
			}
			Tolerance = 5;
			DeltaX = Score * Tolerance;
		}
		if (Ticks > 10)
		{
			// Angle steps back 30 degrees per tick over a 12-tick cycle, and the radius grows by 3
			// every four ticks; at tick 12, angle 360 and radius 35. The horizontal radius is
			// scaled by 2/3, and the anchors are divided by 1000 when a spark is placed.
			int angle = 360 - Ticks % 12 * 30;
			int radius = 26 + Ticks / 4 * 3;
			anchorX = TrigLookup.CosineLookupDegrees(TrigLookup.NormalizeDegrees(angle)) * (radius * 2 / 3);
			anchorY = TrigLookup.SineLookupDegrees(TrigLookup.NormalizeDegrees(angle)) * radius;
			if (Ticks < StepLimit)
			{
				SpriteObject spark = new SpriteObject(X + anchorX / 1000, Y + anchorY / 1000);
				spark.MaxAge = 12;
				Bullets.PushBack(spark);
			}
		}
		if (Ticks == 20)
		{
			// At tick 20 every colliding actor that is still found receives state 1 in the same
			// call.
			for (int i = 0; i < LastCollision.CountNullSafe(); i++)
			{
				Point3D point = (Point3D)LastCollision.LookupAt(i);
				if (point != null)
				{
					Actor3 enemy = Actor3.Find(point.Identifier, point.Level);
					if (enemy != null)
					{
						ApplyTargetState(1, enemy);
					}
				}
			}
		}
		if (Ticks >= StepLimit && Bullets.CountNullSafe() == 0)
		{
			OnReset();
		}
	}

	/// <summary>
	/// Sets up a single shot from the stage, with Y lowered by 5, toward ClipLeft/ClipTop with
	/// Phase 0; offsetY stays 0, so dy is ClipTop minus Y.
	/// </summary>
	public void FireAimedShot()
	{
		Sprite = new TileSheet(22, 70, 50);
		Shadow = new TileSheet(298, 24, 24, 6);
		StepLimit = 10;
		if (Priority == 53 || Priority == 163)
		{
			Icon = new TileSheet(27, 24, 24);
		}
		Duration = Target.Duration;
		Tolerance = 12;
		Y += 5;
		int offsetY = 0;
		int dx = ClipLeft - X;
		int dy = ClipTop - offsetY - Y;
		SteeringAgent shot = new SteeringAgent();
		shot = ComputeFractionK(dx, dy, shot);
		shot.Phase = 0;
		Bullets.PushBack(shot);
		if (SoundEnabled)
		{
			AudioManager.PlayEffectSlotShifted(18, AudioManager.MusicVolume);
		}
	}

	private void EmptyHandler()
	{
	}

	private void UpdateWarningEffects()
	{
		// Fixed schedule: ticks 1 and 4 hit Target, the second 10 pixels toward the Mode side, and
		// ticks 2 and 5 hit Target2. No list is checked before OnReset.
		if (Ticks == 1)
		{
			if (SoundEnabled)
			{
				AudioManager.PlayEffectSlotShifted(7, AudioManager.MusicVolume);
			}
			GameScreen.FireAimedShot(16, 0, Target.PositionX, Target.PositionY - Target.Elevation - Target.Size / 2, Mode, Leader);
		}
		if (Ticks == 2)
		{
			GameScreen.FireAimedShot(26, 1, Target2.PositionX, Target2.PositionY, 0, Leader);
		}
		if (Ticks == 4)
		{
			if (SoundEnabled)
			{
				AudioManager.PlayEffectSlotShifted(7, AudioManager.MusicVolume);
			}
			int offsetX = 10;
			if (Mode == 0)
			{
				offsetX = -10;
			}
			GameScreen.FireAimedShot(16, 1, Target.PositionX + offsetX, Target.PositionY - Target.Elevation - Target.Size / 2, Mode, Leader);
		}
		if (Ticks == 5)
		{
			GameScreen.FireAimedShot(26, 1, Target2.PositionX, Target2.PositionY, 2, Leader);
		}
		if (Ticks >= StepLimit)
		{
			OnReset();
		}
	}

	public static void LoadFrameSets(bool forceReload = false)
	{
		// Each shared sprite definition is rebuilt when forceReload is set, when it is null, or
		// when its Columns is not the expected 6 or 8, so repeated calls recreate only those
		// entries.
		if (forceReload || EnemySprites == null || EnemySprites.Columns != 6)
		{
			EnemySprites = CreateSpriteDef(474, 6);
		}
		if (forceReload || CoinSprites == null || CoinSprites.Columns != 6)
		{
			CoinSprites = CreateSpriteDef(475, 6);
		}
		if (forceReload || BulletSprite == null || BulletSprite.Columns != 8)
		{
			BulletSprite = CreateSpriteDef(476, 8);
		}
		if (forceReload || EnemySprite == null || EnemySprite.Columns != 8)
		{
			EnemySprite = CreateSpriteDef(477, 8);
		}
		if (forceReload || FrameSetE == null || FrameSetE.Columns != 6)
		{
			FrameSetE = CreateSpriteDef(478, 6);
		}
		if (forceReload || BulletSprites == null || BulletSprites.Columns != 8)
		{
			BulletSprites = CreateSpriteDef(490, 8);
		}
	}

	private void UpdateBurstAttack()
	{
		for (int i = 0; i < Bullets.CountNullSafe(); i++)
		{
			SpriteObject particle = (SpriteObject)Bullets.LookupAt(i);
			particle.MoveByVelocity();
			if (particle.Age >= particle.MaxAge)
			{
				Bullets.DeleteSlot(i);
				i--;
			}
		}
		// Spawns on every second tick strictly between 10 and StepLimit.
		if (Ticks > 10 && Ticks < StepLimit && Ticks % 2 == 0)
		{
			if (SpawnIndex < LastCollision.CountNullSafe())
			{
				for (int i = 0; i < LastCollision.CountNullSafe(); i++)
				{
					Point3D point = (Point3D)LastCollision.LookupAt(SpawnIndex);
					if (point != null)
					{
						Actor3 enemy = Actor3.Find(point.Identifier, point.Level);
						if (enemy != null)
						{
							SpriteObject particle = new SpriteObject();
							// Particle coordinates are stored at ten times position scale; an
							// enemy at x 50 gives X 500.
							particle.X = enemy.PositionX * 10;
							particle.Y = (enemy.PositionY + 4) * 10;
							particle.VelocityX = TrigLookup.RandomPositiveNonZeroB(30);
							particle.VelocityY = TrigLookup.RandomPositiveNonZeroB(30);
							particle.MaxAge = 15 + TrigLookup.RandomWithSign(6);
							GameScreen.FireAimedShot(10, 0, enemy.PositionX, enemy.PositionY - enemy.Elevation - enemy.Size / 2, Mode, Leader);
							ApplyTargetState(2, enemy);
							Bullets.PushBack(particle);
						}
					}
					SpawnIndex++;
				}
			}
			else
			{
				SpriteObject particle = new SpriteObject();
				particle.X = (Target2.PositionX + TrigLookup.RandomPositiveNonZeroB(100)) * 10;
				particle.Y = (Target2.PositionY + TrigLookup.RandomPositiveNonZeroB(80)) * 10;
				particle.VelocityX = TrigLookup.RandomPositiveNonZeroB(30);
				particle.VelocityY = TrigLookup.RandomPositiveNonZeroB(30);
				particle.MaxAge = 10 + TrigLookup.RandomWithSign(6);
				Bullets.PushBack(particle);
			}
		}
		if (Ticks >= StepLimit && Bullets.CountNullSafe() == 0)
		{
			OnReset();
		}
	}

	public void UpdateAttackSequence()
	{
		// The finish check runs first, and the rest of the body still runs in the same call.
		if (Ticks >= StepLimit && Effects.CountNullSafe() == 0)
		{
			OnReset();
		}
		if (Ticks == 0)
		{
			if (SoundEnabled)
			{
				AudioManager.PlayEffectSlotShifted(6, AudioManager.MusicVolume);
			}
			// The sign here is the reverse of the other handlers: +15 when Mode is 0, -15
			// otherwise.
			int offsetX = -15;
			if (Mode == 0)
			{
				offsetX = 15;
			}
			GameScreen.FireAimedShot(171, 1, X + offsetX, Y, 450, Mode, Leader);
		}
		// Tick 10 is the main strike. Shots at Target2 need !IsDead(2) and the shot at Target
		// needs !IsDead(1), but the Score-offset shot always fires.
		if (Ticks == 10)
		{
			if (SoundEnabled)
			{
				AudioManager.PlayEffectSlotShifted(5, AudioManager.MusicVolume);
			}
			SetRandomFlag(5, 5, 10, true);
			ApplyTargetState(2, Target2);
			int offsetX = 28;
			if (Mode == 0)
			{
				offsetX = -28;
			}
			if (!IsDead(2))
			{
				GameScreen.FireAimedShot(8, 0, Target2.PositionX, Target2.PositionY - Target.Size / 2, Mode, Leader);
				GameScreen.FireAimedShot(108, 5, Target2.PositionX, Target2.PositionY - Target.Size / 2, Mode, Leader);
			}
			if (!IsDead(1))
			{
				// Size / 3 happens before * 2, so Size 40 gives 26, and the aim is Elevation + 26
				// - 10 above PositionY.
				GameScreen.FireAimedShot(54, 5, Target.PositionX + offsetX, Target.PositionY - Target.Elevation - Target.Size / 3 * 2 + 10, Mode, Leader);
			}
			GameScreen.FireAimedShot(182, 3, Target.PositionX + Score * 20, Target.PositionY - Target.Size / 2 + 2, Mode, Leader);
		}
		// Tick 14 repeats the Target hit with second argument 6 instead of 5.
		if (Ticks == 14)
		{
			int offsetX = 28;
			if (Mode == 0)
			{
				offsetX = -28;
			}
			if (!IsDead(1))
			{
				GameScreen.FireAimedShot(54, 6, Target.PositionX + offsetX, Target.PositionY - Target.Elevation - Target.Size / 3 * 2 + 10, Mode, Leader);
			}
		}
		for (int i = 0; i < Effects.CountNullSafe(); i++)
		{
			SpriteObject smoke = (SpriteObject)Effects.LookupAt(i);
			smoke.MoveByVelocity();
			if (smoke.Age >= smoke.MaxAge)
			{
				Effects.UnlinkItem(smoke);
				i--;
			}
		}
		// Smoke spawns every third tick below StepLimit and is skipped in low-graphics mode.
		// Because the finish waits for Effects to empty, the sequence ends after the last puff
		// expires.
		if (Ticks < StepLimit && Ticks % 3 == 0 && !GameClient.IsLowGraphics)
		{
			SpriteObject smoke = new SpriteObject();
			smoke.X = X + TrigLookup.RandomPositiveNonZeroB(15);
			smoke.Y = Y + 15 + TrigLookup.RandomPositiveNonZeroB(5);
			smoke.VelocityX = TrigLookup.RandomPositiveNonZeroB(2);
			smoke.VelocityY = -TrigLookup.RandomWithSign(1, 4);
			smoke.MaxAge = TrigLookup.RandomWithSign(10, 14);
			Effects.PushBack(smoke);
		}
	}
}
