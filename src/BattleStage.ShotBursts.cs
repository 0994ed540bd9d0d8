public partial class BattleStage : ActorBase2
{
	/// <summary>
	/// Runs one tick of a timed volley. Tick 2 fixes the anchor, tick 10 spawns the agents, and
	/// every tick advances the live agents. The stage resets once Ticks reaches StepLimit and no
	/// bullet is left.
	/// </summary>
	public void Update()
	{
		if (Ticks == 2)
		{
			// Adds the stored anchorX onto X and then saves the sum as the new anchor. The
			// per-shot jitter below is undone by copying anchorX/anchorY back into X and Y.
			X += anchorX;
			anchorX = X;
			anchorY = Y;
		}
		if (Ticks == 10)
		{
			PlaySound(32);
			// Null hits and hits whose actor Actor3.Find cannot resolve are skipped, so they spawn
			// no agents.
			for (int i = 0; i < LastCollision.CountNullSafe(); i++)
			{
				Point3D hit = (Point3D)LastCollision.LookupAt(i);
				if (hit == null)
				{
					continue;
				}
				Actor3 enemy = Actor3.Find(hit.Identifier, hit.Level);
				if (enemy == null)
				{
					continue;
				}
				// Each resolved enemy gets two agents. Only the first one (j == 0) carries the
				// enemy in Behavior, so only that agent triggers the hit later.
				for (int j = 0; j < 2; j++)
				{
					SteeringAgent agent = new SteeringAgent();
					if (Mode == 0)
					{
						// The jitter sign follows Mode: it is added for Mode 0 and subtracted
						// otherwise, keeping the spread on the same side as the facing.
						X += TrigLookup.RandomWithSign(10);
					}
					else
					{
						X -= TrigLookup.RandomWithSign(10);
					}
					Y += TrigLookup.RandomPositiveNonZeroB(25);
					int dx = enemy.PositionX - X;
					// Aims at half the enemy's height above its feet. For example, with the enemy
					// at (200, 300), Size 40 and the shooter at (100, 250), dx = 100 and dy = 300
					// - 20 - 250 = 30.
					int dy = enemy.PositionY - enemy.Size / 2 - Y;
					agent = ComputeFractionK(dx, dy, agent);
					int angle = TrigLookup.ArcTangentQuadrant10(dx, dy);
					agent.Phase = LookupSpriteIndexB(angle);
					GameScreen.FireAimedShot(3, 0, X, Y, Mode, Leader);
					if (j == 0)
					{
						agent.Behavior = enemy;
					}
					Bullets.PushBack(agent);
					// Restores the anchored position so the jitter from this agent does not carry
					// into the next one.
					X = anchorX;
					Y = anchorY;
				}
			}
			if (Bullets.CountNullSafe() < 8)
			{
				for (int k = 0; k < 8 - Bullets.CountNullSafe(); k++)
				{
					SteeringAgent extraAgent = new SteeringAgent();
					if (Mode == 0)
					{
						X += TrigLookup.RandomWithSign(10);
					}
					else
					{
						X -= TrigLookup.RandomWithSign(10);
					}
					Y += TrigLookup.RandomPositiveNonZeroB(25);
					// Filler agents have no enemy, so they aim at a random point at least 120
					// units away horizontally. For Mode 0 that point is negated to lie on the
					// negative-X side.
					int offsetX = 120 + TrigLookup.RandomPositiveNonZeroB(30);
					int offsetY = TrigLookup.RandomPositiveNonZeroB(50);
					if (Mode == 0)
					{
						offsetX = -offsetX;
					}
					extraAgent = ComputeFractionK(offsetX, offsetY, extraAgent);
					int extraAngle = TrigLookup.ArcTangentQuadrant10(offsetX, offsetY);
					extraAgent.Phase = LookupSpriteIndexB(extraAngle);
					GameScreen.FireAimedShot(3, 0, X, Y, Mode, Leader);
					Bullets.PushBack(extraAgent);
					X = anchorX;
					Y = anchorY;
				}
			}
		}
		// Each agent's hit fires once, on the tick where StepCount equals Stage. The agent stays
		// alive for 10 more steps before it is unlinked. The index is decremented after unlinking
		// so the next item is not skipped.
		for (int l = 0; l < Bullets.CountNullSafe(); l++)
		{
			SteeringAgent bullet = (SteeringAgent)Bullets.LookupAt(l);
			bullet.CountAndAdvanceThird();
			if (bullet.StepCount == bullet.Stage && bullet.Behavior != null)
			{
				GameScreen.FireAimedShot(1, 0, bullet.PosX + TrigLookup.RandomPositiveNonZeroB(5), bullet.PosY + TrigLookup.RandomPositiveNonZeroB(5), Mode, Leader);
				ApplyTargetState(0, bullet.Behavior);
			}
			if (bullet.StepCount > bullet.Stage + 10)
			{
				Bullets.UnlinkItem(bullet);
				l--;
			}
		}
		// Waiting for the bullet list to empty lets the last agents finish their 10-step tail even
		// after StepLimit has passed.
		if (Ticks >= StepLimit && Bullets.CountNullSafe() == 0)
		{
			OnReset();
		}
	}

	/// <summary>
	/// Walks Samples and Offsets in parallel by index. It returns false only when command, source
	/// or target is null; otherwise result is never cleared, so the method returns true. Codes not
	/// listed in the switch are ignored.
	/// </summary>
	public static bool ExecuteCommands(Point3D command, Actor3 source, Actor3 target, Actor3 owner)
	{
		if (command == null || source == null || target == null)
		{
			return false;
		}
		bool result = true;
		for (int i = 0; i < command.Samples.Length; i++)
		{
			int code = command.Samples[i];
			switch (code)
			{
			case 10:
			case 12:
			case 13:
			case -4:
			case -3:
				continue;
			case 0:
			case 1:
			case 2:
			case 3:
			case 4:
			case 5:
			case 6:
			case 7:
			case 8:
			case 9:
			case 14:
			case 15:
			case 16:
				// The stat code and its matching Offsets value are both narrowed to short before
				// being applied to the source.
				source.ApplyStat((short)command.Samples[i], (short)command.Offsets[i]);
				continue;
			case 11:
				// Shows command.X followed by the damage suffix above the source, raised by its
				// Size.
				GameScreen.AddFloatingText(command.X + Strings.DamageSuffix, source.PositionX, source.PositionY - source.Size, -79);
				continue;
			case -5:
				// A non-positive X stops processing at this sample, so any later samples are not
				// applied.
				if (command.X <= 0)
				{
					return true;
				}
				GameScreen.FireAimedShot(38, 1, source.PositionX, source.PositionY - source.Size / 4, source.Mode, owner);
				result = true;
				continue;
			case -2:
				GameScreen.FireAimedShot(-108, 1, source.PositionX, source.PositionY - source.Size / 6, source.Mode, owner);
				continue;
			case -1:
				GameScreen.QueueMoveEvent(-36, 0, source.PositionX, source.PositionY - source.Size / 1, target.PositionX, target.PositionY - target.Size / 6, source.Mode, owner);
				continue;
			case -158:
			case -157:
				GameScreen.QueueEntityUpdate(-48, command.Samples[i] == -188 ? 1 : 0, source.PositionX, source.PositionY - source.Size / 8, target.Identifier, target.Team, target.Mode, owner);
				continue;
			}
		}
		return result;
	}

	/// <summary>
	/// Uses a base StepLimit of 16, raised to 18 for priorities 183 and 215. Priority 215 also
	/// switches to a different sheet. Y is aligned with the target.
	/// </summary>
	public void Initialize6()
	{
		StepLimit = 16;
		if (Priority == 183 || Priority == 215)
		{
			StepLimit = 18;
		}
		Tolerance = 12;
		Sprite = new TileSheet(88, 32, 70);
		if (Priority == 215)
		{
			Sprite = new TileSheet(319, 32, 70);
		}
		Y = Target.PositionY;
	}

	private void UpdateTargeting()
	{
		// While IsDead(1) is false, the target is hidden during three five-tick windows (4–8,
		// 19–23, 35–39) and shown on every other tick.
		if (Ticks >= 4 && Ticks <= 8 || (Ticks >= 19 && Ticks <= 23) || (Ticks >= 35 && Ticks <= 39))
		{
			if (!IsDead(1))
			{
				Target.IsHidden = true;
			}
		}
		else if (!IsDead(1))
		{
			Target.IsHidden = false;
		}
		if (Ticks == 6 && !IsDead(3))
		{
			// At tick 6 the target is moved 25 units to one side of Target2, keeping Mode. At tick
			// 21 it moves to the opposite side with Mode flipped (0 becomes 2, anything else
			// becomes 0). At tick 37 it returns to the stage position.
			int frontX = Target2.PositionX - 25;
			if (Mode == 0)
			{
				frontX = Target2.PositionX + 25;
			}
			Target.PositionX = frontX;
			Target.PositionY = Target2.PositionY;
			Target.Mode = Mode;
		}
		if (Ticks == 21 && !IsDead(3))
		{
			int backX = Target2.PositionX + 25;
			if (Mode == 0)
			{
				backX = Target2.PositionX - 25;
			}
			Target.PositionX = backX;
			Target.PositionY = Target2.PositionY;
			Target.Mode = (sbyte)((Mode == 0) ? 2 : 0);
		}
		if (Ticks == 37 && !IsDead(1))
		{
			Target.PositionX = X;
			Target.PositionY = Y;
			Target.Mode = Mode;
		}
		// Strikes happen on ticks 11, 15, 25 and 29, and only when Target2 exists with a positive
		// Size. The sound plays only on ticks 11 and 25.
		if (Target2 != null && Target2.Size > 0 && (Ticks == 11 || Ticks == 15 || Ticks == 25 || Ticks == 29))
		{
			if (SoundEnabled && (Ticks == 11 || Ticks == 25))
			{
				AudioManager.PlayEffectSlotShifted(14, AudioManager.MusicVolume);
			}
			if (!IsDead(3))
			{
				if (Target.Size > 0)
				{
					int reach = 30;
					if (Target.Mode == 0)
					{
						reach = -30;
					}
					// Integer division makes the height 2/3 of Size rounded down in steps. For
					// Size 45: 45/3*2 = 30, and then +10 is added.
					GameScreen.FireAimedShot(36, 0, Target.PositionX + reach, Target.PositionY - Target.OffsetY - Target.Size / 3 * 2 + 10, Mode, Leader);
				}
				GameScreen.FireAimedShot(4, 0, Target2.PositionX + TrigLookup.RandomPositiveNonZeroB(15), Target2.PositionY - TrigLookup.RandomWithSign(0, Target2.Size / 4 * 3) - 10, Mode, Leader);
				SetRandomFlag(5, 5, 10, true);
			}
		}
		if (Ticks >= StepLimit)
		{
			if (!IsDead(1))
			{
				Target.PositionX = X;
				Target.PositionY = Y;
				Target.Mode = Mode;
			}
			OnReset();
		}
	}

	/// <summary>
	/// Stores the current Y in Scale before shifting Y down by half the target's Size. Rotation is
	/// offset by 20 units and X by 30 units, both toward negative X for Mode 0.
	/// </summary>
	public void PrepareLanding()
	{
		Scale = Y;
		Y += Target.Size / 2;
		Tolerance = 12;
		Sprite = new TileSheet(28, 46, 50, 46, 50);
		Shadow = new TileSheet(29, 28, 30, 28, 30);
		Icon = new TileSheet(298, 24, 24, 6);
		Duration = Target.Duration;
		if (Mode == 0)
		{
			Rotation = X - 20;
		}
		else
		{
			Rotation = X + 20;
		}
		if (Mode == 0)
		{
			X -= 30;
		}
		else
		{
			X += 30;
		}
		if (Priority == 139)
		{
			Overlay = new TileSheet(27, 24, 24);
			// Priority 139 uses a different overlay and a range of 500; every other priority uses
			// 300.
			GameScreen.FireAimedShot(30, 0, X, Target.PositionY - Target.Size / 2, 500, Mode, Leader);
		}
		else
		{
			Overlay = new TileSheet(13, 24, 24);
			GameScreen.FireAimedShot(30, 0, X, Target.PositionY - Target.Size / 2, 300, Mode, Leader);
		}
		if (SoundEnabled)
		{
			AudioManager.PlayEffectSlotShifted(18, AudioManager.MusicVolume);
		}
	}

	public void FireWeapon()
	{
		Direction = 2;
		Tolerance = 16;
		Sprite = new TileSheet(31, 70, 70);
		Mode = Target.FacingDirection;
		Sprite = new TileSheet(284, 70, 70);
		Shadow = new TileSheet(470, 12);
		Icon = new TileSheet(406, 42, 34);
		Overlay = new TileSheet(283, 22, 28);
		Glyph = new TileSheet(283, 22, 28);
		StepLimit = 24;
		int range = 600;
		// The anchor is taken before X moves by 16 units, so Update's restore step goes back to
		// the pre-offset position, at the target's height.
		anchorX = X;
		anchorY = Target.PositionY;
		if (Mode == 0)
		{
			X -= 16;
		}
		else
		{
			X += 16;
		}
		if (SoundEnabled)
		{
			AudioManager.PlayEffectSlotShifted(16, AudioManager.MusicVolume);
		}
		GameScreen.FireAimedShot(30, 0, X, Target.PositionY - Target.Size / 3 * 2, range, Mode, Leader);
	}

	private void UpdateEvents()
	{
		if (!IsDead(1))
		{
			// While the target is alive, ticks 0–8 raise OffsetY by 60 per tick, tick 9 sets it to
			// 480, and ticks 10–20 lower it by 60 per tick while it is non-negative. Tick 21 sets
			// it to 0 whatever the descent left.
			if (Ticks >= 0 && Ticks <= 8)
			{
				Target.OffsetY += 60;
				if (Ticks == 4 && SoundEnabled)
				{
					PlaySound(51);
				}
			}
			// Lives acts as a step counter here. Going 0 to 1 at tick 5 and 1 to 2 at tick 25
			// means each effect spawns only once.
			if (Ticks == 5 && Lives == 0)
			{
				GameScreen.AddEffect(51, Target2.PositionX, Target2.PositionY);
				Lives = 1;
			}
			if (Ticks == 9)
			{
				Target.OffsetY = 480;
			}
			if (Ticks >= 10 && Ticks <= 20 && Target.OffsetY >= 0)
			{
				Target.OffsetY -= 60;
			}
			// At tick 12 the target snaps 5 units below Target2, but only if the two are closer
			// than 260.
			if (Ticks == 12 && Actor3.Distance(Target.PositionX, Target.PositionY, Target2.PositionX, Target2.PositionY) < 260)
			{
				Target.PositionX = Target2.PositionX;
				Target.PositionY = Target2.PositionY + 5;
			}
			if (Ticks == 21)
			{
				Target.OffsetY = 0;
				if (SoundEnabled)
				{
					PlaySound(5);
				}
				ApplyTargetState(1, Target2);
				GameScreen.FireAimedShot(148, 0, Target2.PositionX, Target2.PositionY, Mode, Leader);
				GameScreen.FireAimedShot(45, 0, Target2.PositionX, Target2.PositionY + 25, Mode, Leader);
				TileMap.ShakeTicks = TrigLookup.RandomWithSign(2, 6);
			}
			if (Ticks == 25 && Lives == 1)
			{
				GameScreen.AddEffect(52, Target2.PositionX - 30, Target2.PositionY);
				GameScreen.AddEffect(53, Target2.PositionX + 30, Target2.PositionY);
				Lives = 2;
			}
		}
		// Uses a strict greater-than, so this stage resets one tick after StepLimit.
		if (Ticks > StepLimit)
		{
			OnReset();
		}
	}

	/// <summary>
	/// PendingIndex persists between calls. Each call skips null entries and reloads at most one
	/// sheet, then stops, so the table is worked through one sheet per call until the index reaches
	/// its length.
	/// </summary>
	private static void RunPendingInits()
	{
		if (FrameTable == null)
		{
			return;
		}
		while (PendingIndex < FrameTable.Length)
		{
			TileSheet sheet = FrameTable[PendingIndex++];
			if (sheet != null)
			{
				sheet.ReloadMetrics();
				break;
			}
		}
	}

	private void UpdateSprites()
	{
		for (int i = 0; i < Bullets.CountNullSafe(); i++)
		{
			SteeringAgent bullet = (SteeringAgent)Bullets.LookupAt(i);
			bullet.CountAndAdvanceThird();
			// An agent explodes on reaching its Stage: two shots at its position, then it is
			// unlinked. Priority 135 agents still in flight leave a trail sprite each tick
			// instead.
			if (bullet.StepCount >= bullet.Stage)
			{
				GameScreen.FireAimedShot(8, 0, bullet.PosX, bullet.PosY, Mode, Leader);
				GameScreen.FireAimedShot(108, 4, bullet.PosX, bullet.PosY, Mode, Leader);
				Bullets.UnlinkItem(bullet);
				i--;
			}
			else if (Priority == 135)
			{
				SpriteObject trail = new SpriteObject(bullet.PosX, bullet.PosY);
				Effects.PushBack(trail);
			}
		}
		for (int j = 0; j < Effects.CountNullSafe(); j++)
		{
			SpriteObject effect = (SpriteObject)Effects.LookupAt(j);
			effect.Age++;
			// Trail sprites live for four ticks.
			if (effect.Age >= 4)
			{
				Effects.UnlinkItem(effect);
				j--;
			}
		}
		// Lifts the target over ticks 10–13 (OffsetY 8, 16, 24, 32), holds it at 32 for ticks
		// 14–16, then lowers it over ticks 17–20 (24, 16, 8, 0).
		if (Ticks >= 10 && Ticks <= 13 && !IsDead(1))
		{
			Target.OffsetY = (Ticks - 9) * 8;
		}
		if (Ticks >= 14 && Ticks <= 16 && !IsDead(1))
		{
			Target.OffsetY = 32;
		}
		if (Ticks >= 17 && Ticks <= 20 && !IsDead(1))
		{
			Target.OffsetY = (20 - Ticks) * 8;
		}
		if (Ticks == 3 || Ticks == 6)
		{
			if (SoundEnabled)
			{
				AudioManager.PlayEffectSlotShifted(11, AudioManager.MusicVolume);
			}
			if (!IsDead(2))
			{
				// Ticks 3 and 6 each add two agents aimed at half of Target2's height, giving four
				// in total. Priority 135 sets ArriveRadius to 1.
				for (int k = 0; k < 2; k++)
				{
					SteeringAgent shot = new SteeringAgent(X, Y);
					int dx = Target2.PositionX - X;
					int dy = Target2.PositionY - Target2.Size / 2 - Y;
					shot = ComputeFractionK(dx, dy, shot);
					shot.Phase = TrigLookup.RandomWithSign(3);
					shot.Slot = Mode;
					if (Priority == 135)
					{
						shot.ArriveRadius = 1;
					}
					Bullets.PushBack(shot);
				}
			}
		}
		if (Ticks == 12 && SoundEnabled)
		{
			AudioManager.PlayEffectSlotShifted(6, AudioManager.MusicVolume);
		}
		if (Ticks == 15 && !IsDead(3))
		{
			SteeringAgent finalShot = new SteeringAgent(X, Y);
			int finalDx = Target2.PositionX - X;
			// The final shot starts from the lifted height (Y minus OffsetY, which is 32 at tick
			// 15) and aims at half of Target2's height.
			int finalDy = Target2.PositionY - Target2.Size / 2 - (Y - Target.OffsetY);
			finalShot = ComputeFractionF(finalDx, finalDy, finalShot, X, Y - Target.OffsetY, Target2.PositionX, Target2.PositionY - Target2.Size / 2);
			finalShot.ArriveRadius = 1;
			finalShot.Phase = TrigLookup.RandomWithSign(4);
			finalShot.Slot = Mode;
			Bullets.PushBack(finalShot);
		}
		if (Ticks >= StepLimit && Bullets.CountNullSafe() == 0)
		{
			if (!IsDead(1))
			{
				// Clears the lift so the target is not left raised when the stage resets.
				Target.OffsetY = 0;
			}
			OnReset();
		}
	}

	public void StartLevel()
	{
		StartAttackByLevel();
		if (Priority == -51 || Priority == -99 || Priority == 169)
		{
			if (Priority == 193)
			{
				Phase = 1;
			}
			else if (Priority == 178)
			{
				Phase = 6;
			}
			else if (Priority == 138)
			{
				Phase = 4;
			}
			// The Phase chosen above is passed into all three sheets.
			Shadow = new TileSheet(-198, -91, -78, (sbyte)0, Phase);
			Icon = new TileSheet(16, 120, -76, (sbyte)1, Phase);
			Sprite = new TileSheet(6, 69, -74, (sbyte)3, Phase);
		}
		else
		{
			Sprite = new TileSheet(0, -38, -102, 1);
			if (Priority == 186)
			{
				Shadow = new TileSheet(-92, -122, -56, 3);
				Icon = new TileSheet(44, -55, 71, 8);
			}
		}
		// Sets a long StepLimit of 91 and clips at Target2's Y.
		StepLimit = 91;
		GameScreen.SpawnProjectileAt(-4, 1, X, Y, -192, Mode, Leader);
		ClipTop = Target2.PositionY;
	}

	public void FireBurst()
	{
		Direction = 2;
		Tolerance = 16;
		// The defaults are StepLimit 16 and range 300. Priorities 12, 188, 220 and 293 raise these
		// to 24 and 600.
		StepLimit = 16;
		Sprite = new TileSheet(31, 70, 70);
		Mode = Target.FacingDirection;
		int range = 300;
		if (Priority == 12)
		{
			Shadow = new TileSheet(77, 64, 75, 43, 50);
			Icon = new TileSheet(224, 22, 28);
			Overlay = new TileSheet(78, 22, 28);
			StepLimit = 24;
			range = 600;
		}
		else if (Priority == 188 || Priority == 220 || Priority == 293)
		{
			Shadow = new TileSheet(282, 64, 75);
			if (Priority == 293)
			{
				Icon = new TileSheet(406, 42, 34);
				Glyph = new TileSheet(283, 22, 28);
				Shadow = new TileSheet(412, 64, 75);
			}
			else if (Priority == 220)
			{
				Icon = new TileSheet(325, 32, 31);
				Glyph = new TileSheet(224, 22, 28);
			}
			else
			{
				Icon = new TileSheet(224, 22, 28);
			}
			Overlay = new TileSheet(283, 22, 28);
			Sprite = new TileSheet(284, 70, 70);
			StepLimit = 24;
			range = 600;
		}
		else if (Priority == 49)
		{
			Shadow = new TileSheet(78, 22, 28);
			Icon = new TileSheet(102, 35, 19);
		}
		else if (Priority == 50)
		{
			Icon = new TileSheet(103, 35, 19, 35, 19);
			Shadow = new TileSheet(78, 22, 28);
		}
		// The anchor is recorded before the 16-unit X offset, as in FireWeapon.
		anchorX = X;
		anchorY = Target.PositionY;
		if (Mode == 0)
		{
			X -= 16;
		}
		else
		{
			X += 16;
		}
		if (SoundEnabled)
		{
			AudioManager.PlayEffectSlotShifted(16, AudioManager.MusicVolume);
		}
		GameScreen.FireAimedShot(30, 0, X, Target.PositionY - Target.Size / 3 * 2, range, Mode, Leader);
	}

	public static void LoadSprites(bool force = false)
	{
		// Each sheet is rebuilt only when forced, missing, or when its column count differs from
		// the expected one. A non-forced call therefore does nothing if all sheets are already
		// valid.
		if (force || ExplosionFrames == null || ExplosionFrames.Columns != 8)
		{
			ExplosionFrames = CreateSpriteDef(467, 8);
		}
		if (force || PlaneSheet == null || PlaneSheet.Columns != 11)
		{
			PlaneSheet = CreateSpriteDef(468, 11);
		}
		if (force || BombSheet == null || BombSheet.Columns != 6)
		{
			BombSheet = CreateSpriteDef(469, 6);
		}
		if (force || FlameFrames == null || FlameFrames.Columns != 13)
		{
			FlameFrames = CreateSpriteDef(470, 13);
		}
		if (force || SmokeSheet == null || SmokeSheet.Columns != 8)
		{
			SmokeSheet = CreateSpriteDef(471, 8);
		}
		if (force || CloudSheet == null || CloudSheet.Columns != 8)
		{
			CloudSheet = CreateSpriteDef(472, 8);
		}
		if (force || BlinkFrames == null || BlinkFrames.Columns != 4)
		{
			BlinkFrames = CreateSpriteDef(473, 4);
		}
	}
}
