/*
 * Runs several tick-driven battle sequences for one actor. Each update method compares Ticks
 * against fixed values to place the actor, spawn short-lived SpriteObject or SteeringAgent items
 * into Bullets, fire shots through GameScreen.FireAimedShot and play sounds. Once Ticks reaches
 * StepLimit it calls OnReset; some sequences also wait for Bullets to empty. Render2 draws the
 * actor frame and the Bullets and Effects lists, and Mode flips horizontal offsets and velocities
 * between the two facings.
 */
using UnityEngine;

public partial class BattleStage : ActorBase2
{
	/// <summary>
	/// Most branches test exact Ticks values, so the caller must advance Ticks by one per call or
	/// steps are skipped.
	/// </summary>
	public void UpdateStage2()
	{
		if (this.Ticks == 2)
		{
			// Start 14 right of ClipLeft, or 14 left when Mode is 2; with ClipLeft 100 and Mode 2,
			// X becomes 86.
			int num = 14;
			if (this.Mode == 2)
			{
				num = -14;
			}
			this.X = this.ClipLeft + num;
			// Y sits half the Target's Size above ClipTop, so the actor lines up with the Target's
			// middle.
			this.Y = this.ClipTop - this.Target.Size / 2;
			this.Target.PositionX = this.X;
			this.Target.PositionY = this.ClipTop;
		}
		if (this.Ticks == 4)
		{
			this.Target.IsControllable = false;
		}
		if (this.Ticks == 5)
		{
			// Undoes the tick-2 offset, so X returns to ClipLeft (86 + 14 = 100).
			int num2 = -14;
			if (this.Mode == 2)
			{
				num2 = 14;
			}
			this.X += num2;
			// Three sparks spaced 7 apart trail back from X: X, X+7, X+14 for Mode 2, otherwise X,
			// X-7, X-14; all rise at -10 per step.
			for (int i = 0; i < 3; i++)
			{
				SpriteObject spark = new SpriteObject();
				spark.Y = this.Y;
				if (this.Mode == 2)
				{
					spark.X = this.X + 7 * i;
				}
				else
				{
					spark.X = this.X - 7 * i;
				}
				spark.VelocityY = -10;
				spark.Phase = 2;
				spark.MaxAge = 5;
				this.Bullets.PushBack(spark);
			}
		}
		if (this.Ticks > 5)
		{
			// Ticks 6 to 10 lift Target by 0, 10, 20, 30, 40 and Target2 by 0, 12, 24, 36, 48;
			// ticks 11 to 14 hold 50 and 60.
			if (this.Ticks < 11)
			{
				this.Target.Elevation = 10 * (this.Ticks - 6);
				this.Target2.Elevation = 12 * (this.Ticks - 6);
			}
			else if (this.Ticks < 15)
			{
				this.Target.Elevation = 50;
				this.Target2.Elevation = 60;
				this.Target.DeltaX = -5;
				// Only Mode 0 drifts right; every other Mode drifts left.
				if (this.Mode == 0)
				{
					this.Target.DeltaX = 5;
				}
			}
		}
		if (this.Ticks == 8)
		{
			this.PlaySound(7);
			this.ApplyTargetState(0, this.Target2);
		}
		// UnlinkItem shifts later items down, so j-- revisits the same index and the count is
		// re-read on each pass.
		for (int j = 0; j < this.Bullets.CountNullSafe(); j++)
		{
			SpriteObject spark2 = (SpriteObject)this.Bullets.LookupAt(j);
			spark2.MoveByVelocity();
			if (spark2.Age >= spark2.MaxAge)
			{
				this.Bullets.UnlinkItem(spark2);
				j--;
			}
		}
		if (this.Ticks == 13)
		{
			this.PlaySound(7);
			this.ApplyTargetState(1, this.Target2);
			// Three sparks stack downward from the lifted height (Y - 50 at this tick), 7 apart,
			// moving sideways at 3 per step.
			for (int k = 0; k < 3; k++)
			{
				SpriteObject spark3 = new SpriteObject();
				spark3.Y = this.Y - this.Target.Elevation + k * 7;
				spark3.X = this.X;
				spark3.VelocityX = -3;
				if (this.Mode == 0)
				{
					spark3.VelocityX = 3;
				}
				spark3.Phase = 0;
				spark3.MaxAge = 4;
				this.Bullets.PushBack(spark3);
			}
		}
		// The sequence can run past StepLimit until every spark has expired, and only then does it
		// reset Elevation and call OnReset.
		if (this.Ticks >= this.StepLimit && this.Bullets.CountNullSafe() == 0)
		{
			this.SetRandomFlag(3, 5, 10, false);
			this.Target.Elevation = 0;
			this.OnReset();
		}
	}

	/// <summary>
	/// Frame choice: ticks 0 to 3 give Ticks/2 (0,0,1,1); ticks 4 to 16 give 2, which is then drawn
	/// as 3; later ticks give 22-Ticks, so 17 is 5, 19 is 3 and 21 is 1.
	/// </summary>
	public void Render2(CustomGuiRenderer gui)
	{
		if (this.Ticks < this.StepLimit)
		{
			int num = this.SavedX;
			int num2 = this.Ticks / 2;
			if (this.Ticks > 16)
			{
				num2 = 22 - this.Ticks;
				if (this.Ticks > 20)
				{
					// Shake offset: SavedX+Rotation for ticks 19 to 20, doubled from tick 21, and
					// again for ticks 10 to 12 below.
					num = this.SavedX + this.Rotation * 2;
				}
				else if (this.Ticks > 18)
				{
					num = this.SavedX + this.Rotation;
				}
			}
			else if (this.Ticks >= 4)
			{
				num2 = 2;
			}
			if (num2 == 2)
			{
				num2 = 3;
			}
			if (this.Ticks >= 10 && this.Ticks <= 12)
			{
				num = this.SavedX + this.Rotation;
			}
			this.Sprite.DrawTop(num2, num, this.Y, Mode, 3, gui);
		}
		// Bullets items are drawn as Shadow frame 0, and Effects items cycle through Icon columns
		// by StepCount.
		for (int i = 0; i < this.Bullets.CountNullSafe(); i++)
		{
			SteeringAgent agent = (SteeringAgent)this.Bullets.LookupAt(i);
			this.Shadow.DrawTop(0, agent.PosX, agent.PosY, Mode, 3, gui);
		}
		for (int j = 0; j < this.Effects.CountNullSafe(); j++)
		{
			SteeringAgent agent2 = (SteeringAgent)this.Effects.LookupAt(j);
			this.Icon.DrawTop(agent2.StepCount % this.Icon.Columns, agent2.PosX, agent2.PosY, Mode, 3, gui);
		}
	}

	/// <summary>
	/// Returns true at the first satisfied condition: Defeated, arena Tier2 at least 5, or a skill
	/// found by arena Id or by Priority with Grade at least 5.
	/// </summary>
	public bool IsUnlocked()
	{
		if (this.Defeated)
		{
			return true;
		}
		if (this.Arena != null)
		{
			if (Arena.Tier2 >= 5)
			{
				return true;
			}
			SkillInfo skill = SkillInfo.FindSkillByKeyIndex(this.Arena.Id);
			if (skill != null && skill.Grade >= 5)
			{
				return true;
			}
		}
		SkillInfo skill2 = SkillInfo.FindSkillByKeyIndex((short)this.Priority);
		if (skill2 != null && skill2.Grade >= 5)
		{
			return true;
		}
		if (this.Priority == 4017 || this.Priority == 4018 || this.Priority == 4019)
		{
			SkillInfo skill3 = SkillInfo.FindSkillByKeyIndex((short)this.Priority);
			if (skill3 != null && skill3.Grade >= 5)
			{
				return true;
			}
		}
		return false;
	}

	public void InitializeStage5()
	{
		// Default sheet and an offset of 25 right and 10 down, mirrored to 25 left for Mode 0.
		this.Sprite = new TileSheet(132, 60, 35);
		int num = 25;
		int num2 = 10;
		if (this.Mode == 0)
		{
			num = -25;
		}
		// Priority 65 or 70 swaps the sheet, widens the offset to 28 and 13 and sets Delay to -1;
		// Priority 70 also sets Tolerance and a Shadow sheet.
		if (this.Priority == 65 || this.Priority == 70)
		{
			this.Sprite = new TileSheet(215, 60, 35);
			if (this.Priority == 70)
			{
				this.Tolerance = 16;
				this.Shadow = new TileSheet(216, 18, 18);
			}
			num = 28;
			if (this.Mode == 0)
			{
				num = -28;
			}
			num2 = 13;
			this.Delay = -1;
		}
		this.StepLimit = 6;
		this.X += num;
		this.Y += num2;
	}

	public void InitializePatterns()
	{
		// Builds six rows of either two or three values, replacing any earlier Offsets.
		this.Offsets = new int[][]
		{
			new int[]
			{
				1,
				0
			},
			new int[]
			{
				1,
				1,
				0
			},
			new int[]
			{
				1,
				1,
				0
			},
			new int[]
			{
				1,
				1,
				0
			},
			new int[]
			{
				1,
				0
			},
			new int[]
			{
				1,
				2
			}
		};
	}

	/// <summary>
	/// Spark coordinates are stored multiplied by 1000, so they are divided by 1000 before map
	/// lookups and shots.
	/// </summary>
	private void UpdateShots3()
	{
		for (int i = 0; i < this.Bullets.CountNullSafe(); i++)
		{
			SpriteObject spark = (SpriteObject)this.Bullets.LookupAt(i);
			spark.Age++;
			// The first aging step is the only one that acts: a Size 0 spark on a map cell of 0 or
			// 2 fires shot 63 with variant 0 or 3 by Phase, and on any other cell it is hidden.
			if (spark.Age == 1)
			{
				if (spark.Size == 0)
				{
					int num = GameClient.Map.GetCellValue(spark.X / 1000, spark.Y / 1000);
					if (num == 0 || num == 2)
					{
						if (spark.Phase == 0)
						{
							GameScreen.FireAimedShot(63, 0, spark.X / 1000, spark.Y / 1000, this.Mode, this.Leader);
						}
						if (spark.Phase == 1)
						{
							GameScreen.FireAimedShot(63, 3, spark.X / 1000, spark.Y / 1000, this.Mode, this.Leader);
						}
					}
					else
					{
						spark.IsHidden = true;
					}
				}
				if (TrigLookup.RandomWithSign(6) == 0)
				{
					GameScreen.FireAimedShot(110, spark.Phase, spark.X / 1000, spark.Y / 1000, this.Mode, this.Leader);
				}
			}
			// A spark lives until Age/2 reaches Sprite.Columns, about twice the sheet's column
			// count in ticks, or until it is hidden.
			if (spark.Age / 2 >= this.Sprite.Columns || spark.IsHidden)
			{
				this.Bullets.UnlinkItem(spark);
				i--;
			}
		}
		// Ticks 0 to 6 place four sparks on an ellipse at 35, 145, 215 and 325 degrees. The radius
		// scales by 6-Ticks with Tolerance across and Tolerance-4 down, so the ring shrinks onto
		// X,Y and reaches zero at tick 6.
		if (this.Ticks < 7)
		{
			int num2 = 0;
			if (this.Priority == 239)
			{
				// Priority 239 turns the ring 10 degrees per tick.
				num2 = this.Ticks * 10;
			}
			SpriteObject spark2 = new SpriteObject();
			spark2.X = this.X * 1000 + TrigLookup.CosineLookupDegrees(35 + num2) * (6 - this.Ticks) * this.Tolerance;
			spark2.Y = this.Y * 1000 + TrigLookup.SineLookupDegrees(35 + num2) * (6 - this.Ticks) * (this.Tolerance - 4);
			spark2.Size = this.Ticks % 2;
			spark2.BoostAge = 0;
			this.Bullets.PushBack(spark2);
			SpriteObject spark3 = new SpriteObject();
			spark3.X = this.X * 1000 + TrigLookup.CosineLookupDegrees(145 + num2) * (6 - this.Ticks) * this.Tolerance;
			spark3.Y = this.Y * 1000 + TrigLookup.SineLookupDegrees(145 + num2) * (6 - this.Ticks) * (this.Tolerance - 4);
			spark3.Size = this.Ticks % 2;
			spark3.BoostAge = 1;
			this.Bullets.PushBack(spark3);
			SpriteObject spark4 = new SpriteObject();
			spark4.X = this.X * 1000 + TrigLookup.CosineLookupDegrees(215 + num2) * (6 - this.Ticks) * this.Tolerance;
			spark4.Y = this.Y * 1000 + TrigLookup.SineLookupDegrees(215 + num2) * (6 - this.Ticks) * (this.Tolerance - 4);
			spark4.Size = this.Ticks % 2;
			spark4.BoostAge = 2;
			this.Bullets.PushBack(spark4);
			SpriteObject spark5 = new SpriteObject();
			spark5.X = this.X * 1000 + TrigLookup.CosineLookupDegrees(TrigLookup.NormalizeDegrees(325 + num2)) * (6 - this.Ticks) * this.Tolerance;
			spark5.Y = this.Y * 1000 + TrigLookup.SineLookupDegrees(TrigLookup.NormalizeDegrees(325 + num2)) * (6 - this.Ticks) * (this.Tolerance - 4);
			spark5.Size = this.Ticks % 2;
			spark5.BoostAge = 3;
			this.Bullets.PushBack(spark5);
			if (spark2.Age % 2 == 1)
			{
				int num3 = GameClient.Map.GetCellValue(spark2.X / 10, spark2.Y / 10);
				if (num3 == 0 || num3 == 2)
				{
					GameScreen.FireAimedShot(63, 0, spark2.X / 10, spark2.Y / 10, this.Mode, this.Leader);
				}
			}
			// When sound is on it plays on ticks 2 and 6.
			if (this.Ticks % 4 == 2 && this.SoundEnabled)
			{
				AudioManager.PlayEffectSlotShifted(4, AudioManager.MusicVolume);
			}
		}
		else if (this.Ticks < 20)
		{
			// Target2 gets state 2 once at tick 7, only if it is alive.
			if (this.Ticks == 7 && !this.IsDead(2))
			{
				this.ApplyTargetState(2, this.Target2);
				if (this.SoundEnabled)
				{
					AudioManager.PlayEffectSlotShifted(43, AudioManager.MusicVolume);
				}
			}
			GameScreen.FireAimedShot(108, 7, this.X, this.Y - TrigLookup.RandomWithSign(240), this.Mode, this.Leader);
			if (TrigLookup.RandomWithSign(3) == 0)
			{
				GameScreen.FireAimedShot(110, 1, this.X, this.Y, this.Mode, this.Leader);
			}
			// anchorY climbs 60 per tick and stops at 480, eight steps from zero.
			this.anchorY += 60;
			if (this.anchorY > 480)
			{
				this.anchorY = 480;
			}
			// On odd ticks a cross of four sparks at 0, 90, 180 and 270 degrees grows outward with
			// radius (Ticks-5)/2: tick 7 gives 1, tick 9 gives 2 and tick 19 gives 7.
			if (this.Ticks % 2 == 1)
			{
				int num4 = 0;
				if (this.Priority == 239)
				{
					// Priority 239 turns the cross 5 degrees per odd tick; tick 9 gives (9-7)/2*5
					// = 5.
					num4 = (this.Ticks - 7) / 2 * 5;
				}
				this.ShotCounter++;
				SpriteObject spark6 = new SpriteObject();
				spark6.X = this.X * 1000 + TrigLookup.CosineLookupDegrees(TrigLookup.NormalizeDegrees(num4)) * ((this.Ticks - 5) / 2) * this.Tolerance;
				spark6.Y = this.Y * 1000 + TrigLookup.SineLookupDegrees(TrigLookup.NormalizeDegrees(num4)) * ((this.Ticks - 5) / 2) * (this.Tolerance - 4);
				spark6.Phase = 1;
				spark6.Size = this.ShotCounter % 2;
				spark6.BoostAge = 0;
				this.Bullets.PushBack(spark6);
				SpriteObject spark7 = new SpriteObject();
				spark7.X = this.X * 1000 + TrigLookup.CosineLookupDegrees(90 + num4) * ((this.Ticks - 5) / 2) * this.Tolerance;
				spark7.Y = this.Y * 1000 + TrigLookup.SineLookupDegrees(90 + num4) * ((this.Ticks - 5) / 2) * (this.Tolerance - 4);
				spark7.Phase = 1;
				spark7.BoostAge = 1;
				spark7.Size = this.ShotCounter % 2;
				this.Bullets.PushBack(spark7);
				SpriteObject spark8 = new SpriteObject();
				spark8.X = this.X * 1000 + TrigLookup.CosineLookupDegrees(180 + num4) * ((this.Ticks - 5) / 2) * this.Tolerance;
				spark8.Y = this.Y * 1000 + TrigLookup.SineLookupDegrees(180 + num4) * ((this.Ticks - 5) / 2) * (this.Tolerance - 4);
				spark8.Phase = 1;
				spark8.Size = this.ShotCounter % 2;
				spark8.BoostAge = 2;
				this.Bullets.PushBack(spark8);
				SpriteObject spark9 = new SpriteObject();
				spark9.X = this.X * 1000 + TrigLookup.CosineLookupDegrees(TrigLookup.NormalizeDegrees(270 + num4)) * ((this.Ticks - 5) / 2) * this.Tolerance;
				spark9.Y = this.Y * 1000 + TrigLookup.SineLookupDegrees(TrigLookup.NormalizeDegrees(270 + num4)) * ((this.Ticks - 5) / 2) * (this.Tolerance - 4);
				spark9.Phase = 1;
				spark9.BoostAge = 3;
				spark9.Size = this.ShotCounter % 2;
				this.Bullets.PushBack(spark9);
			}
		}
		if (this.Ticks == this.StepLimit - 5)
		{
			this.ApplyTargetState(2, this.Target2);
			GameScreen.FireAimedShot(112, 1, this.X, this.Y, this.Mode, this.Leader);
		}
		// Unlike the other sequences, this one ends without waiting for Bullets, and the return
		// skips the shake below.
		if (this.Ticks >= this.StepLimit)
		{
			this.OnReset();
			return;
		}
		// Every fourth tick shakes the map and fires shot 59 near the actor with random jitter.
		if (this.Ticks % 4 == 0)
		{
			TileMap.ShakeTicks = 105;
			GameScreen.FireAimedShot(59, 0, this.X + TrigLookup.RandomPositiveNonZeroB(15), this.Y + 5 + TrigLookup.RandomPositiveNonZeroB(5), this.Mode, this.Leader);
		}
	}

	public void UpdateBossPhase2()
	{
		// At ticks 12 and 27 a living Target2 is hit at two thirds of its Size up plus 10; with
		// Size 30 the shot lands 10 above PositionY.
		if (this.Ticks == 12 || this.Ticks == 27)
		{
			this.PlaySound(13);
			if (!this.IsDead(2))
			{
				this.SetRandomFlag(2, 5, 10, false);
				GameScreen.FireAimedShot(25, 0, this.Target2.PositionX, this.Target2.PositionY - this.Target2.Size / 3 * 2 + 10, this.Mode, this.Leader);
				this.ApplyTargetState(0, this.Target2);
			}
		}
		if (this.Ticks == 15)
		{
			GameScreen.FireAimedShot(30, 0, this.X, this.Y, 300, this.Mode, this.Leader);
		}
		if (this.Ticks >= this.StepLimit && this.Bullets.CountNullSafe() == 0)
		{
			this.OnReset();
		}
	}

	private void HandlePlayerDeath()
	{
		// State is copied into locals before firing shot 30 with 250 at Target2.
		this.Friction = 52;
		int num = this.X;
		int num2 = this.Y;
		sbyte mode = this.Mode;
		Actor3 target = this.Target2;
		GameScreen.FireAimedShot(30, 0, num, num2, 250, mode, target);
		// ClipTop follows Target2's height only while it exists and IsDead(1) is false.
		if (!this.IsDead(1) && this.Target2 != null)
		{
			this.ClipTop = this.Target2.PositionY;
		}
	}

	public void HandleMenuChoice()
	{
		// Menu choices 1 to 5 map to sounds 44, 45, 46, 22 and 34; any other value plays nothing.
		if (this.Target.MenuChoice == 1)
		{
			this.PlaySound(44);
			return;
		}
		if (this.Target.MenuChoice == 2)
		{
			this.PlaySound(45);
			return;
		}
		if (this.Target.MenuChoice == 3)
		{
			this.PlaySound(46);
			return;
		}
		if (this.Target.MenuChoice == 4)
		{
			this.PlaySound(22);
			return;
		}
		if (this.Target.MenuChoice == 5)
		{
			this.PlaySound(34);
		}
	}

	public void UpdateEnemies2()
	{
		// An agent fires shot 1 at its actor's middle with jitter once StepCount reaches Stage,
		// and is then unlinked; i-- keeps the next item from being skipped.
		for (int i = 0; i < this.Bullets.CountNullSafe(); i++)
		{
			SteeringAgent agent = (SteeringAgent)this.Bullets.LookupAt(i);
			agent.CountAndAdvanceThird();
			if (agent.StepCount >= agent.Stage)
			{
				GameScreen.FireAimedShot(1, 0, agent.Behavior.PositionX + TrigLookup.RandomPositiveNonZeroB(5), agent.Behavior.PositionY - agent.Behavior.Size / 2 + TrigLookup.RandomPositiveNonZeroB(5), this.Mode, this.Leader);
				this.Bullets.UnlinkItem(agent);
				i--;
			}
		}
		if (this.Ticks == 2)
		{
			this.PlaySound(18);
			// At tick 2 one agent is created for each recorded collision whose point is non-null
			// and whose actor can be found.
			for (int j = 0; j < this.LastCollision.CountNullSafe(); j++)
			{
				Point3D point = (Point3D)this.LastCollision.LookupAt(j);
				if (point != null)
				{
					Actor3 actor = Actor3.Find(point.Identifier, point.Level);
					if (actor != null)
					{
						SteeringAgent agent2 = new SteeringAgent();
						// The aim vector runs from X,Y to the actor's middle height, and
						// ComputeFractionK returns the agent that is stored.
						int num = actor.PositionX - this.X;
						int num2 = actor.PositionY - actor.Size / 2 - this.Y;
						agent2 = this.ComputeFractionK(num, num2, agent2);
						agent2.Behavior = actor;
						agent2.Phase = TrigLookup.RandomWithSign(2);
						this.Bullets.PushBack(agent2);
					}
				}
			}
		}
		// The sequence ends only after StepLimit and after every agent has fired.
		if (this.Ticks >= this.StepLimit && this.Bullets.CountNullSafe() == 0)
		{
			this.OnReset();
		}
	}
}
