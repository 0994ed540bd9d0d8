/*
 * Runs the per-tick attack sequences of a BattleStage effect. Each routine reads Ticks and works
 * through the Bullets list. It advances SteeringAgent or SpriteObject entries, fires effects
 * through GameScreen.FireAimedShot at set ticks, and applies target states to the actors found
 * from LastCollision entries. Mode mirrors offsets and velocities horizontally. ClipLeft and
 * ClipTop hold the aim point, and OnReset ends a sequence once Ticks reaches StepLimit or the work
 * list empties. ProcessTick also spawns a second BattleStage with StageNumber 1008 that is given
 * the same Bullets and only waits for its own StepLimit of 55.
 */
using UnityEngine;

public partial class BattleStage : ActorBase2
{
	/// <summary>
	/// Picks the sprite and nudges X by Mode: Mode 0 moves 3 left, any other Mode moves 8 right.
	/// </summary>
	private void Initialize5()
	{
		base.Sprite = new TileSheet(-70, 32, 89);
		if (this.Mode == 0)
		{
			base.X -= 3;
		}
		else
		{
			base.X += 8;
		}
		base.Y += 0;
		base.StepLimit = 122;
		base.Tolerance = -115;
	}

	private void UpdateAttacks()
	{
		// Advances each agent one step. An agent whose StepCount has reached its Stage fires at
		// its target point, hits its Behavior actor if it has one, and is unlinked. The i-- keeps
		// the next item, which slides into index i, from being skipped.
		for (int i = 0; i < this.Bullets.CountNullSafe(); i++)
		{
			SteeringAgent agent = (SteeringAgent)this.Bullets.LookupAt(i);
			agent.CountAndAdvanceThird();
			if (agent.StepCount >= agent.Stage)
			{
				GameScreen.FireAimedShot(103, 0, agent.TargetX, agent.TargetY, this.Mode, this.Leader);
				if (agent.Behavior != null)
				{
					this.ApplyTargetState(2, agent.Behavior);
					// Aims at the actor's middle height, PositionY minus half its Size.
					GameScreen.FireAimedShot(8, 0, agent.Behavior.PositionX, agent.Behavior.PositionY - agent.Behavior.Size / 2, this.Mode, agent.Behavior);
				}
				this.Bullets.UnlinkItem(agent);
				i--;
			}
		}
		// Targets are chosen once, at tick 9, and only if IsDead(2) is false.
		if (this.Ticks == 9 && !this.IsDead(2))
		{
			// With two or more collision entries, one agent per actor found gets a fixed 25-tick
			// limit. With zero or one entry, a single agent goes to Target2.
			if (this.LastCollision.CountNullSafe() > 1)
			{
				this.StepLimit = 25;
				for (int i = 0; i < this.LastCollision.CountNullSafe(); i++)
				{
					Point3D entry = (Point3D)this.LastCollision.LookupAt(i);
					if (entry != null)
					{
						Actor3 actor = Actor3.Find(entry.Identifier, entry.Level);
						if (actor != null)
						{
							SteeringAgent newAgent = new SteeringAgent();
							int dx = actor.PositionX - this.X;
							int dy = actor.PositionY - this.Y;
							newAgent = this.ComputeFractionF(dx, dy, newAgent, this.X, this.Y, actor.PositionX, actor.PositionY);
							newAgent.Slot = this.Mode;
							newAgent.Behavior = actor;
							this.Bullets.PushBack(newAgent);
						}
					}
				}
			}
			else
			{
				// The aim point sits 10 px to Target2's right for Mode 0 and 10 px to its left
				// otherwise, and 5 px below its PositionY.
				if (this.Mode == 0)
				{
					this.ClipLeft = this.Target2.PositionX + 10;
				}
				else
				{
					this.ClipLeft = this.Target2.PositionX - 10;
				}
				this.ClipTop = this.Target2.PositionY + 5;
				int dx = this.ClipLeft - this.X;
				int dy = this.ClipTop - this.Y;
				SteeringAgent newAgent = new SteeringAgent();
				newAgent = this.ComputeFractionK(dx, dy, newAgent);
				newAgent.Slot = this.Mode;
				newAgent.Behavior = this.Target2;
				this.Bullets.PushBack(newAgent);
				// The sequence ends 15 ticks after the agent's travel stage. For example, a Stage
				// of 12 gives StepLimit 27.
				this.StepLimit = 15 + newAgent.Stage;
			}
		}
		if (this.Ticks >= this.StepLimit)
		{
			this.OnReset();
		}
	}

	private void ProcessTick()
	{
		// The unlocked branch strikes every 8 ticks (14 to 54, six hits) with a stronger shake.
		// The locked branch below strikes every 6 ticks (12 to 48, seven hits).
		if (this.IsUnlocked())
		{
			// A 1008 stage is the spawned follower. It does nothing but wait for its StepLimit.
			if (this.StageNumber == 1008)
			{
				if (this.Ticks >= this.StepLimit)
				{
					this.OnReset();
				}
				return;
			}
			if (this.Ticks == 8)
			{
				this.PlaySound(10);
			}
			else if (this.Ticks == 14 || this.Ticks == 22 || this.Ticks == 30 || this.Ticks == 38 || this.Ticks == 46 || this.Ticks == 54)
			{
				this.PlaySound(51);
				TileMap.ShakeTicks = 6;
				if (this.LastCollision != null)
				{
					// Only the first four collision entries are struck, and only actors that are
					// not removed, still have hit points and are not IsVisible.
					for (int i = 0; i < this.LastCollision.CountNullSafe() && i < 4; i++)
					{
						Point3D entry = (Point3D)this.LastCollision.LookupAt(i);
						if (entry != null)
						{
							Actor3 actor = Actor3.Find(entry.Identifier, entry.Level);
							if (actor != null && !actor.IsRemoved && actor.HitPoints > 0 && !actor.IsVisible)
							{
								this.ApplyTargetState(2, actor);
								actor.ShakeOffsetY = -2;
							}
						}
					}
				}
			}
			// At ticks 22 and 46 this runs after the hit branch, so the shake of 14 replaces the 6
			// set there.
			if (this.Ticks == 22 || this.Ticks == 34 || this.Ticks == 46)
			{
				this.PlaySound(14);
				this.PlaySound(18);
				TileMap.ShakeTicks = 14;
			}
			// HasSpawned limits this to one follower, created on the first tick at or after 10. It
			// starts 4 px below the aim point, and an unset Target falls back to
			// GameScreen.Player.
			if (this.Ticks >= 10 && !this.HasSpawned)
			{
				this.HasSpawned = true;
				BattleStage stage = new BattleStage();
				stage.Priority = 4018;
				stage.StageNumber = 1008;
				stage.Delay = -1;
				stage.X = this.ClipLeft;
				stage.Y = this.ClipTop + 4;
				stage.ClipLeft = this.ClipLeft;
				stage.ClipTop = this.ClipTop + 4;
				stage.Mode = this.Mode;
				stage.Target = ((this.Target == null) ? GameScreen.Player : this.Target);
				stage.Target2 = this.Target2;
				stage.Bullets = this.Bullets;
				// The unlocked follower gets an empty Effects list, unlike the locked branch,
				// which fills it from SegmentTemplates.
				stage.Effects = new ObjectList();
				stage.Arena = this.Arena;
				stage.Defeated = true;
				stage.Ticks = 0;
				stage.StepLimit = 55;
				GameScreen.EffectList.PushBack(stage);
			}
			if (this.Effects != null)
			{
				for (int j = 0; j < this.Effects.CountNullSafe(); j++)
				{
					SpriteObject sprite = (SpriteObject)this.Effects.LookupAt(j);
					// Once Ticks has passed both BoostAge and MaxAge, an effect is hidden and its
					// Age holds how many ticks past MaxAge it is.
					if (sprite != null && this.Ticks >= sprite.BoostAge && this.Ticks >= sprite.MaxAge)
					{
						sprite.IsHidden = true;
						sprite.Age = this.Ticks - sprite.MaxAge;
					}
				}
			}
			if (this.Bullets != null)
			{
				for (int j = 0; j < this.Bullets.CountNullSafe(); j++)
				{
					SpriteObject sprite2 = (SpriteObject)this.Bullets.LookupAt(j);
					if (sprite2 != null && this.Ticks >= sprite2.BoostAge && this.Ticks < sprite2.MaxAge)
					{
						sprite2.Age++;
						// The bob angle is (Age + Phase*8)*24 mod 360, so each Phase step shifts
						// it by 192 degrees. Age 1 and Phase 0 gives 24 degrees. The scaled sine
						// is added to the base height kept in Rotation.
						int wave = TrigLookup.SineLookupDegrees((sprite2.Age + sprite2.Phase * 8) * 24 % 360) * 2 >> 10;
						sprite2.Y = sprite2.Rotation + wave;
					}
				}
			}
			// From tick 55 onward every collision actor's shake offset is cleared on each tick,
			// not just the first four.
			if (this.Ticks >= 55 && this.LastCollision != null)
			{
				for (int j = 0; j < this.LastCollision.CountNullSafe(); j++)
				{
					Point3D entry2 = (Point3D)this.LastCollision.LookupAt(j);
					if (entry2 != null)
					{
						Actor3 actor2 = Actor3.Find(entry2.Identifier, entry2.Level);
						if (actor2 != null)
						{
							actor2.ShakeOffsetY = 0;
						}
					}
				}
			}
			if (this.Ticks >= this.StepLimit)
			{
				this.OnReset();
			}
			return;
		}
		if (this.StageNumber == 1008)
		{
			if (this.Ticks >= this.StepLimit)
			{
				this.OnReset();
			}
			return;
		}
		if (this.Ticks == 8)
		{
			this.PlaySound(10);
		}
		else if (this.Ticks == 12 || this.Ticks == 18 || this.Ticks == 24 || this.Ticks == 30 || this.Ticks == 36 || this.Ticks == 42 || this.Ticks == 48)
		{
			this.PlaySound(51);
			TileMap.ShakeTicks = 4;
			if (this.LastCollision != null)
			{
				for (int i = 0; i < this.LastCollision.CountNullSafe() && i < 4; i++)
				{
					Point3D entry = (Point3D)this.LastCollision.LookupAt(i);
					if (entry != null)
					{
						Actor3 actor = Actor3.Find(entry.Identifier, entry.Level);
						if (actor != null && !actor.IsRemoved && actor.HitPoints > 0 && !actor.IsVisible)
						{
							this.ApplyTargetState(2, actor);
							actor.ShakeOffsetY = -3;
						}
					}
				}
			}
		}
		if (this.Ticks >= 10 && !this.HasSpawned)
		{
			this.HasSpawned = true;
			int spawnX = this.ClipLeft;
			int spawnY = this.ClipTop + 4;
			BattleStage stage2 = new BattleStage();
			stage2.Priority = 4018;
			stage2.StageNumber = 1008;
			stage2.Delay = -1;
			stage2.X = spawnX;
			stage2.Y = spawnY;
			stage2.ClipLeft = spawnX;
			stage2.ClipTop = spawnY;
			stage2.Mode = this.Mode;
			stage2.Target = ((this.Target == null) ? GameScreen.Player : this.Target);
			stage2.Target2 = this.Target2;
			stage2.Bullets = this.Bullets;
			stage2.Effects = new ObjectList();
			// Each segment copies one template row. Columns 0 and 1 get a small random addition,
			// and columns 2 to 4 are copied as they are.
			for (int j = 0; j < BattleStage.SegmentTemplates.Length; j++)
			{
				SpriteObject segment = new SpriteObject();
				segment.SheetIndex = BattleStage.SegmentTemplates[j][0] + TrigLookup.RandomPositiveNonZeroB(4);
				segment.Loops = BattleStage.SegmentTemplates[j][1] + TrigLookup.RandomPositiveNonZeroB(2);
				segment.Size = BattleStage.SegmentTemplates[j][2];
				segment.Phase = BattleStage.SegmentTemplates[j][3];
				segment.BoostAge = BattleStage.SegmentTemplates[j][4];
				stage2.Effects.PushBack(segment);
			}
			stage2.Ticks = 0;
			stage2.StepLimit = 55;
			GameScreen.EffectList.PushBack(stage2);
		}
		if (this.Effects != null)
		{
			for (int k = 0; k < this.Effects.CountNullSafe(); k++)
			{
				SpriteObject sprite3 = (SpriteObject)this.Effects.LookupAt(k);
				if (sprite3 != null && this.Ticks >= sprite3.BoostAge && this.Ticks >= sprite3.MaxAge)
				{
					sprite3.IsHidden = true;
					sprite3.Age = this.Ticks - sprite3.MaxAge;
				}
			}
		}
		if (this.Bullets != null)
		{
			for (int k = 0; k < this.Bullets.CountNullSafe(); k++)
			{
				SpriteObject sprite4 = (SpriteObject)this.Bullets.LookupAt(k);
				if (sprite4 != null && this.Ticks >= sprite4.BoostAge && this.Ticks < sprite4.MaxAge)
				{
					sprite4.Age++;
					int wave2 = TrigLookup.SineLookupDegrees((sprite4.Age + sprite4.Phase * 8) * 24 % 360) * 2 >> 10;
					sprite4.Y = sprite4.Rotation + wave2;
				}
			}
		}
		if (this.Ticks >= 55 && this.LastCollision != null)
		{
			for (int k = 0; k < this.LastCollision.CountNullSafe(); k++)
			{
				Point3D entry3 = (Point3D)this.LastCollision.LookupAt(k);
				if (entry3 != null)
				{
					Actor3 actor3 = Actor3.Find(entry3.Identifier, entry3.Level);
					if (actor3 != null)
					{
						actor3.ShakeOffsetY = 0;
					}
				}
			}
		}
		if (this.Ticks >= this.StepLimit)
		{
			this.OnReset();
		}
	}

	public void FireShots()
	{
		// Ticks 0 and 1 are skipped entirely, so neither the bullets nor the empty-list check run
		// until tick 2.
		if (this.Ticks <= 1)
		{
			return;
		}
		for (int i = 0; i < this.Bullets.CountNullSafe(); i++)
		{
			SteeringAgent agent = (SteeringAgent)this.Bullets.LookupAt(i);
			agent.CountAndAdvanceThird();
			if (agent.StepCount >= agent.Stage)
			{
				if (this.SoundEnabled)
				{
					AudioManager.PlayEffectSlotShifted(19, AudioManager.MusicVolume);
				}
				this.ApplyTargetState(1, this.Target2);
				sbyte invert = 0;
				// Priority selects an extra shot. Priorities 53 and 163 also set invert to 1,
				// which is passed to the shared shot 6 below. Other priorities keep 0.
				if (this.Priority == 9)
				{
					GameScreen.FireAimedShot(3, 0, this.ClipLeft, this.ClipTop, this.Mode, this.Leader);
				}
				else if (this.Priority == 53)
				{
					GameScreen.FireAimedShot(38, 1, this.ClipLeft, this.ClipTop, this.Mode, this.Leader);
					invert = 1;
				}
				else if (this.Priority == 163)
				{
					if (this.SoundEnabled)
					{
						AudioManager.PlayEffectSlotShifted(17, AudioManager.MusicVolume);
					}
					this.SetRandomFlag(5, 5, 10, true);
					GameScreen.FireAimedShot(42, 0, this.ClipLeft, this.ClipTop, this.Mode, this.Leader);
					invert = 1;
				}
				GameScreen.FireAimedShot(6, invert, this.ClipLeft, this.ClipTop, this.Mode, this.Leader);
				GameScreen.FireAimedShot(93, 1, this.ClipLeft, this.ClipTop, this.Mode, this.Leader);
				this.Bullets.UnlinkItem(agent);
				i--;
			}
		}
		// Checked after the loop on every tick, so a Bullets list that is already empty at tick 2
		// resets the stage at once.
		if (this.Bullets.CountNullSafe() == 0)
		{
			this.OnReset();
		}
	}

	public void RunBurstPattern()
	{
		if (this.Ticks == 1)
		{
			// Each row holds an x offset, a y offset and the shot variant for one mirrored pair in
			// the burst below.
			this.Offsets = new int[][]
			{
				new int[]
				{
					34,
					-30,
					1
				},
				new int[]
				{
					67,
					-44,
					1
				},
				new int[]
				{
					100,
					-42,
					2
				},
				new int[]
				{
					126,
					-17,
					1
				}
			};
		}
		if (this.Ticks == 10 && !this.IsDead(3))
		{
			int dx = this.ClipLeft - this.X;
			// The aim point is 50 px above Target2's top, that is ClipTop minus its Size minus 50,
			// measured from this stage. The angle to it picks the sprite index stored in Friction.
			int dy = this.ClipTop - this.Target2.Size - this.Y - 50;
			this.ComputeFractionK(dx, dy, null);
			int angle = TrigLookup.ArcTangentQuadrant10(dx, dy);
			this.Friction = this.LookupSpriteIndexB(angle);
			// Pushes the burst 10 ticks later.
			this.StepLimit += 10;
		}
		// An exact match, so the impact runs on one tick only. It hits each collision actor with
		// up to 10 px of random jitter and stops all motion.
		if (this.Ticks == this.StepLimit)
		{
			this.SetRandomFlag(5, 5, 10, true);
			GameScreen.FireAimedShot(120, 0, this.X, this.Y, this.Mode, this.Leader);
			for (int i = 0; i < this.LastCollision.CountNullSafe(); i++)
			{
				Point3D entry = (Point3D)this.LastCollision.LookupAt(i);
				if (entry != null)
				{
					Actor3 actor = Actor3.Find(entry.Identifier, entry.Level);
					if (actor != null)
					{
						GameScreen.FireAimedShot(93, 2, actor.PositionX + TrigLookup.RandomPositiveNonZeroB(10), actor.PositionY - actor.Size + TrigLookup.RandomPositiveNonZeroB(10), this.Mode, this.Leader);
					}
				}
			}
			this.SpawnIndex = 0;
			base.DeltaX = 0;
			base.DeltaY = 0;
		}
		// After the impact, each odd tick emits one offset row as a left and right mirrored pair.
		// With StepLimit 20 the rows fire at ticks 21, 23, 25 and 27, and the stage resets at 27.
		// Low graphics skips the shots but still advances SpawnIndex.
		if (this.Ticks > this.StepLimit && this.Ticks % 2 == 1)
		{
			if (!GameClient.IsLowGraphics)
			{
				for (int j = 0; j < 2; j++)
				{
					GameScreen.FireAimedShot(120, this.Offsets[this.SpawnIndex][2], this.X + this.Offsets[this.SpawnIndex][0] * ((j == 0) ? 1 : -1), this.Y + this.Offsets[this.SpawnIndex][1], this.Mode, this.Leader);
				}
			}
			this.SpawnIndex++;
			if (this.SpawnIndex >= this.Offsets.Length)
			{
				this.OnReset();
			}
		}
	}

	public void StepSpawnWave()
	{
		// Every entry ages by one tick on each call, whatever its state.
		for (int i = 0; i < this.Bullets.CountNullSafe(); i++)
		{
			((SpriteObject)this.Bullets.LookupAt(i)).Age++;
		}
		if (this.Ticks == 6)
		{
			this.PlaySound(33);
			this.SetRandomFlag(3, 5, 10, false);
			// At tick 6, with two or more collision entries, each actor found is hit at its middle
			// height. Otherwise only the aim point and Target2 are hit.
			if (this.LastCollision.CountNullSafe() > 1)
			{
				for (int i = 0; i < this.LastCollision.CountNullSafe(); i++)
				{
					Point3D entry = (Point3D)this.LastCollision.LookupAt(i);
					if (entry != null)
					{
						Actor3 actor = Actor3.Find(entry.Identifier, entry.Level);
						if (actor != null)
						{
							GameScreen.FireAimedShot(8, 0, actor.PositionX, actor.PositionY - actor.Size / 2, this.Mode, this.Leader);
							this.ApplyTargetState(1, actor);
						}
					}
				}
			}
			else
			{
				GameScreen.FireAimedShot(8, 0, this.ClipLeft, this.ClipTop, this.Mode, this.Leader);
				this.ApplyTargetState(1, this.Target2);
			}
		}
		if (this.Ticks >= this.StepLimit)
		{
			this.OnReset();
		}
	}

	public void ConfigureLaunch()
	{
		// The launch lasts 5 ticks. Priorities 143 and 149 swap the default sprite.
		this.StepLimit = 5;
		base.Sprite = new TileSheet(120, 50, 25);
		if (this.Priority == 143)
		{
			base.Sprite = new TileSheet(2, 53, 29);
		}
		if (this.Priority == 149)
		{
			base.Sprite = new TileSheet(68, 28, 44);
		}
		base.Direction = 1;
		// Mode 0 starts 10 px left and moves 8 px left per step, and any other Mode mirrors both.
		if (this.Mode == 0)
		{
			base.X -= 10;
		}
		else
		{
			base.X += 10;
		}
		if (this.Mode == 0)
		{
			base.DeltaX = -8;
		}
		else
		{
			base.DeltaX = 8;
		}
	}

	public void UpdateBehavior4()
	{
		// The reset check does not return, so the rest of this method still runs on that tick.
		// Unless IsDead(1), the Target's controller is put back to state 0 first.
		if ((this.Ticks >= this.StepLimit && this.Bullets.CountNullSafe() == 0) || this.IsDead(3))
		{
			if (!this.IsDead(1) && this.Target.Controller != null)
			{
				this.Target.Controller.SetState(0);
			}
			this.OnReset();
		}
		if (this.Ticks == 2 || this.Ticks == 12 || this.Ticks == 22)
		{
			this.PlaySound(19);
		}
		// At tick 2 the Target is held and a phase 0 agent leaves this stage for Target2's middle
		// height.
		if (this.Ticks == 2)
		{
			this.SetRandomFlag(3, 5, 10, false);
			this.Target.IsHeld = true;
			if (this.Target.Controller != null)
			{
				this.Target.Controller.SetState(1);
			}
			SteeringAgent agent = new SteeringAgent();
			int dx = this.Target2.PositionX - this.X;
			int dy = this.Target2.PositionY - this.Target2.Size / 2 - this.Y;
			agent.Behavior = this.Target2;
			agent = this.ComputeFractionK(dx, dy, agent);
			agent.Phase = 0;
			agent.Slot = this.Mode;
			this.Bullets.PushBack(agent);
		}
		// Agents move through three phases. Phase 0 is replaced after 8 steps by phase 1, which
		// starts from its position toward Target2 with Slot mirrored (2 for Mode 0, 0 otherwise).
		// Phase 1 is replaced after 22 steps by phase 2, which returns to this stage.
		for (int i = 0; i < this.Bullets.CountNullSafe(); i++)
		{
			SteeringAgent current = (SteeringAgent)this.Bullets.LookupAt(i);
			current.CountAndAdvanceThird();
			if (current.StepCount >= current.Stage)
			{
				// Only the returning phase 2 agent releases the Target and restores its controller
				// state when it arrives.
				if (current.Phase == 2U)
				{
					this.Target.IsHeld = false;
					if (this.Target.Controller != null)
					{
						this.Target.Controller.SetState(0);
					}
					this.Bullets.UnlinkItem(current);
					i--;
				}
				else if (current.StepCount == current.Stage)
				{
					GameScreen.FireAimedShot(8, 0, this.ClipLeft, this.ClipTop, this.Mode, this.Leader);
					this.ApplyTargetState(1, this.Target2);
				}
			}
			if (current.Phase == 0U && current.StepCount >= 8)
			{
				SteeringAgent outgoing = new SteeringAgent();
				int dx2 = this.Target2.PositionX - current.PosX;
				int dy2 = this.Target2.PositionY - this.Target2.Size / 2 - current.PosY;
				outgoing.Behavior = this.Target2;
				outgoing = this.ComputeFractionF(dx2, dy2, outgoing, current.PosX, current.PosY, this.Target2.PositionX, this.Target2.PositionY - this.Target2.Size / 2);
				outgoing.Phase = 1;
				outgoing.Slot = ((this.Mode == 0) ? 2 : 0);
				this.Bullets.PushBack(outgoing);
				this.Bullets.UnlinkItem(current);
				i--;
			}
			else if (current.StepCount >= 22 && current.Phase == 1U)
			{
				// Tolerance is raised to 20 when the return leg begins.
				base.Tolerance = 20;
				SteeringAgent returning = new SteeringAgent();
				int dx3 = this.X - current.PosX;
				int dy3 = this.Y - current.PosY;
				returning = this.ComputeFractionF(dx3, dy3, returning, current.PosX, current.PosY, this.X, this.Y);
				returning.Phase = 2;
				returning.Slot = this.Mode;
				this.Bullets.PushBack(returning);
				this.Bullets.UnlinkItem(current);
				i--;
			}
		}
	}
}
