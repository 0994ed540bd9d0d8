public partial class BattleStage : ActorBase2
{
	private void UpdateFrame3()
	{
		// Effects are moved and aged each tick and dropped once Age reaches MaxAge. After a
		// removal the index steps back, so the loop looks again at the slot the removed effect
		// held.
		for (int i = 0; i < this.Effects.CountNullSafe(); i++)
		{
			SpriteObject effect = (SpriteObject)this.Effects.LookupAt(i);
			effect.MoveByVelocity();
			if (effect.Age >= effect.MaxAge)
			{
				this.Effects.UnlinkItem(effect);
				i--;
			}
		}
		// In this routine Bullets holds SteeringAgent objects. Each one is advanced and leaves a
		// trail sprite every tick, so the Effects list keeps growing while any bullet is in
		// flight.
		for (int j = 0; j < this.Bullets.CountNullSafe(); j++)
		{
			SteeringAgent bullet = (SteeringAgent)this.Bullets.LookupAt(j);
			bullet.CountAndAdvanceThird();
			// The extra short-lived glow is added only for priority 234, and only when low
			// graphics is off.
			if (this.Priority == 234 && !GameClient.IsLowGraphics)
			{
				SpriteObject glow = new SpriteObject();
				glow.X = bullet.PosX;
				glow.Y = bullet.PosY;
				glow.MaxAge = 3;
				glow.Phase = 1;
				this.Effects.PushBack(glow);
			}
			SpriteObject trail = new SpriteObject();
			trail.X = bullet.PosX;
			trail.Y = bullet.PosY;
			trail.VelocityX = 0;
			trail.VelocityY = -TrigLookup.RandomWithSign(1, 3);
			trail.MaxAge = TrigLookup.RandomWithSign(3, 6);
			this.Effects.PushBack(trail);
			// A bullet has arrived once its step count reaches its Stage value. It then shakes the
			// map, fires three shots at its position and leaves the list.
			if (bullet.StepCount >= bullet.Stage)
			{
				this.SetRandomFlag(5, 6, 12, true);
				TileMap.ShakeTicks = TrigLookup.RandomWithSign(6, 12);
				GameScreen.FireAimedShot(18, 0, bullet.PosX, bullet.PosY, this.Mode, this.Leader);
				GameScreen.FireAimedShot(63, 0, bullet.PosX, bullet.PosY, this.Mode, this.Leader);
				GameScreen.FireAimedShot(110, 0, bullet.PosX, bullet.PosY, this.Mode, this.Leader);
				this.Bullets.UnlinkItem(bullet);
				j--;
			}
		}
		// Smoke puffs are possible only during the first five ticks, and each tick spawns one only
		// when the random roll comes up zero.
		if (this.Ticks <= 5 && TrigLookup.RandomWithSign(3) == 0)
		{
			SpriteObject smoke = new SpriteObject();
			smoke.X = this.X + TrigLookup.RandomPositiveNonZeroB(15);
			smoke.Y = this.Y + TrigLookup.RandomWithSign(20);
			smoke.VelocityX = TrigLookup.RandomPositiveNonZeroB(3);
			smoke.VelocityY = -TrigLookup.RandomWithSign(3, 7);
			smoke.MaxAge = TrigLookup.RandomWithSign(6, 10);
			this.Effects.PushBack(smoke);
		}
		// Ticks 8, 10 and 26 form one sequence on the target: it stops acting, then hides, then at
		// tick 26 it is restored with its elevation cleared.
		if (this.Ticks == 8 && !this.IsDead(1))
		{
			this.Target.CanAct = false;
		}
		if (this.Ticks == 10 && !this.IsDead(1))
		{
			this.Target.IsHidden = true;
		}
		// Volleys launch on ticks 15 and 20, and also on ticks 12 and 17 for priority 234 without
		// low graphics. Each volley aims one agent at every victim that can still be found.
		if (this.Ticks == 15 || this.Ticks == 20 || ((this.Ticks == 12 || this.Ticks == 17) && this.Priority == 234 && !GameClient.IsLowGraphics))
		{
			this.PlaySound(15);
			// The launch point sits 160 pixels above and Score*40 to the side, plus jitter. For
			// example, with X=300 and Score=1 it is 260 plus up to the random offset.
			int originX = this.X - this.Score * 40 + TrigLookup.RandomPositiveNonZeroB(30);
			int originY = this.Y - 160 + TrigLookup.RandomPositiveNonZeroB(20);
			for (int k = 0; k < this.LastCollision.CountNullSafe(); k++)
			{
				Point3D hit = (Point3D)this.LastCollision.LookupAt(k);
				if (hit != null)
				{
					Actor3 victim = Actor3.Find(hit.Identifier, hit.Level);
					if (victim != null)
					{
						SteeringAgent agent = new SteeringAgent();
						int offsetX = TrigLookup.RandomPositiveNonZeroB(15);
						int offsetY = TrigLookup.RandomPositiveNonZeroB(10);
						int deltaX = victim.PositionX + offsetX - originX;
						int deltaY = victim.PositionY + offsetY - originY;
						// ComputeFractionF receives the delta from the launch point to a jittered
						// spot on the victim, together with both end points, and returns the agent
						// that is queued.
						agent = this.ComputeFractionF(deltaX, deltaY, agent, originX, originY, victim.PositionX + offsetX, victim.PositionY + offsetY);
						this.Bullets.PushBack(agent);
					}
				}
			}
		}
		if (this.Ticks == 26 && !this.IsDead(1))
		{
			this.Target.Elevation = 0;
			this.Target.IsHidden = false;
			this.Target.CanAct = true;
		}
		// The reset waits until StepLimit is reached and also until every bullet and effect has
		// finished, so late volleys can still play out.
		if (this.Ticks >= this.StepLimit && this.Bullets.CountNullSafe() == 0 && this.Effects.CountNullSafe() == 0)
		{
			this.OnReset();
		}
	}

	public void ResetForStart()
	{
		this.Sprite = new TileSheet(183, 20, 54);
		this.Shadow = new TileSheet(8, 40, 47, 40, 47);
		this.StepLimit = 40;
		// The vertical position is copied from the target, so Target must be set before this runs.
		this.Y = this.Target.PositionY;
	}

	public void ConfigurePhase()
	{
		// The phase length grows by three ticks per collision entry, with a floor of 12. One hit
		// gives 9, which is raised to 12. Three hits give 15, and an empty list gives 6, which
		// becomes 12.
		this.StepLimit = this.LastCollision.CountNullSafe() * 3 + 6;
		if (this.StepLimit < 12)
		{
			this.StepLimit = 12;
		}
		this.Sprite = new TileSheet(1, 80, 40);
		if (this.Priority == 37)
		{
			this.Shadow = new TileSheet(27, 24, 32);
		}
		// Mode 0 shifts the sprite 20 pixels left, and any other mode shifts it 20 pixels right.
		if (this.Mode == 0)
		{
			this.X -= 20;
		}
		else
		{
			this.X += 20;
		}
		if (this.SoundEnabled)
		{
			AudioManager.PlayEffectSlotShifted(4, AudioManager.MusicVolume);
		}
	}

	/// <summary>
	/// This method changes the caller's list: entries whose actor can no longer be found are
	/// removed in place. Each remaining hit carries the damage in X, a hit-point cap in Y and a
	/// label value in Z.
	/// </summary>
	public static void ResolveHits(ObjectList hits, Actor3 attacker, bool applyDamage)
	{
		for (int i = 0; i < hits.CountNullSafe(); i++)
		{
			Point3D hit = (Point3D)hits.LookupAt(i);
			Actor3 victim = Actor3.Find(hit.Identifier, hit.Level);
			if (victim == null)
			{
				hits.UnlinkItem(hit);
				i--;
			}
			else if (victim.State != 4)
			{
				// hit.Y can only lower HitPoints, never raise them. This cap applies even when
				// applyDamage is false.
				if (hit.Y < victim.HitPoints)
				{
					victim.HitPoints = hit.Y;
				}
				if (applyDamage)
				{
					// ExecuteCommands runs before the label is built, and its result decides
					// whether the label uses the critical colour.
					bool isCritical = BattleStage.ExecuteCommands(hit, victim, attacker, attacker);
					sbyte labelColor = 15;
					int amount = hit.X;
					if (attacker == GameScreen.Player)
					{
						labelColor = 13;
					}
					// Team 1 attackers override the player's colour and show the amount negated.
					// For example, a hit of 12 appears as -12.
					if (attacker.Team == 1)
					{
						labelColor = 14;
						amount = -amount;
					}
					if (attacker == GameScreen.Player && GameScreen.IsSlowMotion)
					{
						GameClient.ChatTabs.AddTabMessageDefault(Strings.DebugLabel, "+DAM: ", hit.X.ToString(), 1, false);
					}
					// Labels for actors other than the player are skipped in low graphics mode. A
					// zero-damage hit always uses style 17, and the critical colour can replace
					// the team colour.
					if (attacker == GameScreen.Player || victim == GameScreen.Player || !GameClient.IsLowGraphics)
					{
						if (hit.X == 0)
						{
							GameScreen.EnqueueLabelAt(amount, hit.Z, victim.PositionX, victim.PositionY - victim.Height, 17);
						}
						else
						{
							if (isCritical)
							{
								labelColor = 16;
							}
							GameScreen.EnqueueLabelAt(amount, hit.Z, victim.PositionX, victim.PositionY - victim.Height, labelColor);
						}
					}
					// OnStruckBy runs after the label is queued, so the final number still appears.
					if (victim.HitPoints <= 0)
					{
						victim.OnStruckBy(attacker);
					}
				}
			}
		}
	}

	private void TryAttackNearby()
	{
		// This work happens only on tick 1. Every team-0 actor within 60 units of the target gets
		// state -1 and a shot aimed at half its height.
		if (this.Ticks == 1 && !this.IsDead(1))
		{
			for (int i = 0; i < GameScreen.ActorList.CountNullSafe(); i++)
			{
				Actor3 actor = (Actor3)GameScreen.ActorList.LookupAt(i);
				if (actor.Team == 0 && Actor3.Distance(actor.PositionX, actor.PositionY, this.Target.PositionX, this.Target.PositionY) <= 60)
				{
					this.ApplyTargetState(-1, actor);
					GameScreen.FireAimedShot(3, 0, actor.PositionX, actor.PositionY - actor.Height / 2, this.Mode, this.Leader);
				}
			}
		}
		// Unlike the other routines, this one ends at StepLimit without waiting for any list to
		// empty.
		if (this.Ticks >= this.StepLimit)
		{
			this.OnReset();
		}
	}

	private void InitializeBoss()
	{
		this.Sprite = new TileSheet(118, 62, 64, 47, 48);
		// ClipTop is placed 5 pixels below Target2, so Target2 must be set before this runs.
		this.ClipTop = this.Target2.PositionY + 5;
		this.Direction = 2;
		this.StepLimit = 8;
	}

	private void UpdateEnemies5()
	{
		// On ticks 2, 4 and 6 X snaps back to the anchor offset by Score*24. The anchor is the
		// pre-shift X that InitializeStage saved.
		if (this.Ticks == 2 || this.Ticks == 4 || this.Ticks == 6)
		{
			this.X = this.anchorX - this.Score * 24;
		}
		// From tick 7 DeltaX grows by Score*2 on each tick where it is still at or below 20.
		if (this.Ticks >= 7 && this.DeltaX <= 20)
		{
			this.DeltaX += this.Score * 2;
		}
		if (this.Ticks == 6)
		{
			if (this.SoundEnabled)
			{
				AudioManager.PlayEffectSlotShifted(39, AudioManager.MusicVolume);
				if (this.Friction == 1)
				{
					AudioManager.PlayEffectSlotShifted(17, AudioManager.MusicVolume);
				}
			}
		}
		if (this.Ticks == 8)
		{
			this.ApplyTargetState(2, this.Target2);
			GameScreen.FireAimedShot(132, Friction, this.X + this.Score * 10, this.Target.PositionY - this.Target.Height / 2 - 5, 0, this.Mode, this.Leader);
		}
		// Here Bullets holds plain SpriteObject sparks, not steering agents. With Friction 0, each
		// spark switches to frame 0 at age 2.
		for (int i = 0; i < this.Bullets.CountNullSafe(); i++)
		{
			SpriteObject spark = (SpriteObject)this.Bullets.LookupAt(i);
			spark.MoveByVelocity();
			if (this.Friction == 0 && spark.Age == 2)
			{
				spark.Phase = 0;
			}
			if (spark.Age >= spark.MaxAge)
			{
				this.Bullets.UnlinkItem(spark);
				i--;
			}
		}
		// Path is indexed by the current tick for every tick below StepLimit, so it needs at least
		// StepLimit entries.
		if (this.Ticks < this.StepLimit)
		{
			if (this.Friction == 1)
			{
				// This builds a vertical column of Path[Ticks]+1 sprites spaced 20 pixels apart
				// and centred on Y. For n=2, sprites sit at Y-20, Y and Y+20, and the inner ones
				// live longer than the ends.
				for (int j = 0; j <= this.Path[this.Ticks]; j++)
				{
					SpriteObject column = new SpriteObject();
					column.X = this.X;
					column.Y = this.Y - this.Path[this.Ticks] * 10 + j * 20;
					if (this.Path[this.Ticks] < 2)
					{
						column.MaxAge = 2;
					}
					else if (this.Path[this.Ticks] == 2)
					{
						if (j == 1)
						{
							column.MaxAge = 4;
						}
						else
						{
							column.MaxAge = 2;
						}
					}
					else if (this.Path[this.Ticks] == 3)
					{
						if (j == 1 || j == 2)
						{
							column.MaxAge = 4;
						}
						else
						{
							column.MaxAge = 2;
						}
					}
					else
					{
						// For a path value of 4 or more, ages run 2, 4, 6, 4, 2 across the first
						// five sprites. Any sprites beyond those get 2.
						switch (j)
						{
						case 1:
						case 3:
							column.MaxAge = 4;
							break;
						case 2:
							column.MaxAge = 6;
							break;
						default:
							column.MaxAge = 2;
							break;
						}
					}
					this.Bullets.PushBack(column);
				}
			}
			else if (this.Path[this.Ticks] == 2)
			{
				SpriteObject flash = new SpriteObject();
				flash.X = this.X;
				flash.Y = this.Y;
				flash.Phase = 1;
				flash.MaxAge = 4;
				this.Bullets.PushBack(flash);
			}
		}
		if (this.Ticks >= this.StepLimit && this.Bullets.CountNullSafe() == 0)
		{
			this.OnReset();
		}
	}

	private void SpawnWave()
	{
		for (int i = 0; i < this.Bullets.CountNullSafe(); i++)
		{
			SpriteObject piece = (SpriteObject)this.Bullets.LookupAt(i);
			piece.MoveByVelocity();
			// Frames ramp in and out. Ages 0 to 3 give frames 0, 0, 1 and 1, the middle ages hold
			// frame 2, and the last two ages give MaxAge-Age, which is 1 and then 0.
			if (piece.Age < 4)
			{
				piece.Phase = piece.Age / 2;
			}
			else if (piece.Age >= 4 && piece.Age <= piece.MaxAge - 2)
			{
				piece.Phase = 2;
			}
			else
			{
				piece.Phase = piece.MaxAge - piece.Age;
			}
			if (piece.Age >= piece.MaxAge)
			{
				this.Bullets.DeleteSlot(i);
				i--;
			}
		}
		// On tick 2 each victim that can still be found gets a ground mark 4 pixels below it. It
		// also gets a shot aimed at its body centre, which allows for its elevation.
		if (this.Ticks == 2)
		{
			for (int j = 0; j < this.LastCollision.CountNullSafe(); j++)
			{
				Point3D hit = (Point3D)this.LastCollision.LookupAt(j);
				if (hit != null)
				{
					Actor3 victim = Actor3.Find(hit.Identifier, hit.Level);
					if (victim != null)
					{
						SpriteObject mark = new SpriteObject();
						mark.X = victim.PositionX;
						mark.Y = victim.PositionY + 4;
						mark.MaxAge = 30 + TrigLookup.RandomWithSign(12);
						GameScreen.FireAimedShot(10, 0, victim.PositionX, victim.PositionY - victim.Elevation - victim.Height / 2, this.Mode, this.Leader);
						this.Bullets.PushBack(mark);
					}
				}
			}
			// When Target2 exists, four extra marks are scattered at random offsets around it.
			if (this.Target2 != null)
			{
				for (int k = 0; k < 4; k++)
				{
					SpriteObject scatter = new SpriteObject();
					scatter.X = this.Target2.PositionX + TrigLookup.RandomPositiveNonZeroB(160);
					scatter.Y = this.Target2.PositionY + 4 + TrigLookup.RandomPositiveNonZeroB(80);
					scatter.MaxAge = 30 + TrigLookup.RandomWithSign(12);
					this.Bullets.PushBack(scatter);
				}
			}
		}
		if (this.Ticks >= this.StepLimit && this.Bullets.CountNullSafe() == 0)
		{
			this.OnReset();
		}
	}

	private void SpawnPattern()
	{
		// Age is advanced by hand and there is no velocity step, so these blasts stay where they
		// spawn. A phase-1 blast restarts at frame 0 after six ticks, and any blast is dropped
		// once Age reaches 12.
		for (int i = 0; i < this.Effects.CountNullSafe(); i++)
		{
			SpriteObject piece = (SpriteObject)this.Effects.LookupAt(i);
			piece.Age++;
			if (piece.Phase == 1 && piece.Age >= 6)
			{
				piece.Phase = 0;
				piece.Age = 0;
			}
			if (piece.Age / 3 >= 4)
			{
				this.Effects.UnlinkItem(piece);
				i--;
			}
		}
		// On even ticks from 12 to 30, blast rings grow outward. For tick 16: ring 1, five blasts,
		// radius 65 and a step of 20 degrees.
		if (this.Ticks >= 12 && this.Ticks % 2 == 0 && this.Ticks <= 30)
		{
			int ring = (this.Ticks - 12) / 4;
			int count = 4 + ring;
			int radius = 30 + 35 * ring;
			int step = 100 / count;
			// On ticks divisible by four the arc is centred on 180 degrees. With five blasts the
			// angles run 230, 210, 190, 170 and 150.
			if (this.Ticks % 4 == 0)
			{
				int angle = 180 + count * step / 2;
				for (int j = 0; j < count; j++)
				{
					SpriteObject blast = new SpriteObject();
					// The lookup values are divided by 1000, so they are used as thousandths of
					// the radius.
					blast.X = this.X + TrigLookup.CosineLookupDegrees(TrigLookup.NormalizeDegrees(angle)) * radius / 1000;
					blast.Y = this.Y + TrigLookup.SineLookupDegrees(TrigLookup.NormalizeDegrees(angle)) * radius / 1000;
					if (this.Priority == 244)
					{
						blast.Phase = 1;
					}
					int cell = GameClient.Map.GetCellValue(blast.X, blast.Y);
					// A blast is kept and fires its shots only on map cells 0 or 2. Even-indexed
					// blasts add a second shot type.
					if (cell == 0 || cell == 2)
					{
						this.Effects.PushBack(blast);
						if (j % 2 == 0)
						{
							GameScreen.FireAimedShot(110, 0, blast.X, blast.Y, this.Mode, this.Leader);
						}
						GameScreen.FireAimedShot(63, 0, blast.X, blast.Y + 5, this.Mode, this.Leader);
					}
					angle -= step;
				}
			}
			// On the alternate even ticks the ring is pushed out 15 more. The arc is centred on
			// 0/360 degrees and built with increasing angles, which NormalizeDegrees wraps.
			if (this.Ticks % 4 == 2)
			{
				radius += 15;
				int angle = 360 - count * step / 2;
				for (int k = 0; k < count; k++)
				{
					SpriteObject blast = new SpriteObject();
					blast.X = this.X + TrigLookup.CosineLookupDegrees(TrigLookup.NormalizeDegrees(angle)) * radius / 1000;
					blast.Y = this.Y + TrigLookup.SineLookupDegrees(TrigLookup.NormalizeDegrees(angle)) * radius / 1000;
					if (this.Priority == 244)
					{
						blast.Phase = 1;
					}
					int cell = GameClient.Map.GetCellValue(blast.X, blast.Y);
					if (cell == 0 || cell == 2)
					{
						this.Effects.PushBack(blast);
						if (k % 2 == 0)
						{
							GameScreen.FireAimedShot(110, 0, blast.X, blast.Y, this.Mode, this.Leader);
						}
						GameScreen.FireAimedShot(63, 0, blast.X, blast.Y + 5, this.Mode, this.Leader);
					}
					angle += step;
				}
			}
			if (this.SoundEnabled && this.Ticks % 4 == 0)
			{
				AudioManager.PlayEffectSlotShifted(41, AudioManager.MusicVolume);
			}
		}
		if (this.Ticks >= this.StepLimit && this.Effects.CountNullSafe() == 0)
		{
			this.OnReset();
		}
	}

	public void InitializeTurret()
	{
		this.Tolerance = 14;
		this.Sprite = new TileSheet(20, 10, 10);
		this.StepLimit = 40;
		this.Y -= 5;
		int offset = 10;
		// Mode 2 places the turret 10 pixels to the left, and every other mode places it 10 pixels
		// to the right.
		if (this.Mode == 2)
		{
			offset = -10;
		}
		this.X += offset;
		GameScreen.FireAimedShot(30, 0, this.X, this.Y, 300, this.Mode, this.Leader);
	}

	public void InitializeStage()
	{
		this.StepLimit = 20;
		this.Tolerance = 10;
		// anchorX is saved before the 20-pixel shift, and UpdateEnemies5 later uses it as the
		// snap-back point.
		this.anchorX = this.X;
		if (this.Target.NextState == 0)
		{
			this.X -= 20;
		}
		else
		{
			this.X += 20;
		}
		this.Duration = this.Target.Duration;
		if (this.Priority == 31)
		{
			this.Sprite = new TileSheet(83, 14, 14);
			this.Shadow = new TileSheet(298, 24, 24, 6);
		}
		else if (this.Priority == 55 || this.Priority == 56 || this.Priority == 191 || this.Priority == 223 || this.Priority == 313)
		{
			this.Sprite = new TileSheet(81, 24, 24);
			this.Shadow = new TileSheet(299, 26, 26, 2);
			this.Icon = new TileSheet(27, 24, 24);
			// These priorities also fire a shot at two-thirds of the target's height and lengthen
			// the phase to 26. The division happens first, so a height of 50 gives 32.
			if (this.Priority == 56 || this.Priority == 191 || this.Priority == 223 || this.Priority == 313)
			{
				GameScreen.FireAimedShot(30, 0, this.X, this.Target.PositionY - this.Target.Height / 3 * 2, 1000, this.Mode, this.Leader);
				this.StepLimit = 26;
			}
		}
		if (this.SoundEnabled)
		{
			AudioManager.PlayEffectSlotShifted(10, AudioManager.MusicVolume);
		}
	}

	private void DrawDebris(CustomGuiRenderer renderer)
	{
		// Pieces are drawn from last to first, so the earliest ones end up on top.
		for (int i = this.Bullets.CountNullSafe() - 1; i >= 0; i--)
		{
			SpriteObject piece = (SpriteObject)this.Bullets.LookupAt(i);
			this.Sprite.DrawTop(piece.Phase, piece.X, piece.Y, this.Mode, 33, renderer);
		}
	}

	private void InitializeFormation()
	{
		this.Sprite = new TileSheet(183, 20, 54);
		this.Shadow = new TileSheet(330, 46, 49);
		// There are six offset pairs, and each one appears together with its negation.
		this.Offsets = new int[][]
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
		this.Y = this.Target.PositionY;
		this.StepLimit = 18;
		this.Tolerance = 24;
		// The anchor and both base positions are placed 30*Score from X. This makes deltaX equal
		// to 30*Score, while deltaY stays zero.
		this.anchorX = this.X + 30 * this.Score;
		this.BaseX = this.anchorX;
		this.BaseX2 = this.anchorX;
		this.Icon = new TileSheet(453, 4);
		int deltaX = this.anchorX - this.X;
		int deltaY = 0;
		// Two agents start from the same X at three-quarters and at half of the target's height,
		// and both head for ClipLeft and ClipTop.
		this.Effects.PushBack(this.ComputeFractionF(deltaX, deltaY, new SteeringAgent(), this.X, this.Y - this.Target.Height / 4 * 3, this.ClipLeft, this.ClipTop));
		this.Effects.PushBack(this.ComputeFractionF(deltaX, deltaY, new SteeringAgent(), this.X, this.Y - this.Target.Height / 2, this.ClipLeft, this.ClipTop));
	}

	private void DrawSprites3(CustomGuiRenderer renderer)
	{
		// Nothing is drawn until tick 21, and the sprite is only drawn if its large image is
		// loaded.
		if (this.Ticks > 20 && this.Sprite.GetLargeImage() != null)
		{
			int divisor = 1;
			int sourceX = 0;
			int width;
			// The image widens from the centre: its middle third on ticks 21 to 23, its middle
			// half on ticks 24 to 26, then the full tile. For a tile width of 20 with a divisor of
			// 3, the width is 6 and the source X is 7.
			if (this.Ticks < 24)
			{
				divisor = 3;
				width = this.Sprite.TileWidth / divisor;
				sourceX = this.Sprite.TileWidth / 2 - width / 2;
			}
			else if (this.Ticks < 27)
			{
				divisor = 2;
				width = this.Sprite.TileWidth / divisor;
				sourceX = this.Sprite.TileWidth / 2 - width / 2;
			}
			else
			{
				width = this.Sprite.TileWidth;
				sourceX = 0;
			}
			renderer.DrawHolderScaled(this.Sprite.GetLargeImage(), sourceX, 0, width, this.Sprite.TileHeight, 0, GameState.enterSignal.OffsetX + this.X, GameState.enterSignal.OffsetY + this.Y, 3);
			if (this.Ticks < 24)
			{
				width = this.Shadow.TileWidth / divisor;
				sourceX = this.Shadow.TileWidth / 2 - width / 2;
			}
			else if (this.Ticks < 27)
			{
				width = this.Shadow.TileWidth / divisor;
				sourceX = this.Shadow.TileWidth / 2 - width / 2;
			}
			else
			{
				width = this.Shadow.TileWidth;
				sourceX = 0;
			}
			// The shadow uses the same reveal steps but is drawn at the anchor point rather than
			// at X and Y.
			renderer.DrawHolderScaled(this.Shadow.GetLargeImage(), sourceX, 0, width, this.Shadow.TileHeight, 0, GameState.enterSignal.OffsetX + this.anchorX, GameState.enterSignal.OffsetY + this.anchorY, 3);
		}
	}
}
