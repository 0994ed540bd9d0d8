public partial class BattleStage : ActorBase2
{
	public void Setup()
	{
		// Sets the sprite sheets and a 36-tick spawn window, plays the opening effect, fires the
		// launch shot and places the stage beside the caster.
		Sprite = new TileSheet(165, 27, 50);
		Shadow = new TileSheet(167, 78, 22);
		Icon = new TileSheet(166, 50, 60);
		StepLimit = 36;
		Tolerance = 12;
		if (SoundEnabled)
		{
			AudioManager.PlayEffectSlotShifted(8, AudioManager.MusicVolume);
		}
		GameScreen.FireAimedShot(30, 0, X, Y, 500, Mode, Leader);
		int num = -15;
		// anchorX is taken before X shifts, so with Mode 2 the anchor sits 63 left of the original
		// X while X itself moves 15 right.
		anchorX = X + 15;
		anchorY = Target.PositionY - 22;
		if (Mode == 2)
		{
			num = 15;
			anchorX = X - 63;
		}
		X += num;
		Y -= 5;
	}
	public void UpdateAttacks2()
	{
		if (!IsDead(1))
		{
			// While alive, X is pinned 20 to the side of anchorX, chosen by the target's facing.
			if (Target.Mode == 0)
			{
				X = anchorX - 20;
			}
			else
			{
				X = anchorX + 20;
			}
		}
		// Spawns run every third tick up to StepLimit: from tick 6 for priorities 55 and 31,
		// otherwise from tick 12, so a limit of 36 gives ticks 12, 15, …, 36.
		if (Ticks > 5 && (Priority == 55 || Priority == 31 || Ticks >= 10) && Ticks % 3 == 0 && Ticks <= StepLimit)
		{
			if (SpawnIndex < LastCollision.CountNullSafe())
			{
				Point3D point = (Point3D)LastCollision.LookupAt(SpawnIndex);
				// The index advances even when the entry is null or no actor is found, so such
				// slots use up a spawn tick.
				SpawnIndex++;
				if (point != null)
				{
					Actor3 actor = Actor3.Find(point.Identifier, point.Level);
					if (actor != null)
					{
						int num = actor.Size / 2;
						if (Priority == 56 || Priority == 191 || Priority == 223)
						{
							// Priorities 56, 191 and 223 aim above the actor's head instead of at
							// its middle.
							num = actor.Size + 20;
						}
						int x = actor.PositionX - X;
						int y = actor.PositionY - num - Y;
						SteeringAgent agent = new SteeringAgent();
						agent = ComputeFractionK(x, y, agent);
						agent.Behavior = actor;
						Bullets.PushBack(agent);
					}
				}
			}
			else if (Priority == 223 && !GameClient.IsLowGraphics)
			{
				int x2 = TrigLookup.RandomPositiveNonZeroB(100);
				int num2 = -50 + TrigLookup.RandomPositiveNonZeroB(60);
				SteeringAgent agent2 = new SteeringAgent();
				agent2 = ComputeFractionK(x2, num2, agent2);
				Bullets.PushBack(agent2);
			}
		}
		for (int num3 = 0; num3 < Bullets.CountNullSafe(); num3++)
		{
			SteeringAgent agent3 = (SteeringAgent)Bullets.LookupAt(num3);
			agent3.CountAndAdvanceThird();
			// Agents still in flight are skipped; only arrived agents fire and are removed.
			if (agent3.StepCount < agent3.Stage)
			{
				continue;
			}
			if (SoundEnabled)
			{
				AudioManager.PlayEffectSlotShifted(19, AudioManager.MusicVolume);
			}
			if (Priority == 31)
			{
				GameScreen.FireAimedShot(38, 0, agent3.PosX, agent3.PosY, Mode, Leader);
			}
			else if (Priority == 55)
			{
				GameScreen.FireAimedShot(41, 0, agent3.PosX, agent3.PosY, Mode, Leader);
			}
			else if (Priority == 56 || Priority == 191 || Priority == 191 || Priority == 223)
			{
				if (SoundEnabled)
				{
					AudioManager.PlayEffectSlotShifted(17, AudioManager.MusicVolume);
				}
				SetRandomFlag(5, 5, 10, true);
				sbyte variant = 0;
				if (Priority == 191)
				{
					variant = 1;
				}
				else if (Priority == 223)
				{
					variant = 2;
				}
				// Randomly spawned agents have no Behavior, so they burst at their own position.
				if (agent3.Behavior == null)
				{
					GameScreen.FireAimedShot(39, variant, agent3.PosX, agent3.PosY, Mode, Leader);
				}
				else
				{
					GameScreen.FireSkillShot(39, variant, agent3.Behavior.PositionX, agent3.Behavior.PositionY - agent3.Behavior.Size - 20, agent3.Behavior.Identifier, agent3.Behavior.Group, 0, Leader);
				}
			}
			GameScreen.FireAimedShot(93, 1, agent3.PosX, agent3.PosY, Mode, Leader);
			Bullets.UnlinkItem(agent3);
			// Removal shifts later items down one place, so the index steps back to avoid skipping
			// the next agent.
			num3--;
		}
		if (Ticks > StepLimit && Bullets.CountNullSafe() == 0)
		{
			OnReset();
		}
	}
	public void ResetToPlayer()
	{
		Y = Target.PositionY;
		StepLimit = 12;
	}
	public void EnterSecondPhase()
	{
		StepLimit = 26;
		Sprite = new TileSheet(426, 2);
		Delay = -1;
	}
}
