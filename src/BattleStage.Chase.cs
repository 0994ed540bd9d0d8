/*
 * Holds the setup and per-tick update routines for a battle effect actor. Setup routines place the
 * actor from Target's position, choose sprites by Priority and Mode, and set StepLimit (the tick
 * at which the effect ends) and Tolerance. Update routines read Ticks, push SteeringAgent items
 * into Bullets, advance them, and drop those whose StepCount reaches Stage. They fire shots
 * through GameScreen.FireAimedShot and call OnReset once Ticks reaches StepLimit. In the routines
 * that push agents, OnReset also waits until Bullets is empty. Mode picks the mirrored side, and
 * LastCollision supplies the actors hit.
 */
using UnityEngine;

public partial class BattleStage : ActorBase2 {

	public void InitializeChase() {
		Sprite = new TileSheet(8, 40, 47, 40, 47);
		Target.HideAura = true;
		if (Target.CurrentBehavior != null) {
			Target.CurrentBehavior.SkipFrames(1);
		}
		X = Target.PositionX;
		Y = Target.PositionY;
		ClipLeft = Target2.PositionX;
		ClipTop = Target2.PositionY;
		Tolerance = 20;
		int deltaX = 0;
		int deltaY = 0;
		// Step one aims the actor at Target2. The target point is then replaced by one at a fixed
		// distance of 90 along the same angle.
		deltaX = ClipLeft - X;
		deltaY = ClipTop - Y;
		int distance = 90;
		int angle = TrigLookup.ArcTangentQuadrant10(deltaX, deltaY);
		// The lookups are treated as scaled by 1000, so the product is divided back down. At angle
		// 0, ClipLeft becomes X + 90 and ClipTop stays at Y.
		ClipLeft = X + distance * TrigLookup.CosineLookupDegrees(angle) / 1000;
		ClipTop = Y + distance * TrigLookup.SineLookupDegrees(angle) / 1000;
		deltaX = ClipLeft - X;
		deltaY = ClipTop - Y;
		if (deltaY == 0) {
			deltaY = 1;
		}
		if (deltaX == 0) {
			deltaX = 1;
		}
		int stepX = 0;
		int stepY = 0;
		// Splits the path into moves of about Tolerance (20) units, with at least one step so the
		// divisions below never divide by zero. If Distance returns 90, steps is 4, stepX is 90/4
		// = 22 and stepY is 1/4 = 0.
		int steps = Actor3.Distance(deltaX, deltaY) / Tolerance;
		if (steps == 0) {
			steps = 1;
		}
		stepX = deltaX / steps;
		stepY = deltaY / steps;
		if (TrigLookup.AbsoluteValueC(stepX) > TrigLookup.AbsoluteValueC(deltaX)) {
			stepX = deltaX;
		}
		if (TrigLookup.AbsoluteValueC(stepY) > TrigLookup.AbsoluteValueC(deltaY)) {
			stepY = deltaY;
		}
		DeltaX = stepX;
		DeltaY = stepY;
		StepLimit = steps;
		if (StepLimit > 0) {
			// Weight is half the step count, so 4 steps give 2.
			Weight = (sbyte)(StepLimit / 2);
		}
	}

	private void ConfigureUnit() {
		Mode = Target.WakeType;
		// The Priority 283 check below runs after this choice and overrides both Sprite and Icon.
		if (Priority == 185 || Priority == 217) {
			Sprite = new TileSheet(280, 50, 74, 2);
		} else {
			Sprite = new TileSheet(165, 27, 50);
		}
		Shadow = new TileSheet(167, 78, 22);
		Icon = new TileSheet(16, 55, 55);
		Overlay = new TileSheet(17, 55, 55);
		Glyph = new TileSheet(8, 40, 47, 40, 47);
		StepLimit = 30;
		Tolerance = 12;
		if (Priority == 283) {
			Sprite = new TileSheet(421, 50, 74, 2);
			Icon = new TileSheet(409, 4);
		}
		int offsetX = -15;
		SavedX = Target.PositionX;
		SavedY = Target.PositionY;
		// anchorX is taken from X before offsetX is applied at the end, so moving those lines
		// would shift the anchor.
		anchorX = X - 5;
		anchorY = Target.PositionY - 22;
		Target.BOFMJBLFABP = 0;
		// Mode 2 mirrors the unit: it is offset to the right and anchored 73 units left of X.
		if (Mode == 2) {
			offsetX = 15;
			anchorX = X - 73;
		}
		X += offsetX;
		Y -= 5;
	}

	private void SpawnRing() {
		StepLimit = 25;
		Tolerance = 5;
		// Sixteen particles at roughly 22.5° apart. Integer division gives angles 0, 22, 45, 67
		// and so on. Positions are kept ×1000. The doubled X velocity stretches the ring to twice
		// its height.
		for (int index = 0; index < 16; index++) {
			SpriteObject particle = new SpriteObject();
			particle.X = X * 1000;
			particle.Y = Y * 1000;
			particle.VelocityX = 2 * TrigLookup.CosineLookupDegrees(225 * index / 10) * Tolerance;
			particle.VelocityY = TrigLookup.SineLookupDegrees(225 * index / 10) * Tolerance;
			particle.Age = 0;
			Bullets.PushBack(particle);
		}
	}

	public void UpdateAttackPhase() {
		if (Ticks == 8 && SoundEnabled) {
			AudioManager.PlayEffectSlotShifted(18, AudioManager.MusicVolume);
		}
		// From tick 2 to tick 16, MFANHIFMELD is cleared only while IsDead(1) is false. Outside
		// that window it is set.
		if (Ticks >= 2 && Ticks <= 16) {
			if (!IsDead(1)) {
				Target.MFANHIFMELD = false;
			}
		} else {
			Target.MFANHIFMELD = true;
		}
		// A single agent is launched at tick 14, aimed from the actor toward Target2.
		if (Ticks == 14 && !IsDead(2)) {
			int deltaX = Target2.PositionX - X;
			int deltaY = Target2.PositionY - Y;
			SteeringAgent agent = new SteeringAgent();
			agent = ComputeFractionK(deltaX, deltaY, agent);
			Bullets.PushBack(agent);
		}
		for (int index = 0; index < Bullets.CountNullSafe(); index++) {
			SteeringAgent current = (SteeringAgent)Bullets.LookupAt(index);
			current.CountAndAdvanceThird();
			if (current.StepCount >= current.Stage) {
				Bullets.UnlinkItem(current);
				// Stepping back keeps the item that slid into this slot from being skipped.
				index--;
			}
		}
		// The finishing shots wait for the last agent to expire, even once StepLimit has passed.
		if (Ticks >= StepLimit && Bullets.CountNullSafe() == 0) {
			if (!IsDead(2)) {
				if (SoundEnabled) {
					AudioManager.PlayEffectSlotShifted(19, AudioManager.MusicVolume);
				}
				GameScreen.FireAimedShot(41, 0, Target2.PositionX, Target2.PositionY - Target2.Height / 2, Mode, Leader);
				GameScreen.FireAimedShot(8, 0, Target2.PositionX, Target2.PositionY - Target2.Height / 2, Mode, Leader);
			}
			OnReset();
		}
	}

	public void BeginSpecial() {
		// Scale keeps the Y value from before the half-height shift.
		Scale = Y;
		Y += Target.Height / 2;
		Tolerance = 12;
		Icon = new TileSheet(298, 24, 24, 6);
		Duration = Target.ChaseDuration;
		// Mode 0 places Rotation and X to the left; any other Mode places them to the right.
		if (Mode == 0) {
			Rotation = X - 20;
		} else {
			Rotation = X + 20;
		}
		if (Mode == 0) {
			X -= 30;
		} else {
			X += 30;
		}
		if (SoundEnabled) {
			AudioManager.PlayEffectSlotShifted(18, AudioManager.MusicVolume);
		}
		Overlay = new TileSheet(27, 24, 24);
		GameScreen.FireAimedShot(30, 0, X, Target.PositionY - Target.Height / 2, 500, Mode, Leader);
		Shapes = new TileSheet[3];
		Shapes[0] = new TileSheet(25, 80, 40, 60, 30);
		Shapes[1] = new TileSheet(24, 15, 60);
		Shapes[2] = new TileSheet(81, 24, 24);
	}

	public void UpdateFinishing() {
		if (Ticks == 7) {
			PlaySound(14);
			int shotX = X;
			// The shot starts 15 units toward the facing side and 20 below the actor.
			shotX = ((Mode == 0) ? (shotX - 15) : (shotX + 15));
			GameScreen.FireAimedShot(89, 0, shotX, Y + 20, Mode, Leader);
		}
		// From tick 7 on, the actor falls 6 units per tick.
		if (Ticks >= 7) {
			DeltaY = 6;
		}
		if (Ticks >= StepLimit) {
			SetRandomFlag(3, 5, 10, false);
			// Each collision entry that still resolves to an actor takes two shots. Null entries
			// and entries with no matching actor are skipped.
			for (int index = 0; index < LastCollision.CountNullSafe(); index++) {
				Point3D point = (Point3D)LastCollision.LookupAt(index);
				if (point != null) {
					Actor3 hit = Actor3.Find(point.Identifier, point.Level);
					if (hit != null) {
						GameScreen.FireAimedShot(52, 0, hit.PositionX, hit.PositionY + 10, Mode, Leader);
						GameScreen.FireAimedShot(8, 0, hit.PositionX, hit.PositionY - hit.Height / 2, Mode, Leader);
					}
				}
			}
			OnReset();
		}
	}

	public void EnterRetreat() {
		Sprite = new TileSheet(130, 48, 39);
		StepLimit = 12;
		// Covers a fifth of the horizontal distance back to ClipLeft on each tick.
		DeltaX = (ClipLeft - X) / 5;
	}

	public void UpdateSecondPhase() {
		if (Ticks == 4 && SoundEnabled) {
			AudioManager.PlayEffectSlotShifted(18, AudioManager.MusicVolume);
		}
		// Same flow as UpdateAttackPhase, but the agent fires at tick 10 and the closing shots
		// differ.
		if (Ticks == 10 && !IsDead(2)) {
			int deltaX = Target2.PositionX - X;
			int deltaY = Target2.PositionY - Y;
			SteeringAgent agent = new SteeringAgent();
			agent = ComputeFractionK(deltaX, deltaY, agent);
			Bullets.PushBack(agent);
		}
		for (int index = 0; index < Bullets.CountNullSafe(); index++) {
			SteeringAgent current = (SteeringAgent)Bullets.LookupAt(index);
			current.CountAndAdvanceThird();
			if (current.StepCount >= current.Stage) {
				Bullets.UnlinkItem(current);
				index--;
			}
		}
		if (Ticks >= StepLimit && Bullets.CountNullSafe() == 0) {
			if (!IsDead(2)) {
				if (SoundEnabled) {
					AudioManager.PlayEffectSlotShifted(19, AudioManager.MusicVolume);
				}
				GameScreen.FireAimedShot(8, 0, Target2.PositionX, Target2.PositionY - Target2.Height / 2, Mode, Leader);
				GameScreen.FireAimedShot(93, 1, Target2.PositionX, Target2.PositionY - Target2.Height / 2, Mode, Leader);
			}
			OnReset();
		}
	}

	public void ApplyDash() {
		Tolerance = 14;
		Sprite = new TileSheet(20, 10, 10);
		StepLimit = 20;
		Y -= 5;
		int offsetX = 10;
		// Here Mode 2 is the side that moves left, while ConfigureSidestep below moves left for
		// Mode 0.
		if (Mode == 2) {
			offsetX = -10;
		}
		X += offsetX;
	}

	public void ConfigureSidestep() {
		Sprite = new TileSheet(134, 30, 42);
		Shadow = new TileSheet(135, 20, 20);
		Tolerance = 12;
		int offsetX = 10;
		anchorX = 15;
		Rotation = -10;
		if (Mode == 0) {
			offsetX = -10;
			anchorX = -15;
			Rotation = 10;
		}
		X += offsetX;
		Y -= 5;
		StepLimit = 22;
	}

	public void UpdateSpawning2() {
		if (Ticks >= 4) {
			if (SoundEnabled) {
				AudioManager.PlayEffectSlotShifted(13, AudioManager.MusicVolume);
			}
			// When RandomWithSign(2) returns 0, a new random value is written to
			// Target.IEJJDLGDDPK and mirrored into Rotation. It is cleared to 0 on reset.
			if (Target != null && TrigLookup.RandomWithSign(2) == 0) {
				Target.IEJJDLGDDPK = TrigLookup.RandomPositiveNonZeroB(2);
				Rotation = Target.IEJJDLGDDPK;
			}
			// SpawnIndex walks LastCollision one entry every second tick, so four hits need about
			// eight ticks to all launch.
			if (Ticks % 2 == 0 && SpawnIndex < LastCollision.CountNullSafe()) {
				Point3D point = (Point3D)LastCollision.LookupAt(SpawnIndex);
				SpawnIndex++;
				if (point != null) {
					Actor3 hit = Actor3.Find(point.Identifier, point.Level);
					if (hit != null) {
						int deltaX = hit.PositionX - X;
						// Aims at the middle of the hit actor's height rather than its base
						// position.
						int deltaY = hit.PositionY - hit.Height / 2 - Y;
						SteeringAgent agent = new SteeringAgent();
						agent = ComputeFractionK(deltaX, deltaY, agent);
						agent.Phase = TrigLookup.RandomWithSign(6);
						Bullets.PushBack(agent);
					}
				}
			}
		}
		// This check runs before the agent loop. It only resets when no agents remain, so no agent
		// is still pending when OnReset is called.
		if (Ticks >= StepLimit && Bullets.CountNullSafe() == 0) {
			if (Target != null) {
				Target.IEJJDLGDDPK = 0;
			}
			OnReset();
		}
		for (int index = 0; index < Bullets.CountNullSafe(); index++) {
			SteeringAgent current = (SteeringAgent)Bullets.LookupAt(index);
			current.CountAndAdvanceThird();
			if (current.StepCount >= current.Stage) {
				// An expiring agent fires a shot picked by Priority (49 or 50), then always fires
				// shot 93 at its final position.
				if (Priority == 49) {
					GameScreen.FireAimedShot(1, 0, current.PosX, current.PosY, Mode, Leader);
				} else if (Priority == 50) {
					GameScreen.FireAimedShot(35, 0, current.PosX, current.PosY, Mode, Leader);
				}
				GameScreen.FireAimedShot(93, 2, current.PosX, current.PosY, Mode, Leader);
				Bullets.UnlinkItem(current);
				index--;
			}
		}
	}

	public void UpdateDeathEffects() {
		if (Ticks == 3) {
			GameScreen.FireAimedShot(3, 0, X, Y, Mode, Leader);
		}
		int spread = 12;
		// The sound plays twice, on tick 0 and again on tick 3.
		if (Ticks == 0 || Ticks == 3) {
			if (SoundEnabled) {
				AudioManager.PlayEffectSlotShifted(21, AudioManager.MusicVolume);
			}
		}
		// Two bursts of shots, one two ticks before the end and one at the end. Each coordinate is
		// scattered from ClipLeft and ClipTop by RandomPositiveNonZeroB(12).
		if (Ticks == StepLimit - 2) {
			GameScreen.FireAimedShot(1, 0, ClipLeft + TrigLookup.RandomPositiveNonZeroB(spread), ClipTop + TrigLookup.RandomPositiveNonZeroB(spread), Mode, Leader);
			GameScreen.FireAimedShot(93, 1, ClipLeft + TrigLookup.RandomPositiveNonZeroB(spread), ClipTop + TrigLookup.RandomPositiveNonZeroB(spread), Mode, Leader);
		}
		if (Ticks >= StepLimit) {
			GameScreen.FireAimedShot(1, 0, ClipLeft + TrigLookup.RandomPositiveNonZeroB(spread), ClipTop + TrigLookup.RandomPositiveNonZeroB(spread), Mode, Leader);
			GameScreen.FireAimedShot(93, 1, ClipLeft + TrigLookup.RandomPositiveNonZeroB(spread), ClipTop + TrigLookup.RandomPositiveNonZeroB(spread), Mode, Leader);
			OnReset();
		}
	}
}
