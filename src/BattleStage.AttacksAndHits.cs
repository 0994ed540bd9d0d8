public partial class BattleStage : ActorBase2
{
	private void UpdateState3()
	{
		// Ticks at or below 4 (negative ones too), 8 to 13 and exactly 19 lock Target; any other
		// tick unlocks it, unless IsDead(1) holds.
		if (this.Ticks <= 4 || (this.Ticks >= 8 && this.Ticks <= 13) || this.Ticks == 19)
		{
			if (!this.IsDead(1))
			{
				this.Target.IsLocked = true;
			}
		}
		else if (!this.IsDead(1))
		{
			this.Target.IsLocked = false;
		}
		if (this.Ticks == 2 && !this.IsDead(3))
		{
			// Mode 0 places Target 20 to the right of Target2 and any other mode places it 20 to
			// the left, so Target2 at X=100 puts Target at 120 or 80.
			int num = this.Target2.PositionX - 20;
			if (this.Mode == 0)
			{
				num = this.Target2.PositionX + 20;
			}
			this.Target.PositionX = num;
			this.Target.PositionY = this.Target2.PositionY;
			this.Target.Mode = this.Mode;
		}
		// Tick 12 mirrors tick 2: Target goes to the opposite side of Target2 and its Mode flips
		// between 0 and 2, so it turns around.
		if (this.Ticks == 12 && !this.IsDead(3))
		{
			int num2 = this.Target2.PositionX + 20;
			if (this.Mode == 0)
			{
				num2 = this.Target2.PositionX - 20;
			}
			this.Target.PositionX = num2;
			this.Target.PositionY = this.Target2.PositionY;
			this.Target.Mode = (sbyte)((this.Mode == 0) ? 2 : 0);
		}
		// Tick 19 puts Target back on this stage's own X/Y, which is the position it keeps while
		// unlocked.
		if (this.Ticks == 19 && !this.IsDead(1))
		{
			this.Target.PositionX = this.X;
			this.Target.PositionY = this.Y;
			this.Target.Mode = this.Mode;
		}
		// Target2 is null-checked here before its Size is read. Of the four firing ticks, only
		// ticks 4 and 14 also play the sound.
		if (this.Target2 != null && this.Target2.Size > 0 && (this.Ticks == 4 || this.Ticks == 6 || this.Ticks == 14 || this.Ticks == 16))
		{
			if (this.SoundEnabled && (this.Ticks == 4 || this.Ticks == 14))
			{
				AudioManager.PlayEffectSlotShifted(2, AudioManager.MusicVolume);
			}
			if (!this.IsDead(3))
			{
				if (this.Target.Size > 0)
				{
					// The shot starts 25 ahead of Target on the side its Mode faces (-25 for Mode
					// 0). The height uses integer division, so Size 30 gives 30/3*2 = 20 above
					// PositionY minus OffsetY, then 10 lower.
					int num3 = 25;
					if (this.Target.Mode == 0)
					{
						num3 = -25;
					}
					GameScreen.FireAimedShot(36, 0, this.Target.PositionX + num3, this.Target.PositionY - this.Target.OffsetY - this.Target.Size / 3 * 2 + 10, this.Mode, this.Leader);
				}
				// Priority 137 fires shot kind 1 at Target2. Any other priority fires kind 4 ten
				// pixels higher and also calls SetRandomFlag.
				if (this.Priority == 137)
				{
					GameScreen.FireAimedShot(1, 0, this.Target2.PositionX + TrigLookup.RandomPositiveNonZeroB(15), this.Target2.PositionY - TrigLookup.RandomWithSign(0, this.Target2.Size / 4 * 3), this.Mode, this.Leader);
				}
				else
				{
					GameScreen.FireAimedShot(4, 0, this.Target2.PositionX + TrigLookup.RandomPositiveNonZeroB(15), this.Target2.PositionY - TrigLookup.RandomWithSign(0, this.Target2.Size / 4 * 3) - 10, this.Mode, this.Leader);
					this.SetRandomFlag(5, 5, 10, true);
				}
			}
		}
		// The attack ends when Ticks reaches StepLimit. Target is restored and unlocked before
		// OnReset, so it is not left locked or displaced.
		if (this.Ticks >= this.StepLimit)
		{
			if (!this.IsDead(1))
			{
				this.Target.PositionX = this.X;
				this.Target.PositionY = this.Y;
				this.Target.Mode = this.Mode;
				this.Target.IsLocked = false;
			}
			this.OnReset();
		}
	}

	public void LoadSprites()
	{
		// StepLimit 40 is the tick count that the update methods compare Ticks against to finish.
		// Tolerance 30 is stored alongside it.
		this.Sprite = new TileSheet(146, 96, 24);
		this.Shadow = new TileSheet(147, 48, 12);
		this.Icon = new TileSheet(256, 80, 40);
		this.Target.IsLocked = false;
		this.StepLimit = 40;
		this.Tolerance = 30;
	}

	public void UpdateMotion2()
	{
		int num = 2;
		// EndMotion does not return from this method, so the DeltaX and tick-1 code below still
		// runs on the same tick.
		if (this.Ticks >= this.StepLimit || this.IsDead(1))
		{
			this.EndMotion();
			if (this.Target == GameScreen.Player)
			{
				GameScreen.SetInputLocked(true);
			}
		}
		// Before tick 0, Target is pushed by DeltaX scaled from its own Tolerance. Tolerance 10
		// gives -70 in Mode 0 and +30 otherwise. From tick 0 on, DeltaX is held at 0.
		if (this.Ticks < 0)
		{
			if (this.Mode == 0)
			{
				this.Target.DeltaX = -this.Target.Tolerance * 7;
			}
			else
			{
				this.Target.DeltaX = this.Target.Tolerance * 3;
			}
		}
		else
		{
			this.Target.DeltaX = 0;
		}
		// Every shot of this motion fires once, at tick 1. The last one starts half of Target's
		// Size above it (num is 2), offset -22 in Mode 0 or -38 otherwise.
		if (this.Ticks == 1)
		{
			this.ApplyAnimStateD(1, this.Target2);
			int num2 = -38;
			if (this.Mode == 0)
			{
				num2 = -22;
			}
			GameScreen.FireAimedShot(0, 0, this.Target2.PositionX + TrigLookup.RandomWithSign(70), this.Target2.PositionY - TrigLookup.RandomWithSign(1, this.Target2.Size / 7 * 7), this.Mode, this.Leader);
			if (this.SoundEnabled)
			{
				AudioManager.PlayIndexedEffect(4, AudioManager.MusicVolume);
			}
			GameScreen.FireAimedShot(11, 0, this.Target2.PositionX + TrigLookup.RandomWithSign(67), this.Target2.PositionY - TrigLookup.RandomWithSign(1, this.Target2.Size / 3 * 0), this.Mode, this.Leader);
			GameScreen.FireAimedShot(1, 1, this.Target.PositionX + num2, this.Target.PositionY - this.Target.Size / num + 2, this.Mode, this.Leader);
		}
	}

	public void UpdateChildren()
	{
		if (this.Ticks == 2 && this.SoundEnabled)
		{
			AudioManager.PlayEffectSlotShifted(18, AudioManager.MusicVolume);
		}
		// Target is hidden from tick 2 through tick 16. Outside that window it is made visible
		// again whether or not IsDead(1) holds.
		if (this.Ticks >= 2 && this.Ticks <= 16)
		{
			if (!this.IsDead(1))
			{
				this.Target.IsVisible = false;
			}
		}
		else
		{
			this.Target.IsVisible = true;
		}
		// During ticks 24 to 34, whenever RandomWithSign(4) is nonzero, a batch of
		// RandomWithSign(1, 3) shots lands at random X offsets around Target2, 10 above its feet.
		if (this.Ticks >= 24 && this.Ticks <= 34 && !this.IsDead(2) && TrigLookup.RandomWithSign(4) != 0)
		{
			int num = TrigLookup.RandomWithSign(1, 3);
			for (int i = 0; i < num; i++)
			{
				int num2 = TrigLookup.RandomSignedInRangeC(0, 25) + this.Target2.PositionX;
				GameScreen.FireAimedShot(90, 1, num2, this.Target2.PositionY - 10, this.Mode, this.Leader);
			}
		}
		// Each agent advances once per tick and is removed when StepCount reaches Stage. j--
		// re-reads the slot, so the item that shifted down into it is not skipped.
		for (int j = 0; j < this.Bullets.CountNullSafe(); j++)
		{
			SteeringAgent agent = (SteeringAgent)this.Bullets.LookupAt(j);
			agent.CountAndAdvanceThird();
			if (agent.StepCount >= agent.Stage)
			{
				this.Bullets.UnlinkItem(agent);
				j--;
			}
		}
		// On ticks 10 and 16, an agent starts at this X and half Target's height. ComputeFractionF
		// aims it at 70 above Target2, while dx/dy are measured to 60 above Target2.
		if (this.Ticks == 10 || this.Ticks == 16)
		{
			if (!this.IsDead(3))
			{
				int dx = this.Target2.PositionX - this.X;
				int dy = this.Target2.PositionY - 60 - this.Y;
				SteeringAgent agent2 = new SteeringAgent();
				agent2 = this.ComputeFractionF(dx, dy, agent2, this.X, this.Target.PositionY - this.Target.Size / 2, this.Target2.PositionX, this.Target2.PositionY - 70);
				agent2.Phase = 1;
				this.Bullets.PushBack(agent2);
			}
		}
		// Finishing also waits for Bullets to empty, so agents still in flight complete before the
		// final effects and OnReset.
		if (this.Ticks >= this.StepLimit && this.Bullets.CountNullSafe() == 0)
		{
			if (!this.IsDead(2))
			{
				if (this.SoundEnabled)
				{
					AudioManager.PlayEffectSlotShifted(17, AudioManager.MusicVolume);
				}
				this.SetRandomFlag(5, 5, 10, true);
				GameScreen.FireAimedShot(41, 0, this.Target2.PositionX, this.Target2.PositionY - this.Target2.Size / 2, this.Mode, this.Leader);
				GameScreen.FireAimedShot(8, 0, this.Target2.PositionX, this.Target2.PositionY - this.Target2.Size / 2, this.Mode, this.Leader);
				GameScreen.FireAimedShot(108, 8, this.Target2.PositionX, this.Target2.PositionY - this.Target2.Size / 2, this.Mode, this.Leader);
			}
			this.OnReset();
		}
	}

	public void EnterPhaseTwo()
	{
		this.Tolerance = 10;
		// anchorX keeps the pre-shift X, and Draw4 draws the beams from it. X then moves 20 left
		// when Target.Mode is 0 and 20 right otherwise.
		this.anchorX = this.X;
		if (this.Target.Mode == 0)
		{
			this.X -= 20;
		}
		else
		{
			this.X += 20;
		}
		this.Duration = this.Target.Duration;
		this.Sprite = new TileSheet(81, 24, 24);
		this.Shadow = new TileSheet(299, 26, 26, 2);
		this.Icon = new TileSheet(27, 24, 24);
		GameScreen.FireAimedShot(30, 0, this.X, this.Target.PositionY - this.Target.Size / 3 * 2, 1000, this.Mode, this.Leader);
		// StepLimit 26 replaces whatever limit was set before, for this phase.
		this.StepLimit = 26;
		if (this.SoundEnabled)
		{
			AudioManager.PlayEffectSlotShifted(10, AudioManager.MusicVolume);
		}
	}

	public static void TickAutomation()
	{
		// The method only acts while Halted is set. BuildFrameTable runs before RunPendingInits.
		if (!BattleStage.Halted)
		{
			return;
		}
		BuildFrameTable();
		RunPendingInits();
	}

	public void ToggleDirection()
	{
		// Only the value 2 becomes 0; any other Mode value, including 0, becomes 2.
		if (this.Mode == 2)
		{
			this.Mode = 0;
			return;
		}
		this.Mode = 2;
	}

	public void Draw4(CustomGuiRenderer canvas)
	{
		// num is the shadow's vertical nudge and num2 the beam's extra length. Before tick 28 both
		// are 0. At tick 28 they are -6 and 5, and after tick 28 they are 0 and 10.
		int num = 0;
		int num2 = 5;
		if (this.Ticks == 28)
		{
			num = -6;
		}
		else if (this.Ticks > 28)
		{
			num = 0;
			num2 *= 2;
		}
		else
		{
			num2 = 0;
		}
		// Each agent gets three nested bars of heights 14, 12 and 8 centred on anchorY. Their
		// length is |PosX - anchorX| + num2. Mode 2 draws rightward from anchorX - num2, so
		// anchorX 100, PosX 160 and num2 5 give x=95, width 65. Other modes draw leftward, ending
		// num2 past anchorX.
		for (int i = 0; i < this.Bullets.CountNullSafe(); i++)
		{
			SteeringAgent agent = (SteeringAgent)this.Bullets.LookupAt(i);
			if (this.Mode == 2)
			{
				canvas.SetColorFromInt(15956504);
				canvas.DrawRect(this.anchorX - num2, this.anchorY - 7, TrigLookup.AbsoluteValueC(agent.PosX - this.anchorX) + num2, 14);
				canvas.SetColorFromInt(15985419);
				canvas.DrawRect(this.anchorX - num2, this.anchorY - 6, TrigLookup.AbsoluteValueC(agent.PosX - this.anchorX) + num2, 12);
				canvas.SetColorFromInt(16645629);
				canvas.DrawRect(this.anchorX - num2, this.anchorY - 4, TrigLookup.AbsoluteValueC(agent.PosX - this.anchorX) + num2, 8);
			}
			else
			{
				canvas.SetColorFromInt(15956504);
				canvas.DrawRect(this.anchorX - TrigLookup.AbsoluteValueC(agent.PosX - this.anchorX), this.anchorY - 7, TrigLookup.AbsoluteValueC(agent.PosX - this.anchorX) + num2, 14);
				canvas.SetColorFromInt(15985419);
				canvas.DrawRect(this.anchorX - TrigLookup.AbsoluteValueC(agent.PosX - this.anchorX), this.anchorY - 6, TrigLookup.AbsoluteValueC(agent.PosX - this.anchorX) + num2, 12);
				canvas.SetColorFromInt(16645629);
				canvas.DrawRect(this.anchorX - TrigLookup.AbsoluteValueC(agent.PosX - this.anchorX), this.anchorY - 4, TrigLookup.AbsoluteValueC(agent.PosX - this.anchorX) + num2, 8);
			}
			this.Overlay.DrawTop(0, agent.PosX, agent.PosY, this.Mode, 3, canvas);
		}
		if (this.Ticks > 8 && this.Ticks < 42)
		{
			// Negating num2 in Mode 2 shifts the shadow the other way from the beam overhang. The
			// shadow uses frame 2 before tick 16, frame 1 on ticks 16 and 17, and frame 0 after
			// that.
			if (this.Mode == 2)
			{
				num2 = -num2;
			}
			int frame = 0;
			if (this.Ticks < 16)
			{
				frame = 2;
			}
			else if (this.Ticks == 16 || this.Ticks == 17)
			{
				frame = 1;
			}
			this.Shadow.DrawTop(frame, this.X + num2, this.Y + 38 + num, this.Mode, 33, canvas);
		}
		if (this.Ticks >= 18 && this.Ticks <= 20)
		{
			this.Icon.DrawTop(this.Ticks % this.Icon.Columns, this.anchorX, this.anchorY, this.Mode, 3, canvas);
		}
		if (this.Ticks < 12)
		{
			// Frames alternate every two ticks: tick 4 gives 1+(2%2)=1 and tick 6 gives 1+(3%2)=2.
			// Ticks below 2 or above 9 fall back to frame 0.
			int num3 = 1 + this.Ticks / 2 % 2;
			if (this.Ticks < 2 || this.Ticks > 9)
			{
				num3 = 0;
			}
			this.Sprite.DrawTop(num3, this.X, this.Y, this.Mode, CustomGuiRenderer.AnchorBottom | CustomGuiRenderer.AlignHCenter, canvas);
		}
		if (this.Ticks > 40)
		{
			// The same two-tick alternation runs after tick 40, settling on frame 0 after tick 46.
			int num4 = 1 + this.Ticks / 2 % 2;
			if (this.Ticks > 46)
			{
				num4 = 0;
			}
			this.Sprite.DrawTop(num4, this.X, this.Y, this.Mode, CustomGuiRenderer.AnchorBottom | CustomGuiRenderer.AlignHCenter, canvas);
		}
	}

	private void UpdateAttacks5()
	{
		// Every 20 client frames, each non-null LastCollision point spawns two effects. Each lands
		// at a random FrameIndices offset from X, 200 above Y with up to 10 of jitter.
		if (GameClient.FrameCounter % 20 == 0)
		{
			for (int i = 0; i < this.LastCollision.CountNullSafe(); i++)
			{
				Point3D point = (Point3D)this.LastCollision.LookupAt(i);
				if (point != null)
				{
					GameScreen.SpawnSequenceEffect(-1, this.Target, point, this.X + this.FrameIndices[TrigLookup.RandomWithSign(this.FrameIndices.Length - 1)], this.Y - 200 + TrigLookup.RandomSignedInRangeC(-10, 10));
					GameScreen.SpawnSequenceEffect(-1, this.Target, point, this.X + this.FrameIndices[TrigLookup.RandomWithSign(this.FrameIndices.Length - 1)], this.Y - 200 + TrigLookup.RandomSignedInRangeC(-10, 10));
				}
			}
		}
		// This method only increments spawnCount, so once it reaches 2 the tick-16 shot no longer
		// fires.
		if (this.Ticks == 16 && this.spawnCount <= 1)
		{
			this.spawnCount++;
			GameScreen.FireAimedShot(164, 0, this.X, this.Y, this.Mode, this.Leader);
		}
		if (this.Ticks == 10 || this.Ticks == 16)
		{
			for (int j = 0; j < 4; j++)
			{
				SpriteObject spark = new SpriteObject();
				switch (j)
				{
				case 0:
					// Spark positions are stored times ten, so X=50 becomes 500. The four sparks
					// start 80 left, 40 above, 40 below and 80 right of X/Y.
					spark.X = (this.X - 80) * 10;
					spark.Y = this.Y * 10;
					spark.VelocityX = TrigLookup.RandomWithSign(30, 50);
					spark.VelocityY = TrigLookup.RandomWithSign(30, 50);
					break;
				case 1:
					spark.X = this.X * 10;
					spark.Y = (this.Y - 40) * 10;
					spark.VelocityX = -TrigLookup.RandomWithSign(40, 60);
					spark.VelocityY = TrigLookup.RandomWithSign(20, 40);
					break;
				case 2:
					spark.X = this.X * 10;
					spark.Y = (this.Y + 40) * 10;
					spark.VelocityX = TrigLookup.RandomWithSign(40, 60);
					spark.VelocityY = -TrigLookup.RandomWithSign(25, 45);
					break;
				case 3:
					spark.X = (this.X + 80) * 10;
					spark.Y = this.Y * 10;
					spark.VelocityX = -TrigLookup.RandomWithSign(30, 50);
					spark.VelocityY = -TrigLookup.RandomWithSign(30, 50);
					break;
				}
				// At tick 10 the odd-indexed sparks get Phase 1, and at tick 16 the even-indexed
				// ones do, so the pairs alternate.
				if (j % 2 == 1 && this.Ticks == 10 || j % 2 == 0 && this.Ticks == 16)
				{
					spark.Phase = 1;
				}
				spark.MaxAge = 22;
				this.Effects.PushBack(spark);
			}
		}
		// OnReset runs before the aging loop, and the rest of this method still executes on the
		// same tick.
		if (this.Ticks >= this.StepLimit && this.Bullets.CountNullSafe() == 0)
		{
			this.OnReset();
		}
		for (int k = 0; k < this.Bullets.CountNullSafe(); k++)
		{
			SpriteObject spark2 = (SpriteObject)this.Bullets.LookupAt(k);
			// Items in Bullets here are SpriteObjects. They are removed at Age 6, with k-- to
			// avoid skipping the shifted item.
			spark2.Age++;
			if (spark2.Age >= 6)
			{
				this.Bullets.UnlinkItem(spark2);
				k--;
			}
		}
		if (this.Ticks <= 16)
		{
			return;
		}
		// anchorY falls by 120 per tick and is clamped at 0, for example 300, 180, 60, 0.
		// Particles and shaking start only after it settles.
		if (this.anchorY > 0)
		{
			this.anchorY -= 120;
			if (this.anchorY < 0)
			{
				this.anchorY = 0;
			}
		}
		if (this.anchorY == 0 && this.Ticks < this.StepLimit)
		{
			if (TrigLookup.RandomWithSign(2) == 0)
			{
				SpriteObject spark3 = new SpriteObject(this.X + TrigLookup.RandomPositiveNonZeroB(20), this.Y + 5 + TrigLookup.RandomPositiveNonZeroB(10));
				this.Bullets.PushBack(spark3);
			}
			if (this.Ticks % 4 == 0)
			{
				// Every fourth tick refreshes ShakeTicks to 105.
				TileMap.ShakeTicks = 105;
			}
		}
	}

	public static void ApplyHits(ObjectList hits, Actor3 attacker, bool showLabels)
	{
		// Each hit names its victim by Identifier and Level. Entries whose victim cannot be found
		// are removed, with i-- to keep indexing aligned. Victims in State 8 are skipped entirely.
		for (int i = 0; i < hits.CountNodes(); i++)
		{
			Point3D hit = (Point3D)hits.RetrieveAt(i);
			Actor3 victim = Actor3.Find(hit.Identifier, hit.Level);
			if (victim == null)
			{
				hits.RemoveItem(hit);
				i--;
			}
			else if (victim.State != 8)
			{
				// Hit Y can only lower HitPoints: Y 40 against HitPoints 55 sets 40, while Y 60
				// leaves 55.
				if (hit.Y < victim.HitPoints)
				{
					victim.HitPoints = hit.Y;
				}
				// With showLabels false, only HitPoints change. ExecuteCommands, labels and
				// OnStruckBy are skipped.
				if (showLabels)
				{
					bool flag = BattleStage.ExecuteCommands(hit, victim, attacker, attacker);
					// The style starts at -110 and becomes -1 for the player. Attacker Kind 0
					// overrides it to -87 and negates the shown number. Zero damage always uses
					// -83, and a true result from ExecuteCommands turns nonzero labels to -34.
					sbyte labelStyle = -110;
					int num = hit.X;
					if (attacker == GameScreen.Player)
					{
						labelStyle = -1;
					}
					if (attacker.Kind == 0)
					{
						labelStyle = -87;
						num = -num;
					}
					if (attacker == GameScreen.Player && GameScreen.IsSlowMotion)
					{
						GameClient.ChatTabs.AddTabMessageDefault(Strings.DamageTitle, "", hit.X.ToString() ?? "Bạn không đủ điều kiện thể nhận nhiệm vụ lặp. Chế độ Auto nhiệm vụ lặp đã được tắt.", 0, true);
					}
					// Hits involving the player always get a label. Others are labelled only when
					// IsLowGraphics is off.
					if (attacker == GameScreen.Player || victim == GameScreen.Player || !GameClient.IsLowGraphics)
					{
						if (hit.X == 0)
						{
							GameScreen.EnqueueLabelAt(num, hit.Z, victim.PositionX, victim.PositionY - victim.Size, -83);
						}
						else
						{
							if (flag)
							{
								labelStyle = -34;
							}
							GameScreen.EnqueueLabelAt(num, hit.Z, victim.PositionX, victim.PositionY - victim.Size, labelStyle);
						}
					}
					// OnStruckBy fires once HitPoints reach zero or below, but only within this
					// labelled branch.
					if (victim.HitPoints <= 0)
					{
						victim.OnStruckBy(attacker);
					}
				}
			}
		}
	}
}
