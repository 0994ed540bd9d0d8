/*
 * Runs timed battle effects for a stage actor, one call per tick, keyed to the Ticks counter. The
 * Init methods set sprites, StepLimit and Tolerance and fire an opening flash. The Update and
 * Render methods compare Ticks with fixed tick numbers to play sounds, fire visual shots through
 * GameScreen.FireAimedShot and apply states to Target, Target2 or the actors listed in
 * LastCollision. Most of them call OnReset once Ticks reaches StepLimit. Mode mirrors horizontal
 * offsets, Priority selects effect variants, and the Bullets and Effects lists hold short-lived
 * SpriteObject particles that are aged and unlinked in place.
 */
using System;
using UnityEngine;

public partial class BattleStage : ActorBase2
{
	/// <summary>
	/// Tick 4 hits both targets and tick 5 fires a flash at the stage's own position. Priority then
	/// picks the impact timing: tick 15 for 83, ticks 13 and 17 for 180 and 212.
	/// </summary>
	public void RenderState()
	{
		if (this.Ticks == 4)
		{
			if (this.SoundEnabled)
			{
				AudioManager.PlayEffectSlotShifted(2, AudioManager.MusicVolume);
			}
			// A Mode of 0 mirrors the offset, so the shot lands 28 units left of Target instead of
			// right.
			int offsetX = 28;
			if (this.Mode == 0)
			{
				offsetX = -28;
			}
			if (!this.IsDead(2))
			{
				this.SetAnimTimerB(-6, this.Target2);
				// ActionState 3 is set only for Side 1 targets, and never over a target already in
				// state 4.
				if (this.Target2.Side == 1 && this.Target2.ActionState != 4)
				{
					this.Target2.ActionState = 3;
				}
				GameScreen.FireAimedShot(8, 0, this.Target2.PositionX, this.Target2.PositionY - this.Target.Size / 2, this.Mode, this.Leader);
			}
			if (!this.IsDead(1))
			{
				// Integer division runs before the multiply: with PositionY 200, ShakeOffsetY 0
				// and Size 60, 60/3*2 is 40, giving 200-0-40+10 = 170.
				GameScreen.FireAimedShot(25, 2, this.Target.PositionX + offsetX, this.Target.PositionY - this.Target.ShakeOffsetY - this.Target.Size / 3 * 2 + 10, this.Mode, this.Leader);
			}
		}
		if (this.Ticks == 5)
		{
			if (this.SoundEnabled)
			{
				AudioManager.PlayEffectSlotShifted(6, AudioManager.MusicVolume);
			}
			int flashOffsetX = -15;
			if (this.Mode == 0)
			{
				flashOffsetX = 15;
			}
			// This overload passes an extra argument, 150, that the two-target shots do not use.
			GameScreen.FireAimedShot(30, 0, this.X + flashOffsetX, this.Y, 150, this.Mode, this.Leader);
		}
		if (this.Priority == 83)
		{
			if (this.Ticks == 15)
			{
				if (this.SoundEnabled)
				{
					AudioManager.PlayEffectSlotShifted(5, AudioManager.MusicVolume);
				}
				this.SetRandomFlag(5, 5, 10, true);
				this.ApplyTargetState(2, this.Target2);
				int hitOffsetX = 28;
				if (this.Mode == 0)
				{
					hitOffsetX = -28;
				}
				if (!this.IsDead(2))
				{
					GameScreen.FireAimedShot(8, 0, this.Target2.PositionX, this.Target2.PositionY - this.Target.Size / 2, this.Mode, this.Leader);
					GameScreen.FireAimedShot(108, 0, this.Target2.PositionX, this.Target2.PositionY - this.Target.Size / 2, this.Mode, this.Leader);
				}
				if (!this.IsDead(1))
				{
					GameScreen.FireAimedShot(25, 2, this.Target.PositionX + hitOffsetX, this.Target.PositionY - this.Target.ShakeOffsetY - this.Target.Size / 3 * 2 + 10, this.Mode, this.Leader);
					GameScreen.FireAimedShot(54, 0, this.Target.PositionX + hitOffsetX, this.Target.PositionY - this.Target.ShakeOffsetY - this.Target.Size / 3 * 2 + 10, this.Mode, this.Leader);
				}
			}
		}
		else if (this.Priority == 180)
		{
			if (this.Ticks == 13 || this.Ticks == 17)
			{
				if (this.SoundEnabled)
				{
					AudioManager.PlayEffectSlotShifted(5, AudioManager.MusicVolume);
				}
				this.SetRandomFlag(5, 5, 10, true);
				this.ApplyTargetState(2, this.Target2);
				int hitOffsetX = 28;
				if (this.Mode == 0)
				{
					hitOffsetX = -28;
				}
				if (!this.IsDead(2))
				{
					GameScreen.FireAimedShot(8, 0, this.Target2.PositionX, this.Target2.PositionY - this.Target.Size / 2, this.Mode, this.Leader);
					GameScreen.FireAimedShot(108, 0, this.Target2.PositionX, this.Target2.PositionY - this.Target.Size / 2, this.Mode, this.Leader);
				}
				if (!this.IsDead(1))
				{
					GameScreen.FireAimedShot(25, 2, this.Target.PositionX + hitOffsetX, this.Target.PositionY - this.Target.ShakeOffsetY - this.Target.Size / 3 * 2 + 10, this.Mode, this.Leader);
					// The second argument varies by tick: 7 on tick 13 and 6 on tick 17, so the
					// two impacts differ.
					GameScreen.FireAimedShot(54, (this.Ticks != 13) ? 6 : 7, this.Target.PositionX + hitOffsetX, this.Target.PositionY - this.Target.ShakeOffsetY - this.Target.Size / 3 * 2 + 10, this.Mode, this.Leader);
				}
			}
		}
		else if (this.Priority == 212)
		{
			// Each smoke sprite moves by its velocity, and expired ones are unlinked. Decrementing
			// i re-reads the slot that the next item slides into, so that item is not skipped.
			for (int i = 0; i < this.Effects.CountNullSafe(); i++)
			{
				SpriteObject smoke = (SpriteObject)this.Effects.LookupAt(i);
				smoke.MoveByVelocity();
				if (smoke.Age >= smoke.MaxAge)
				{
					this.Effects.UnlinkItem(smoke);
					i--;
				}
			}
			// New smoke appears only on every third tick before StepLimit, and never in
			// low-graphics mode.
			if (this.Ticks < this.StepLimit && this.Ticks % 3 == 0 && !GameClient.IsLowGraphics)
			{
				SpriteObject newSmoke = new SpriteObject();
				newSmoke.X = this.X + TrigLookup.RandomPositiveNonZeroB(15);
				newSmoke.Y = this.Y + 15 + TrigLookup.RandomPositiveNonZeroB(5);
				newSmoke.VelocityX = TrigLookup.RandomPositiveNonZeroB(2);
				newSmoke.VelocityY = -TrigLookup.RandomWithSign(1, 4);
				newSmoke.MaxAge = TrigLookup.RandomWithSign(10, 14);
				this.Effects.PushBack(newSmoke);
			}
			if (this.Ticks == 13 || this.Ticks == 17)
			{
				if (this.SoundEnabled)
				{
					AudioManager.PlayEffectSlotShifted(5, AudioManager.MusicVolume);
				}
				this.SetRandomFlag(5, 5, 10, true);
				this.ApplyTargetState(2, this.Target2);
				int hitOffsetX = 28;
				if (this.Mode == 0)
				{
					hitOffsetX = -28;
				}
				if (!this.IsDead(2))
				{
					GameScreen.FireAimedShot(8, 0, this.Target2.PositionX, this.Target2.PositionY - this.Target.Size / 2, this.Mode, this.Leader);
					GameScreen.FireAimedShot(108, 0, this.Target2.PositionX, this.Target2.PositionY - this.Target.Size / 2, this.Mode, this.Leader);
				}
				if (!this.IsDead(1))
				{
					GameScreen.FireAimedShot(25, 2, this.Target.PositionX + hitOffsetX, this.Target.PositionY - this.Target.ShakeOffsetY - this.Target.Size / 3 * 2 + 10, this.Mode, this.Leader);
					// This branch uses 9 instead of 6 on tick 17; tick 13 still uses 7.
					GameScreen.FireAimedShot(54, (this.Ticks != 13) ? 9 : 7, this.Target.PositionX + hitOffsetX, this.Target.PositionY - this.Target.ShakeOffsetY - this.Target.Size / 3 * 2 + 10, this.Mode, this.Leader);
				}
			}
		}
		// For Priority 212, the reset waits past StepLimit until every smoke sprite has expired,
		// so the trail fades out before OnReset.
		if (this.Ticks >= this.StepLimit && (this.Priority != 212 || this.Effects.CountNullSafe() == 0))
		{
			this.OnReset();
		}
	}

	/// <summary>
	/// Puts the stage into a long idle state: Priority is 4029 when the kill quota is reached and
	/// 4026 otherwise, with a StepLimit of 1200 ticks.
	/// </summary>
	private void ResetState2()
	{
		this.Priority = (this.HasReachedKillQuota() ? 4029 : 4026);
		this.Ticks = 0;
		this.StepLimit = 1200;
		int a = 18000;
		// Math.Min caps the value at 32000 before the short cast; with 18000 the result is 18000.
		this.Index = (short)Math.Min(32000, a);
		// Seed is assigned from the last server time before BuildFrameTable is called.
		this.Seed = GameClient.LastServerTime;
		BuildFrameTable();
		this.Delay = -1;
		// Releases the held target: it clears the attachment, returns ActionState to 0 and resets
		// it. If that target is the player, the global Actor pause is also lifted.
		if (this.Target != null)
		{
			this.Target.Attachment = null;
			this.Target.ActionState = 0;
			this.Target.Reset();
			if (this.Target == GameScreen.Player)
			{
				Actor.IsPaused = false;
			}
		}
		// SpawnTicks records wall-clock milliseconds, not the tick counter.
		this.SpawnTicks = RuntimeUtils.UnixTimeMilliseconds();
		this.FrameCounter2 = 0;
		this.PlaySound(10);
		this.PlaySound(51);
	}

	/// <summary>
	/// Score scales both distances. With Score 2, the flash fires at X+50 and the steering target
	/// sits at X-100, so dx is -100 and dy is 0, a purely horizontal move.
	/// </summary>
	public void InitLevelOne()
	{
		this.Tolerance = 12;
		this.StepLimit = 34;
		GameScreen.FireAimedShot(30, 0, this.X + Score * 25, this.Y - 5, 400, this.Mode, this.Leader);
		this.Sprite = new TileSheet(419, 2);
		this.Shadow = new TileSheet(404, 3);
		this.Icon = new TileSheet(251, 52, 21);
		this.Overlay = new TileSheet(405, 3);
		// The frame path plays 0,1,2,1 as a back-and-forth cycle.
		this.Path = new int[]
		{
			0,
			1,
			2,
			1
		};
		int targetX = this.X - 50 * Score;
		int dx = targetX - this.X;
		int dy = 0;
		this.Bullets.PushBack(this.ComputeFractionF(dx, dy, new SteeringAgent(), this.X, this.Y, targetX, this.Y));
	}

	/// <summary>
	/// Rotation tilts during the move: tick 0 gives -3 and tick 1 gives 0. From tick 6 on it is
	/// 3-(Ticks-5)*3, giving 0 at tick 6, -3 at tick 7 and so on, cast to sbyte.
	/// </summary>
	public void UpdateTransition()
	{
		if (this.Ticks < 2)
		{
			this.Rotation = (sbyte)(-3 + this.Ticks * 3);
		}
		if (this.Ticks == 4)
		{
			if (!this.IsDead(1) && this.Target == GameScreen.Player)
			{
				// MovePlayer receives both the old X,Y and the ClipLeft/ClipTop destination, so it
				// has to run before X and Y are overwritten below.
				this.MovePlayer(this.X, this.ClipLeft, this.Y, this.ClipTop + this.Sprite.TileHeight / 2);
			}
			this.Rotation = 0;
			this.X = this.ClipLeft;
			this.Y = this.ClipTop;
		}
		if (this.Ticks > 5)
		{
			this.Rotation = (sbyte)(3 - (this.Ticks - 5) * 3);
		}
		// Before StepLimit only the rotation and the move run. The release and closing effects
		// below happen once, on the first tick at or past the limit.
		if (this.Ticks < this.StepLimit)
		{
			return;
		}
		if (!this.IsDead(1))
		{
			this.Target.IsLocked = false;
			if (this.Target.Attachment != null)
			{
				// A non-null attachment has its context value set back to 0 when the target is
				// unlocked.
				this.Target.Attachment.SetContextValue(0);
			}
		}
		if (!this.IsDead(2))
		{
			GameScreen.FireAimedShot(9, 0, this.Target2.PositionX, this.Target2.PositionY + 25, this.Mode, this.Leader);
		}
		GameScreen.FireAimedShot(86, 0, this.X + ((this.Mode != 0) ? 10 : -10), this.Y - 25, this.Mode, this.Leader);
		this.OnReset();
	}

	public void InitLevelTwo()
	{
		this.Sprite = new TileSheet(64, 50, 45);
		this.Shadow = new TileSheet(63, 71, 60, 51, 43);
		this.Icon = new TileSheet(86, 32, 79);
		this.Overlay = new TileSheet(61, 24, 30);
		GameScreen.FireAimedShot(30, 0, this.X, this.Y, 100, this.Mode, this.Leader);
		this.StepLimit = 20;
		this.Tolerance = 26;
	}

	/// <summary>
	/// The limit is checked first, so the final tick resets without dealing hits. Otherwise hits
	/// land only on every fourth tick: 0, 4, 8 and so on.
	/// </summary>
	private void UpdateShots2()
	{
		if (this.Ticks >= this.StepLimit)
		{
			this.OnReset();
			return;
		}
		if (this.Ticks % 4 != 0)
		{
			return;
		}
		for (int i = 0; i < this.LastCollision.CountNullSafe(); i++)
		{
			Point3D entry = (Point3D)this.LastCollision.LookupAt(i);
			if (entry != null)
			{
				// Each LastCollision entry identifies an actor by Identifier and Level. Entries
				// that are null or don't resolve to an actor are skipped.
				Actor3 victim = Actor3.Find(entry.Identifier, entry.Level);
				if (victim != null)
				{
					this.ApplyTargetState(1, victim);
					if (!this.IsDead(2))
					{
						GameScreen.FireAimedShot(1, 0, victim.PositionX + TrigLookup.RandomPositiveNonZeroB(10), victim.PositionY - victim.Size / 2 + TrigLookup.RandomPositiveNonZeroB(10), this.Mode, this.Leader);
					}
				}
			}
		}
	}

	/// <summary>
	/// At tick 10 the stage aims at a point above ClipLeft/ClipTop, picks a sprite from the angle
	/// and extends StepLimit by 10 ticks. At the limit it explodes, scaled by Priority: 67 gives
	/// level 0, 68 gives 1, and 69 and 194 give 2 with extra blasts.
	/// </summary>
	public void UpdateBossPhase3()
	{
		if (this.Ticks == 10 && !this.IsDead(3))
		{
			int dx = this.ClipLeft - this.X;
			// Example: ClipTop 300, Target2.Size 40 and Y 200 give dy = 300-40-200-30 = 30.
			int dy = this.ClipTop - this.Target2.Size - this.Y - 30;
			this.ComputeFractionK(dx, dy, null);
			int angle = TrigLookup.ArcTangentQuadrant10(dx, dy);
			this.Friction = this.LookupSpriteIndexB(angle);
			// Priorities 69 and 194 skip this launch effect. They get their own blasts at the
			// limit instead.
			if (this.Priority != 69 && this.Priority != 194)
			{
				GameScreen.FireAimedShot(5, 0, this.X, this.Y, this.Mode, this.Leader);
			}
			this.StepLimit += 10;
		}
		if (this.Ticks < this.StepLimit)
		{
			return;
		}
		int blastLevel = 0;
		if (this.Priority == 68)
		{
			blastLevel = 1;
		}
		else if (this.Priority == 69)
		{
			this.SetRandomFlag(5, 5, 10, true);
			blastLevel = 2;
			GameScreen.FireAimedShot(48, 0, this.X - 30 + TrigLookup.RandomPositiveNonZeroB(10), this.Y - 30 + TrigLookup.RandomPositiveNonZeroB(10), this.Mode, this.Leader);
			GameScreen.FireAimedShot(48, 0, this.X + 30 + TrigLookup.RandomPositiveNonZeroB(10), this.Y - 30 + TrigLookup.RandomPositiveNonZeroB(10), this.Mode, this.Leader);
		}
		else if (this.Priority == 194)
		{
			this.SetRandomFlag(5, 5, 10, true);
			blastLevel = 2;
			GameScreen.FireAimedShot(120, 0, this.X - 30 + TrigLookup.RandomPositiveNonZeroB(10), this.Y - 30 + TrigLookup.RandomPositiveNonZeroB(10), this.Mode, this.Leader);
			GameScreen.FireAimedShot(120, 0, this.X + 30 + TrigLookup.RandomPositiveNonZeroB(10), this.Y - 30 + TrigLookup.RandomPositiveNonZeroB(10), this.Mode, this.Leader);
			// Priority 194 adds four jittered blasts: two 30 units out and up, and two 60 units
			// out at stage height.
			GameScreen.FireAimedShot(120, 0, this.X - 60 + TrigLookup.RandomPositiveNonZeroB(10), this.Y + TrigLookup.RandomPositiveNonZeroB(10), this.Mode, this.Leader);
			GameScreen.FireAimedShot(120, 0, this.X + 60 + TrigLookup.RandomPositiveNonZeroB(10), this.Y + TrigLookup.RandomPositiveNonZeroB(10), this.Mode, this.Leader);
		}
		GameScreen.FireAimedShot(48, blastLevel, this.X, this.Y, this.Mode, this.Leader);
		for (int i = 0; i < this.LastCollision.CountNullSafe(); i++)
		{
			Point3D entry = (Point3D)this.LastCollision.LookupAt(i);
			if (entry != null)
			{
				Actor3 victim = Actor3.Find(entry.Identifier, entry.Level);
				if (victim != null)
				{
					// Each Priority applies a different state per victim: 67 applies state 0 with
					// one spark, and 68 applies state 1 with two jittered sparks.
					if (this.Priority == 67)
					{
						if (this.SoundEnabled)
						{
							AudioManager.PlayEffectSlotShifted(14, AudioManager.MusicVolume);
						}
						this.ApplyTargetState(0, victim);
						GameScreen.FireAimedShot(1, 0, victim.PositionX, victim.PositionY - victim.Size / 2, this.Mode, this.Leader);
					}
					else if (this.Priority == 68)
					{
						if (this.SoundEnabled)
						{
							AudioManager.PlayEffectSlotShifted(14, AudioManager.MusicVolume);
						}
						this.ApplyTargetState(1, victim);
						GameScreen.FireAimedShot(1, 0, victim.PositionX + TrigLookup.RandomPositiveNonZeroB(10), victim.PositionY - victim.Size / 2 + TrigLookup.RandomPositiveNonZeroB(10), this.Mode, this.Leader);
						GameScreen.FireAimedShot(1, 0, victim.PositionX + TrigLookup.RandomPositiveNonZeroB(10), victim.PositionY - victim.Size / 2 + TrigLookup.RandomPositiveNonZeroB(10), this.Mode, this.Leader);
					}
					else if (this.Priority == 69)
					{
						if (this.SoundEnabled)
						{
							AudioManager.PlayEffectSlotShifted(15, AudioManager.MusicVolume);
						}
						// For Priority 69, only the first collision entry gets state 2 directly.
						// Every later victim is sent skill shot 49 from the stage position
						// instead.
						if (i == 0)
						{
							this.ApplyTargetState(2, victim);
						}
						else
						{
							GameScreen.FireSkillShot(49, 0, this.X, this.Y, victim.Identifier, victim.Side, this.Mode, this.Leader);
						}
					}
					// Every resolved victim gets this effect whatever the Priority.
					GameScreen.FireAimedShot(93, 2, victim.PositionX + TrigLookup.RandomPositiveNonZeroB(10), victim.PositionY - victim.Size / 2 + TrigLookup.RandomPositiveNonZeroB(10), this.Mode, this.Leader);
				}
			}
		}
		this.OnReset();
	}

	/// <summary>
	/// All collided actors are hit together at tick 16. The map is shaken for 10 ticks and a live
	/// Target is pushed down 4 units.
	/// </summary>
	private void UpdateBlinkPhase()
	{
		if (this.Ticks == 16)
		{
			for (int i = 0; i < this.LastCollision.CountNullSafe(); i++)
			{
				Point3D entry = (Point3D)this.LastCollision.LookupAt(i);
				if (entry != null)
				{
					Actor3 victim = Actor3.Find(entry.Identifier, entry.Level);
					if (victim != null)
					{
						GameScreen.FireAimedShot(63, 0, victim.PositionX, victim.PositionY, this.Mode, this.Leader);
						GameScreen.FireAimedShot(59, 0, victim.PositionX, victim.PositionY, this.Mode, this.Leader);
						this.ApplyTargetState(1, victim);
					}
				}
			}
			TileMap.ShakeTicks = 10;
			if (!this.IsDead(1))
			{
				this.Target.PositionY += 4;
			}
		}
		if (this.Ticks >= this.StepLimit)
		{
			this.OnReset();
		}
	}

	public BattleStage()
	{
	}

	/// <summary>
	/// OnReset is called at the limit but the method keeps going, so particles are still aged on
	/// that tick. Bullets sparks live exactly 3 ticks, while Effects sprites use their own MaxAge.
	/// </summary>
	private void UpdateSpawning()
	{
		if (this.Ticks >= this.StepLimit)
		{
			this.OnReset();
		}
		for (int i = 0; i < this.Bullets.CountNullSafe(); i++)
		{
			SpriteObject spark = (SpriteObject)this.Bullets.LookupAt(i);
			spark.Age++;
			if (spark.Age >= 3)
			{
				this.Bullets.UnlinkItem(spark);
				i--;
			}
		}
		for (int j = 0; j < this.Effects.CountNullSafe(); j++)
		{
			SpriteObject effect = (SpriteObject)this.Effects.LookupAt(j);
			effect.Age++;
			if (effect.Age >= effect.MaxAge)
			{
				this.Effects.UnlinkItem(effect);
				j--;
			}
		}
		if (this.Ticks == 0 || this.Ticks == 9)
		{
			int angle = 0;
			for (int k = 0; k < 8; k++)
			{
				// The trig lookups are scaled by 1000, so dividing gives radii of 30 horizontally
				// and 25 vertically. This first ring has 8 sparks at 45-degree steps.
				SpriteObject ringSpark = new SpriteObject(this.X + TrigLookup.CosineLookupDegrees(angle) * 30 / 1000, this.Y + TrigLookup.SineLookupDegrees(angle) * 25 / 1000);
				this.Bullets.PushBack(ringSpark);
				angle += 45;
			}
		}
		if (this.Ticks == 3 || this.Ticks == 12)
		{
			int angle2 = 0;
			for (int l = 0; l < 12; l++)
			{
				// The second ring has 12 sparks every 30 degrees on a wider 40 by 30 ellipse.
				SpriteObject ringSpark2 = new SpriteObject(this.X + TrigLookup.CosineLookupDegrees(angle2) * 40 / 1000, this.Y + TrigLookup.SineLookupDegrees(angle2) * 30 / 1000);
				this.Bullets.PushBack(ringSpark2);
				angle2 += 30;
			}
		}
		if (this.Ticks == 15)
		{
			int angle3 = 0;
			for (int m = 0; m < 16; m++)
			{
				// The third ring has 16 sparks stepped 22 degrees, ending at 330 degrees, on a 55
				// by 35 ellipse.
				SpriteObject ringSpark3 = new SpriteObject(this.X + TrigLookup.CosineLookupDegrees(angle3) * 55 / 1000, this.Y + TrigLookup.SineLookupDegrees(angle3) * 35 / 1000);
				this.Bullets.PushBack(ringSpark3);
				angle3 += 22;
			}
			// Two bursts follow: Phase 0 at tick 15 and Phase 1 at tick 18, each lasting 4 ticks
			// in Effects.
			SpriteObject burst = new SpriteObject(this.X, this.Y);
			burst.Phase = 0;
			burst.MaxAge = 4;
			this.Effects.PushBack(burst);
		}
		if (this.Ticks == 18)
		{
			SpriteObject finalBurst = new SpriteObject(this.X, this.Y);
			finalBurst.Phase = 1;
			finalBurst.MaxAge = 4;
			this.Effects.PushBack(finalBurst);
		}
		// Damage to collided actors and the final effect happen only at tick 22.
		if (this.Ticks != 22)
		{
			return;
		}
		for (int n = 0; n < this.LastCollision.CountNullSafe(); n++)
		{
			Point3D entry = (Point3D)this.LastCollision.LookupAt(n);
			if (entry != null)
			{
				Actor3 victim = Actor3.Find(entry.Identifier, entry.Level);
				this.ApplyTargetState(2, victim);
			}
		}
		GameScreen.FireAimedShot(121, 0, this.X, this.Y, this.Mode, this.Leader);
	}

	/// <summary>
	/// Sets the intro sprite, fires a flash with the extra argument 300, and gives the intro a
	/// 20-tick limit.
	/// </summary>
	private void InitIntro()
	{
		this.Sprite = new TileSheet(211, 35, 22);
		GameScreen.FireAimedShot(30, 0, this.X, this.Y, 300, this.Mode, this.Leader);
		this.StepLimit = 20;
		this.Tolerance = 16;
	}

	/// <summary>
	/// While running, this holds a live Target locked in ActionState 2 and sets its horizontal
	/// velocity to DeltaX every tick. At the limit it releases the target and fires the closing
	/// effects.
	/// </summary>
	public void UpdateFinale()
	{
		if (!this.IsDead(1))
		{
			this.Target.IsLocked = true;
			this.Target.ActionState = 2;
			this.Target.VelocityX = this.DeltaX;
		}
		if (this.Ticks >= this.StepLimit)
		{
			if (!this.IsDead(1))
			{
				this.Target.IsLocked = false;
				this.Target.ActionState = 0;
			}
			// The horizontal offset is mirrored by Mode: +20 normally and -20 when Mode is 0.
			GameScreen.FireAimedShot(86, 0, this.X + ((this.Mode != 0) ? 20 : -20), this.Y, this.Mode, this.Leader);
			GameScreen.FireAimedShot(9, 0, this.ClipLeft, this.ClipTop + 25, this.Mode, this.Leader);
			this.OnReset();
		}
	}
}
