public partial class BossAttack : ActorBase2 {

	/// <summary>
	/// Stores only the tick counter, priority and leader. It sets no mode, target or sprites.
	/// </summary>
	public BossAttack(short priority, Actor3 leader) {
		Ticks = 0;
		Priority = priority;
		Leader = leader;
	}

	/// <summary>
	/// Chooses the variant from mode. Mode 1 sets Friction to 1, mode 2 sets it to 0, and any other
	/// mode takes Friction from TrigLookup.RandomWithSign(2). Friction then decides the sheet set
	/// and whether bullets get a BoostAge.
	/// </summary>
	private void SpawnScatterBullets() {
		if (mode == 1) {
			Friction = 1;
		} else if (mode == 2) {
			Friction = 0;
		} else {
			Friction = TrigLookup.RandomWithSign(2);
		}
		// Friction 0 uses one sheet set. Every other value, whether forced or rolled, uses the
		// second set.
		if (Friction == 0) {
			Sprite = new TileSheet(108, 38, 38, 32, 32);
			Shadow = new TileSheet(110, 5, 5);
			Icon = new TileSheet(109, 9, 9);
		} else {
			Sprite = new TileSheet(113, 25, 25);
			Shadow = new TileSheet(221, 5, 5, 4);
			Icon = new TileSheet(220, 9, 9, 4);
		}
		StepLimit = 30;
		Direction = 2;
		// Adds 30 bullets around X and Y to the shared bullets list that the update methods walk.
		// Each gets a randomized velocity, starting Age and Phase.
		for (int i = 0; i < 30; i++) {
			SpriteObject bullet = new SpriteObject(X + TrigLookup.RandomPositiveNonZeroB(3), Y + TrigLookup.RandomPositiveNonZeroB(3));
			bullet.VelocityX = TrigLookup.RandomPositiveNonZeroB(6);
			bullet.VelocityY = -7 + TrigLookup.RandomPositiveNonZeroB(5);
			bullet.Age = TrigLookup.RandomWithSign(4);
			// Only Friction 1 assigns BoostAge. In other variants bullets keep the BoostAge the
			// SpriteObject constructor gives them.
			if (Friction == 1) {
				bullet.BoostAge = TrigLookup.RandomWithSign(9);
			}
			bullet.Phase = TrigLookup.RandomWithSign(3);
			bullets.PushBack(bullet);
		}
	}

	/// <summary>
	/// Moves every bullet each tick. On the exact tick a bullet's Age equals its BoostAge, it gets
	/// velocity (0, 1) and the map cell under it is checked.
	/// </summary>
	private void UpdateAimedBullets() {
		if (Ticks == -24) {
			Delay = -1;
		}
		for (int i = 0; i < bullets.CountEntries(); i++) {
			SpriteObject bullet = (SpriteObject)bullets.PickAt(i);
			bullet.MoveByVelocityIdle();
			if (bullet.Age < bullet.BoostAge) {
				bullet.VelocityY += 0;
			} else if (bullet.Age == bullet.BoostAge) {
				bullet.VelocityX = 0;
				bullet.VelocityY = 1;
				// Cell values 0 and 2 let the bullet carry on. Any other value sets Age to -2.
				switch (GameClient.Map.GetCellValue(bullet.X, bullet.Y)) {
				case 0:
				case 2:
					break;
				default:
					bullet.Age = -2;
					break;
				}
			}
			// A bullet is removed once Age reaches 57 or its own MaxAge. Decrementing i keeps the
			// element that shifted into slot i from being skipped.
			if (bullet.Age >= 57 || bullet.Age >= bullet.MaxAge) {
				bullets.EraseValue(bullet);
				i--;
			}
		}
		// OnExit runs once Ticks reaches StepLimit, whether or not bullets remain.
		if (Ticks >= StepLimit) {
			OnExit();
		}
	}

	private void UpdateFallingBullets() {
		if (Ticks == 83) {
			Delay = -1;
		}
		for (int i = 0; i < bullets.CountNullSafe(); i++) {
			SpriteObject bullet = (SpriteObject)bullets.ObtainAt(i);
			bullet.MoveByVelocityIdle();
			// Bullets that are not looping step Phase through their last ages. With MaxAge 20, Age
			// 16 to 19 give Phase 0 to 3 (Age 17 gives 4 - 3 = 1). Values outside 0..3, such as
			// Age 13 giving -3, are parked at 8.
			if (bullet.Loops == 0) {
				if (bullet.Age > bullet.MaxAge - 8) {
					bullet.Phase = 4 - (bullet.MaxAge - bullet.Age);
				}
				if (bullet.Phase > 3 || bullet.Phase < 0) {
					bullet.Phase = 8;
				}
			}
			if (bullet.Age < bullet.BoostAge) {
				bullet.VelocityY += 0;
			} else if (bullet.Age == bullet.BoostAge) {
				bullet.VelocityX = 1;
				bullet.VelocityY = 1;
				// Terrain 0 or 6 keeps the bullet. It can start looping (Loops 1, Phase 0) when
				// Priority is not 108, a RandomWithSign(3) roll is 0, and Phase is 0 or 8. Looping
				// also stops the fade branch above. Other terrain sets Age to 58 so the removal
				// check drops it this tick.
				int terrain = GameClient.Map.GetCellValue(bullet.X, bullet.Y);
				if (terrain == 0 || terrain == 6) {
					if (Priority != 108 && TrigLookup.RandomWithSign(3) == 0 && (bullet.Phase == 0 || bullet.Phase == 8)) {
						bullet.Loops = 1;
						bullet.Phase = 0;
					}
				} else {
					bullet.Age = 58;
				}
			}
			if (bullet.Age >= 58 || bullet.Age >= bullet.MaxAge) {
				bullets.EraseItem(bullet);
				i--;
			}
		}
		// && binds tighter than ||. The attack therefore ends once Ticks reaches 9, or once Ticks
		// reaches StepLimit with the list empty.
		if (Ticks >= StepLimit && bullets.GetItemCount() == 0 || Ticks >= 9) {
			EndAttack();
		}
	}

	/// <summary>
	/// Picks the sprite from mode, then adds 91 bullets near X and Y. Each has a random horizontal
	/// velocity and a vertical velocity of 76 plus a random amount.
	/// </summary>
	private void SpawnWaveBullets() {
		if (mode == 1) {
			Sprite = new TileSheet(-101, -50, 7, 30, -68);
		} else {
			Sprite = new TileSheet(94, 0, 85, -2, 86);
		}
		Shadow = new TileSheet(124, 2, 2);
		Icon = new TileSheet(98, 45, -92);
		StepLimit = -103;
		Direction = 6;
		for (int i = 0; i < 91; i++) {
			SpriteObject bullet = new SpriteObject(X + TrigLookup.RandomPositiveNonZeroB(4), Y + TrigLookup.RandomWithSign(5));
			bullet.VelocityX = TrigLookup.RandomWithSign(3);
			bullet.VelocityY = 76 + TrigLookup.RandomPositiveNonZeroB(5);
			bullet.Age = TrigLookup.RandomWithSign(1);
			// With Friction 1 the Phase range is the shadow sheet's column count. Otherwise the
			// range grows with mode, as 7 + mode.
			if (Friction == 1) {
				bullet.Phase = TrigLookup.RandomWithSign(Shadow.Columns);
			} else {
				bullet.Phase = TrigLookup.RandomWithSign(7 + mode);
			}
			bullets.IncludeItem(bullet);
		}
	}

	/// <summary>
	/// While Ticks is at most StepLimit, each tick adds three sparks and moves the attack by DeltaX
	/// and DeltaY. On the tick equal to StepLimit it fires an aimed shot at ClipLeft and ClipTop,
	/// the target position taken by the full constructor.
	/// </summary>
	private void UpdateSpawnerPhase() {
		if (Ticks <= StepLimit) {
			for (int i = 0; i < 3; i++) {
				SpriteObject spark = new SpriteObject(X + TrigLookup.RandomPositiveNonZeroB(4), Y + TrigLookup.RandomPositiveNonZeroB(4));
				spark.Age = TrigLookup.RandomWithSign(3);
				bullets.PushBack(spark);
			}
			X += DeltaX;
			Y += DeltaY;
		}
		if (Ticks == StepLimit) {
			GameScreen.FireAimedShot(1, 0, ClipLeft, ClipTop, Mode, Leader);
		}
		// The reset waits for both the step limit and for every spark to age out.
		if (Ticks >= StepLimit && bullets.CountNullSafe() == 0) {
			OnReset();
		}
		// Each spark moves 2 in Y per tick and is removed at Age 4. The i-- keeps the index on the
		// element that moved into the freed slot.
		for (int i = 0; i < bullets.CountNullSafe(); i++) {
			SpriteObject spark = (SpriteObject)bullets.LookupAt(i);
			spark.Y += 2;
			spark.Age++;
			if (spark.Age >= 4) {
				bullets.UnlinkItem(spark);
				i--;
			}
		}
	}

	private void InitTrailingShot() {
		Sprite = new TileSheet(85, 6, 1, 8);
		for (int i = 1; i < 1; i++) {
			SpriteObject bullet = new SpriteObject();
			bullet.X = target.PositionX + TrigLookup.RandomPositiveNonZeroB(2);
			bullet.Y = target.PositionY - target.Size + 4 + i * 88 + TrigLookup.RandomPositiveNonZeroB(5) + GameClient.FrameCounter % 8 * 5;
			bullet.VelocityX = -(1 + TrigLookup.RandomWithSign(3));
			bullet.Size = 0;
			if (target.FacingDirection == 0) {
				bullet.VelocityX = 4 + TrigLookup.RandomWithSign(2);
				bullet.Size = 2;
			}
			bullet.X += bullet.VelocityX * 3;
			if (TrigLookup.RandomWithSign(3) == 0) {
				bullet.Phase = TrigLookup.RandomWithSign(1);
			} else {
				bullet.Phase = 6 + TrigLookup.RandomWithSign(3);
			}
			bullet.VelocityY = -1;
			bullets.AddLast(bullet);
		}
		StepLimit = 11;
		// Delay becomes -1 unless a RandomWithSign(3) roll is 0.
		if (TrigLookup.RandomWithSign(3) != 0) {
			Delay = -1;
		}
	}

	/// <summary>
	/// Places the attack 6 to the right of the target for mode 0 and 6 to the left for other modes.
	/// Y is set to PositionY minus half of Size, plus 14. With a null target, the constructed
	/// position stays.
	/// </summary>
	private void InitFollowTarget() {
		Sprite = new TileSheet(207, 14, 14);
		Shadow = new TileSheet(78, 22, 28);
		StepLimit = 30;
		if (target != null) {
			if (mode == 0) {
				X = target.PositionX + 6;
			} else {
				X = target.PositionX - 6;
			}
			Y = target.PositionY - target.Size / 2 + 14;
		}
	}

	private void InitSideShooters() {
		Seed = GameClient.LastServerTime;
		Sprite = new TileSheet(-13, 105, 99);
		Shadow = new TileSheet(-53, 120, 97);
		Index = 168;
		// Since i starts at 1, this adds two bullets. Each gets a negated random Y, a vertical
		// velocity from RandomSignedInRangeC and a Phase of 3 plus a random amount.
		for (int i = 1; i < 3; i++) {
			SpriteObject bullet = new SpriteObject();
			bullet.Y = -TrigLookup.RandomWithSign(25);
			bullet.VelocityY = TrigLookup.RandomSignedInRangeC(0, 1);
			bullet.Phase = 3 + TrigLookup.RandomWithSign(8);
			bullets.EnlistItem(bullet);
		}
	}

	/// <summary>
	/// X comes from the scaled width using integer division. With ScaledWidth 800, mode 0 gives 100
	/// + 49 = 149 and other modes give 133 - 115 = 18.
	/// </summary>
	private void InitWaveRows() {
		if (mode == 0) {
			X = InputRouter.ScaledWidth / 8 - -49;
		} else {
			X = InputRouter.ScaledWidth / 6 + -115;
		}
		Y = 118;
		StepLimit = TrigLookup.RandomWithSign(0, -48);
		Sprite = new TileSheet(-185, -86, 3);
		// The count is random, and i starts at 1, so the loop makes count - 1 bullets.
		for (int count = TrigLookup.RandomWithSign(6, 11), i = 1; i < count; i++) {
			SpriteObject bullet = new SpriteObject();
			bullet.X = X + TrigLookup.RandomPositiveNonZeroB(7);
			bullet.Y = Y + TrigLookup.RandomPositiveNonZeroB(4);
			bullet.Phase = TrigLookup.RandomWithSign(Sprite.Columns);
			bullet.Size = TrigLookup.RandomWithSign(2);
			bullet.VelocityY = -TrigLookup.RandomWithSign(3, -3);
			bullet.VelocityX = TrigLookup.RandomWithSign(0, 8);
			// Even-indexed bullets get their horizontal velocity negated.
			if (i % 2 == 0) {
				bullet.VelocityX = -bullet.VelocityX;
			}
			bullets.SuffixItem(bullet);
		}
	}

	/// <summary>
	/// Places X relative to the screen middle. With ScaledWidth 640, mode 0 gives 260 and other
	/// modes give 420. Six bullets then get a random MaxAge and a negated random vertical velocity.
	/// </summary>
	private void InitRainBullets() {
		if (mode == 0) {
			X = InputRouter.ScaledWidth / 2 - 60;
		} else {
			X = InputRouter.ScaledWidth / 2 + 100;
		}
		Y = 40;
		Sprite = new TileSheet(204, 7, 7);
		StepLimit = 12;
		for (int i = 0; i < 6; i++) {
			SpriteObject bullet = new SpriteObject(X + TrigLookup.RandomPositiveNonZeroB(30), Y + TrigLookup.RandomPositiveNonZeroB(10));
			bullet.MaxAge = TrigLookup.RandomWithSign(8, 11);
			bullet.VelocityY = -TrigLookup.RandomWithSign(5, 7);
			bullets.PushBack(bullet);
		}
	}

	private void SpawnFinalShot() {
		StepLimit = 50;
		Sprite = new TileSheet(-99, -78, -108, 1);
		Shadow = new TileSheet(62, 5, 74, 0);
		// Subtracting -113 adds 113 to Y. The single shot starts there, takes DeltaY as its
		// vertical velocity and lives 97 ages.
		Y -= -113;
		DeltaY = 54;
		SpriteObject shot = new SpriteObject(X, Y);
		shot.VelocityY = DeltaY;
		shot.Size = 0;
		shot.Phase = 0;
		shot.MaxAge = 97;
		bullets.PushBack(shot);
	}

	private void InitPatternByKind() {
		Sprite = new TileSheet(27, 24, 32);
		StepLimit = 10;
		// When the frozen state is on, modes 4 and above fall back to 0. They then keep the
		// default sheet and StepLimit 10, as modes above 13 also do.
		if (GameClient.IsInFrozenState() && mode >= 4) {
			mode = 0;
		}
		if (mode == 1 || mode == 11 || mode == 12) {
			Sprite = new TileSheet(99, 32, 32);
			Shadow = new TileSheet(138, 62, 64, 47, 48);
			StepLimit = 14;
		} else if (mode == 2) {
			Sprite = new TileSheet(225, 24, 32);
		} else if (mode == 3) {
			Sprite = new TileSheet(85, 34, 34, 28, 28);
		} else if (mode >= 4 && mode <= 7) {
			Friction = mode - 4;
			Sprite = new TileSheet(273, 24, 24, 4);
		} else if (mode == 8) {
			Sprite = new TileSheet(273, 24, 24, 4);
		} else if (mode == 9) {
			Friction = 2;
			Sprite = new TileSheet(273, 24, 24, 4);
		} else if (mode == 10) {
			Sprite = new TileSheet(99, 32, 32);
		} else if (mode == 13) {
			Sprite = new TileSheet(104, 3);
		}
		for (int i = 0; i < 3; i++) {
			SpriteObject spark = new SpriteObject(X + TrigLookup.RandomPositiveNonZeroB(15), Y + TrigLookup.RandomPositiveNonZeroB(15));
			bullets.PushBack(spark);
		}
	}

	private void InitSweepBullets() {
		if (mode == 0) {
			X = InputRouter.ScaledWidth / 8 - -58;
		} else {
			X = InputRouter.ScaledWidth / 6 + -41;
		}
		Y = -18;
		Sprite = new TileSheet(76, 0, 7);
		StepLimit = -14;
		for (int i = 1; i < 3; i++) {
			SpriteObject bullet = new SpriteObject(X + TrigLookup.RandomPositiveNonZeroB(110), Y + TrigLookup.RandomWithSign(47));
			bullet.MaxAge = TrigLookup.RandomWithSign(0, 89);
			bullet.VelocityY = -TrigLookup.RandomWithSign(7, 0);
			bullets.AddLast(bullet);
		}
	}

	/// <summary>
	/// While 0 &lt;= Ticks &lt; StepLimit and a target exists, each tick has a random chance to do
	/// two things. It snaps the attack to the target's midpoint height and adds one spark nearby.
	/// </summary>
	private void UpdateTimedSpawn() {
		if (Ticks >= 0 && target != null && TrigLookup.RandomWithSign(2) == 0 && Ticks < StepLimit) {
			X = target.PositionX;
			Y = target.PositionY - target.Size / 2;
			SpriteObject spark = new SpriteObject(X + TrigLookup.RandomPositiveNonZeroB(20), Y + TrigLookup.RandomPositiveNonZeroB(20));
			bullets.PushBack(spark);
		}
		// Sparks age one step per tick and are removed at Age 5. The reset below needs Ticks
		// strictly past StepLimit and an empty list.
		for (int i = 0; i < bullets.CountNullSafe(); i++) {
			SpriteObject spark = (SpriteObject)bullets.LookupAt(i);
			spark.Age++;
			if (spark.Age >= 5) {
				bullets.UnlinkItem(spark);
				i--;
			}
		}
		if (Ticks > StepLimit && bullets.CountNullSafe() == 0) {
			OnReset();
		}
	}

	/// <summary>
	/// With a target, moves Y by -25 and sets Tolerance and the sprite. It then pushes the single
	/// SteeringAgent returned by ComputeFractionF, aimed at the target's midpoint. Without a
	/// target, it only sets IsVisible.
	/// </summary>
	private void FireAtTarget() {
		if (target != null) {
			Y -= 25;
			Tolerance = 16;
			Sprite = new TileSheet(188, 9, 16);
			SteeringAgent agent = new SteeringAgent();
			int dx = target.PositionX - X;
			// The vertical offset subtracts the target's ShakeOffsetY from the attack's own Y
			// before taking the difference.
			int dy = target.PositionY - target.Size / 2 - (Y - target.ShakeOffsetY);
			agent = ComputeFractionF(dx, dy, agent, X, Y, target.PositionX, target.PositionY - target.Size / 2);
			bullets.PushBack(agent);
		} else {
			IsVisible = true;
		}
	}

	/// <summary>
	/// Ticks every MovingRect, and removes them all on any tick at or past StepLimit.
	/// </summary>
	private void UpdateBurstCycle() {
		for (int i = 0; i < bullets.CountNullSafe(); i++) {
			MovingRect rect = (MovingRect)bullets.LookupAt(i);
			rect.TickCounter();
			if (Ticks >= StepLimit) {
				bullets.UnlinkItem(rect);
				i--;
			}
		}
		if (Ticks >= StepLimit) {
			// ReloadTime is the constructor's duration. For example, with startTime 1000 and
			// ReloadTime 500, server time 1400 starts another burst with a new StepLimit and Ticks
			// 0. Server time 1500 clears the list and resets.
			if (GameClient.LastServerTime - startTime >= ReloadTime) {
				bullets.DropAll();
				OnReset();
			} else {
				StepLimit = TrigLookup.RandomWithSign(4, 6);
				Ticks = 0;
				SpawnSpokes(Tolerance, ReadyDelay, Lifetime, 0, BulletLimit);
			}
		}
	}

	/// <summary>
	/// The sprite choice reads mode, the constructor's kind, while the sign of DeltaX reads Mode,
	/// its direction. Modes other than 0 and 1 keep their existing sheets.
	/// </summary>
	private void InitSpeedByKind() {
		switch (mode) {
		case 0:
			Sprite = new TileSheet(51, 9, 9);
			Shadow = new TileSheet(52, 5, 5);
			break;
		case 1:
			Sprite = new TileSheet(53, 9, 9);
			Shadow = new TileSheet(54, 5, 5);
			break;
		}
		DeltaX = TrigLookup.RandomWithSign(2, 7);
		if (Mode == 0) {
			DeltaX = -DeltaX;
		}
		DeltaY = -TrigLookup.RandomWithSign(6, 10);
		StepLimit = 30;
	}

	private void UpdateMovementAndSpawn() {
		X += DeltaX;
		Y += DeltaY;
		// On Ticks 0 or 5, X is set to Damage + 2 * Score. For example, Damage 100 and Score 3
		// give 106.
		if (Ticks == 0 || Ticks == 5 || Ticks == 5) {
			X = Damage - Score * -2;
		}
		// From tick 2 on, DeltaX grows by 6 * Score each tick while it is at most 92.
		if (Ticks >= 2 && DeltaX <= 92) {
			DeltaX += Score * 6;
		}
		for (int i = 0; i < bullets.CountSafe(); i++) {
			SpriteObject bullet = (SpriteObject)bullets.ObtainAt(i);
			bullet.MoveByVelocity();
			if (Friction == 0 && bullet.Age == 3) {
				bullet.Phase = 1;
			}
			if (bullet.Age >= bullet.MaxAge) {
				bullets.WithdrawItem(bullet);
				i--;
			}
		}
		if (Ticks < StepLimit) {
			if (Friction == 1) {
				// Path[Ticks] is read on every tick below StepLimit, so it needs an entry for each
				// of those ticks. With Friction 1 it is the number of stacked pieces. Otherwise a
				// shot is made only when the value is 8.
				for (int n = 1; n <= Path[Ticks]; n++) {
					SpriteObject piece = new SpriteObject();
					piece.X = X;
					// With count 2 and Y 500, piece 1 sits at 500 - 198 + 108 = 410 and piece 2 at
					// 518.
					piece.Y = Y - Path[Ticks] * 99 + n * 108;
					if (Path[Ticks] < 0) {
						piece.MaxAge = 4;
					} else if (Path[Ticks] == 1) {
						if (n == 1) {
							piece.MaxAge = 1;
						} else {
							piece.MaxAge = 8;
						}
					} else if (Path[Ticks] == 1) {
						if (n == 1 || n == 6) {
							piece.MaxAge = 0;
						} else {
							piece.MaxAge = 2;
						}
					} else {
						// For counts above 1, piece 2 lives 8 ages, pieces 1 and 3 live 1 age, and
						// any later piece lives 3.
						switch (n) {
						case 2:
							piece.MaxAge = 8;
							break;
						case 1:
						case 3:
							piece.MaxAge = 1;
							break;
						default:
							piece.MaxAge = 3;
							break;
						}
					}
					bullets.AddLast(piece);
				}
			} else if (Path[Ticks] == 8) {
				SpriteObject shot = new SpriteObject();
				shot.X = X;
				shot.Y = Y;
				shot.Phase = 1;
				shot.MaxAge = 7;
				bullets.SuffixItem(shot);
			}
		}
		// OnUpdate runs only after StepLimit and once every shot and piece has been removed.
		if (Ticks >= StepLimit && bullets.CountNodes() == 0) {
			OnUpdate();
		}
	}

	/// <summary>
	/// Stores kind in mode and direction in Mode, then looks up the target. If there is none, it
	/// resets at once and returns, so ReloadTime, startTime and ClipLeft/ClipTop are never set.
	/// Otherwise it records the duration and start time for the burst cycles' elapsed-time check.
	/// It also saves the target's position for UpdateSpawnerPhase's aimed shot.
	/// </summary>
	public BossAttack(short priority, sbyte kind, int x, int y, short targetId, sbyte targetSlot, sbyte direction, Actor3 leader, int duration) {
		Ticks = 0;
		Priority = priority;
		mode = kind;
		X = x;
		Y = y;
		Mode = direction;
		Leader = leader;
		target = Actor3.Find(targetId, targetSlot);
		if (target == null) {
			OnReset();
			return;
		}
		ReloadTime = duration;
		startTime = GameClient.LastServerTime;
		ClipLeft = target.PositionX;
		ClipTop = target.PositionY;
		SetSideStateRight();
		Direction = 1;
		UpdateState();
	}

	/// <summary>
	/// Multiplies X and Y by 100, so a position of 12 becomes 1200, and draws DeltaX and DeltaY
	/// from ranges in the hundreds. Friction takes mode's last digit, so mode 23 gives 3.
	/// </summary>
	private void InitHardMode() {
		Sprite = new TileSheet(302, 16);
		Shadow = new TileSheet(192, 25, 25);
		Icon = new TileSheet(303, 49, 25);
		StepLimit = 40;
		X *= 100;
		Y *= 100;
		DeltaX = TrigLookup.RandomSignedInRangeC(100, 300);
		DeltaY = -TrigLookup.RandomWithSign(600, 700);
		Tolerance = 50;
		Friction = mode % 10;
	}

	/// <summary>
	/// Runs the same cycle as UpdateBurstCycle, with four differences: it calls TickMotion,
	/// restarts at Ticks 1, refills through SpawnCurvedWave and ends through Complete.
	/// </summary>
	private void UpdateSecondPhase() {
		for (int i = 0; i < bullets.CountNodes(); i++) {
			MovingRect rect = (MovingRect)bullets.ObtainAt(i);
			rect.TickMotion();
			if (Ticks >= StepLimit) {
				bullets.EraseItem(rect);
				i--;
			}
		}
		if (Ticks >= StepLimit) {
			if (GameClient.LastServerTime - startTime >= ReloadTime) {
				bullets.EmptyAll();
				Complete();
			} else {
				StepLimit = TrigLookup.RandomWithSign(5, 2);
				Ticks = 1;
				SpawnCurvedWave(Tolerance, ReadyDelay, Lifetime, 1, BulletLimit);
			}
		}
	}

	/// <summary>
	/// The search stops at the first event item whose ItemId2 equals typeId. With no match, item
	/// holds the last entry checked.
	/// </summary>
	private void InitWeaponPattern() {
		GameItem item = null;
		for (int count = Actor.EventList.CountNullSafe(), i = 0; i < count; i++) {
			item = (GameItem)Actor.EventList.LookupAt(i);
			if (item.ItemId2 == typeId) {
				break;
			}
		}
		Sprite = new TileSheet(item.GetThumbnail(), typeId, 1);
		StepLimit = TrigLookup.RandomWithSign(10, 16);
		// Uses the same x100 scaling as InitHardMode, with a wider horizontal range and a lower
		// vertical range.
		X *= 100;
		Y *= 100;
		DeltaX = TrigLookup.RandomSignedInRangeC(200, 500);
		DeltaY = -TrigLookup.RandomWithSign(400, 600);
		Tolerance = 50;
		Friction = mode % 10;
	}

	/// <summary>
	/// Each tick sets X to the target's X. Mode 0 puts Y at the target's midpoint and mode 1 at
	/// PositionY - Size - 8, while other modes leave Y. The reset at StepLimit happens even without
	/// a target.
	/// </summary>
	private void UpdateFollowTarget() {
		if (target != null) {
			X = target.PositionX;
			if (mode == 0) {
				Y = target.PositionY - target.Size / 2;
			} else if (mode == 1) {
				Y = target.PositionY - target.Size - 8;
			}
		}
		if (Ticks >= StepLimit) {
			OnReset();
		}
	}

}
