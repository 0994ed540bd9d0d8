/*
 * Per-tick behaviour of a battle stage effect, keyed on the shared Ticks counter. Setup methods
 * move X/Y by Mode, pick sprite sheets and set StepLimit. Update methods fire shots, play sounds
 * and move Target at fixed ticks, then call OnReset once their end condition holds. Mode 0 and any
 * other value pick opposite sides. Bullets and LastCollision hold the spawned trail/shot items and
 * the hit points that later ticks work on.
 */
using System;

public partial class BattleStage : ActorBase2
{
	/// <summary>
	/// The anchor is Target's position when there is a Target, else the stage's own X/Y. Every
	/// sheet is checked for null and for zero Columns before use, so the modulo and Min below never
	/// see zero columns.
	/// </summary>
	private void Draw(CustomGuiRenderer canvas)
	{
		if (canvas == null) { return; }
		bool isUnlocked = IsUnlocked();
		int drawX = Target != null ? Target.PositionX : X;
		int drawY = Target != null ? Target.PositionY : Y;
		if (isUnlocked)
		{
			LoadSprites3(false);
			// Stage 1009 draws only two layers, and only for ticks 6–22, then returns before Delay
			// is touched. At Ticks 10, batFrame is min(cols-1, 2) and boltFrame is min(cols-1, 4).
			if (StageNumber == 1009)
			{
				if (Ticks >= 6 && Ticks <= 22)
				{
					if (CachedFrameThird != null && CachedFrameThird.Columns > 0)
					{
						// Min holds the last column instead of wrapping, so this strip plays once.
						int batFrame = System.Math.Min(CachedFrameThird.Columns - 1, (Ticks - 6) / 2);
						CachedFrameThird.DrawTop(batFrame, drawX, drawY - 65, 0, 3, canvas);
					}
					if (CachedFrameTwelfth != null && CachedFrameTwelfth.Columns > 0)
					{
						int boltFrame = System.Math.Min(CachedFrameTwelfth.Columns - 1, Ticks - 6);
						CachedFrameTwelfth.DrawTop(boltFrame, drawX, drawY + 4, 0, 33, canvas);
					}
				}
				return;
			}
			Delay = -1;
			if (Ticks >= 0 && Ticks <= 16 && CachedFrameFirst != null && CachedFrameFirst.Columns > 0)
			{
				// Two frames per tick, wrapping: at Ticks 3 with 4 columns, 6 % 4 gives frame 2.
				int wingFrame = (Ticks * 2) % CachedFrameFirst.Columns;
				CachedFrameFirst.DrawTop(wingFrame, drawX, drawY + 2, 0, 33, canvas);
			}
			if (Ticks >= 0 && Ticks <= 22 && CachedFrameThirteenth != null && CachedFrameThirteenth.Columns > 0)
			{
				// Two frames every three ticks: at Ticks 9, 18 / 3 gives 6, then modulo the column
				// count.
				int ringFrame = ((Ticks * 2) / 3) % CachedFrameThirteenth.Columns;
				CachedFrameThirteenth.DrawTop(ringFrame, drawX, drawY + 2, 0, 33, canvas);
			}
			if (Ticks >= 6 && CachedFrameFourteenth != null && CachedFrameFourteenth.Columns > 0)
			{
				int starFrame = ((Ticks - 6) / 2) % CachedFrameFourteenth.Columns;
				// Mode 2 shifts the layer 6 right; every other Mode shifts it 6 left.
				int offset = (Mode == 2) ? 6 : -6;
				CachedFrameFourteenth.DrawTop(starFrame, drawX + offset, drawY, 0, 33, canvas);
			}
		}
		else
		{
			LoadFrameSets(false);
			Delay = -1;
			if (EnemySprite != null && EnemySprite.Columns > 0)
			{
				// Division runs before modulo. From tick 4 the count restarts at 0, so Ticks 3
				// gives frame 1, Ticks 4 gives frame 0 and Ticks 7 gives frame 1.
				int frame = (Ticks < 4 ? Ticks : (Ticks - 4)) / 2 % EnemySprite.Columns;
				EnemySprite.DrawTop(frame, drawX, drawY, 0, 33, canvas);
			}
		}
	}

	/// <summary>
	/// Moves the spawn point 10 left for Mode 0 and 10 right otherwise, and raises it 5. StepLimit
	/// 4 caps how long the update runs before OnReset.
	/// </summary>
	private void ResetForSpawn()
	{
		Sprite = new TileSheet(209, 32, 46);
		if (Mode == 0)
		{
			X -= 10;
		}
		else
		{
			X += 10;
		}
		Y -= 5;
		Direction = 2;
		DeltaY = -3;
		StepLimit = 4;
	}

	public void Prepare()
	{
		StepLimit = 5;
		Sprite = new TileSheet(131, 20, 10);
		Shadow = new TileSheet(27, 12, 12);
		Icon = new TileSheet(120, 50, 25);
		Tolerance = 14;
		// This differs from ResetForSpawn: only Mode 2 goes right here, and Mode 0 or any other
		// value goes left.
		int offset = -14;
		if (Mode == 2)
		{
			offset = 14;
		}
		X += offset;
	}

	private void ProcessFrameEvents()
	{
		// The sound plays at 13 and 20. A skill shot follows at 15, and aimed shots plus state 0
		// at 23, one for each collision point.
		if (Ticks == 13 || Ticks == 20)
		{
			if (SoundEnabled)
			{
				AudioManager.PlayEffectSlotShifted(10, AudioManager.MusicVolume);
			}
		}
		if (Ticks == 15)
		{
			// Each collision point is turned back into an actor through Actor3.Find. Null entries
			// and actors no longer found are skipped.
			for (int i = 0; i < LastCollision.CountNullSafe(); i++)
			{
				Point3D point = (Point3D)LastCollision.LookupAt(i);
				if (point != null)
				{
					Actor3 actor = Actor3.Find(point.Identifier, point.Level);
					if (actor != null)
					{
						GameScreen.FireSkillShot(24, 0, actor.PositionX, actor.PositionY, actor.Identifier, actor.ObjectId, 0, null);
					}
				}
			}
		}
		if (Ticks == 23)
		{
			for (int i = 0; i < LastCollision.CountNullSafe(); i++)
			{
				Point3D point = (Point3D)LastCollision.LookupAt(i);
				if (point != null)
				{
					Actor3 actor = Actor3.Find(point.Identifier, point.Level);
					if (actor != null)
					{
						// Aimed at the actor's middle height, PositionY - Size/2.
						GameScreen.FireAimedShot(11, 0, actor.PositionX, actor.PositionY - actor.Size / 2, Mode, Leader);
						ApplyTargetState(0, actor);
					}
				}
			}
		}
		if (Ticks >= StepLimit)
		{
			OnReset();
		}
	}

	public void UpdateMovementFrame()
	{
		// Checked first, so an expired or dead Target is never moved again.
		if (Ticks >= StepLimit || IsDead(1))
		{
			OnReset();
			return;
		}
		if (Ticks < 6)
		{
			// Target rises 40 per tick from 0 to 200 over ticks 0–5, jumps to 480 and is held
			// stopped for ticks 6–12. At 13 it moves to ClipLeft/ClipTop.
			Target.OffsetY = Ticks * 40;
		}
		if (Ticks >= 6 && Ticks <= 12)
		{
			Target.OffsetY = 40 * 12;
			Target.IsStopped = true;
		}
		if (Ticks == 13)
		{
			Target.IsStopped = false;
			Target.PositionX = ClipLeft;
			Target.PositionY = ClipTop;
		}
		if (Ticks > 13 && Ticks < 18)
		{
			// Falls 120 per tick: 360 at tick 14, 0 at tick 17.
			Target.OffsetY = (17 - Ticks) * 120;
		}
		if (Ticks >= 18)
		{
			Target.OffsetY = 0;
		}
		if (Ticks == 18)
		{
			// On landing at tick 18, one shot fires 22 below Target and two shots fire at random x
			// offsets.
			SetRandomFlag(2, 6, 10, false);
			GameScreen.FireAimedShot(65, 0, Target.PositionX, Target.PositionY + 22, Mode, Leader);
			GameScreen.FireAimedShot(59, 0, Target.PositionX + TrigLookup.RandomPositiveNonZeroB(10), Target.PositionY, Mode, Leader);
			GameScreen.FireAimedShot(59, 0, Target.PositionX + TrigLookup.RandomPositiveNonZeroB(10), Target.PositionY, Mode, Leader);
		}
	}

	public void StartAttackByLevel()
	{
		// PositionIndex 1–5 each map to one sound. Any other value plays nothing.
		if (Target.PositionIndex == 1)
		{
			PlaySound(6);
		}
		else if (Target.PositionIndex == 2)
		{
			PlaySound(8);
		}
		else if (Target.PositionIndex == 3)
		{
			PlaySound(16);
		}
		else if (Target.PositionIndex == 4)
		{
			PlaySound(22);
		}
		else if (Target.PositionIndex == 5)
		{
			PlaySound(34);
		}
	}

	private void SpawnBullet(int x, int y)
	{
		SpriteObject bullet = new SpriteObject();
		bullet.X = x;
		bullet.Y = y;
		Bullets.PushBack(bullet);
	}

	/// <summary>
	/// The end is timed by server time, not by Ticks. It comes when the time elapsed since Seed
	/// reaches Index.
	/// </summary>
	public void UpdateIntro()
	{
		if (Ticks == 5 && !IsDead(1))
		{
			// The short argument is the remaining time minus 200. With Index 1000 and 300 elapsed,
			// it is 500.
			GameScreen.FireAimedShot(30, 2, Target.PositionX, Target.PositionY - Target.Size / 2, (short)(Index - (GameClient.LastServerTime - Seed) - 200L), Mode, Leader);
		}
		if (GameClient.LastServerTime - Seed >= Index)
		{
			OnReset();
		}
	}

	private void InitializeBoss2()
	{
		Sprite = new TileSheet(356, 40, 80);
		Shadow = new TileSheet(183, 20, 54);
		// The end point's height is taken from Target2. StepLimit 30 sets the earliest tick for
		// the finish check in UpdateFrameAnimation.
		ClipTop = Target2.PositionY;
		StepLimit = 30;
		Lives = 0;
	}

	public void UpdateFrameAnimation()
	{
		if (Ticks == 4 || Ticks == 10)
		{
			if (!IsDead(1))
			{
				GameScreen.FireAimedShot(30, 0, Target.PositionX, Target.PositionY - Target.Size / 2, 200, Mode, Leader);
			}
		}
		// Target rises 14 per tick to 56 over ticks 1–4 and holds 56 through tick 13. It comes
		// back down at 42, 28, 14 and 0 over ticks 14–17.
		if (Ticks >= 1 && Ticks <= 4 && !IsDead(1))
		{
			Target.OffsetY = Ticks * 14;
		}
		if (Ticks >= 5 && Ticks <= 13 && !IsDead(1))
		{
			Target.OffsetY = 14 * 4;
		}
		if (Ticks >= 14 && Ticks <= 17 && !IsDead(1))
		{
			Target.OffsetY = (17 - Ticks) * 14;
		}
		if (Ticks == 5 || Ticks == 11)
		{
			if (SoundEnabled)
			{
				AudioManager.PlayEffectSlotShifted(12, AudioManager.MusicVolume);
			}
			int dx = 20;
			if (Mode == 0)
			{
				dx = -20;
			}
			if (!IsDead(1))
			{
				// OffsetY is subtracted so both shots leave from the raised position. The second
				// shot sits 20 toward the side Mode picks.
				GameScreen.FireAimedShot(16, 0, X, Target.PositionY - Target.Size / 2 - 10 - Target.OffsetY, Mode, Leader);
				GameScreen.FireAimedShot(16, 1, X + dx, Target.PositionY - Target.Size / 2 - 10 - Target.OffsetY, Mode, Leader);
			}
		}
		if (!IsDead(3))
		{
			if (Ticks == 6 || Ticks == 12)
			{
				SetRandomFlag(5, 5, 10, true);
				sbyte facing = 0;
				// Facing is 2 when Target is left of Target2, otherwise 0.
				if (Target.PositionX < Target2.PositionX)
				{
					facing = 2;
				}
				int dx = 18;
				if (Mode == 0)
				{
					dx = -18;
				}
				sbyte shotType = 2;
				GameScreen.FireSkillShot(27, shotType, Target.PositionX + dx, Target.PositionY - Target.OffsetY - Target.Size / 2, Target2.Identifier, Target2.ObjectId, facing, Leader);
			}
		}
		// The finish needs both the tick limit and an empty Bullets list. The closing shot at
		// ClipLeft/ClipTop fires even if Target is dead.
		if (Ticks >= StepLimit && Bullets.CountNullSafe() == 0)
		{
			if (!IsDead(1))
			{
				Target.OffsetY = 0;
			}
			GameScreen.FireAimedShot(1, 0, ClipLeft, ClipTop, Mode, Leader);
			OnReset();
		}
	}

	public void UpdateBehavior()
	{
		if (Ticks >= StepLimit || IsDead(1))
		{
			OnReset();
			// The input lock is set only when the dash ended on the player.
			if (Target == GameScreen.Player)
			{
				GameScreen.SetInputLocked(true);
			}
			return;
		}
		// Target is frozen for ticks 12–20. When it is the player, movement stays off until tick
		// 27.
		if (Ticks >= 12 && Ticks <= 20)
		{
			Target.IsStopped = true;
			if (Target == GameScreen.Player)
			{
				Actor.CanMove = false;
			}
		}
		else
		{
			Target.IsStopped = false;
		}
		if (Ticks == 16)
		{
			int dx = 220;
			if (Mode == 0)
			{
				dx = -220;
			}
			// At tick 16 Target jumps 220 toward its facing, and the stage follows it.
			Target.PositionX = Target.PositionX + dx;
			X = Target.PositionX;
			// Mode flips between 0 and 2; any other value becomes 2.
			Mode = (sbyte)((Mode == 0) ? 2 : 0);
			Target.Mode = Mode;
		}
		if (Ticks == 12)
		{
			SetAnimTimerB(-10, Target2);
			int dx = 20;
			if (Mode == 0)
			{
				dx = -20;
			}
			GameScreen.FireAimedShot(0, 0, Target.PositionX + dx, Target.PositionY - Target.Size / 2 + 2, Mode, Leader);
			if (SoundEnabled)
			{
				AudioManager.PlayEffectSlotShifted(3, AudioManager.MusicVolume);
			}
		}
		if (Ticks == 29)
		{
			SetRandomFlag(5, 5, 10, true);
			ApplyTargetState(2, Target2);
			int dx = 20;
			if (Mode == 0)
			{
				dx = -20;
			}
			if (!IsDead(2))
			{
				GameScreen.FireAimedShot(8, 0, Target2.PositionX, Target2.PositionY - Target2.Size / 2, Mode, Leader);
			}
			GameScreen.FireAimedShot(0, 0, Target.PositionX + dx, Target.PositionY - Target.Size / 2 + 2, Mode, Leader);
			if (SoundEnabled)
			{
				AudioManager.PlayEffectSlotShifted(3, AudioManager.MusicVolume);
			}
		}
		// Through tick 20 the method ends here, so the DeltaX push and trail aging have not
		// started.
		if (Ticks <= 20)
		{
			return;
		}
		if (Ticks < 27)
		{
			if (Mode == 0)
			{
				// Ticks 21–26 push Target by 4 × Tolerance each tick toward its facing.
				Target.DeltaX = -Target.Tolerance * 4;
			}
			else
			{
				Target.DeltaX = Target.Tolerance * 4;
			}
			if (Ticks % 2 == 0 || Priority == 35)
			{
				// The trail item sits half a step behind. With DeltaX 40 it lands at PositionX -
				// 20.
				SpriteObject trail = new SpriteObject(Target.PositionX - Target.DeltaX / 2, Target.PositionY);
				Bullets.PushBack(trail);
			}
		}
		else
		{
			if (Target == GameScreen.Player)
			{
				Actor.CanMove = true;
			}
			Target.DeltaX = 0;
		}
		// Each item ages one per tick and is unlinked once Age reaches 6. The i-- keeps the loop
		// from skipping the item that shifts into slot i.
		for (int i = 0; i < Bullets.CountNullSafe(); i++)
		{
			SpriteObject line = (SpriteObject)Bullets.LookupAt(i);
			line.Age++;
			if (line.Age / 2 >= 3)
			{
				Bullets.UnlinkItem(line);
				i--;
			}
		}
	}

	public void SetupLaunch()
	{
		if (Mode == 0)
		{
			X -= 14;
		}
		else
		{
			X += 14;
		}
		Y -= 10;
		StepLimit = 6;
		// Priority 73 selects a different sheet of the same 34×27 size.
		if (Priority == 73)
		{
			Sprite = new TileSheet(115, 34, 27);
		}
		else
		{
			Sprite = new TileSheet(35, 34, 27);
		}
	}

	private void UpdateLaserPhase()
	{
		if (Ticks == 10 && !IsDead(2))
		{
			// The beam length is fixed at tick 10 unless IsDead(2).
			DeltaX = Score * Tolerance;
		}
		if (Ticks == 15)
		{
			// Four beams step 10 × Score across and 10 down per row, and all end at X + DeltaX ×
			// 20. With Score 1 and Tolerance 3, each ends at X + 60.
			GameScreen.QueueMoveEvent(62, 0, X, Y - 30, X + DeltaX * 20, Y - 30, Mode, Leader);
			GameScreen.QueueMoveEvent(62, 0, X + 10 * Score, Y - 20, X + DeltaX * 20, Y - 20, Mode, Leader);
			GameScreen.QueueMoveEvent(62, 0, X + 20 * Score, Y - 10, X + DeltaX * 20, Y - 10, Mode, Leader);
			GameScreen.QueueMoveEvent(62, 0, X + 30 * Score, Y, X + DeltaX * 20, Y, Mode, Leader);
		}
		// Friction steps -1, 0, 1, 2 over the tick bands. From tick 35 it is left as last set.
		if (Ticks < 10)
		{
			Friction = -1;
		}
		else if (Ticks < 14)
		{
			Friction = 0;
		}
		else if (Ticks < 30)
		{
			Friction = 1;
		}
		else if (Ticks < 35)
		{
			Friction = 2;
		}
		if (Ticks < StepLimit)
		{
			return;
		}
		OnReset();
		// At the end, state 2 goes to every actor still found from LastCollision.
		for (int i = 0; i < LastCollision.CountNullSafe(); i++)
		{
			Point3D point = (Point3D)LastCollision.LookupAt(i);
			if (point != null)
			{
				Actor3 actor = Actor3.Find(point.Identifier, point.Level);
				if (actor != null)
				{
					ApplyTargetState(2, actor);
				}
			}
		}
	}

	public void SetupChase()
	{
		// The offsets are not symmetric: 30 left for Mode 0, 47 right otherwise.
		if (Mode == 0)
		{
			X -= 30;
		}
		else
		{
			X += 47;
		}
		Tolerance = 2;
		Sprite = new TileSheet(-97, 57, -52);
		// The vector from the stage to ClipLeft/ClipTop is passed to ComputeFractionK.
		int dx = ClipLeft - X;
		int dy = ClipTop - Y;
		ComputeFractionK(dx, dy, null);
		GameScreen.FireAimedShot(6, 0, X, Y, Mode, Leader);
	}

	public void UpdateEnemies()
	{
		// && binds tighter, so this reads (limit reached and Bullets empty) or IsDead(1). There is
		// no return, so the rest of this tick still runs after OnReset.
		if (Ticks >= StepLimit && Bullets.CountNullSafe() == 0 || IsDead(1))
		{
			OnReset();
		}
		if (Ticks == 0 || Ticks == 3 || Ticks == 10 || Ticks == 13 || Ticks == 20 || Ticks == 23)
		{
			if (SoundEnabled)
			{
				AudioManager.PlayEffectSlotShifted(21, AudioManager.MusicVolume);
			}
		}
		for (int i = 0; i < Bullets.CountNullSafe(); i++)
		{
			SteeringAgent hit = (SteeringAgent)Bullets.LookupAt(i);
			hit.CountAndAdvanceThird();
			// An agent that has reached its Stage fires a scattered shot (up to 20 each way) and a
			// shot at its target, then is unlinked. Phases other than 0 and 1 are removed
			// silently.
			if (hit.StepCount >= hit.Stage)
			{
				SetRandomFlag(5, 5, 10, true);
				if (hit.Phase == 0)
				{
					GameScreen.FireAimedShot(1, 0, hit.TargetX + TrigLookup.RandomPositiveNonZeroB(20), hit.TargetY + TrigLookup.RandomPositiveNonZeroB(20), Mode, Leader);
					GameScreen.FireAimedShot(35, 0, hit.TargetX, hit.TargetY, Mode, Leader);
				}
				else if (hit.Phase == 1)
				{
					GameScreen.FireAimedShot(1, 0, hit.TargetX + TrigLookup.RandomPositiveNonZeroB(20), hit.TargetY + TrigLookup.RandomPositiveNonZeroB(20), Mode, Leader);
					GameScreen.FireAimedShot(35, 0, hit.TargetX, hit.TargetY, Mode, Leader);
				}
				Bullets.UnlinkItem(hit);
				i--;
			}
		}
		if (Ticks == 5 || Ticks == 15)
		{
			Target.IsStopped = true;
		}
		if (Ticks == 7)
		{
			// Tick 7 moves Target back by Score × 10 and shifts it by a random multiple of 20
			// vertically. Tick 17 restores SavedX/SavedY. Both times the stage is placed 30 ahead
			// and 6 above Target's middle.
			Target.PositionX -= Score * 10;
			Target.PositionY += TrigLookup.RandomSignedInRangeC(1, 2) * 20;
			Y = Target.PositionY - Target.Size / 2;
			X = Target.PositionX;
			Y -= 6;
			if (Mode == 0)
			{
				X -= 30;
			}
			else
			{
				X += 30;
			}
		}
		if (Ticks == 9 || Ticks == 19)
		{
			Target.IsStopped = false;
		}
		if (Ticks == 17)
		{
			Target.PositionX = SavedX;
			Target.PositionY = SavedY;
			Y = Target.PositionY - Target.Size / 2;
			X = Target.PositionX;
			Y -= 6;
			if (Mode == 0)
			{
				X -= 30;
			}
			else
			{
				X += 30;
			}
		}
		// Volleys fire on each sound tick except 0. Each aims from the muzzle, 30 ahead, to
		// Target2's middle.
		if (Ticks == 3 || Ticks == 10 || Ticks == 13 || Ticks == 20 || Ticks == 23)
		{
			if (!IsDead(3))
			{
				int offsetX = 30;
				if (Mode == 0)
				{
					offsetX = -30;
				}
				int distX = Target2.PositionX - (Target.PositionX + offsetX);
				int distY = Target2.PositionY - Target2.Size / 2 - (Target.PositionY - Target.Size / 2);
				SteeringAgent shot = new SteeringAgent();
				shot = ComputeFractionF(distX, distY, shot, Target.PositionX + offsetX, Target.PositionY - Target.Size / 2, Target2.PositionX, Target2.PositionY - Target2.Size / 2);
				shot.Phase = 1;
				GameScreen.FireAimedShot(1, 0, X, Y, Mode, Leader);
				Bullets.PushBack(shot);
			}
		}
	}
}
