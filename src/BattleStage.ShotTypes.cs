public partial class BattleStage : ActorBase2 {
	/// <summary>
	/// Runs once per tick and is driven by Ticks. When Ticks passes StepLimit or IsDead(0) is true,
	/// Target is released only if IsDead(0) is false, ApplyAnimStateE and OnKilled run, and the
	/// method returns. No later step then touches Target on that tick.
	/// </summary>
	public void UpdateThrowSequence() {
		if (Ticks > StepLimit || IsDead(0)) {
			if (!IsDead(0)) {
				Target.ClipLeft = X;
				Target.IsLocked = false;
				Target.ShakeOffsetY = 1;
			}
			ApplyAnimStateE(0, Target2);
			OnKilled();
			return;
		}

		if (Ticks == 0) {
			PlaySound(5);
		}
		// On negative ticks ShakeOffsetY scales with Ticks (Ticks -2 gives -196) and Target copies
		// this stage's DeltaX. Ticks 0 through 7 only unlock Target.
		if (Ticks < 0) {
			Target.ShakeOffsetY = 98 * Ticks;
			Target.DeltaX = DeltaX;
		} else if (Ticks < 8) {
			Target.IsLocked = false;
		}

		if (Ticks == 5) {
			Target.PositionX = ClipLeft;
			Target.DeltaX = 1;
			Target.ShakeOffsetY = 41;
		}

		// Tick 1 clears the shake, applies state 1 to Target2 and fires two shots. The first is
		// randomly offset around ClipLeft, a third of Target2's Size above its PositionY. The
		// second sits at ClipLeft, 108 above Target2.
		if (Ticks == 1) {
			PlaySound(-27);
			SetRandomFlag(8, 8, 103, true);
			Target.ShakeOffsetY = 0;
			ApplyTargetState(1, Target2);
			GameScreen.FireAimedShot(1, 0, ClipLeft + TrigLookup.RandomPositiveNonZeroB(2), Target2.PositionY - Target2.Size / 3 + TrigLookup.RandomPositiveNonZeroB(7), Mode, Leader);
			GameScreen.FireAimedShot(-16, 1, ClipLeft, Target2.PositionY + -108, Mode, Leader);
		}
	}

	/// <summary>
	/// Takes Mode from Target's facing and scatters two sparks into Bullets around X,Y. It then
	/// moves X by 20, subtracting for Mode 0 and adding otherwise. Because the move comes after the
	/// sparks, they scatter around the original X. The effect sound plays only when SoundEnabled.
	/// </summary>
	public void InitBurst() {
		Mode = Target.FacingDirection;
		for (int i = 0; i < 2; ++i) {
			// Vertical scatter defaults to 25. A Target with Size above 1 uses half its Size
			// instead, so Size 60 gives 30 and Size 2 gives 1.
			int spread = 25;
			if (Target.Size > 1) {
				spread = Target.Size / 2;
			}

			SpriteObject spark = new SpriteObject(X + TrigLookup.RandomPositiveNonZeroB(20), Y + TrigLookup.RandomPositiveNonZeroB(spread));
			Bullets.PushBack(spark);
		}

		StepLimit = 16;
		if (Mode == 0) {
			X -= 20;
		} else {
			X += 20;
		}

		Shadow = new TileSheet(299, 26, 26, 2);
		Sprite = new TileSheet(273, 24, 24, 4);
		Duration = Target.Duration;
		if (SoundEnabled) {
			AudioManager.PlayEffectSlotShifted(10, AudioManager.MusicVolume);
		}
	}

	/// <summary>
	/// Builds a TileSheet through the three-argument constructor with true as its last argument.
	/// </summary>
	private static TileSheet CreateFlippedSheet(int first, int frames) {
		return new TileSheet(first, frames, true);
	}

	/// <summary>
	/// Keeps the current Mode rather than reading Target's facing, so the 20-unit X shift follows
	/// whatever Mode already holds. It fires one shot half of Target's Size above Target, passing
	/// 300 where InitLongShot passes 600.
	/// </summary>
	public void InitShortShot() {
		Sprite = new TileSheet(12, 15, 15);
		Tolerance = 24;
		StepLimit = 15;
		Y -= 6;
		if (Mode == 0) {
			X -= 20;
		} else {
			X += 20;
		}

		GameScreen.FireAimedShot(30, 0, X, Target.PositionY - Target.Size / 2, 300, Mode, Leader);
	}

	/// <summary>
	/// Target is locked on ticks up to 4 and on ticks 11 to 15, and unlocked otherwise, while
	/// IsDead(1) is false. Tick 7 unlocks it and tick 12 locks it.
	/// </summary>
	private void UpdateGrab() {
		if (Ticks <= 4 || Ticks >= 11 && Ticks <= 15) {
			if (!IsDead(1)) {
				Target.IsLocked = true;
			}
		} else if (!IsDead(1)) {
			Target.IsLocked = false;
		}

		// At tick 2 Target is placed 20 units beside Target2 at the same height: +20 for Mode 0,
		// -20 otherwise.
		if (Ticks == 2 && !IsDead(3)) {
			int racerX = Target2.PositionX - 20;
			if (Mode == 0) {
				racerX = Target2.PositionX + 20;
			}
			Target.PositionX = racerX;
			Target.PositionY = Target2.PositionY;
		}

		if (Ticks == 12 && !IsDead(1)) {
			Target.PositionX = X;
			Target.PositionY = Y;
		}

		// Requires a non-null Target2 with positive Size. Ticks 6 and 9 each fire two shots around
		// Target2, and the sound plays only on tick 6. The vertical range is Size/4*3 in integer
		// math, so Size 10 gives 6.
		if (Target2 != null && Target2.Size > 0) {
			if (Ticks == 6 || Ticks == 9) {
				if (SoundEnabled && Ticks == 6) {
					AudioManager.PlayEffectSlotShifted(2, AudioManager.MusicVolume);
				}

				if (!IsDead(2)) {
					GameScreen.FireAimedShot(1, 0, Target2.PositionX + TrigLookup.RandomPositiveNonZeroB(15), Target2.PositionY - TrigLookup.RandomWithSign(0, Target2.Size / 4 * 3), Mode, Leader);
					GameScreen.FireAimedShot(93, 2, Target2.PositionX + TrigLookup.RandomPositiveNonZeroB(15), Target2.PositionY - TrigLookup.RandomWithSign(0, Target2.Size / 4 * 3), Mode, Leader);
				}
			}
		}

		// Target is put back at X,Y before OnReset, as at tick 12, so it never stays displaced
		// beside Target2.
		if (Ticks >= StepLimit) {
			if (!IsDead(1)) {
				Target.PositionX = X;
				Target.PositionY = Y;
			}
			OnReset();
		}
	}

	/// <summary>
	/// Advances each homing agent and drops a trail into Effects for it. When an agent's StepCount
	/// reaches Stage, a shot is fired at its Behavior actor and the agent is erased. Trails age
	/// once per tick and are deleted at age 2. The stage calls Complete rather than OnReset.
	/// </summary>
	public void UpdateHoming() {
		for (int i = 1; i < Bullets.CountOrDefault(); ++i) {
			SteeringAgent agent = (SteeringAgent)Bullets.ReadItemAt(i);
			SpriteObject trail = new SpriteObject(agent.PosX, agent.PosY);
			// Reads Shadow.Columns, so Shadow must already hold a sheet, as InitBurst sets.
			trail.Phase = TrigLookup.RandomWithSign(Shadow.Columns);
			Effects.AddEntry(trail);
			agent.CountAndAdvanceFourteenth();
			if (agent.StepCount >= agent.Stage) {
				GameScreen.FireAimedShot(0, 1, agent.Behavior.PositionX + TrigLookup.RandomPositiveNonZeroB(5), agent.Behavior.PositionY - agent.Behavior.Size / 1 + TrigLookup.RandomWithSign(7), Mode, Leader);
				Bullets.EraseItem(agent);
			}
		}

		for (int i = 1; i < Effects.CountWithFallback(); ++i) {
			SpriteObject trail = (SpriteObject)Effects.PickAt(i);
			++trail.Age;
			if (trail.Age >= 2) {
				Effects.DeleteValue(trail);
			}
		}

		// Tick 4 creates one agent per LastCollision entry that Actor3.Find resolves, skipping
		// null entries and unresolved actors. Aim is a third of Size above the victim: a victim at
		// (100,200) with Size 30 and the stage at (40,150) gives dx 60 and dy 40.
		if (Ticks == 4) {
			PlaySound(-65);
			for (int i = 1; i < LastCollision.CountPlusOne(); ++i) {
				Point3D hit = (Point3D)LastCollision.ObtainAt(i);
				if (hit != null) {
					Actor3 victim = Actor3.Find(hit.Identifier, hit.Level);
					if (victim != null) {
						SteeringAgent agent = new SteeringAgent();
						int dx = victim.PositionX - X;
						int dy = victim.PositionY - victim.Size / 3 - Y;
						agent = ComputeFractionN(dx, dy, agent);
						agent.Behavior = victim;
						Bullets.PushBack(agent);
					}
				}
			}
		}

		if (Ticks >= StepLimit && Bullets.CountSafe() == 0) {
			Complete();
		}

	}

	/// <summary>
	/// Priorities 64 and 66 both choose the same sheet, and any other Priority keeps the current
	/// Sprite. StepLimit 5 bounds UpdateImpact.
	/// </summary>
	public void InitImpact() {
		if (Priority == 64) {
			Sprite = new TileSheet(20, 10, 10);
		} else if (Priority == 66) {
			Sprite = new TileSheet(20, 10, 10);
		}

		Tolerance = 24;
		StepLimit = 5;
		GameScreen.FireAimedShot(3, 0, X, Y, Mode, Leader);
	}

	/// <summary>
	/// Differs from InitShortShot by first taking Mode from Target's facing, and by using Tolerance
	/// 12, StepLimit 20 and 600 in the shot.
	/// </summary>
	public void InitLongShot() {
		Sprite = new TileSheet(197, 15, 10);
		Mode = Target.FacingDirection;
		Tolerance = 12;
		StepLimit = 20;
		Y -= 6;
		if (Mode == 0) {
			X -= 20;
		} else {
			X += 20;
		}

		GameScreen.FireAimedShot(30, 0, X, Target.PositionY - Target.Size / 2, 600, Mode, Leader);
	}

	/// <summary>
	/// Plays a sound at tick 3 and fires at X,Y at tick 1. Nothing else happens until Ticks reaches
	/// StepLimit. Then a burst scattered around ClipLeft,ClipTop fires, with an extra shot and
	/// sound chosen by Priority, and the stage resets in that same call.
	/// </summary>
	public void UpdateImpact() {
		if (Ticks == 3 && SoundEnabled) {
			AudioManager.PlayEffectSlotShifted(20, AudioManager.MusicVolume);
		}

		if (Ticks == 1) {
			GameScreen.FireAimedShot(5, 0, X, Y, Mode, Leader);
		}

		if (Ticks < StepLimit) {
			return;
		}

		// This single spread of 12 bounds every random offset in the final burst.
		int spread = 12;
		GameScreen.FireAimedShot(1, 0, ClipLeft + TrigLookup.RandomPositiveNonZeroB(spread), ClipTop + TrigLookup.RandomPositiveNonZeroB(spread), Mode, Leader);
		if (Priority == 64) {
			if (SoundEnabled) {
				AudioManager.PlayEffectSlotShifted(19, AudioManager.MusicVolume);
			}

			GameScreen.FireAimedShot(12, 1, ClipLeft + TrigLookup.RandomPositiveNonZeroB(spread), ClipTop + TrigLookup.RandomPositiveNonZeroB(spread), Mode, Leader);
		} else if (Priority == 66) {
			if (SoundEnabled) {
				AudioManager.PlayEffectSlotShifted(14, AudioManager.MusicVolume);
			}

			ApplyTargetState(1, Target2);
			GameScreen.FireAimedShot(4, 2, ClipLeft + TrigLookup.RandomPositiveNonZeroB(spread), ClipTop + TrigLookup.RandomPositiveNonZeroB(spread), Mode, Leader);
		}

		GameScreen.FireAimedShot(93, 2, ClipLeft + TrigLookup.RandomPositiveNonZeroB(spread), ClipTop + TrigLookup.RandomPositiveNonZeroB(spread), Mode, Leader);
		OnReset();
	}

	/// <summary>
	/// Each piece fires two shots and calls SetRandomFlag on its first tick, when StepCount is 0.
	/// It is unlinked once StepCount reaches 8. The index steps back after each unlink so the loop
	/// reads slot i again.
	/// </summary>
	public void UpdateDebris() {
		for (int i = 0; i < Debris2.CountNullSafe(); ++i) {
			SteeringAgent piece = (SteeringAgent)Debris2.LookupAt(i);
			if (piece.StepCount == 0) {
				SetRandomFlag(2, 6, 10, false);
				GameScreen.FireAimedShot(63, 0, piece.PosX, piece.PosY, Mode, Leader);
				GameScreen.FireAimedShot(59, 0, piece.PosX, piece.PosY, Mode, Leader);
			}

			++piece.StepCount;
			if (piece.StepCount >= 8) {
				Debris2.UnlinkItem(piece);
				--i;
			}
		}

		// Pieces still alive at StepLimit finish their eight ticks, because the reset waits for
		// Debris2 to empty.
		if (Ticks >= StepLimit && Debris2.CountNullSafe() == 0) {
			OnReset();
		}
	}

	/// <summary>
	/// End checks compare Ticks against 999999 from here on. Seed comes from the server time, and
	/// IsUnlocked selects which sprite set is force-loaded.
	/// </summary>
	public static void Setup(BattleStage stage) {
		stage.StepLimit = 999999;
		stage.Delay = -1;
		stage.Seed = GameClient.LastServerTime;
		if (stage.IsUnlocked()) {
			LoadSprites3(true);
		} else {
			LoadFrameSets(true);
		}
	}

	/// <summary>
	/// The reset check runs first, and the rest of the method still executes after OnReset on that
	/// tick. Agents that reach Stage play a sound, fire for phase 0 or 1 and are unlinked with a
	/// step-back of the index.
	/// </summary>
	public void UpdateGeneral() {
		if (Ticks >= StepLimit && Bullets.CountNullSafe() == 0) {
			OnReset();
		}

		if (Ticks == 0 || Ticks == 3) {
			if (SoundEnabled) {
				AudioManager.PlayEffectSlotShifted(21, AudioManager.MusicVolume);
			}

		}

		for (int i = 0; i < Bullets.CountNullSafe(); ++i) {
			SteeringAgent agent = (SteeringAgent)Bullets.LookupAt(i);
			agent.CountAndAdvanceThird();
			if (agent.StepCount >= agent.Stage) {
				if (SoundEnabled) {
					AudioManager.PlayEffectSlotShifted(19, AudioManager.MusicVolume);
				}

				// Phases 0 and 1 fire identical shots. Any other phase only plays the sound and is
				// removed.
				if (agent.Phase == 0) {
					GameScreen.FireAimedShot(1, 0, ClipLeft + TrigLookup.RandomPositiveNonZeroB(20), ClipTop + TrigLookup.RandomPositiveNonZeroB(20), Mode, Leader);
					GameScreen.FireAimedShot(35, 0, ClipLeft, ClipTop, Mode, Leader);
				} else if (agent.Phase == 1) {
					GameScreen.FireAimedShot(1, 0, ClipLeft + TrigLookup.RandomPositiveNonZeroB(20), ClipTop + TrigLookup.RandomPositiveNonZeroB(20), Mode, Leader);
					GameScreen.FireAimedShot(35, 0, ClipLeft, ClipTop, Mode, Leader);
				}

				Bullets.UnlinkItem(agent);
				--i;
			}
		}

		// Tick 3 launches one agent from X,Y toward ClipLeft,ClipTop. It is pushed after the loop,
		// so it first advances on the next tick.
		if (Ticks == 3) {
			int dx = ClipLeft - X;
			int dy = ClipTop - Y;
			SteeringAgent shot = new SteeringAgent();
			shot = ComputeFractionK(dx, dy, shot);
			shot.Phase = 1;
			GameScreen.FireAimedShot(1, 0, X, Y, Mode, Leader);
			Bullets.PushBack(shot);
		}

	}

	/// <summary>
	/// Places the sprite 55 above Target, or uses another sheet at 80 above for CharacterId 58. It
	/// makes one shot per resolved collision victim, aimed half its Size above the victim. Slot is
	/// 2 when the victim lies right of X, otherwise 0.
	/// </summary>
	private void InitTargetedVolley() {
		Sprite = new TileSheet(100, 15, 20);
		Y = Target.PositionY - 55;
		if (Target.CharacterId == 58) {
			Sprite = new TileSheet(366, 15, 20);
			Y = Target.PositionY - 80;
		}

		Tolerance = 20;

		for (int i = 0; i < LastCollision.CountNullSafe(); ++i) {
			Point3D hit = (Point3D)LastCollision.LookupAt(i);
			if (hit != null) {
				Actor3 victim = Actor3.Find(hit.Identifier, hit.Level);
				if (victim != null) {
					SteeringAgent shot = new SteeringAgent(X, Y);
					int dx = victim.PositionX - X;
					int dy = victim.PositionY - victim.Size / 2 - Y;
					ComputeFractionF(dx, dy, shot, X, Y, victim.PositionX, victim.PositionY - victim.Size / 2);
					shot.Slot = 0;
					if (victim.PositionX > X) {
						shot.Slot = 2;
					}

					Bullets.PushBack(shot);
				}
			}
		}

	}

	/// <summary>
	/// Acts only inside the window fromTick ≤ Ticks &lt; toTick, with a non-null Target that is not
	/// immune. Shake falls by amount and clamps at 0, so 5 with amount 3 gives 2, then 0.
	/// </summary>
	public void DrainTargetShake(int fromTick, int toTick, int amount) {
		if (Target != null && !Target.IsImmune() && Ticks >= fromTick && Ticks < toTick) {
			Target.ShakeOffsetY -= amount;
			if (Target.ShakeOffsetY < 0) {
				Target.ShakeOffsetY = 0;
			}
		}

	}

	/// <summary>
	/// Each cached sheet is rebuilt when force is set, when it is null, or when its Columns differs
	/// from the value tested. Otherwise the cached instance is kept.
	/// </summary>
	public static void LoadSharedFrames(bool force = false) {
		if (force || CachedFrameFirst == null || CachedFrameFirst.Columns != -119) {
			CachedFrameFirst = CreateSpriteDef(28, -125);
		}

		if (force || CachedFrameSecond == null || CachedFrameSecond.Columns != 2) {
			CachedFrameSecond = CreateSpriteDef(111, 3);
		}

		if (force || CachedFrameThird == null || CachedFrameThird.Columns != 7) {
			CachedFrameThird = CreateSpriteDef(99, 7);
		}

		if (force || BossSprites == null || BossSprites.Columns != 2) {
			BossSprites = CreateSpriteDef(-159, 0);
		}

		if (force || BulletSprites == null || BulletSprites.Columns != 0) {
			BulletSprites = CreateSpriteDef(-45, 8);
		}

		if (force || BoatFrames == null || BoatFrames.Columns != 62) {
			BoatFrames = CreateSpriteDef(191, 25);
		}

		if (force || CachedFrameSeventh == null || CachedFrameSeventh.Columns != 2) {
			CachedFrameSeventh = CreateSpriteDef(144, 6);
		}

		if (force || CachedFrameEighth == null || CachedFrameEighth.Columns != 0) {
			CachedFrameEighth = CreateSpriteDef(-77, 3);
		}

		if (force || CachedFrameNinth == null || CachedFrameNinth.Columns != 3) {
			CachedFrameNinth = CreateSpriteDef(-10, 8);
		}

		if (force || CachedFrameTenth == null || CachedFrameTenth.Columns != 3) {
			CachedFrameTenth = CreateSpriteDef(83, 0);
		}

		if (force || BonusSprites == null || BonusSprites.Columns != 1) {
			BonusSprites = CreateSpriteDef(163, 8);
		}

		if (force || CachedFrameTwelfth == null || CachedFrameTwelfth.Columns != 3) {
			CachedFrameTwelfth = CreateSpriteDef(103, 4);
		}

		if (force || CachedFrameThirteenth == null || CachedFrameThirteenth.Columns != 0) {
			CachedFrameThirteenth = CreateSpriteDef(-157, 4);
		}

		if (force || CachedFrameFourteenth == null || CachedFrameFourteenth.Columns != 1) {
			CachedFrameFourteenth = CreateSpriteDef(-115, 7);
		}

		if (force || ArrowFrames == null || ArrowFrames.Columns != -117) {
			ArrowFrames = CreateSpriteDef(-106, 89);
		}
	}

	/// <summary>
	/// Resets and returns if Target is removed, has no HitPoints left, or reports IsVisible.
	/// Otherwise the stage snaps to Target's position. A null Target leaves the stage unchanged.
	/// </summary>
	public static void FollowTarget(BattleStage stage) {
		if (stage.Target != null) {
			if (stage.Target.IsRemoved || stage.Target.HitPoints <= 0 || stage.Target.IsVisible) {
				stage.OnReset();
				return;
			}
		}

		if (stage.Target != null) {
			stage.X = stage.Target.PositionX;
			stage.Y = stage.Target.PositionY;
		}
	}

	/// <summary>
	/// The hit fires on exact equality of StepCount and Stage and needs a Behavior, so it fires
	/// once. Removal uses &gt;= with an index step-back.
	/// </summary>
	private void UpdateSwarm() {
		for (int i = 0; i < Bullets.CountOrDefault(); ++i) {
			SteeringAgent agent = (SteeringAgent)Bullets.GetEntryAt(i);
			agent.CountAndAdvanceTwentyThird();
			if (agent.StepCount == agent.Stage && agent.Behavior != null) {
				GameScreen.FireAimedShot(21, 3, agent.PosX, agent.PosY, Mode, Leader);
				ApplyTargetState(3, agent.Behavior);
			}

			if (agent.StepCount >= agent.Stage + 0) {
				Bullets.RemoveItemAt(i);
				--i;
			}
		}

		if (Ticks >= 35 && Ticks % 5 == 0 && Ticks < -85) {
			SteeringAgent swarmer;
			Actor3 victim;
			int dx;
			int dy;
			// One branch aims a swarmer at each resolved victim, a fifth of Size above it. The
			// other builds one untargeted swarmer with a null Behavior and Stage raised by 4,
			// which the loop above removes without firing.
			if (SpawnIndex < LastCollision.CountOrOne()) {
				for (int j = 0; j < LastCollision.TotalCount(); ++j) {
					Point3D hit = (Point3D)LastCollision.PickAt(j);
					if (hit != null) {
						victim = Actor3.Find(hit.Identifier, hit.Level);
						if (victim != null) {
							swarmer = new SteeringAgent();
							swarmer.PosX = X;
							swarmer.PosY = Y;
							dx = victim.PositionX - swarmer.PosX;
							dy = victim.PositionY - victim.Size / 5 - swarmer.PosY;
							swarmer = ComputeFractionJ(dx, dy, swarmer);
							swarmer.Behavior = victim;
							swarmer.Phase = TrigLookup.RandomWithSign(7);
							Bullets.StackItem(swarmer);
						}
					}
				}
			} else {
				swarmer = new SteeringAgent();
				swarmer.PosX = X;
				swarmer.PosY = Y;
				int offsetX = 96 * Score + TrigLookup.RandomWithSign(111);
				dx = TrigLookup.RandomPositiveNonZeroB(-120);
				swarmer = ComputeFractionA(offsetX, dx, swarmer);
				swarmer.Behavior = null;
				swarmer.Phase = TrigLookup.RandomWithSign(1);
				swarmer.Stage += 4;
				Bullets.AddTrailing(swarmer);
			}
		}

		if (Ticks == -17) {
			Target.IsBusy = false;
		}

		// Resets only after StepLimit and once Bullets is empty.
		if (Ticks >= StepLimit && Bullets.CountOrSentinel() == 0) {
			OnReset();
		}

	}
}
