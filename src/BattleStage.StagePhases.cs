/*
 * Runs the setup and per-tick update routines for a battle stage's attack phases. Setup methods
 * pick tile sheets, set StepLimit, nudge X/Y by facing (Mode), and often aim from the current
 * position toward the point held in ClipLeft/ClipTop. Update methods read Ticks to time sounds,
 * status changes and GameScreen.FireAimedShot calls at Target or Target2. They also age, move and
 * prune the Bullets and Effects sprite lists. Most call OnReset once Ticks reaches StepLimit;
 * UpdateLateStage resets on elapsed server time instead, so the limit a setup method writes
 * governs when its matching update ends.
 */
using System;
using UnityEngine;

public partial class BattleStage : ActorBase2
{
	/// <summary>
	/// Spawns a repeating hit burst on Target2, plus muzzle sprites near the stage, until StepLimit
	/// is reached. The Bullets aging loop at the end still runs on the reset tick, so sprites
	/// spawned earlier keep expiring after four calls.
	/// </summary>
	public void Tick2()
	{
		if (this.Ticks >= this.StepLimit)
		{
			this.OnReset();
		}
		else
		{
			if (this.SoundEnabled && this.Ticks == 8)
			{
				AudioManager.PlayEffectSlotShifted(10, AudioManager.MusicVolume);
			}
			if (this.Ticks == 5 || this.Ticks == 15)
			{
				if (this.SoundEnabled)
				{
					AudioManager.PlayEffectSlotShifted(17, AudioManager.MusicVolume);
				}
			}
			if (this.Ticks == 5 && this.Priority == 311)
			{
				GameScreen.FireAimedShot(174, 0, this.Target2.PositionX, this.Target2.PositionY, this.Mode, this.Target2);
			}
			// Fires on ticks 5, 10, 15 and so on, and only while Target2 exists. Priorities 221
			// and 311 get a coin flip that swaps to a variant of each shot.
			if (this.Ticks > 4 && this.Ticks % 5 == 0 && this.Target2 != null)
			{
				this.SetRandomFlag(5, 5, 10, true);
				this.ApplyTargetState(1, this.Target2);
				sbyte variant = 1;
				if (this.Priority == 221 || this.Priority == 311)
				{
					if (TrigLookup.RandomWithSign(2) == 0)
					{
						variant = 3;
					}
				}
				// The Y jitter reaches up to three quarters of Target2.Size, divided before
				// multiplying: a Size of 42 gives 42/4 = 10, then 10 * 3 = 30.
				GameScreen.FireAimedShot(38, variant, this.Target2.PositionX + TrigLookup.RandomPositiveNonZeroB(15), this.Target2.PositionY - TrigLookup.RandomWithSign(0, this.Target2.Size / 4 * 3), this.Mode, this.Leader);
				// A second shot follows on tick 10 for ordinary priorities, but on every burst
				// tick for 221 and 311.
				if (this.Ticks == 10 || this.Priority == 221 || this.Priority == 311)
				{
					variant = 3;
					if (this.Priority == 221 || this.Priority == 311)
					{
						if (TrigLookup.RandomWithSign(2) == 0)
						{
							variant = 8;
						}
					}
					GameScreen.FireAimedShot(108, variant, this.Target2.PositionX + TrigLookup.RandomPositiveNonZeroB(15), this.Target2.PositionY - TrigLookup.RandomWithSign(0, this.Target2.Size / 4 * 3), this.Mode, this.Leader);
				}
			}
			if (this.Priority == 189 || this.Priority == 221 || this.Priority == 311)
			{
				// Adds an extra stream on ticks 6, 9, 12 and so on for the three listed
				// priorities.
				if (this.Ticks > 4 && this.Ticks % 3 == 0 && this.Target2 != null)
				{
					short shotId = 38;
					if (this.Priority == 221 || this.Priority == 311)
					{
						if (TrigLookup.RandomWithSign(2) == 0)
						{
							shotId = 138;
						}
					}
					GameScreen.FireAimedShot(shotId, 2, this.Target2.PositionX + TrigLookup.RandomPositiveNonZeroB(15), this.Target2.PositionY - TrigLookup.RandomWithSign(0, this.Target2.Size / 4 * 3), this.Mode, this.Leader);
				}
			}
			// The spawn point sits 20 units ahead on the facing side, with Mode 0 putting it to
			// the right. The vertical spread is half of Target.Size when Size is over 1, otherwise
			// 25.
			if (this.Target != null && !GameClient.IsLowGraphics)
			{
				int spawnX = this.X - 20;
				if (this.Mode == 0)
				{
					spawnX = this.X + 20;
				}
				int spread = 25;
				if (this.Target.Size > 1)
				{
					spread = this.Target.Size / 2;
				}
				SpriteObject sprite = new SpriteObject(spawnX + TrigLookup.RandomPositiveNonZeroB(20), this.Y + TrigLookup.RandomPositiveNonZeroB(spread));
				if (this.Priority == 221 || this.Priority == 311)
				{
					if (TrigLookup.RandomWithSign(2) == 0)
					{
						sprite.Phase = 1;
					}
				}
				this.Bullets.PushBack(sprite);
			}
		}
		// When an item is unlinked, i steps back so the loop revisits the same index.
		for (int i = 0; i < this.Bullets.CountNullSafe(); i++)
		{
			SpriteObject sprite = (SpriteObject)this.Bullets.LookupAt(i);
			sprite.Age++;
			if (sprite.Age >= 4)
			{
				this.Bullets.UnlinkItem(sprite);
				i--;
			}
		}
	}

	/// <summary>
	/// Runs a lift-hold-drop sequence on Target. Ticks 7–12 raise ShakeOffsetY from 30 to 180, and
	/// ticks 14–26 keep Target held while debris falls onto the point captured at tick 14. Tick 27
	/// releases Target at 80, and ticks 28–30 lower the offset to 60, 40 and 20.
	/// </summary>
	private void UpdateStagePhase()
	{
		// Expired sprites each fire an impact shot where they stand, with a one-in-four chance of
		// two extra shots.
		for (int i = 0; i < this.Bullets.CountNullSafe(); i++)
		{
			SpriteObject sprite = (SpriteObject)this.Bullets.LookupAt(i);
			sprite.MoveByVelocity();
			if (sprite.Age >= sprite.MaxAge)
			{
				if (TrigLookup.RandomWithSign(2) == 0)
				{
					this.PlaySound(5);
				}
				this.Bullets.UnlinkItem(sprite);
				GameScreen.FireAimedShot(2, 0, sprite.X, sprite.Y, this.Mode, this.Leader);
				if (TrigLookup.RandomWithSign(4) == 0)
				{
					GameScreen.FireAimedShot(110, 1, sprite.X, sprite.Y, this.Mode, this.Leader);
					GameScreen.FireAimedShot(63, 0, sprite.X, sprite.Y + 5, this.Mode, this.Leader);
				}
				i--;
			}
		}
		if (this.Ticks >= 7 && this.Ticks <= 12 && !this.IsDead(1))
		{
			this.Target.ShakeOffsetY = (this.Ticks - 6) * 30;
		}
		if (this.Ticks >= 14 && this.Ticks <= 26)
		{
			// Snapshots both targets' positions once, so later debris aims at where Target2 stood
			// on tick 14 even if it moves.
			if (this.Ticks == 14 && !this.IsDead(3))
			{
				this.ClipTop = this.Target2.PositionY;
				this.ClipLeft = this.Target2.PositionX;
				this.anchorX = this.Target.PositionX;
				this.anchorY = this.Target.PositionY;
			}
			if (!this.IsDead(1))
			{
				this.Target.IsHeld = true;
			}
			// Plays on ticks 20 and 25.
			if (this.Ticks > 15 && this.Ticks < 26 && this.Ticks % 5 == 0)
			{
				this.PlaySound(15);
			}
			// Runs on odd ticks 17 to 25, each time adding a count of debris sprites taken from
			// RandomWithSign(2, 4).
			if (this.Ticks > 15 && this.Ticks % 2 == 1 && this.Ticks <= 25)
			{
				int count = TrigLookup.RandomWithSign(2, 4);
				for (int j = 0; j < count; j++)
				{
					SpriteObject sprite = new SpriteObject();
					sprite.VelocityY = TrigLookup.RandomWithSign(25, 35);
					sprite.X = this.ClipLeft + TrigLookup.RandomSignedInRangeC(0, 50);
					// The start Y is raised by three times VelocityY, which pairs with MaxAge 3.
					sprite.Y = this.ClipTop - sprite.VelocityY * 3 + TrigLookup.RandomSignedInRangeC(0, 20) + 5;
					sprite.Phase = TrigLookup.RandomWithSign(this.Sprite.Rows);
					sprite.MaxAge = 3;
					this.Bullets.PushBack(sprite);
				}
			}
			// Inside the 14–26 window this applies on ticks 19 and 25.
			if (this.Ticks % 6 == 1)
			{
				this.ApplyTargetState(0, this.Target2);
				this.SetRandomFlag(1, 6, 12, false);
			}
		}
		if (this.Ticks == 27 && !this.IsDead(1))
		{
			this.Target.ShakeOffsetY = 80;
			this.Target.IsHeld = false;
		}
		if (this.Ticks > 27 && this.Ticks <= 30 && !this.IsDead(1))
		{
			this.Target.ShakeOffsetY = 80 - (this.Ticks - 27) * 20;
		}
		// Clears IsHeld before resetting, so a phase cut short by StepLimit does not leave Target
		// held.
		if (this.Ticks >= this.StepLimit)
		{
			if (!this.IsDead(1))
			{
				this.Target.IsHeld = false;
			}
			this.OnReset();
		}
	}

	/// <summary>
	/// Bullets holds SteeringAgent items here, not SpriteObject. Each agent advances once per call
	/// and leaves a 5-tick trail sprite in Effects. When its StepCount reaches its Stage, it fires
	/// a shot using agent.Slot as the mode and is removed.
	/// </summary>
	private void UpdateEnemyShots2()
	{
		for (int i = 0; i < this.Effects.CountNullSafe(); i++)
		{
			SpriteObject sprite = (SpriteObject)this.Effects.LookupAt(i);
			sprite.Age++;
			if (sprite.Age >= sprite.MaxAge)
			{
				this.Effects.DeleteSlot(i);
				i--;
			}
		}
		for (int j = 0; j < this.Bullets.CountNullSafe(); j++)
		{
			SteeringAgent agent = (SteeringAgent)this.Bullets.LookupAt(j);
			agent.CountAndAdvanceThird();
			if (agent.StepCount >= agent.Stage)
			{
				GameScreen.FireAimedShot(25, 4, agent.PosX, agent.PosY, (sbyte)agent.Slot, this.Leader);
				this.Bullets.DeleteSlot(j);
				j--;
			}
			else
			{
				SpriteObject sprite = new SpriteObject(agent.PosX, agent.PosY);
				sprite.MaxAge = 5;
				this.Effects.PushBack(sprite);
			}
		}
		// Reset waits for Effects to empty as well, so trails left by the last agents finish
		// fading first.
		if (this.Ticks >= this.StepLimit && this.Effects.CountNullSafe() == 0)
		{
			this.OnReset();
		}
	}

	/// <summary>
	/// Moves the stage 5 units toward its facing side and 20 up. It then randomly picks StageNumber
	/// 0 or 1 and shifts the aim point 6 units right or left to match. The aim height is Target2's
	/// vertical middle, unless IsDead(2) holds, in which case the existing ClipTop is kept. Either
	/// way 14 is added before the aim vector is computed.
	/// </summary>
	private void AimAtPlayerAttack()
	{
		this.Sprite = new TileSheet(207, 14, 14);
		this.Tolerance = 14;
		if (this.Mode == 0)
		{
			this.X -= 5;
		}
		else
		{
			this.X += 5;
		}
		this.Y -= 20;
		if (TrigLookup.RandomWithSign(2) == 0)
		{
			this.StageNumber = 0;
			this.ClipLeft += 6;
		}
		else
		{
			this.StageNumber = 1;
			this.ClipLeft -= 6;
		}
		if (!this.IsDead(2))
		{
			this.ClipTop = this.Target2.PositionY - this.Target2.Size / 2;
		}
		this.ClipTop += 14;
		int dx = this.ClipLeft - this.X;
		int dy = this.ClipTop - this.Y;
		this.ComputeFractionK(dx, dy, null);
	}

	/// <summary>
	/// Works like AimAtPlayerAttack, but it also turns the aim vector into an angle and uses it to
	/// pick Friction through LookupSpriteIndexB.
	/// </summary>
	private void FireAimedShot2()
	{
		this.Sprite = new TileSheet(65, 1, 93);
		this.Shadow = new TileSheet(-167, 109, -1);
		this.Tolerance = -45;
		if (this.Mode == 0)
		{
			this.X -= 97;
		}
		else
		{
			this.X += -14;
		}
		this.Y -= -63;
		int dx = this.ClipLeft - this.X;
		int dy = this.ClipTop - this.Y;
		int angle = TrigLookup.ArcTangentQuadrant10(dx, dy);
		this.ComputeFractionN(dx, dy, null);
		this.Friction = this.LookupSpriteIndexB(angle);
	}

	/// <summary>
	/// StartAttackByLevel runs first, so the sheets and Y set afterward take precedence over
	/// anything it assigns. The opening shot lands at Target's vertical middle. Path climbs from -1
	/// to 3, holds at 3, then falls back to 0.
	/// </summary>
	public void InitStage()
	{
		this.StartAttackByLevel();
		this.Sprite = new TileSheet(37, 31, 74);
		this.Icon = new TileSheet(40, 63, 20);
		this.Overlay = new TileSheet(41, 40, 40);
		this.Y = this.Target.PositionY;
		GameScreen.FireAimedShot(30, 0, this.X, this.Y - this.Target.Size / 2, 1200, this.Mode, this.Leader);
		this.Path = new int[]
		{
			-1,
			-1,
			-1,
			-1,
			0,
			0,
			0,
			0,
			1,
			1,
			1,
			1,
			2,
			2,
			2,
			2,
			3,
			3,
			3,
			3,
			3,
			3,
			3,
			3,
			3,
			3,
			3,
			3,
			3,
			3,
			3,
			2,
			2,
			2,
			2,
			1,
			1,
			1,
			0,
			0,
			0
		};
		this.StepLimit = 30;
	}

	/// <summary>
	/// Ticks 0 applies the status effect and sound once. The reset test uses &gt; rather than
	/// &gt;=, so with StepLimit 30 this phase ends on tick 31.
	/// </summary>
	private void UpdateStart()
	{
		if (this.Ticks == 0)
		{
			if (this.Target != null)
			{
				this.Target.ApplyStatus(54, 25000);
			}
			if (this.SoundEnabled)
			{
				this.PlaySound(30);
			}
		}
		if (this.Ticks > this.StepLimit)
		{
			this.OnReset();
		}
	}

	/// <summary>
	/// AimOffsets holds two X/Y pairs. Mode 2 mirrors the second pair's X and flips the 25-unit
	/// spawn offset to the other side.
	/// </summary>
	public void SetupShotOffsets()
	{
		this.StepLimit = 30;
		this.Sprite = new TileSheet(137, 75, 65);
		this.AimOffsets = new int[2][];
		this.AimOffsets[0] = new int[2];
		this.AimOffsets[1] = new int[2];
		this.AimOffsets[0][0] = 0;
		this.AimOffsets[0][1] = -37;
		this.AimOffsets[1][0] = -28;
		this.AimOffsets[1][1] = -28;
		int offset = 25;
		if (this.Mode == 2)
		{
			this.AimOffsets[1][0] = 28;
			offset = -25;
		}
		GameScreen.FireAimedShot(30, 0, this.X + offset, this.Y, 300, this.Mode, this.Leader);
	}

	/// <summary>
	/// Priorities 206 and 207 switch to the right-side state and a smaller hit tolerance. Only 206
	/// also derives Friction from the aim angle. The aim vector is taken after the 30-unit facing
	/// shift and the 6-unit raise.
	/// </summary>
	public void SetupFinalPhase()
	{
		this.Sprite = new TileSheet(20, 10, 10);
		this.Tolerance = 24;
		if (this.Priority == 206)
		{
			this.SetSideStateRight();
			this.Sprite = new TileSheet(305, 16, 12);
			this.Shadow = new TileSheet(304, 10, 7);
			this.Tolerance = 16;
		}
		else if (this.Priority == 207)
		{
			this.SetSideStateRight();
			this.Sprite = new TileSheet(20, 10, 10);
			this.Shadow = new TileSheet(304, 10, 7);
			this.Tolerance = 16;
		}
		this.StepLimit = 5;
		this.Y -= 6;
		if (this.Mode == 0)
		{
			this.X -= 30;
		}
		else
		{
			this.X += 30;
		}
		int dx = this.ClipLeft - this.X;
		int dy = this.ClipTop - this.Y;
		this.ComputeFractionK(dx, dy, null);
		if (this.Priority == 206)
		{
			int angle = TrigLookup.ArcTangentQuadrant10(dx, dy);
			this.Friction = this.LookupSpriteIndexB(angle);
		}
		GameScreen.FireAimedShot(3, 0, this.X, this.Y, this.Mode, this.Leader);
		// SavedDuration records StepLimit before the minimum of 5 is enforced.
		this.SavedDuration = this.StepLimit;
		if (this.StepLimit < 5)
		{
			this.StepLimit = 5;
		}
	}

	/// <summary>
	/// Bullets sprites move by their velocity. Once a sprite's Y reaches 40, it is deleted if its
	/// index is at or past MaxActiveSprites; otherwise it is re-randomized and spawns a 3-frame
	/// splash in Effects.
	/// </summary>
	public void MoveEnemyShots()
	{
		if (this.Ticks >= 4 && this.SoundEnabled)
		{
			AudioManager.PlayEffectSlotShifted(13, AudioManager.MusicVolume);
		}
		if (this.Ticks == 5)
		{
			GameScreen.FireAimedShot(19, 0, this.Target2.PositionX, this.Target2.PositionY - this.Target2.Size / 2, this.Mode, this.Leader);
		}
		for (int i = 0; i < this.Bullets.CountNullSafe(); i++)
		{
			SpriteObject sprite = (SpriteObject)this.Bullets.LookupAt(i);
			sprite.X += sprite.VelocityX;
			sprite.Y += sprite.VelocityY;
			if (sprite.Y >= 40)
			{
				if (i >= this.MaxActiveSprites)
				{
					this.Bullets.DeleteSlot(i);
					i--;
				}
				else
				{
					this.RandomizeEnemy(sprite);
					SpriteObject item = new SpriteObject
					{
						X = TrigLookup.RandomPositiveNonZeroB(40),
						Y = TrigLookup.RandomPositiveNonZeroB(30),
						Size = 5
					};
					// Priority 279 gives splashes a random size in place of 5.
					if (this.Priority == 279)
					{
						item.Size = TrigLookup.RandomWithSign(10);
					}
					item.Phase = 0;
					item.FrameCount = 3;
					this.Effects.PushBack(item);
				}
			}
		}
		// A splash pushed this tick is advanced in the same call, so it is removed on the second
		// call after that, when Phase hits 3.
		for (int j = 0; j < this.Effects.CountNullSafe(); j++)
		{
			SpriteObject sprite = (SpriteObject)this.Effects.LookupAt(j);
			sprite.Phase++;
			if (sprite.Phase >= sprite.FrameCount)
			{
				this.Effects.DeleteSlot(j);
				j--;
			}
		}
		if (this.Ticks >= this.StepLimit)
		{
			this.OnReset();
		}
	}

	/// <summary>
	/// Holds Target during ticks 2–29, then releases it over ticks 30–33 with offsets -20, -10, 10
	/// and 20. IsFalling is set from tick 32 on.
	/// </summary>
	private void UpdateSpecialPhase2()
	{
		if (this.Ticks >= 30)
		{
			if (!this.IsDead(1) && this.Ticks == 30)
			{
				this.Target.IsHeld = false;
				this.Target.IsFalling = false;
				this.Target.ShakeOffsetY = -20;
			}
			if (!this.IsDead(1) && this.Ticks == 31)
			{
				this.Target.IsHeld = false;
				this.Target.IsFalling = false;
				this.Target.ShakeOffsetY = -10;
			}
			if (!this.IsDead(1) && this.Ticks == 32)
			{
				this.Target.IsHeld = false;
				this.Target.IsFalling = true;
				this.Target.ShakeOffsetY = 10;
			}
			if (!this.IsDead(1) && this.Ticks == 33)
			{
				this.Target.IsHeld = false;
				this.Target.IsFalling = true;
				this.Target.ShakeOffsetY = 20;
			}
		}
		else if (this.Ticks >= 2 && this.Ticks < 30 && !this.IsDead(1))
		{
			this.Target.IsHeld = true;
		}
		// From tick 10, every fifth tick consumes the next LastCollision entry. SpawnIndex
		// advances and SetRandomFlag runs even when the entry is null or its actor is not found.
		if (this.Ticks >= 8 && this.Ticks % 5 == 0 && this.SpawnIndex < this.LastCollision.CountNullSafe())
		{
			this.PlaySound(15);
			Point3D point = (Point3D)this.LastCollision.LookupAt(this.SpawnIndex);
			this.SpawnIndex++;
			if (point != null)
			{
				Actor3 actor = Actor3.Find(point.Identifier, point.Level);
				if (actor != null)
				{
					SpriteObject spark = new SpriteObject();
					spark.X = actor.PositionX;
					spark.Y = actor.PositionY;
					spark.MaxAge = 12;
					this.Bullets.PushBack(spark);
					SpriteObject glow = new SpriteObject();
					glow.X = actor.PositionX;
					glow.Y = actor.PositionY + 10;
					glow.MaxAge = 20;
					this.Effects.PushBack(glow);
					this.ApplyTargetState(2, actor);
				}
			}
			this.SetRandomFlag(3, 5, 10, false);
		}
		for (int i = 0; i < this.Bullets.CountNullSafe(); i++)
		{
			SpriteObject spark = (SpriteObject)this.Bullets.LookupAt(i);
			spark.MoveByVelocity();
			if (spark.Age >= spark.MaxAge)
			{
				this.Bullets.UnlinkItem(spark);
				i--;
			}
		}
		// Glow Phase ramps up through its first three ages and down through its last three,
		// holding its last value in between. For example, with MaxAge 20, Age 18 gives 2 and Age
		// 19 gives 1.
		for (int j = 0; j < this.Effects.CountNullSafe(); j++)
		{
			SpriteObject glow = (SpriteObject)this.Effects.LookupAt(j);
			glow.MoveByVelocity();
			if (glow.Age < 3)
			{
				glow.Phase = glow.Age;
			}
			if (glow.Age > glow.MaxAge - 3)
			{
				glow.Phase = glow.MaxAge - glow.Age;
			}
			if (glow.Age >= glow.MaxAge)
			{
				this.Effects.UnlinkItem(glow);
				j--;
			}
		}
		if (this.Ticks >= this.StepLimit)
		{
			if (!this.IsDead(1))
			{
				this.Target.IsHeld = false;
			}
			this.OnReset();
		}
	}

	/// <summary>
	/// This table and the next seven each hold four entries, so any index into them must stay
	/// within 0..3.
	/// </summary>
	private static readonly int[] ShotXOffsets = new int[]
	{
		-42,
		38,
		-18,
		24
	};

	private static readonly int[] ShotYOffsets = new int[]
	{
		-75,
		-82,
		-68,
		-78
	};

	private static readonly int[] HitboxWidths = new int[]
	{
		72,
		80,
		66,
		78
	};

	private static readonly int[] HitboxHeights = new int[]
	{
		54,
		60,
		50,
		58
	};

	private static readonly int[] FrameOffsetsX = new int[]
	{
		0,
		38,
		18,
		56
	};

	private static readonly int[] FrameOffsetsY = new int[]
	{
		75,
		82,
		68,
		78
	};

	private static readonly int[] FrameWidths = new int[]
	{
		18,
		16,
		14,
		16
	};

	private static readonly int[] FrameIndices2 = new int[]
	{
		0,
		2,
		0,
		2
	};

	private static readonly int[] BurstXOffsets = new int[]
	{
		-35,
		35,
		-15,
		20
	};

	/// <summary>
	/// ShotAngles and ShotJitter both hold 16 entries. The first eleven angles run from -75 to 75
	/// in steps of 15.
	/// </summary>
	private static readonly int[] ShotAngles = new int[]
	{
		-75,
		-60,
		-45,
		-30,
		-15,
		0,
		15,
		30,
		45,
		60,
		75,
		-50,
		-20,
		20,
		50,
		0
	};

	private static readonly int[] ShotJitter = new int[]
	{
		2,
		-6,
		5,
		-8,
		6,
		2,
		-7,
		6,
		-5,
		8,
		3,
		9,
		-5,
		7,
		-8,
		4
	};

	/// <summary>
	/// Nine rows of five ints each. The first row is all zeros because new int[5] is zero-filled.
	/// </summary>
	private static readonly int[][] SegmentTemplates = new int[][]
	{
		new int[5],
		new int[]
		{
			-35,
			4,
			2,
			2,
			1
		},
		new int[]
		{
			35,
			4,
			0,
			4,
			2
		},
		new int[]
		{
			-65,
			-3,
			2,
			5,
			4
		},
		new int[]
		{
			65,
			-3,
			0,
			0,
			5
		},
		new int[]
		{
			-85,
			3,
			2,
			3,
			7
		},
		new int[]
		{
			85,
			3,
			0,
			1,
			8
		},
		new int[]
		{
			-20,
			8,
			0,
			4,
			9
		},
		new int[]
		{
			20,
			8,
			2,
			2,
			10
		}
	};

	/// <summary>
	/// Ends on server time, not Ticks: reset happens once LastServerTime minus Seed reaches Index.
	/// The tick-5 shot's duration is the remaining time less 200, cast to short.
	/// </summary>
	public void UpdateLateStage()
	{
		if (this.Ticks == 5 && !this.IsDead(1))
		{
			GameScreen.FireAimedShot(30, 2, this.Target.PositionX, this.Target.PositionY - this.Target.Size / 2, (short)(this.Index - (GameClient.LastServerTime - this.Seed) - 200L), this.Mode, this.Leader);
			this.X = this.Target.PositionX;
			this.Y = this.Target.PositionY;
		}
		if (this.Ticks == 20 || this.Ticks == 40)
		{
			for (int i = 0; i < 4; i++)
			{
				SpriteObject wave = new SpriteObject();
				// Score scales both the start offset and the speed, so a negative Score mirrors
				// the waves.
				wave.X = this.X + this.Score * 20;
				wave.Y = this.Y - 30 + i * 20;
				wave.VelocityX = this.Score * 40;
				this.Bullets.PushBack(wave);
			}
		}
		for (int j = 0; j < this.Effects.CountNullSafe(); j++)
		{
			SpriteObject trail = (SpriteObject)this.Effects.LookupAt(j);
			trail.Age++;
			// Phase rises at ages 8, 10 and 12, so a trail is removed at age 12 when Phase reaches
			// 3.
			if (trail.Age > 6 && trail.Age % 2 == 0)
			{
				trail.Phase++;
			}
			if (trail.Phase > 2)
			{
				this.Effects.UnlinkItem(trail);
				j--;
			}
		}
		for (int k = 0; k < this.Bullets.CountNullSafe(); k++)
		{
			SpriteObject wave = (SpriteObject)this.Bullets.LookupAt(k);
			wave.Age++;
			// Waves step only at ages 1, 4, 7, 10 and 13, dropping a trail each time, and are
			// removed at age 14.
			if (wave.Age % 3 == 1)
			{
				SpriteObject trail = new SpriteObject();
				trail.X = wave.X;
				trail.Y = wave.Y;
				this.Effects.PushBack(trail);
				wave.X += wave.VelocityX;
			}
			if (wave.Age > 13)
			{
				this.Bullets.UnlinkItem(wave);
				k--;
			}
		}
		if (GameClient.LastServerTime - this.Seed >= this.Index)
		{
			this.OnReset();
		}
	}

	public void InitSecondaryStage()
	{
		this.Sprite = new TileSheet(129, 40, 80);
		this.Shadow = new TileSheet(76, 32, 70);
		this.ClipTop = this.Target2.PositionY;
		this.StepLimit = 15;
	}

	/// <summary>
	/// On ticks 0, 3, 6 and 9, this hits Target2 and fires a jittered shot around the aim point in
	/// ClipLeft/ClipTop.
	/// </summary>
	public void UpdateEarlyPhase()
	{
		if (this.Ticks == 1)
		{
			this.PlaySound(4);
		}
		if (this.Ticks < 10 && this.Ticks % 3 == 0)
		{
			this.ApplyTargetState(0, this.Target2);
			GameScreen.FireAimedShot(1, 0, this.ClipLeft + TrigLookup.RandomPositiveNonZeroB(15), this.ClipTop + TrigLookup.RandomPositiveNonZeroB(15), this.Mode, this.Leader);
			this.SetRandomFlag(3, 5, 10, false);
		}
		if (this.Ticks >= this.StepLimit)
		{
			this.OnReset();
		}
	}

	/// <summary>
	/// Fires four stacked shots on ticks 3, 9, 15, 21 and 27, each volley stepping Score * 40
	/// further along X. For example, with Score 1 on tick 15, X gets +20 +80.
	/// </summary>
	public void UpdateWaveBurst()
	{
		if (this.Ticks < 30 && this.Ticks % 6 == 3)
		{
			this.SetRandomFlag(3, 5, 10, false);
			for (int i = 0; i < 4; i++)
			{
				GameScreen.FireAimedShot(52, 0, this.X + this.Score * 20 + this.Score * (this.Ticks / 6) * 40, this.Y - 30 + i * 20, this.Mode, this.Leader);
			}
		}
		if (this.Ticks >= this.StepLimit)
		{
			this.OnReset();
		}
	}

	public void InitSweepStage()
	{
		this.Sprite = new TileSheet(120, 50, 25);
		this.StepLimit = 27;
		this.anchorX = -15;
		if (this.Mode == 2)
		{
			this.anchorX = 15;
		}
		// DeltaX is one fifth of the horizontal gap from the anchored point to ClipLeft, truncated
		// toward zero. For example, ClipLeft 100, X 40 and anchorX -15 give (100 - 25) / 5 = 15.
		this.DeltaX = (this.ClipLeft - (this.X + this.anchorX)) / 5;
	}

	/// <summary>
	/// The 20-unit spawn offset flips sides for Mode 2. StepLimit 8 makes this a short phase.
	/// </summary>
	public void FireOpeningVolley()
	{
		int offset = 20;
		if (this.Mode == 2)
		{
			offset = -20;
		}
		GameScreen.FireAimedShot(30, 0, this.X + offset, this.Y, 300, this.Mode, this.Leader);
		this.StepLimit = 8;
		this.PlaySound(7);
	}
}
