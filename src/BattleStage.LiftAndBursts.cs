public partial class BattleStage : ActorBase2
{

	/// <summary>
	/// Each call is one tick of an attack that drives a queue of steering agents. From tick 4 it
	/// adds an agent on every even tick. Each agent heads from a point near Target toward Target2.
	/// When an agent reaches its Stage, it fires three aimed shots at its target point and leaves
	/// the queue. The attack ends once Ticks reaches StepLimit and the queue is empty, or at once
	/// if IsDead(1) holds.
	/// </summary>
	public void Update3()
	{
		// Both end conditions must hold, so agents still in flight finish before the reset. Target
		// is unfrozen first, because the freeze set at tick 2 would otherwise stay on if the
		// attack ends before tick 15.
		if ((Ticks >= StepLimit && Bullets.CountNullSafe() == 0) || IsDead(1))
		{
			if (Target != null)
			{
				Target.IsFrozen = false;
			}
			OnReset();
			return;
		}
		if (Ticks == 2 || Ticks == 6 || Ticks == 10 || Ticks == 14)
		{
			if (SoundEnabled)
			{
				AudioManager.PlayEffectSlotShifted(21, AudioManager.MusicVolume);
			}
		}
		for (int I = 0; I < Bullets.CountNullSafe(); I++)
		{
			SteeringAgent agent = (SteeringAgent)Bullets.LookupAt(I);
			agent.CountAndAdvanceThird();
			if (agent.StepCount >= agent.Stage)
			{
				SetRandomFlag(5, 5, 10, true);
				sbyte kind = 4;
				// Only agents spawned on ticks 8 and 14 carry Phase 2, and those switch the first
				// shot to kind 3.
				if (agent.Phase == 2)
				{
					kind = 3;
				}
				// The first shot is scattered by two random offsets around the target point. The
				// other two land exactly on it.
				GameScreen.FireAimedShot(25, kind, agent.TargetX + TrigLookup.RandomPositiveNonZeroB(20), agent.TargetY + TrigLookup.RandomPositiveNonZeroB(20), Mode, Leader);
				GameScreen.FireAimedShot(108, 7, agent.TargetX, agent.TargetY, Mode, Leader);
				GameScreen.FireAimedShot(35, 0, agent.TargetX, agent.TargetY, Mode, Leader);
				Bullets.UnlinkItem(agent);
				I--;
			}
		}
		// Target stays frozen from tick 2 until tick 15.
		if (Ticks == 2)
		{
			Target.IsFrozen = true;
		}
		else if (Ticks == 15)
		{
			Target.IsFrozen = false;
		}
		// Spawns run on ticks 4, 6, 8 and so on, and the Offsets index is (Ticks - 2) / 2. Tick 4
		// uses index 1 and tick 6 uses index 2, so index 0 is never read here. Once the index runs
		// past Offsets, the method returns early and also skips the Priority 301 loop below.
		if (Ticks > 3 && Ticks % 2 == 0 && !IsDead(3))
		{
			int num = 25;
			int num2 = (Ticks - 2) / 2;
			if (num2 >= Offsets.Length)
			{
				return;
			}
			if (Mode == 0)
			{
				num = -25;
			}
			// The first element of the offset is added to both x and y. The vector runs from
			// Target2's mid-body point to the offset start point, and both absolute points are
			// also passed to ComputeFractionF.
			int x = Target.PositionX + Offsets[num2][0] - Target2.PositionX + num;
			int y = Target.PositionY - Target.Size / 2 + Offsets[num2][0] - (Target2.PositionY - Target2.Size / 2);
			SteeringAgent shot = new SteeringAgent();
			shot = ComputeFractionF(x, y, shot, Target.PositionX + Offsets[num2][0] + num, Target.PositionY - Target.Size / 2 + Offsets[num2][0], Target2.PositionX, Target2.PositionY - Target2.Size / 2);
			shot.Phase = 1;
			if (Ticks == 8 || Ticks == 14)
			{
				shot.Phase = 2;
			}
			// A small shot marks the start point 10 units above it as each agent is launched.
			GameScreen.FireAimedShot(1, 0, Target.PositionX + Offsets[num2][0] + num, Target.PositionY - Target.Size / 2 + Offsets[num2][0] - 10, Mode, Leader);
			Bullets.PushBack(shot);
		}
		if (Priority != 301)
		{
			return;
		}
		// Only Priority 301 advances the agents in Effects, and they start in a stagger. Effect i
		// begins to advance once Ticks passes 4*i, so effect 2 starts after tick 8.
		for (int i = 0; i < Effects.CountNullSafe(); i++)
		{
			if (Ticks > i * 4)
			{
				((SteeringAgent)Effects.LookupAt(i)).CountAndAdvanceThird();
			}
		}
	}

	/// <summary>
	/// Each call is one tick of a lift. For ticks 0–3 it sets DeltaX to -Score*7 and raises
	/// Target.OffsetY by 20, 17, 14 and 11. Until StepLimit-3 it holds OffsetY at 60 with no drift,
	/// and then it lets the lift fall back. On given ticks it lays out mirrored sprites in Effects.
	/// From tick 18 it fires skill shots at collision actors from Target and from every sprite.
	/// </summary>
	public void AdvanceFrame4()
	{
		if ((Ticks >= StepLimit && Bullets.CountNullSafe() == 0) || IsDead(1))
		{
			OnReset();
			return;
		}
		if (Ticks < 4)
		{
			Target.DeltaX = -(Score * 7);
			Target.OffsetY += 20 - Ticks * 3;
		}
		else if (Ticks < StepLimit - 3)
		{
			Target.OffsetY = 60;
			Target.DeltaX = 0;
		}
		else
		{
			// The lift falls back by thirds and snaps to 0 at 10 or below. For example, 60 becomes
			// 20, then 6, then 0.
			if (Target.OffsetY <= 10)
			{
				Target.OffsetY = 0;
			}
			if (Target.OffsetY != 0)
			{
				Target.OffsetY /= 3;
			}
		}
		// Each sprite placed on ticks 3, 5 and 10 has a twin 150 units to the side. The twin sits
		// at -150 with Speed 2, or at +150 with Speed 0 when Mode is 2. Speed is later cast to
		// sbyte and passed as the side argument of FireSkillShot.
		if (Ticks == 3)
		{
			int num = -150;
			int speed = 2;
			if (Mode == 2)
			{
				num = 150;
				speed = 0;
			}
			SpriteObject sprite = new SpriteObject(Target.PositionX + num, Target.PositionY - Target.OffsetY);
			sprite.Speed = speed;
			Effects.PushBack(sprite);
		}
		if (Ticks == 5)
		{
			int num2 = 40;
			if (Mode == 2)
			{
				num2 = -40;
			}
			int num3 = -150;
			int speed2 = 2;
			if (Mode == 2)
			{
				num3 = 150;
				speed2 = 0;
			}
			SpriteObject sprite2 = new SpriteObject(Target.PositionX + num2, Target.PositionY - Target.OffsetY);
			sprite2.Speed = Mode;
			Effects.PushBack(sprite2);
			sprite2 = new SpriteObject(Target.PositionX - num2 + num3, Target.PositionY - Target.OffsetY);
			sprite2.Speed = speed2;
			Effects.PushBack(sprite2);
		}
		if (Ticks == 10)
		{
			int num4 = 15;
			if (Mode == 2)
			{
				num4 = -15;
			}
			SpriteObject sprite3 = new SpriteObject(Target.PositionX + num4, Target.PositionY - Target.OffsetY - 45);
			sprite3.Speed = Mode;
			Effects.PushBack(sprite3);
			sprite3 = new SpriteObject(Target.PositionX + num4, Target.PositionY - Target.OffsetY + 45);
			sprite3.Speed = Mode;
			Effects.PushBack(sprite3);
			int num5 = -150;
			int num6 = 2;
			if (Mode == 2)
			{
				num5 = 150;
				num6 = 0;
			}
			sprite3 = new SpriteObject(Target.PositionX - num4 + num5, Target.PositionY - Target.OffsetY - 45);
			sprite3.Speed = num6;
			Effects.PushBack(sprite3);
			sprite3 = new SpriteObject(Target.PositionX - num4 + num5, Target.PositionY - Target.OffsetY + 45);
			sprite3.Speed = num6;
			Effects.PushBack(sprite3);
		}
		if (Ticks == 22 || Ticks == 25)
		{
			if (SoundEnabled)
			{
				AudioManager.PlayEffectSlotShifted(4, AudioManager.MusicVolume);
			}
		}
		// From tick 18, every third tick consumes one LastCollision entry through SpawnIndex. Null
		// entries and actors that Find cannot locate still use up their index.
		if (Ticks >= 18)
		{
			if (Ticks % 3 == 0)
			{
				if (SpawnIndex < LastCollision.CountNullSafe())
				{
					Point3D point = (Point3D)LastCollision.LookupAt(SpawnIndex);
					SpawnIndex++;
					if (point != null)
					{
						Actor3 actor = Actor3.Find(point.Identifier, point.Level);
						if (actor != null)
						{
							// side becomes 2 when the actor is to the right of Target, and stays 0
							// otherwise.
							sbyte side = 0;
							if (Target.PositionX < actor.PositionX)
							{
								side = 2;
							}
							int num7 = 12;
							if (Mode == 0)
							{
								num7 = -12;
							}
							int num8 = 5;
							int num9 = -150;
							int num10 = 2;
							if (side == 2)
							{
								num9 = 150;
								num10 = 0;
							}
							GameScreen.FireSkillShot(13, num8, Target.PositionX + num7, Target.PositionY - Target.OffsetY - Target.Size / 3 * 2 + 10, actor.Identifier, actor.Kind, side, Leader);
							// The second shot starts from the twin position 150 units away and
							// uses the twin's side value.
							GameScreen.FireSkillShot(13, num8, Target.PositionX + num7 + num9, Target.PositionY - Target.OffsetY - Target.Size / 3 * 2 + 10, actor.Identifier, actor.Kind, (sbyte)num10, Leader);
							for (int j = 0; j < Effects.CountNullSafe(); j++)
							{
								SpriteObject effect = (SpriteObject)Effects.LookupAt(j);
								int num11 = -20;
								if (Mode == 2)
								{
									num11 = 20;
								}
								GameScreen.FireSkillShot(13, num8, effect.X + num7 + num11, effect.Y - Target.Size / 2, actor.Identifier, actor.Kind, (sbyte)effect.Speed, Leader);
							}
						}
					}
				}
				else if (!GameClient.IsLowGraphics)
				{
					int num12 = -150;
					int speed3 = 2;
					if (Mode == 2)
					{
						num12 = 150;
						speed3 = 0;
					}
					int num13 = 12;
					if (Mode == 0)
					{
						num13 = -12;
					}
					int num14 = 5;
					if (TrigLookup.RandomWithSign(3) == 0)
					{
						// The destination lies Score*120 forward, with random spreads of 20
						// horizontally and 80 vertically.
						int num15 = Target.PositionX + num13 + Score * 120 + TrigLookup.RandomPositiveNonZeroB(20);
						int num16 = Target.PositionY - Target.OffsetY - Target.Size / 3 * 2 + 10 - Target.Size / 2 + TrigLookup.RandomPositiveNonZeroB(80);
						GameScreen.QueueMoveEvent(13, (sbyte)num14, Target.PositionX + num13, Target.PositionY - Target.OffsetY - Target.Size / 3 * 2 + 10, num15, num16, Mode, Leader);
						GameScreen.QueueMoveEvent(13, (sbyte)num14, Target.PositionX - num13 + num12, Target.PositionY - Target.OffsetY - Target.Size / 3 * 2 + 10, num15 + num12, num16, (sbyte)speed3, Leader);
					}
					for (int k = 0; k < Effects.CountNullSafe(); k++)
					{
						SpriteObject effect2 = (SpriteObject)Effects.LookupAt(k);
						if (TrigLookup.RandomWithSign(3) == 0)
						{
							int num17 = -20;
							if (Mode == 2)
							{
								num17 = 20;
							}
							int num18 = effect2.X + num13 + num17 + Score * 120 + TrigLookup.RandomPositiveNonZeroB(20);
							int num19 = effect2.Y - Target.Size / 2 + TrigLookup.RandomPositiveNonZeroB(80);
							GameScreen.QueueMoveEvent(13, (sbyte)num14, effect2.X + num13 + num17 + num12, effect2.Y - Target.Size / 2, num18 + num12, num19, (sbyte)effect2.Speed, Leader);
						}
					}
				}
			}
			// This flag is set on every tick from 18 onward, not only on every third tick.
			SetRandomFlag(15, 5, 10, true);
		}
		// Effects sprites only age here and are never removed. Bullets, read as SpriteObject, are
		// dropped at Age 3, and the m-- keeps the next one from being skipped.
		for (int l = 0; l < Effects.CountNullSafe(); l++)
		{
			((SpriteObject)Effects.LookupAt(l)).Age++;
		}
		for (int m = 0; m < Bullets.CountNullSafe(); m++)
		{
			SpriteObject bullet = (SpriteObject)Bullets.LookupAt(m);
			bullet.Age++;
			if (bullet.Age >= 3)
			{
				Bullets.UnlinkItem(bullet);
				m--;
			}
		}
	}

	/// <summary>
	/// At tick 2 the method creates one agent per collision actor found, aimed from the stage's X,Y
	/// to the actor's mid-body. On every tick each agent drops a trail sprite, with a random Phase
	/// bounded by Shadow.Columns, and advances. On arrival each agent fires at the actor's current
	/// position read through Behavior, so the shot follows any movement by the actor. Spawning
	/// comes after the update loop, so new agents first advance on the next tick.
	/// </summary>
	public void UpdateBursts()
	{
		for (int i = 0; i < Bullets.CountNullSafe(); i++)
		{
			SteeringAgent agent = (SteeringAgent)Bullets.LookupAt(i);
			SpriteObject trail = new SpriteObject(agent.PosX, agent.PosY);
			trail.Phase = TrigLookup.RandomWithSign(Shadow.Columns);
			Effects.PushBack(trail);
			agent.CountAndAdvanceThird();
			if (agent.StepCount >= agent.Stage)
			{
				GameScreen.FireAimedShot(1, 0, agent.Behavior.PositionX + TrigLookup.RandomPositiveNonZeroB(5), agent.Behavior.PositionY - agent.Behavior.Size / 2 + TrigLookup.RandomPositiveNonZeroB(5), Mode, Leader);
				Bullets.UnlinkItem(agent);
				i--;
			}
		}
		for (int j = 0; j < Effects.CountNullSafe(); j++)
		{
			SpriteObject effect = (SpriteObject)Effects.LookupAt(j);
			effect.Age++;
			// Each trail is removed once its Age reaches 2, and the j-- keeps the next trail from
			// being skipped.
			if (effect.Age >= 2)
			{
				Effects.UnlinkItem(effect);
				j--;
			}
		}
		if (Ticks == 2)
		{
			PlaySound(18);
			for (int k = 0; k < LastCollision.CountNullSafe(); k++)
			{
				Point3D point = (Point3D)LastCollision.LookupAt(k);
				if (point == null)
				{
					continue;
				}
				Actor3 actor = Actor3.Find(point.Identifier, point.Level);
				if (actor != null)
				{
					SteeringAgent agent2 = new SteeringAgent();
					int num = actor.PositionX - X;
					int num2 = actor.PositionY - actor.Size / 2 - Y;
					agent2 = ComputeFractionK(num, num2, agent2);
					agent2.Behavior = actor;
					Bullets.PushBack(agent2);
				}
			}
		}
		// The attack ends only after StepLimit, and only once every agent has arrived and been
		// removed.
		if (Ticks >= StepLimit && Bullets.CountNullSafe() == 0)
		{
			OnReset();
		}
	}

	/// <summary>
	/// StepLimit is set to 30 and the sprite sheet is chosen by Priority. Priorities 214 and 273
	/// also set Delay to 0 rather than -1. Mode copies Target.FacingDirection, and the other
	/// methods read it as 0 for one side and 2 for the other.
	/// </summary>
	public void Initialize7()
	{
		Delay = -1;
		StepLimit = 30;
		if (Priority == 182)
		{
			Sprite = new TileSheet(276, 90, 50);
		}
		else if (Priority == 214 || Priority == 273)
		{
			Sprite = new TileSheet(317, 90, 50);
			Delay = 0;
		}
		else
		{
			Sprite = new TileSheet(1, 80, 40);
		}
		Shadow = new TileSheet(27, 24, 32);
		Icon = new TileSheet(8, 40, 47, 40, 47);
		Mode = Target.FacingDirection;
	}

	private void ClearState()
	{
	}

	private void StartStage2()
	{
		StepLimit = 20;
		Y = Target.PositionY;
		Sprite = new TileSheet(200, 54, 70, 40, 52);
		// Nothing in this method clears IsFrozen. Update3 is the method in this class that sets it
		// back to false.
		Target.IsFrozen = true;
		if (SoundEnabled)
		{
			AudioManager.PlayEffectSlotShifted(42, AudioManager.MusicVolume);
		}
		if (Priority == 235)
		{
			Tolerance = 120;
			Shadow = new TileSheet(118, 62, 64);
		}
	}

	private void SpawnEffect(int x, int y)
	{
		SpriteObject effect = new SpriteObject();
		effect.X = x;
		effect.Y = y;
		// The sprite goes into Bullets, the list whose entries AdvanceFrame4 ages and removes at
		// Age 3.
		Bullets.AppendValue(effect);
	}

	public void SetupIntro2()
	{
		StepLimit = -103;
		Tolerance = -16;
		Sprite = new TileSheet(-116, -76, -103);
		Shadow = new TileSheet(37, 77, -12);
		int num = 73;
		// Both sprites sit 73 units above Y, one at X+1 and one at X+54.
		SpriteObject sprite = new SpriteObject(X - -1, Y - num);
		sprite.Phase = TrigLookup.RandomWithSign(4);
		Bullets.AddEndNode(sprite);
		SpriteObject sprite2 = new SpriteObject(X + 54, Y - num);
		sprite2.Phase = TrigLookup.RandomWithSign(0);
		Bullets.PushBack(sprite2);
	}

	public void ShiftToSide()
	{
		Sprite = new TileSheet(196, 15, 15);
		Tolerance = 24;
		StepLimit = 20;
		// The stage moves 6 units up and 20 units toward its facing side: left when Mode is 0,
		// otherwise right.
		Y -= 6;
		if (Mode == 0)
		{
			X -= 20;
		}
		else
		{
			X += 20;
		}
	}

	public void SetDeadline()
	{
		StepLimit = 6;
	}

	public void FollowTarget()
	{
		Tolerance = 12;
		// Y is set once from Target's position and does not track later movement.
		Y = Target.PositionY + 5;
	}

	/// <summary>
	/// From tick 6 through StepLimit, Target gets a random horizontal shake, which is copied into
	/// Rotation. On every third tick the method launches a mirrored pair of agents. Slot 1 pairs
	/// aim at the next collision actor and Slot 0 pairs are decorative. Every agent leaves a trail
	/// in Effects. The end check waits for Effects to empty, and trails keep refilling it while any
	/// agent lives.
	/// </summary>
	public void UpdateAttackPattern3()
	{
		if (Ticks == 4)
		{
			SetRandomFlag(5, 5, 10, true);
		}
		if (Ticks >= 6 && Ticks <= StepLimit)
		{
			if (!IsDead(1) && TrigLookup.RandomWithSign(2) == 0)
			{
				Target.OffsetX = TrigLookup.RandomPositiveNonZeroB(2);
				Rotation = Target.OffsetX;
			}
			if (Ticks % 3 == 0)
			{
				if (SoundEnabled)
				{
					AudioManager.PlayEffectSlotShifted(15, AudioManager.MusicVolume);
				}
				if (SpawnIndex < LastCollision.CountNullSafe())
				{
					Point3D point = (Point3D)LastCollision.LookupAt(SpawnIndex);
					SpawnIndex++;
					if (point != null)
					{
						Actor3 actor = Actor3.Find(point.Identifier, point.Level);
						if (actor != null)
						{
							// The second agent uses -num, which mirrors the first one horizontally
							// about the stage, and it gets the opposite Mode.
							int num = actor.PositionX - X;
							int num2 = actor.PositionY - Target.Size / 2 - Y;
							SteeringAgent agent = new SteeringAgent();
							// Y is shifted by a random amount only for the first ComputeFractionK
							// call and then restored. This keeps the stage's own position
							// unchanged, and the mirrored agent is computed from the unshifted Y.
							int savedY = Y;
							Y += TrigLookup.RandomPositiveNonZeroB(15);
							agent = ComputeFractionK(num, num2, agent);
							Y = savedY;
							agent.Slot = 1;
							agent.ArriveRadius = 5;
							// SpawnIndex has already been incremented, so Phase cycles 1, 2, 3, 0
							// across spawns. For example, SpawnIndex 5 gives Phase 1.
							agent.Phase = SpawnIndex % 4;
							if (Mode == 2)
							{
								agent.Mode = 2;
							}
							else
							{
								agent.Mode = 0;
							}
							Bullets.PushBack(agent);
							SteeringAgent agent2 = new SteeringAgent();
							agent2 = ComputeFractionK(-num, num2, agent2);
							agent2.Slot = 1;
							agent2.ArriveRadius = 5;
							agent2.Phase = SpawnIndex % 4;
							if (Mode == 2)
							{
								agent2.Mode = 0;
							}
							else
							{
								agent2.Mode = 2;
							}
							Bullets.PushBack(agent2);
						}
					}
				}
				else if (!GameClient.IsLowGraphics)
				{
					// The decorative branch also advances SpawnIndex so that Phase keeps cycling.
					SpawnIndex++;
					int x = Score * 140 + TrigLookup.RandomPositiveNonZeroB(20);
					int y = TrigLookup.RandomPositiveNonZeroB(80);
					SteeringAgent agent3 = new SteeringAgent();
					int savedY2 = Y;
					Y += TrigLookup.RandomPositiveNonZeroB(15);
					agent3 = ComputeFractionK(x, y, agent3);
					Y = savedY2;
					agent3.Slot = 0;
					agent3.ArriveRadius = 5;
					agent3.Phase = SpawnIndex % 4;
					if (Mode == 2)
					{
						agent3.Mode = 2;
					}
					else
					{
						agent3.Mode = 0;
					}
					Bullets.PushBack(agent3);
					SteeringAgent agent4 = new SteeringAgent();
					agent4.Slot = 0;
					agent4.ArriveRadius = 5;
					agent4.Phase = SpawnIndex % 4;
					agent4 = ComputeFractionK(-x, y, agent4);
					if (Mode == 2)
					{
						agent4.Mode = 0;
					}
					else
					{
						agent4.Mode = 2;
					}
					Bullets.PushBack(agent4);
				}
			}
		}
		if (Ticks >= StepLimit && Effects.CountNullSafe() == 0)
		{
			if (!IsDead(1))
			{
				Target.OffsetX = 0;
			}
			OnReset();
		}
		for (int i = 0; i < Effects.CountNullSafe(); i++)
		{
			SpriteObject effect = (SpriteObject)Effects.LookupAt(i);
			effect.Age++;
			// Trails expire after Overlay.Columns ticks of age.
			if (effect.Age >= Overlay.Columns)
			{
				Effects.UnlinkItem(effect);
				i--;
			}
		}
		for (int j = 0; j < Bullets.CountNullSafe(); j++)
		{
			SteeringAgent agent5 = (SteeringAgent)Bullets.LookupAt(j);
			agent5.CountAndAdvanceThird();
			SpriteObject trail = new SpriteObject(agent5.PosX, agent5.PosY);
			trail.Phase = agent5.Phase;
			trail.Size = agent5.Mode;
			Effects.PushBack(trail);
			// The == comparison means Slot 1 agents fire only on their exact arrival step. Every
			// agent then lives ArriveRadius more steps for its trail. With Stage 8 it fires at
			// step 8 and is removed at step 13.
			if (agent5.StepCount == agent5.Stage && agent5.Slot == 1)
			{
				GameScreen.FireAimedShot(35, 0, agent5.PosX, agent5.PosY, Mode, Leader);
				int kind = 0;
				GameScreen.FireAimedShot(108, kind, agent5.PosX, agent5.PosY, Mode, Leader);
			}
			if (agent5.StepCount >= agent5.Stage + agent5.ArriveRadius)
			{
				Bullets.UnlinkItem(agent5);
				j--;
			}
		}
	}

	/// <summary>
	/// A fan of five agents leaves from anchorX, 30*Score ahead of X, toward ClipLeft,ClipTop.
	/// Pairs are added at vertical offsets of ±14 on tick 2 and ±8 on tick 4, and a centre agent on
	/// tick 6. The sound plays on every tick from tick 2.
	/// </summary>
	public void FireVolley2()
	{
		if (Ticks >= 2 && SoundEnabled)
		{
			AudioManager.PlayEffectSlotShifted(13, AudioManager.MusicVolume);
		}
		anchorX = X + 30 * Score;
		int num = anchorX - X;
		if (Ticks == 2)
		{
			Bullets.PushBack(ComputeFractionF(num, -14, new SteeringAgent(), anchorX, Y, ClipLeft, ClipTop));
			Bullets.PushBack(ComputeFractionF(num, 14, new SteeringAgent(), anchorX, Y, ClipLeft, ClipTop));
		}
		if (Ticks == 4)
		{
			Bullets.PushBack(ComputeFractionF(num, -8, new SteeringAgent(), anchorX, Y, ClipLeft, ClipTop));
			Bullets.PushBack(ComputeFractionF(num, 8, new SteeringAgent(), anchorX, Y, ClipLeft, ClipTop));
		}
		if (Ticks == 6)
		{
			Bullets.PushBack(ComputeFractionF(num, 0, new SteeringAgent(), anchorX, Y, ClipLeft, ClipTop));
		}
		for (int i = 0; i < Bullets.CountNullSafe(); i++)
		{
			SteeringAgent agent = (SteeringAgent)Bullets.LookupAt(i);
			agent.CountAndAdvanceThird();
			// Only the agent at index 0 fires, and only on the step where its StepCount equals
			// Stage.
			if (i == 0 & (agent.StepCount == agent.Stage))
			{
				GameScreen.FireAimedShot(19, 0, agent.TargetX, agent.TargetY, Mode, Leader);
				GameScreen.FireAimedShot(108, 7, agent.TargetX, agent.TargetY, Mode, Leader);
			}
			// Agents remain for 25 steps past arrival before their slot is deleted. The i-- keeps
			// the next agent from being skipped.
			if (agent.StepCount >= agent.Stage + 25)
			{
				Bullets.DeleteSlot(i);
				i--;
			}
		}
		if (Ticks >= StepLimit && Bullets.CountNullSafe() == 0)
		{
			// A last shot lands on ClipLeft,ClipTop once every agent has been removed.
			GameScreen.FireAimedShot(1, 0, ClipLeft, ClipTop, Mode, Leader);
			OnReset();
		}
	}
}
