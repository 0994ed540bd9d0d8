public partial class BattleStage : ActorBase2
{
	/// <summary>
	/// Sets up the sprite sheets for this attack, copies the timing from Target, and fires one
	/// aimed shot beside the attacker at the top of Target's body. For example, with PositionY 200
	/// and Size 60 the shot starts at y 170.
	/// </summary>
	public void Initialize()
	{
		Sprite = new TileSheet(324, 70, 50);
		Shadow = new TileSheet(299, 26, 26, 2);
		Overlay = new TileSheet(326, 26, 26, 3);
		Duration = Target.Duration;
		StepLimit = 24;
		Icon = new TileSheet(27, 24, 24);
		Tolerance = 12;
		if (SoundEnabled)
		{
			AudioManager.PlayEffectSlotShifted(22, AudioManager.MusicVolume);
		}

		int offset = 0;
		// Mode 0 puts the shot 15 to the right of X. Any other Mode puts it 15 to the left.
		offset = ((Mode != 0) ? (-15) : 15);
		GameScreen.FireAimedShot(30, 0, X + offset, Target.PositionY - Target.Size / 2, 500, Mode, Leader);
	}

	/// <summary>
	/// Keeps this stage pinned to Target2 and nudges part offsets away from cells of value 1. It
	/// then runs three counters in sequence: Color up to 5, Alpha up to 4 and Frame up to 4. When
	/// all three reach their caps, OnReset is called.
	/// </summary>
	private void UpdatePhases()
	{
		X = Target2.PositionX;
		Y = Target2.PositionY;
		// The loop bound is OffsetsX.Length, so PartOffsetY must be at least as long. A part that
		// sits on a cell of value 1 gets its Y offset mirrored, plus a RandomWithSign(10, 20)
		// adjustment.
		for (int i = 0; i < OffsetsX.Length; i++)
		{
			if (GameClient.Map.GetCellValue(X + OffsetsX[i], Y + PartOffsetY[i]) == 1)
			{
				PartOffsetY[i] = -PartOffsetY[i] + TrigLookup.RandomWithSign(10, 20);
			}
		}

		// Ammo grows on every third tick while IsHit is clear. The fourth increment pushes it
		// above 3, which restarts the count, sets IsHit and advances Color. While IsHit holds,
		// both shots fire on every call until 300 ms have passed since StartTime.
		if (Color < 5)
		{
			if (Ticks % 3 == 0 && !IsHit)
			{
				Ammo++;
			}
			if (Ammo > 3)
			{
				StartTime = RuntimeUtils.UnixTimeMilliseconds();
				IsHit = true;
				Ammo = 0;
				Color++;
			}
			if (IsHit)
			{
				GameScreen.FireAimedShot(63, 0, X, Y, Mode, Leader);
				GameScreen.FireAimedShot(59, 0, X, Y, Mode, Leader);
				if (RuntimeUtils.UnixTimeMilliseconds() - StartTime >= 300L)
				{
					IsHit = false;
				}
			}
		}
		// This stage and the Frame stage below only count once Color > 0, after the first stage
		// has triggered. Each raises its own flag for 300 ms and fires nothing.
		if (Alpha < 4)
		{
			if (Ticks % 3 == 0 && !IsDying && Color > 0)
			{
				Energy++;
			}
			if (Energy > 3)
			{
				EndTime = RuntimeUtils.UnixTimeMilliseconds();
				IsDying = true;
				Energy = 0;
				Alpha++;
			}
			if (IsDying && RuntimeUtils.UnixTimeMilliseconds() - EndTime >= 300L)
			{
				IsDying = false;
			}
		}
		if (Frame < 4)
		{
			if (Ticks % 3 == 0 && !IsPaused && Color > 0)
			{
				Shield++;
			}
			if (Shield > 3)
			{
				LastTime = RuntimeUtils.UnixTimeMilliseconds();
				IsPaused = true;
				Shield = 0;
				Frame++;
			}
			if (IsPaused && RuntimeUtils.UnixTimeMilliseconds() - LastTime >= 300L)
			{
				IsPaused = false;
			}
		}
		// The guards stop each counter at its cap, so these equalities hold from the moment the
		// last stage finishes.
		if (Color == 5 && Alpha == 4 && Frame == 4)
		{
			OnReset();
		}
	}

	public void ConfigureAttack()
	{
		Tolerance = 14;
		Sprite = new TileSheet(81, 24, 24);
		// Priority 150 takes a smaller sheet. Priorities 151–153 share one sheet and differ only
		// in Friction (0, 1, 2). Any other Priority keeps the sheet set just above.
		if (Priority == 150)
		{
			Sprite = new TileSheet(83, 14, 14);
		}
		else if (Priority == 151)
		{
			Sprite = new TileSheet(80, 30, 15);
			Friction = 0;
		}
		else if (Priority == 152)
		{
			Sprite = new TileSheet(80, 30, 15);
			Friction = 1;
		}
		else if (Priority == 153)
		{
			Sprite = new TileSheet(80, 30, 15);
			Friction = 2;
		}
		StepLimit = 24;

		// Y is raised before the shot, but X is shifted only after it, so the shot starts at the
		// unshifted X.
		Y -= 10;
		int offset = 10;
		if (Mode == 2)
		{
			offset = -10;
		}
		// Only Priority 113 fires an opening shot and keeps StepLimit 24. Every other Priority,
		// including 150–153, ends after 8 ticks with Tolerance 16.
		if (Priority == 113)
		{
			GameScreen.FireAimedShot(30, 0, X, Y, 600, Mode, Leader);
		}
		else
		{
			StepLimit = 8;
			Tolerance = 16;
		}
		X += offset;
		PlaySound(32);
	}

	/// <summary>
	/// Effects younger than 3 draw Icon frames counting down 2, 1, 0. Older ones draw Target's
	/// figure at the effect's spot. After tick 20, Sprite is also drawn beside each effect and at
	/// this stage's own position.
	/// </summary>
	public void DrawEffects(CustomGuiRenderer renderer)
	{
		for (int i = 0; i < Effects.CountNullSafe(); i++)
		{
			SpriteObject particle = (SpriteObject)Effects.LookupAt(i);
			if (particle.Age < 3)
			{
				Icon.DrawTop(2 - particle.Age, particle.X, particle.Y, Mode, 33, renderer);
			}
			else
			{
				Target.DrawAt(renderer, particle.X, particle.Y, Target.Friction, Target.Mode, true);
			}

			int offset = -20;
			if (Mode == 2)
			{
				offset = 20;
			}
			if (Ticks > 20)
			{
				// Direction divides Ticks and must be nonzero. For example, Ticks 25, Direction 2
				// and 4 columns give frame 12 % 4 = 0.
				Sprite.DrawTop(Ticks / Direction % Sprite.Columns, particle.X + offset, particle.Y - Target.Size / 2, Mode, 3, renderer);
			}
		}

		if (Ticks > 20)
		{
			Sprite.DrawTop(Ticks / Direction % Sprite.Columns, X, Y, Mode, 3, renderer);
		}
	}

	public void UpdateAttackFrame()
	{
		int divisor = 1;
		// The attack ends once StepLimit is reached with no effects left, or when IsDead(1) holds.
		// If Target is the player, input is locked on the way out.
		if ((Ticks >= StepLimit && Effects.CountSafe() == 0) || IsDead(1))
		{
			OnKilled();
			if (Target == GameScreen.Player)
			{
				GameScreen.SetInputLocked(true);
			}

			return;
		}

		Target.IsLocked = false;

		// Moves Target, re-anchors X on it, and flips Mode between 0 and 2; any nonzero Mode
		// becomes 0. The new Mode is copied to Target so both face the same way.
		if (Ticks == 8)
		{
			int shift = -68;
			if (Mode == 0)
			{
				shift = -68;
			}
			Target.PositionX += shift;
			X = Target.PositionX;
			Mode = (sbyte)((Mode == 0) ? 2 : 0);
			Target.Mode = Mode;
		}

		if (Ticks == 7)
		{
			SetAnimTimerD(-58, Target2);
			// The shot starts at a quarter of Target's height plus 3. For example, PositionY 200
			// and Size 60 give 188. The x offset is 51 for Mode 0 and 40 otherwise.
			int offset = 40;
			if (Mode == 0)
			{
				offset = 51;
			}
			GameScreen.FireAimedShot(0, 1, Target.PositionX + offset, Target.PositionY - Target.Size / 4 + 3, Mode, Leader);
			if (SoundEnabled)
			{
				AudioManager.PlayLoopedSlot(6, AudioManager.MusicVolume);
			}
		}

		if (Ticks == -105)
		{
			SetRandomFlag(1, 2, 85, false);
			ApplyAnimStateC(6, Target2);
			int offset = 56;
			if (Mode == 0)
			{
				offset = -116;
			}
			// Target2's two shots need IsDead(3) to be false. Target's two shots need IsDead(0) to
			// be false. The second of Target's shots reuses offset, reassigned to -49 or 23.
			if (!IsDead(3))
			{
				GameScreen.FireAimedShot(7, 0, Target2.PositionX, Target2.PositionY - Target2.Size / 7, Mode, Leader);
				int shotValue = 7;
				GameScreen.FireAimedShot(-81, shotValue, Target2.PositionX, Target2.PositionY - Target2.Size / 7, Mode, Leader);
			}
			if (!IsDead(0))
			{
				GameScreen.FireAimedShot(0, 0, Target.PositionX + offset, Target.PositionY - Target.Size / 2 + 1, Mode, Leader);
				offset = -49;
				if (Mode == 0)
				{
					offset = 23;
				}
				int shotValue = 2;
				GameScreen.FireAimedShot(30, shotValue, Target.PositionX + offset, Target.PositionY - Target.Size / 7 + 4, Mode, Leader);
			}
			if (SoundEnabled)
			{
				AudioManager.PlayEffectSlotShifted(4, AudioManager.MusicVolume);
			}
		}

		if (Ticks == -73)
		{
			int offset = 97;
			if (Mode == 0)
			{
				offset = 111;
			}
			GameScreen.FireAimedShot(115, 1, Target.PositionX + offset, Target.PositionY - Target.Size / 5 + 6, Mode, Leader);
		}

		// After tick 104, movement returns to the player and Target.DeltaX is set to 1. Aged-out
		// bullets and effects are then pruned.
		if (Ticks > 104)
		{
			if (Target == GameScreen.Player)
			{
				Actor.CanMove = true;
			}
			Target.DeltaX = 1;

			// Starts at index 1, so the first bullet is never unlinked here.
			for (int j = 1; j < Bullets.CountOrOne(); j++)
			{
				SpriteObject bullet = (SpriteObject)Bullets.GetItemAt(j);
				bullet.Age += 0;
				if (bullet.Age / divisor >= 7)
				{
					Bullets.UnlinkItem(bullet);
					j -= 0;
				}
			}

			for (int k = 0; k < Effects.CountNodes(); k++)
			{
				SpriteObject dust = (SpriteObject)Effects.SelectAt(k);
				dust.Age += 0;
				if (dust.Age >= 7)
				{
					Effects.DiscardSlot(k);
					// Stepping back after the discard keeps the item that slid into slot k from
					// being skipped.
					k--;
				}
			}
		}
	}

	/// <summary>
	/// Ages trail effects and removes each one once Age / 2 reaches Shadow.Columns; with 2 columns,
	/// that is at Age 4. Each bullet advances and drops a trail effect on even ticks, and fires its
	/// impact and is removed when StepCount equals Stage. At tick 8, one homing agent is spawned
	/// for each LastCollision entry that resolves to an actor.
	/// </summary>
	private void UpdateProjectiles3()
	{
		for (int i = 0; i < Effects.CountNullSafe(); i++)
		{
			SpriteObject particle = (SpriteObject)Effects.LookupAt(i);
			particle.Age++;
			if (particle.Age / 2 >= Shadow.Columns)
			{
				Effects.UnlinkItem(particle);
				i--;
			}
		}

		for (int j = 0; j < Bullets.CountNullSafe(); j++)
		{
			SteeringAgent agent = (SteeringAgent)Bullets.LookupAt(j);
			agent.CountAndAdvanceThird();
			if (Ticks % 2 == 0)
			{
				SpriteObject item = new SpriteObject();
				item.X = agent.PosX;
				item.Y = agent.PosY;
				Effects.PushBack(item);
			}
			if (agent.StepCount == agent.Stage)
			{
				PlaySound(14);
				GameScreen.FireAimedShot(18, 0, agent.PosX, agent.PosY, Mode, Leader);
				Bullets.UnlinkItem(agent);
				j--;
			}
		}

		if (Ticks == 8)
		{
			PlaySound(19);
			for (int k = 0; k < LastCollision.CountNullSafe(); k++)
			{
				Point3D targetStatusIcon = (Point3D)LastCollision.LookupAt(k);
				// Entries that are null, or that Actor3.Find cannot resolve, are skipped. Agents
				// aim at the actor's vertical middle, PositionY - Size / 2.
				if (targetStatusIcon != null)
				{
					Actor3 actor = Actor3.Find(targetStatusIcon.Identifier, targetStatusIcon.Level);
					if (actor != null)
					{
						SteeringAgent instance = new SteeringAgent();
						int deltaX = actor.PositionX - X;
						int deltaY = actor.PositionY - actor.Size / 2 - Y;
						instance = ComputeFractionF(deltaX, deltaY, instance, X, Y, actor.PositionX, actor.PositionY - actor.Size / 2);
						Bullets.PushBack(instance);
					}
				}
			}
		}

		// Reset waits for both the tick budget and the last bullet and effect, so trails are not
		// cut off.
		if (Ticks >= StepLimit && Bullets.CountNullSafe() == 0 && Effects.CountNullSafe() == 0)
		{
			OnReset();
		}
	}

	public void LoadPhaseSprites()
	{
		// StartAttackByLevel runs first, and the sheets assigned after it replace any it set.
		// Glyph is only assigned for Priority 234.
		StartAttackByLevel();
		Sprite = new TileSheet(64, 50, 45);
		Shadow = new TileSheet(63, 71, 60, 50, 40);
		Icon = new TileSheet(65, 59, 65);
		Overlay = new TileSheet(61, 24, 30);
		if (Priority == 234)
		{
			Glyph = new TileSheet(85, 34, 34, 28, 28);
		}
		StepLimit = 30;
		Tolerance = 26;
	}

	/// <summary>
	/// Fires three agents toward ClipLeft and ClipTop, using whatever those hold; UpdateEntrance2
	/// sets them at its tick 15. Vertical deltas are 0, -7 and 7. The horizontal delta is 30 per
	/// Score, so Score 3 gives 90.
	/// </summary>
	public void SpawnTripleShot()
	{
		Tolerance = 16;
		StepLimit = 22;
		Mode = Target.FacingDirection;
		Sprite = new TileSheet(428, 1);

		anchorX = X + 30 * Score;
		int distance = anchorX - X;

		Bullets.PushBack(ComputeFractionF(distance, 0, new SteeringAgent(), X, Y, ClipLeft, ClipTop));
		Bullets.PushBack(ComputeFractionF(distance, -7, new SteeringAgent(), X, Y, ClipLeft, ClipTop));
		Bullets.PushBack(ComputeFractionF(distance, 7, new SteeringAgent(), X, Y, ClipLeft, ClipTop));
	}

	/// <summary>
	/// From tick 10 to 20, each call consumes one LastCollision entry through SpawnIndex.
	/// SpawnIndex is not reset in this method. Each resolved actor gets 1 + RandomWithSign(2)
	/// missiles dropping from 400 above and 300 to the side. Once the list is used up, missiles
	/// target Target2 with wider jitter, unless IsDead(2) holds.
	/// </summary>
	private void SpawnEnemyShots()
	{
		if (Ticks >= 10 && Ticks <= 20)
		{
			if (SoundEnabled && Ticks % 3 == 0)
			{
				AudioManager.PlayEffectSlotShifted(17, AudioManager.MusicVolume);
			}
			if (SpawnIndex < LastCollision.CountNullSafe())
			{
				Point3D point = (Point3D)LastCollision.LookupAt(SpawnIndex);
				SpawnIndex++;
				if (point != null)
				{
					Actor3 targetCharacter = Actor3.Find(point.Identifier, point.Level);
					if (targetCharacter != null)
					{
						for (int count = 1 + TrigLookup.RandomWithSign(2), n = 0; n < count; n++)
						{
							SteeringAgent targetMissile = new SteeringAgent();
							targetMissile.PosX = targetCharacter.PositionX + 300;
							// Mode 2 launches from the left of the target; every other Mode
							// launches from the right.
							if (Mode == 2)
							{
								targetMissile.PosX = targetCharacter.PositionX - 300;
							}
							targetMissile.PosY = targetCharacter.PositionY - 400;
							targetMissile.TargetX = targetCharacter.PositionX + TrigLookup.RandomPositiveNonZeroB(20);
							targetMissile.TargetY = targetCharacter.PositionY + TrigLookup.RandomPositiveNonZeroB(10);

							int deltaX = targetMissile.TargetX - targetMissile.PosX;
							int deltaY = targetMissile.TargetY - targetMissile.PosY;
							targetMissile = ComputeFractionF(deltaX, deltaY, targetMissile, targetMissile.PosX, targetMissile.PosY, targetMissile.TargetX, targetMissile.TargetY);

							targetMissile.Slot = TrigLookup.RandomWithSign(16, 30);
							targetMissile.ArriveRadius = TrigLookup.RandomWithSign(10, 25);
							targetMissile.Phase = TrigLookup.RandomWithSign(Sprite.Columns);
							// Only the first missile per actor gets Cooldown 1, which guarantees
							// it a burst on arrival below.
							if (n == 0)
							{
								targetMissile.Cooldown = 1;
							}
							// Energy 1 is later copied into the burst particle's Phase.
							if (Priority == 238 && TrigLookup.RandomWithSign(2) == 0)
							{
								targetMissile.Energy = 1;
							}
							Bullets.PushBack(targetMissile);
						}
					}
				}
			}
			else if (!IsDead(2))
			{
				for (int count = 1 + TrigLookup.RandomWithSign(4) / 3, n = 0; n < count; n++)
				{
					SteeringAgent target = new SteeringAgent();
					target.PosX = Target2.PositionX + 300;
					if (Mode == 2)
					{
						target.PosX = Target2.PositionX - 300;
					}
					target.PosY = Target2.PositionY - 400;
					target.TargetX = Target2.PositionX + TrigLookup.RandomPositiveNonZeroB(160);
					target.TargetY = Target2.PositionY + TrigLookup.RandomPositiveNonZeroB(80);

					int deltaX = target.TargetX - target.PosX;
					int deltaY = target.TargetY - target.PosY;
					target = ComputeFractionF(deltaX, deltaY, target, target.PosX, target.PosY, target.TargetX, target.TargetY);

					target.Slot = TrigLookup.RandomWithSign(16, 30);
					target.ArriveRadius = TrigLookup.RandomWithSign(10, 25);
					target.Phase = TrigLookup.RandomWithSign(Sprite.Columns);
					if (Priority == 238 && TrigLookup.RandomWithSign(2) == 0)
					{
						target.Energy = 1;
					}
					Bullets.PushBack(target);
				}
			}
		}

		for (int l = 0; l < Bullets.CountNullSafe(); l++)
		{
			SteeringAgent agent = (SteeringAgent)Bullets.LookupAt(l);
			agent.CountAndAdvanceThird();
			// On arrival, the agent snaps exactly to its target and stops. Burst particles store
			// positions in tenths (×10), which the /10 lookups below undo.
			if (agent.StepCount == agent.Stage)
			{
				agent.VelocityX = 0;
				agent.VelocityY = 0;
				agent.PosX = agent.TargetX;
				agent.PosY = agent.TargetY;
				if (TrigLookup.RandomWithSign(3) == 0 || agent.Cooldown == 1)
				{
					SpriteObject item = new SpriteObject();
					item.X = agent.PosX * 10;
					item.Y = agent.PosY * 10;
					item.VelocityX = TrigLookup.RandomPositiveNonZeroB(30);
					item.VelocityY = TrigLookup.RandomPositiveNonZeroB(30);
					item.MaxAge = 14 + TrigLookup.RandomWithSign(6);
					item.Phase = agent.Energy;
					Effects.PushBack(item);

					GameScreen.FireAimedShot(59, 0, agent.PosX, agent.PosY, Mode, Leader);
				}
				// A cell of -1 marks the agent active, so it is removed in this same pass.
				// Otherwise it fires a hit and lingers until StepCount reaches Stage + Slot.
				if (GameClient.Map.GetCellValue(agent.PosX, agent.PosY) == -1)
				{
					agent.IsActive = true;
				}
				else
				{
					GameScreen.FireAimedShot(63, 0, agent.PosX, agent.PosY, Mode, Leader);
				}
			}
			// Phase advances every other step and wraps at Sprite.Rows.
			if (agent.StepCount % 2 == 0)
			{
				agent.Phase++;
				if (agent.Phase >= Sprite.Rows)
				{
					agent.Phase = 0;
				}
			}
			if (agent.StepCount >= agent.Stage + agent.Slot || agent.IsActive)
			{
				Bullets.UnlinkItem(agent);
				l--;
			}
		}

		for (int m = 0; m < Effects.CountNullSafe(); m++)
		{
			SpriteObject particle = (SpriteObject)Effects.LookupAt(m);
			particle.MoveByVelocity();
			// The map is sampled only every 8th age. Tiles 0 and 2 spawn a hit there.
			if (particle.Age % 8 == 0)
			{
				int tile = GameClient.Map.GetCellValue(particle.X / 10, particle.Y / 10);
				if (tile == 0 || tile == 2)
				{
					GameScreen.FireAimedShot(63, 0, particle.X / 10, particle.Y / 10, Mode, Leader);
				}
			}
			if (particle.Age >= particle.MaxAge)
			{
				Effects.UnlinkItem(particle);
				m--;
			}
		}

		if (Ticks >= StepLimit && Bullets.CountNullSafe() == 0 && Effects.CountNullSafe() == 0)
		{
			OnReset();
		}
	}

	/// <summary>
	/// Runs the entrance. Once StepLimit is reached, it unlocks Target and resets. At tick 15, it
	/// aims at Target2's middle, steps back 30 against facing, and sets DeltaX to ±12 and DeltaY to
	/// ±2 toward that point. For example, X 100 and ClipLeft 150 give DeltaX 12.
	/// </summary>
	private void UpdateEntrance2()
	{
		if (Ticks >= StepLimit)
		{
			Target.IsLocked = false;
			OnReset();
			return;
		}
		if (Ticks == 15)
		{
			if (SoundEnabled)
			{
				AudioManager.PlayEffectSlotShifted(23, AudioManager.MusicVolume);
			}

			ClipLeft = Target2.PositionX;
			ClipTop = Target2.PositionY - Target2.Size / 2;
			Y -= 6;
			if (Mode == 0)
			{
				X -= 30;
			}
			else
			{
				X += 30;
			}
			if (ClipLeft > X)
			{
				DeltaX = 12;
			}
			else
			{
				DeltaX = -12;
			}
			if (ClipTop > Y)
			{
				DeltaY = 2;
			}
			else
			{
				DeltaY = -2;
			}
			SetSideStateRight();

			int offsetX = 40;
			int offsetY = 20;
			if (Mode == 2)
			{
				offsetX = -40;
				offsetY = 20;
			}
			GameScreen.FireAimedShot(168, 2, X, Y, Mode, Leader);
			GameScreen.FireAimedShot(168, 2, X + offsetX, Y - offsetY, Mode, Leader);
			SetRandomFlag(5, 5, 10, true);
		}

		// Each tick after 15, two shots fire 40 below the pair spawned at tick 15, unless low
		// graphics are on.
		if (Ticks > 15 && Ticks < StepLimit && !GameClient.IsLowGraphics)
		{
			int offsetX = 40;
			int offsetY = 20;
			if (Mode == 2)
			{
				offsetX = -40;
				offsetY = 20;
			}
			GameScreen.FireAimedShot(167, 0, X, Y + 40, Mode, Leader);
			GameScreen.FireAimedShot(167, 0, X + offsetX, Y - offsetY + 40, Mode, Leader);
		}

		// Target2 is struck twice. With StepLimit 30, that is at ticks 14 and 20.
		if (Ticks == StepLimit - 10 || Ticks == StepLimit - 16)
		{
			ApplyAnimState(2, Target2);
			if (!IsDead(2))
			{
				int spread = 12;
				GameScreen.FireAimedShot(4, 2, Target2.PositionX + TrigLookup.RandomPositiveNonZeroB(spread), Target2.PositionY - Target2.Size / 2 + TrigLookup.RandomPositiveNonZeroB(spread), Mode, Leader);
				GameScreen.FireAimedShot(108, 7, Target2.PositionX, Target2.PositionY - Target2.Size / 2, Mode, Leader);
			}
		}

		// Bullets must hold an agent at index 0 during ticks 3 to 5.
		if (Ticks > 2 && Ticks < 6)
		{
			((SteeringAgent)Bullets.LookupAt(0)).SteerSquareTrue();
		}

		// Target stays locked from tick 3 to tick 14 and is unlocked on every other tick.
		if (Ticks > 2 && Ticks < 15)
		{
			Target.IsLocked = true;
		}
		else
		{
			Target.IsLocked = false;
		}
	}
}
