public partial class BattleStage : ActorBase2
{
	private void InitializeStage4()
	{
		Sprite = new TileSheet(183, 20, 54);
		Shadow = new TileSheet(330, 46, 49);
		// Each inner array is an (x, y) pair, and the six pairs form three point-mirrored couples:
		// (-5,-15)/(5,15), (15,-5)/(-15,5) and (-10,-10)/(10,10).
		Offsets = new int[][]
		{
			new int[]
			{
				-5,
				-15
			},
			new int[]
			{
				5,
				15
			},
			new int[]
			{
				15,
				-5
			},
			new int[]
			{
				-15,
				5
			},
			new int[]
			{
				-10,
				-10
			},
			new int[]
			{
				10,
				10
			}
		};
		// Y snaps to Target's vertical position. StepLimit and Tolerance are then fixed for this
		// stage before the Priority-specific setup.
		Y = Target.PositionY;
		StepLimit = 18;
		Tolerance = 24;
		if (Priority == 301)
		{
			// The anchor moves 30 units right per Score point, so Score 2 gives anchorX = X + 60.
			// offsetX below then comes back out as 60.
			anchorX = X + 30 * Score;
			BaseX = anchorX;
			BaseX2 = anchorX;
			Icon = new TileSheet(416, 4);
			int offsetX = anchorX - X;
			int offsetY = 0;
			// Both queued agents share the same horizontal offset but start at different heights.
			// Target.Size / 4 * 3 divides first, so Size 50 gives 12 * 3 = 36, while Target.Size /
			// 2 gives 25.
			Effects.PushBack(this.ComputeFractionF(offsetX, offsetY, new SteeringAgent(), X, Y - Target.Size / 4 * 3, ClipLeft, ClipTop));
			Effects.PushBack(this.ComputeFractionF(offsetX, offsetY, new SteeringAgent(), X, Y - Target.Size / 2, ClipLeft, ClipTop));
		}
	}

	/// <summary>
	/// Each tick copies this actor's DeltaX/DeltaY onto Target. Once Ticks reaches StepLimit or
	/// IsDead(1) holds, it finishes instead. A living Target is stopped, unlocked and has its
	/// controller state reset before sounds and shots fire, and OnReset runs either way.
	/// </summary>
	public void UpdateScrolling()
	{
		if (Ticks >= StepLimit || IsDead(1))
		{
			if (!IsDead(1))
			{
				Target.DeltaX = 0;
				Target.DeltaY = 0;
				Target.IsLocked = false;
				if (Target.Controller != null)
				{
					Target.Controller.SetState(0);
				}
			}
			// The shot point sits 30 units in front of Target: +30 normally, -30 when Mode is 0.
			int offset = 30;
			if (Mode == 0)
			{
				offset = -30;
			}
			if (!IsDead(1))
			{
				if (SoundEnabled)
				{
					AudioManager.PlayEffectSlotShifted(9, AudioManager.MusicVolume);
				}
				// Priority 29 applies state 2 to Target2 and fires kind 26 at Target2's own
				// position. Other priorities fire kind 19 at Target's offset point and apply state
				// 1 instead. Both paths then fire kind 93 at the offset point.
				if (Priority == 29)
				{
					ApplyTargetState(2, Target2);
					GameScreen.FireAimedShot(26, 0, Target2.PositionX, Target2.PositionY, Mode, Leader);
				}
				else
				{
					GameScreen.FireAimedShot(19, 0, Target.PositionX + offset, Target.PositionY - Target.Size / 2, Mode, Leader);
					ApplyTargetState(1, Target2);
				}
				GameScreen.FireAimedShot(93, 0, Target.PositionX + offset, Target.PositionY - Target.Size / 2, Mode, Leader);
			}
			this.OnReset();
			return;
		}
		Target.DeltaX = DeltaX;
		Target.DeltaY = DeltaY;
		// The cell tested is the one Target would enter after adding the deltas. Zeroing both
		// deltas cancels the whole step, not just the blocked axis.
		if (TileMap.IsUnitDirection(GameClient.Map.GetCellValue(Target.PositionX + Target.DeltaX, Target.PositionY + Target.DeltaY)))
		{
			Target.DeltaX = 0;
			Target.DeltaY = 0;
		}
	}

	/// <summary>
	/// The frame index is Ticks / Direction % frameCount. Up to tick 40 it cycles two frames,
	/// changing every 4 ticks. After that it cycles all Sprite columns every 2 ticks, so Ticks 41
	/// with 5 columns gives 41 / 2 = 20 and 20 % 5 = 0. Direction is overwritten here as the
	/// divisor.
	/// </summary>
	public void DrawShipFrame(CustomGuiRenderer canvas)
	{
		int frameCount = 2;
		Direction = 4;
		if (Ticks > 40)
		{
			frameCount = Sprite.Columns;
			Direction = 2;
		}
		Sprite.DrawTop(Ticks / Direction % frameCount, Target.PositionX, Target.PositionY - Target.Size / 2, Mode, 3, canvas);
	}

	/// <summary>
	/// Unless IsDead(3), Target is placed 30 units right of Target2 (left when Mode is 2) at
	/// Target2's height. Input is locked if Target is GameScreen.Current2, and UpdateAttackPattern2
	/// releases that lock under the same condition when it ends.
	/// </summary>
	public void ResetToTarget()
	{
		if (Target == GameScreen.Current2)
		{
			GameScreen.SetInputLocked(true);
		}
		if (!IsDead(3))
		{
			Target.PositionX = Target2.PositionX + 30;
			if (Mode == 2)
			{
				Target.PositionX = Target2.PositionX - 30;
			}
			Target.PositionY = Target2.PositionY;
		}
		// The sign here is the reverse of UpdateScrolling: -15 normally and +15 when Mode is 0.
		int offset = -15;
		if (Mode == 0)
		{
			offset = 15;
		}
		GameScreen.FireAimedShot(30, 0, X + offset, Y, 300, Mode, Leader);
		Sprite = new TileSheet(4, 20, 20);
		Shadow = new TileSheet(8, 40, 47, 40, 47);
		Icon = new TileSheet(11, 40, 50);
		StepLimit = 34;
	}

	/// <summary>
	/// The method ends through OnExit once Ticks reaches StepLimit or IsDead(0) holds. Until then
	/// it keeps Target locked and runs one-off events keyed to exact Ticks values. Past tick 82 it
	/// also restores movement, halts Target horizontally and ages the trail list.
	/// </summary>
	public void UpdateAttackPattern2()
	{
		if (Ticks >= StepLimit || IsDead(0))
		{
			OnExit();
			if (Target == GameScreen.Current2)
			{
				GameScreen.SetInputLocked(false);
			}
			return;
		}
		Target.IsLocked = true;
		if (Ticks == -65)
		{
			int shift = 177;
			if (Mode == 0)
			{
				shift = -103;
			}
			// The shift is 177, or -103 when Mode is 0. X follows Target so the actor stays
			// attached. Mode then toggles, with any nonzero value becoming 0 and 0 becoming 3, and
			// Target.Mode is set to match.
			Target.PositionX += shift;
			X = Target.PositionX;
			Mode = (sbyte)((Mode != 0) ? 0 : 3);
			Target.Mode = Mode;
		}
		if (Ticks == -122)
		{
			this.SetAnimTimerD(3, Target2);
			int offset = 3;
			if (Mode == 0)
			{
				offset = 115;
			}
			GameScreen.FireAimedShot(1, 1, Target.PositionX + offset, Target.PositionY - Target.Size / 6 + 3, Mode, Leader);
			if (SoundEnabled)
			{
				AudioManager.PlayIndexedEffect(3, AudioManager.MusicVolume);
			}
		}
		if (Ticks == -108)
		{
			this.SetRandomFlag(2, 4, -124, false);
			this.ApplyAnimStateD(5, Target2);
			int offset = -8;
			if (Mode == 0)
			{
				offset = 16;
			}
			if (!IsDead(5))
			{
				GameScreen.FireAimedShot(3, 0, Target2.PositionX, Target2.PositionY - Target2.Size / 2, Mode, Leader);
			}
			GameScreen.FireAimedShot(1, 0, Target.PositionX + offset, Target.PositionY - Target.Size / 3 + 8, Mode, Leader);
			if (SoundEnabled)
			{
				AudioManager.PlaySlotOneShotShifted(4, AudioManager.MusicVolume);
			}
		}
		// At tick 82 or earlier the method stops here, so trail aging and the movement unlock only
		// begin after tick 82.
		if (Ticks <= 82)
		{
			return;
		}
		if (Target == GameScreen.Current2)
		{
			Actor.CanMove = true;
		}
		Target.DeltaX = 0;
		for (int i = 0; i < Bullets.CountNullSafe(); i++)
		{
			SpriteObject trail = (SpriteObject)Bullets.GetItemAt(i);
			trail.Age++;
			// Age / 2 >= 5 first holds at Age 10. Stepping i back after removal makes the item
			// following the removed one the next to be checked.
			if (trail.Age / 2 >= 5)
			{
				Bullets.RemoveItem(trail);
				i--;
			}
		}
	}

	/// <summary>
	/// The first window covers Ticks 15 to 20 and maps to frames 1 to 3: 15 gives 4 / 3 = 1 and 20
	/// gives 9 / 3 = 3. The second window covers Ticks 25 to 30 and gives frames 0 to 1, drawn 10
	/// units lower. Other ticks draw nothing.
	/// </summary>
	public void DrawBurst(CustomGuiRenderer canvas)
	{
		if (Ticks >= 15 && Ticks <= 20)
		{
			Sprite.DrawTop((Ticks - 11) / 3, Target.PositionX + anchorX, Target.PositionY + anchorY, Mode, 3, canvas);
			return;
		}
		if (Ticks >= 25 && Ticks <= 30)
		{
			Sprite.DrawTop((Ticks - 25) / 3, Target.PositionX + anchorX, Target.PositionY + anchorY + 10, Mode, 3, canvas);
		}
	}

	/// <summary>
	/// Every SteeringAgent in Bullets advances once per tick and leaves a kind-66 shot on odd step
	/// counts. When StepCount equals Stage, the agent counts as arrived. It fires two impact shots
	/// on tile values 0 or 2, applies state 2 to its Behavior actor if it has one, and is deleted.
	/// </summary>
	private void UpdateEnemies7()
	{
		for (int i = 0; i < Bullets.CountNullSafe(); i++)
		{
			SteeringAgent agent = (SteeringAgent)Bullets.LookupAt(i);
			agent.CountAndAdvanceThird();
			if (agent.StepCount % 2 == 1)
			{
				GameScreen.FireAimedShot(66, 0, agent.PosX, agent.PosY, Mode, Leader);
			}
			if (agent.StepCount == agent.Stage)
			{
				int tile = GameClient.Map.GetCellValue(agent.PosX, agent.PosY);
				if (tile == 0 || tile == 2)
				{
					GameScreen.FireAimedShot(124, 0, agent.PosX, agent.PosY, Mode, Leader);
					GameScreen.FireAimedShot(125, 0, agent.PosX, agent.PosY + 8, Mode, Leader);
				}
				if (agent.Behavior != null)
				{
					ApplyTargetState(2, agent.Behavior);
				}
				Bullets.DeleteSlot(i);
				i--;
			}
		}
		// On tick 10, each non-null LastCollision point whose actor is found gets a seeker aimed
		// at that actor's mid-height (PositionY minus half Size). SpawnIndex grows once per entry
		// whether or not a seeker is made. With SpawnIndex at 0 and three entries, two random
		// strays follow; with five or more entries, none follow.
		if (Ticks == 10)
		{
			for (int j = 0; j < LastCollision.CountNullSafe(); j++)
			{
				Point3D point = (Point3D)LastCollision.LookupAt(j);
				if (point != null)
				{
					Actor3 enemy = Actor3.Find(point.Identifier, point.Level);
					if (enemy != null)
					{
						SteeringAgent seeker = new SteeringAgent();
						seeker.PosX = X;
						seeker.PosY = Y;
						int distanceX = enemy.PositionX - seeker.PosX;
						int distanceY = enemy.PositionY - enemy.Size / 2 - seeker.PosY;
						seeker = this.ComputeFractionK(distanceX, distanceY, seeker);
						seeker.Behavior = enemy;
						seeker.Phase = 1;
						// Stage is the StepCount at which arrival is checked, and it is raised to
						// at least 3 here.
						if (seeker.Stage < 3)
						{
							seeker.Stage = 3;
						}
						Bullets.PushBack(seeker);
					}
				}
				SpawnIndex++;
			}
			for (int k = SpawnIndex; k < 5; k++)
			{
				SteeringAgent stray = new SteeringAgent();
				stray.PosX = X;
				stray.PosY = Y;
				// Strays get a signed horizontal distance from RandomSignedInRangeC(60, 140) and a
				// positive vertical one from RandomPositiveNonZeroB(60). Their null Behavior means
				// arrival applies no state.
				int distanceX = TrigLookup.RandomSignedInRangeC(60, 140);
				int distanceY = TrigLookup.RandomPositiveNonZeroB(60);
				stray = this.ComputeFractionK(distanceX, distanceY, stray);
				stray.Behavior = null;
				stray.Phase = 1;
				if (stray.Stage < 3)
				{
					stray.Stage = 3;
				}
				Bullets.PushBack(stray);
			}
		}
		// The effect ends only after StepLimit and once every agent has arrived.
		if (Ticks >= StepLimit && Bullets.CountNullSafe() == 0)
		{
			this.OnReset();
		}
	}

	/// <summary>
	/// Returns true when Arena's own KillCount reaches 5, or when the SkillInfo found by Arena.Id
	/// has a KillCount of 5 or more. Otherwise it falls back to Priority lying between 4027 and
	/// 4029 inclusive, and that fallback is also the result when Arena is null.
	/// </summary>
	private bool HasReachedKillQuota()
	{
		if (Arena != null)
		{
			if (Arena.KillCount >= 5)
			{
				return true;
			}
			SkillInfo skill = SkillInfo.FindSkillByKeyIndex(Arena.Id);
			if (skill != null && skill.KillCount >= 5)
			{
				return true;
			}
		}
		return Priority >= 4027 && Priority <= 4029;
	}

	/// <summary>
	/// On every fifth tick while Target2 exists with a positive Size, the method applies a hit
	/// state to Target2 (2 for Priority 33, otherwise 0) and fires from Target. The offset's
	/// direction comes from Target.Mode, not this actor's Mode.
	/// </summary>
	public void FireTargetVolley()
	{
		if (Target2 != null && Target2.Size > 0 && Ticks % 5 == 0)
		{
			sbyte hitKind = 0;
			if (Priority == 33)
			{
				hitKind = 2;
				if (!IsDead(2))
				{
					GameScreen.FireAimedShot(8, 0, Target2.PositionX, Target2.PositionY - Target2.Size / 2, Mode, Leader);
				}
			}
			ApplyTargetState(hitKind, Target2);
			if (!IsDead(1))
			{
				int offset = 28;
				if (Target.Mode == 0)
				{
					offset = -28;
				}
				if (SoundEnabled)
				{
					AudioManager.PlayEffectSlotShifted(2, AudioManager.MusicVolume);
				}
				if (Priority == 176)
				{
					// Priority 176 pulls the muzzle 8 units left per Score point. Size / 3 * 2
					// truncates first, so Size 50 gives 32 before Elevation is subtracted and 5 is
					// added.
					GameScreen.FireAimedShot(114, 0, Target.PositionX + offset - Score * 8, Target.PositionY - Target.Elevation - Target.Size / 3 * 2 + 5, Target.Mode, Leader);
					GameScreen.FireAimedShot(10, 0, Target2.PositionX, Target2.PositionY - Target2.Elevation - Target2.Size / 2, Mode, Leader);
				}
				else
				{
					GameScreen.FireAimedShot(25, hitKind, Target.PositionX + offset, Target.PositionY - Target.Elevation - Target.Size / 3 * 2 + 10, Mode, Leader);
					GameScreen.FireAimedShot(93, 0, Target.PositionX + offset, Target.PositionY - Target.Elevation - Target.Size / 3 * 2 + 10, Mode, Leader);
				}
			}
		}
		if (Ticks >= StepLimit)
		{
			// Priority 176 fires one last kind-10 shot at Target2 before resetting.
			if (Priority == 176 && Target2 != null && !IsDead(1))
			{
				GameScreen.FireAimedShot(10, 0, Target2.PositionX, Target2.PositionY - Target2.Elevation - Target2.Size / 2, Mode, Leader);
			}
			this.OnReset();
		}
	}

	/// <summary>
	/// Target is deactivated and two SpriteObjects with Phase 0 and 1 are placed 15 units either
	/// side of X, with opposite vertical offsets. Mode 2 flips both DeltaX (to +8) and the tilt of
	/// the pair.
	/// </summary>
	public void SpawnSideRaiders()
	{
		Target.Active = false;
		StepLimit = 30;
		Sprite = new TileSheet(133, 36, 44);
		int offsetY = 3;
		DeltaX = -8;
		if (Mode == 2)
		{
			offsetY = -3;
			DeltaX = 8;
		}
		SpriteObject leftRaider = new SpriteObject(X - 15, Y + offsetY);
		leftRaider.Phase = 0;
		leftRaider.Size = 4;
		Bullets.PushBack(leftRaider);
		SpriteObject rightRaider = new SpriteObject(X + 15, Y - offsetY)
		{
			Phase = 1,
			Size = 4
		};
		Bullets.PushBack(rightRaider);
	}

	/// <summary>
	/// Every third tick, the LastCollision entry at SpawnIndex is consumed and a skill shot is sent
	/// at the actor it resolves to. SpawnIndex advances even when the point is null or the actor is
	/// missing, so each entry is tried once. facing becomes 2 when the enemy is right of Target.
	/// </summary>
	public void UpdateWaveSpawns()
	{
		if (Target2 != null && Ticks % 3 == 0 && SpawnIndex < LastCollision.CountNullSafe())
		{
			Point3D point = (Point3D)LastCollision.LookupAt(SpawnIndex);
			SpawnIndex++;
			if (point != null)
			{
				Actor3 enemy = Actor3.Find(point.Identifier, point.Level);
				if (enemy != null)
				{
					sbyte facing = 0;
					if (Target.PositionX < enemy.PositionX)
					{
						facing = 2;
					}
					int offset = 12;
					if (Mode == 0)
					{
						offset = -12;
					}
					sbyte shotKind = 0;
					if (Priority == 37)
					{
						shotKind = 2;
					}
					GameScreen.FireSkillShot(13, shotKind, Target.PositionX + offset, Target.PositionY - Target.Elevation - Target.Size / 3 * 2 + 10, enemy.Identifier, enemy.Kind, facing, Leader);
				}
			}
		}
		if (Ticks >= StepLimit)
		{
			if (Bullets.CountNullSafe() == 0)
			{
				this.OnReset();
			}
		}
		else if (Priority == 37 && Ticks % 2 == 0)
		{
			SpriteObject spark = new SpriteObject(X + TrigLookup.RandomPositiveNonZeroB(15), Y + TrigLookup.RandomPositiveNonZeroB(20));
			Bullets.PushBack(spark);
		}
		for (int i = 0; i < Bullets.CountNullSafe(); i++)
		{
			SpriteObject spark = (SpriteObject)Bullets.LookupAt(i);
			spark.Age++;
			if (spark.Age >= 3)
			{
				Bullets.UnlinkItem(spark);
				i--;
			}
		}
	}

	/// <summary>
	/// anchorX is held scaled by 1000, since drops use anchorX / 1000, while anchorY is not scaled.
	/// Rotation is added to VelocityY each tick, acting as vertical acceleration.
	/// </summary>
	public void UpdateRainfall()
	{
		VelocityY += Rotation;
		anchorX += VelocityX;
		anchorY += VelocityY;
		if (Ticks == StepLimit)
		{
			// Multiplying by 1000 keeps the same scale: ClipLeft 120 gives anchorX 120000, so
			// drops land at X 120.
			anchorX = ClipLeft * 1000;
			anchorY = ClipTop;
			GameScreen.FireAimedShot(68, 0, ClipLeft, ClipTop + 10, Mode, Leader);
		}
		if (Ticks >= StepLimit)
		{
			if (Bullets.CountNullSafe() == 0)
			{
				this.OnReset();
			}
		}
		else
		{
			for (int i = 0; i < 1; i++)
			{
				SpriteObject drop = new SpriteObject();
				drop.X = anchorX / 1000;
				drop.Y = anchorY;
				// A drop uses Shadow when RandomWithSign(3) returns 0 and Icon otherwise. Drops
				// are unlinked at Age 8.
				if (TrigLookup.RandomWithSign(3) == 0)
				{
					drop.Sprite = Shadow;
				}
				else
				{
					drop.Sprite = Icon;
				}
				Bullets.PushBack(drop);
			}
		}
		for (int j = 0; j < Bullets.CountNullSafe(); j++)
		{
			SpriteObject drop = (SpriteObject)Bullets.LookupAt(j);
			drop.Age++;
			if (drop.Age >= 8)
			{
				Bullets.UnlinkItem(drop);
				j--;
			}
		}
	}

	/// <summary>
	/// ClipTop becomes Target2's height, and UpdateRainfall jumps its anchor there once Ticks
	/// equals StepLimit. Shadow reuses the sheet InitializeStage4 gives Sprite.
	/// </summary>
	private void ConfigureRetreatPhase()
	{
		Sprite = new TileSheet(356, 40, 80);
		Shadow = new TileSheet(183, 20, 54);
		ClipTop = Target2.PositionY;
		StepLimit = 22;
	}

	/// <summary>
	/// This mirrors ResetToTarget's placement but scales the gap by Target.Speed * 21, so Speed 4
	/// gives 84 units. It fires no shot and leaves Icon unchanged.
	/// </summary>
	public void ResetForRespawn()
	{
		if (Target == GameScreen.Current2)
		{
			GameScreen.SetInputLocked(true);
		}
		StepLimit = 11;
		if (!IsDead(3))
		{
			Target.PositionX = Target2.PositionX + Target.Speed * 3 * 7;
			if (Mode == 2)
			{
				Target.PositionX = Target2.PositionX - Target.Speed * 3 * 7;
			}
			Target.PositionY = Target2.PositionY;
		}
		Sprite = new TileSheet(4, 20, 20);
		Shadow = new TileSheet(8, 40, 47, 40, 47);
	}

	/// <summary>
	/// Passes true as the third argument of the (first, count, flag) TileSheet constructor.
	/// </summary>
	private static TileSheet CreateColorRange(int first, int count)
	{
		return new TileSheet(first, count, true);
	}

	/// <summary>
	/// Only the first maxCount entries are examined. Null points and actors that are unfound,
	/// removed, hidden or at 0 or fewer HitPoints are skipped but still use up a slot, and a
	/// maxCount of 0 or less does nothing.
	/// </summary>
	private void ActivateSpawns(int maxCount)
	{
		if (LastCollision != null)
		{
			for (int i = 0; i < LastCollision.CountNullSafe() && i < maxCount; i++)
			{
				Point3D point = (Point3D)LastCollision.LookupAt(i);
				if (point != null)
				{
					Actor3 enemy = Actor3.Find(point.Identifier, point.Level);
					if (enemy != null && !enemy.IsRemoved && enemy.HitPoints > 0 && !enemy.IsHidden)
					{
						ApplyTargetState(2, enemy);
					}
				}
			}
		}
	}

	public void EnterStage2()
	{
		Mode = Target.FacingDirection;
		for (int i = 0; i < 2; i++)
		{
			// The vertical spread is half of Target.Size when Size exceeds 1, else 25; Size 60
			// gives 30.
			int spread = 25;
			if (Target.Size > 1)
			{
				spread = Target.Size / 2;
			}
			SpriteObject spark = new SpriteObject(X + TrigLookup.RandomPositiveNonZeroB(20), Y + TrigLookup.RandomPositiveNonZeroB(spread));
			Bullets.PushBack(spark);
		}
		StepLimit = 25;
		// X steps 20 units left when Mode is 0 and right otherwise.
		if (Mode == 0)
		{
			X -= 20;
		}
		else
		{
			X += 20;
		}
		Sprite = new TileSheet(273, 24, 24, 4);
		Shadow = new TileSheet(299, 26, 26, 2);
		Icon = new TileSheet(446, 10);
		Overlay = new TileSheet(411, 3);
		if (SoundEnabled)
		{
			AudioManager.PlayEffectSlotShifted(10, AudioManager.MusicVolume);
		}
	}

	public void UpdateScriptedEvents()
	{
		// This runs on every tick below 20 that is a multiple of 5. A Target2 of Kind 1 whose
		// State is not 4 is forced to State 3.
		if (Ticks < 20 && Ticks % 5 == 0)
		{
			if (SoundEnabled)
			{
				AudioManager.PlayEffectSlotShifted(2, AudioManager.MusicVolume);
			}
			int offset = 28;
			if (Mode == 0)
			{
				offset = -28;
			}
			if (!IsDead(2))
			{
				this.SetAnimTimerB(-6, Target2);
				if (Target2.Kind == 1 && Target2.State != 4)
				{
					Target2.State = 3;
				}
				GameScreen.FireAimedShot(8, 0, Target2.PositionX, Target2.PositionY - Target.Size / 2, Mode, Leader);
			}
			if (!IsDead(1))
			{
				GameScreen.FireAimedShot(25, 2, Target.PositionX + offset, Target.PositionY - Target.Elevation - Target.Size / 3 * 2 + 10, Mode, Leader);
			}
		}
		if (Ticks == 20)
		{
			if (SoundEnabled)
			{
				AudioManager.PlayEffectSlotShifted(6, AudioManager.MusicVolume);
			}
			int offset = -15;
			if (Mode == 0)
			{
				offset = 15;
			}
			GameScreen.FireAimedShot(171, 0, X + offset, Y, 450, Mode, Leader);
		}
		// This one-off event needs StepLimit above 32, because the check below resets at StepLimit
		// and nothing here sets StepLimit.
		if (Ticks == 32)
		{
			if (SoundEnabled)
			{
				AudioManager.PlayEffectSlotShifted(5, AudioManager.MusicVolume);
			}
			this.SetRandomFlag(5, 5, 10, true);
			ApplyTargetState(2, Target2);
			int offset = 28;
			if (Mode == 0)
			{
				offset = -28;
			}
			if (!IsDead(2))
			{
				GameScreen.FireAimedShot(8, 0, Target2.PositionX, Target2.PositionY - Target.Size / 2, Mode, Leader);
			}
			if (!IsDead(1))
			{
				GameScreen.FireAimedShot(54, 2, Target.PositionX + offset, Target.PositionY - Target.Elevation - Target.Size / 3 * 2 + 10, Mode, Leader);
			}
		}
		if (Ticks >= StepLimit)
		{
			this.OnReset();
		}
	}

	private void ResetCounters()
	{
		// A StepLimit of 2 is the shortest set in this file.
		StepLimit = 2;
		Delay = 1;
	}
}
