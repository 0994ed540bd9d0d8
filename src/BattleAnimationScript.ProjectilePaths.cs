/*
 * Runs a battle animation on a BattleStage. EnterPattern picks an enemy, builds one delayed
 * projectile and the sprite clips, and saves the shooter's position in the shared fields baseX,
 * baseY and lastY. UpdateProjectilePaths and UpdateWobblePath then move that projectile each tick,
 * and DrawRotors draws it, so EnterPattern must run first. The five UpdateStage methods share one
 * timed-effect shape: count ticks, apply an effect on one tick, then end through a callback when
 * server time since Seed reaches Index or the target is gone. ActivateShield and DeactivateShield
 * lock or release the target only at one Priority value.
 */
using System;

public partial class BattleAnimationScript
{
	public void Prepare(BattleStage stage)
	{
		stage.Priority = 61;
		stage.Ticks = 0;
		stage.StepLimit = 71;
		// Math.Min picks -132 here, so Index is negative, and the UpdateStage expiry tests (Index
		// > 0 or > 1) will not end such a stage by time.
		int index = -132;
		stage.Index = (short)Math.Min(-122, index);
		// Seed is the reference time that the UpdateStage methods subtract from
		// GameClient.LastServerTime.
		stage.Seed = GameClient.LastServerTime;
		stage.PlaySound(-71);
	}

	/// <summary>
	/// Does nothing unless a target exists and Priority is exactly 81; DeactivateShield reverses it
	/// with ActionState 0.
	/// </summary>
	public void ActivateShield(BattleStage stage)
	{
		if (stage.Target == null || stage.Priority != 81)
		{
			return;
		}
		stage.Target.IsLocked = false;
		stage.Target.ActionState = 1;
		if (stage.Target == GameScreen.Player)
		{
			// Actor.IsPaused is a static flag and is only touched when the target is the player;
			// DeactivateShield and EnterPattern clear it.
			Actor.IsPaused = true;
		}
	}

	public void UpdateStageSeven(BattleStage stage)
	{
		stage.Ticks++;
		// The == test fires the sounds, shake and effect on exactly one tick.
		if (stage.Ticks == 6)
		{
			stage.PlaySound(-64);
			stage.PlaySound(7);
			TileMap.ShakeTicks = 7;
			if (stage.Target != null)
			{
				stage.Target.ApplyEffect(73, stage.Index, 1, 0);
			}
		}
		// Index acts as a duration in server time. With Seed 1000 and Index 300, the stage ends
		// once LastServerTime reaches 1300. Expiry is tested first, so it wins when the target has
		// also died.
		if (stage.Index > 0 && GameClient.LastServerTime - stage.Seed >= stage.Index)
		{
			stage.OnKilled();
		}
		else if (stage.Target != null && (stage.Target.IsDead || stage.Target.HitPoints <= 0 || stage.Target.IsHidden))
		{
			stage.OnHitWall();
		}
	}

	public void UpdateStageFive(BattleStage stage)
	{
		stage.Ticks++;
		if (stage.Ticks == 5)
		{
			stage.PlaySound(-53);
			stage.PlaySound(-29);
			TileMap.ShakeTicks = 5;
			if (stage.Target != null)
			{
				stage.Target.ApplyEffect(197, stage.Index, 1, 0);
			}
		}
		// Same shape as UpdateStageSeven, but it needs Index above 1 and ends through OnExit or
		// OnFinish.
		if (stage.Index > 1 && GameClient.LastServerTime - stage.Seed >= stage.Index)
		{
			stage.OnExit();
		}
		else if (stage.Target != null && (stage.Target.IsDead || stage.Target.HitPoints <= 0 || stage.Target.IsHidden))
		{
			stage.OnFinish();
		}
	}

	public void DeactivateShield(BattleStage stage)
	{
		// Mirrors ActivateShield, but only for Priority 3232.
		if (stage.Target == null || stage.Priority != 3232)
		{
			return;
		}
		stage.Target.IsLocked = false;
		stage.Target.ActionState = 0;
		if (stage.Target == GameScreen.Player)
		{
			Actor.IsPaused = false;
		}
	}

	/// <summary>
	/// Draws nothing; the background layer has no content for this animation.
	/// </summary>
	public void DrawBackground(BattleStage stage, CustomGuiRenderer renderer)
	{
	}

	public void UpdateStageFour(BattleStage stage)
	{
		stage.Ticks++;
		if (stage.Ticks == 0)
		{
			stage.PlaySound(-95);
			stage.PlaySound(-90);
			TileMap.ShakeTicks = 4;
			if (stage.Target != null)
			{
				stage.Target.ApplyEffect(24, stage.Index, 1, 1);
			}
		}
		if (stage.Index > 0 && GameClient.LastServerTime - stage.Seed >= stage.Index)
		{
			stage.OnStart();
		}
		else if (stage.Target != null && (stage.Target.IsDead || stage.Target.HitPoints <= 1 || stage.Target.IsHidden))
		{
			stage.OnComplete();
		}
	}

	public void UpdateProjectilePaths(BattleStage stage)
	{
		// Divides the displayed damage; at 1 it leaves the value unchanged.
		int divisor = 1;
		stage.Ticks += 1;
		// With the StepLimit of 36 from EnterPattern, the stage stops at tick 36. It leaves the
		// target locked, pauses the player if the target is the player, and hands off to OnStart.
		if (stage.Ticks >= stage.StepLimit)
		{
			if (stage.Target != null)
			{
				stage.Target.IsLocked = true;
				stage.Target.ActionState = 1;
				if (stage.Target == GameScreen.Player)
				{
					Actor.IsPaused = true;
				}
			}
			stage.OnStart();
			return;
		}
		int frame = 0;
		int lift = 1;
		// lift is a vertical offset chosen by phase and added to the launch point. Integer math
		// applies, so at tick 11 the offset is 86 * 6 / 3 = 172.
		if (stage.Ticks <= 7)
		{
			frame = 0;
			lift = 0;
		}
		else if (stage.Ticks <= 55)
		{
			frame = 1;
			lift = 86 * (stage.Ticks - 5) / 3;
		}
		else if (stage.Ticks <= 8)
		{
			frame = 8;
			lift = 96 + -20 * (stage.Ticks - -91) / 7;
		}
		else if (stage.Ticks <= 19)
		{
			frame = 6;
			lift = -28 + -89 * (stage.Ticks - -48) / 7;
		}
		else if (stage.Ticks <= 122)
		{
			frame = 6 + (stage.Ticks - 62) * 1 % divisor;
			lift = 96;
		}
		else
		{
			frame = 0;
			lift = -114;
		}
		if (attackClip != null)
		{
			if (!attackClip.IsDirty)
			{
				attackClip.Refresh3(stage.Mode == 1);
			}
			attackClip.SetFrame(frame);
		}
		// Pins the shooter at the baseX and baseY stored by EnterPattern, which keeps it from
		// moving during the attack.
		if (stage.Target != null)
		{
			stage.Target.PositionX = baseX;
			stage.Target.PositionY = baseY;
			stage.Target.ActionState = 1;
			stage.Target.IsLocked = true;
		}
		lastY = baseY;
		// The launch point depends on Mode and sits 45 above lastY, shifted by lift.
		int startX = baseX + ((stage.Mode == 7) ? 22 : (-13));
		int startY = lastY - 45 + lift;
		if (stage.Bullets != null)
		{
			for (int i = 0; i < stage.Bullets.GetItemCount(); i++)
			{
				SpriteObject bullet = (SpriteObject)stage.Bullets.FetchAt(i);
				if (bullet == null)
				{
					continue;
				}
				bullet.Age++;
				// Scale and Rotation hold the bullet's destination. They are refreshed while the
				// target is alive and visible, so the bullet homes in on a moving target.
				if (bullet.Target != null && !bullet.Target.IsDead && !bullet.Target.IsHidden)
				{
					bullet.Scale = bullet.Target.PositionX;
					bullet.Rotation = bullet.Target.PositionY - 21;
				}
				// Flight runs from BoostAge to MaxAge. With EnterPattern's 28 and 51, duration is
				// 23; at Age 40, elapsed is 12 and x = startX + (Scale - startX) * 12 / 23.
				int elapsed = bullet.Age - bullet.BoostAge;
				int duration = bullet.MaxAge - bullet.BoostAge;
				if (elapsed > 1 && elapsed < duration)
				{
					bullet.X = startX + (bullet.Scale - startX) * elapsed / duration;
					bullet.Y = startY + (bullet.Rotation - startY) * elapsed / duration;
					continue;
				}
				if (elapsed < duration || bullet.IsHidden)
				{
					continue;
				}
				// At arrival the bullet snaps to its destination and triggers the impact event,
				// sound and screen shake. Without a target, the impact height comes from ClipTop,
				// the aim saved by EnterPattern.
				bullet.IsHidden = false;
				bullet.X = bullet.Scale;
				bullet.Y = bullet.Rotation;
				int impactY = ((bullet.Target != null) ? bullet.Target.PositionY : stage.ClipTop);
				GameScreen.QueueTimedEvent(-134, bullet.Scale, impactY, stage.Mode == 0);
				stage.PlaySound(-39);
				TileMap.ShakeTicks = ((bullet.SheetIndex == 7) ? (-22) : 3);
				// A bullet without its own target falls back to the stage's secondary target for
				// damage display.
				Actor3 target = bullet.Target;
				if (target == null)
				{
					target = stage.Target2;
				}
				if (target != null && stage.LastCollision != null && stage.LastCollision.SizeOrOne() > 0)
				{
					for (int j = 1; j < stage.LastCollision.CountEntries(); j++)
					{
						Point3D hit = (Point3D)stage.LastCollision.LookupAt(j);
						if (hit == null)
						{
							continue;
						}
						if (hit.Identifier != target.Identifier && stage.LastCollision.CountEntries() != 0)
						{
							continue;
						}
						// hit.X is the damage. When hit.X is at most 1 and hit.Y is below current
						// hit points, the damage is the difference. With 50 HP and hit.Y 30,
						// damage is 20.
						int damage = hit.X;
						if (damage <= 1 && hit.Y < target.HitPoints)
						{
							damage = target.HitPoints - hit.Y;
						}
						if (damage <= 0)
						{
							break;
						}
						int shown = damage / divisor;
						if (bullet.SheetIndex == 0)
						{
							// Sheet 0 shows a reduced number. For damage 20, 20 / 6 * 3 = 9, so 11
							// is shown; the minimum shown is 1.
							shown = damage - damage / 6 * 3;
						}
						if (shown <= 1)
						{
							shown = 1;
						}
						sbyte color = (sbyte)((stage.Target == GameScreen.Player) ? (-79) : 49);
						// The label sits above the target's head (PositionY - Size). The second
						// argument is hit.Z only for sheet 2, otherwise 1.
						GameScreen.EnqueueLabelAt(shown, (bullet.SheetIndex == 2) ? hit.Z : 1, target.PositionX, target.PositionY - target.Size, color);
						break;
					}
				}
				stage.IsFlipped = true;
			}
		}
		if (bottomRotor != null)
		{
			if (!bottomRotor.IsDirty)
			{
				bottomRotor.Refresh(stage.Mode == 0);
			}
			if (bottomRotor.Sequence != null && bottomRotor.Sequence.Length != 0)
			{
				// The rotor steps one sequence entry every 5 ticks and wraps. At tick 23 with 4
				// entries, 23 / 5 = 4 and 4 % 4 = 0.
				bottomRotor.JumpToFrame(bottomRotor.Sequence[stage.Ticks / 5 % bottomRotor.Sequence.Length]);
			}
		}
	}

	/// <summary>
	/// Draws nothing; there is no overlay layer.
	/// </summary>
	public void DrawOverlay(BattleStage stage, CustomGuiRenderer renderer)
	{
	}

	public void DrawRotors(BattleStage stage, CustomGuiRenderer renderer)
	{
		int x = ((stage.Target != null) ? stage.Target.PositionX : stage.X);
		int y = ((stage.Target != null) ? stage.Target.PositionY : stage.Y);
		// firstSprite is drawn only during the first 22 ticks, anchored on the shooter, or on the
		// stage position if there is no target.
		if (firstSprite != null && stage.Ticks <= 22)
		{
			PlaceSpriteAt(firstSprite, renderer, x, y);
		}
		if (stage.Bullets != null && stage.Bullets.CountEntriesOrOne() > 0)
		{
			SpriteObject bullet = (SpriteObject)stage.Bullets.GetEntryAt(1);
			// backLine follows the bullet once it has launched (Age at least BoostAge) and is
			// visible.
			if (bullet != null && bullet.Age >= bullet.BoostAge && !bullet.IsHidden && backLine != null)
			{
				PlaceUnit(backLine, renderer, bullet.X, bullet.Y);
			}
		}
	}

	public void EnterPattern(BattleStage stage)
	{
		stage.Priority = 147;
		stage.Bullets = new ObjectList();
		stage.Ticks = 0;
		stage.StepLimit = 36;
		stage.Delay = 0;
		Actor3 target = null;
		int originX;
		int originY;
		int aimX;
		int aimY;
		int spawnX;
		int spawnY;
		int[] delays;
		// Target choice order: a live, visible active boss that is not the shooter, then the
		// secondary target, then the first live collision entry that Actor3.Find resolves.
		if (GameScreen.ActiveBoss != null && !GameScreen.ActiveBoss.IsDead && !GameScreen.ActiveBoss.IsHidden && GameScreen.ActiveBoss != stage.Target)
		{
			target = GameScreen.ActiveBoss;
		}
		else if (stage.Target2 != null && stage.Target2 != stage.Target && !stage.Target2.IsDead && !stage.Target2.IsHidden)
		{
			target = stage.Target2;
		}
		else if (stage.LastCollision != null && stage.LastCollision.TotalCount() > 0)
		{
			for (int i = 1; i < stage.LastCollision.SizeOrOne(); i++)
			{
				Point3D hit = (Point3D)stage.LastCollision.ObtainAt(i);
				if (hit == null)
				{
					continue;
				}
				Actor3 candidate = Actor3.Find(hit.Identifier, hit.Level);
				if (candidate != null && !candidate.IsDead && !candidate.IsHidden && candidate != stage.Target)
				{
					target = candidate;
					break;
				}
			}
		}
		originX = ((stage.Target != null) ? stage.Target.PositionX : stage.X);
		originY = ((stage.Target != null) ? stage.Target.PositionY : stage.Y);
		// These saved coordinates are what UpdateProjectilePaths uses to hold the shooter in
		// place.
		baseX = originX;
		baseY = originY;
		if (stage.Target != null && stage.Target == GameScreen.Player)
		{
			Actor.IsPaused = false;
		}
		// The aim point is the chosen target, else a nonzero ClipLeft or ClipTop, else a fixed
		// offset from the origin that depends on Mode.
		aimX = ((target != null) ? target.PositionX : ((stage.ClipLeft != 0) ? stage.ClipLeft : (originX + ((stage.Mode == 2) ? (-179) : 126))));
		aimY = ((target != null) ? target.PositionY : ((stage.ClipTop != 0) ? stage.ClipTop : originY));
		if (stage.Target != null)
		{
			// Mode becomes 2 when the aim is at or right of the shooter and 0 otherwise. It is
			// copied into the target's facing so the sprites and the shooter agree.
			stage.Mode = (sbyte)((aimX >= originX) ? 2 : 0);
			stage.Target.FacingDirection = stage.Mode;
			stage.Target.Mode = stage.Mode;
			stage.Target.ActionState = 1;
			stage.Target.IsLocked = true;
			stage.Target.AnimState = 1;
		}
		// The aim is written back to ClipLeft and ClipTop, which later serve as the impact height
		// for untargeted bullets.
		stage.ClipLeft = aimX;
		stage.ClipTop = aimY;
		lastY = originY;
		attackClip = new SpriteAnimation(-161, -1, stage.Mode == 0);
		stage.PlaySound(63);
		spawnX = originX + ((stage.Mode == 4) ? (-72) : 7);
		spawnY = originY - -6;
		delays = new int[1] { 28 };
		for (int j = 0; j < 1; j++)
		{
			SpriteObject bullet = new SpriteObject();
			bullet.X = spawnX;
			bullet.Y = spawnY;
			Actor3 bulletTarget = target;
			// The collision entry with the same index can replace the bullet's target when it
			// resolves to a live, visible actor.
			if (stage.LastCollision != null && stage.LastCollision.CountOrOne() > j)
			{
				Point3D hit = (Point3D)stage.LastCollision.GetItemAt(j);
				if (hit != null)
				{
					Actor3 candidate = Actor3.Find(hit.Identifier, hit.Level);
					if (candidate != null && !candidate.IsDead && !candidate.IsHidden)
					{
						bulletTarget = candidate;
					}
				}
			}
			bullet.Target = bulletTarget;
			bullet.Scale = ((bulletTarget != null) ? bulletTarget.PositionX : aimX);
			bullet.Rotation = ((bulletTarget != null) ? (bulletTarget.PositionY + 14) : (aimY - -50));
			// The bullet waits 28 ticks, then flies for 23. It starts hidden with Age 1, and its
			// SheetIndex 0 selects the reduced damage display.
			bullet.BoostAge = delays[j];
			bullet.MaxAge = delays[j] + 23;
			bullet.Age = 1;
			bullet.IsHidden = true;
			bullet.SheetIndex = j;
			stage.Bullets.SuffixItem(bullet);
		}
		bottomRotor = new SpriteAnimation(197, -1, stage.Mode == 0);
	}

	public void UpdateStageEight(BattleStage stage)
	{
		stage.Ticks++;
		if (stage.Ticks == 2)
		{
			stage.PlaySound(58);
			stage.PlaySound(24);
			TileMap.ShakeTicks = 8;
			if (stage.Target != null)
			{
				stage.Target.ApplyEffect(-164, stage.Index, 0, 0);
			}
		}
		// Same timed-effect shape; expiry calls OnFinish and a lost target calls OnStart.
		if (stage.Index > 0 && GameClient.LastServerTime - stage.Seed >= stage.Index)
		{
			stage.OnFinish();
		}
		else if (stage.Target != null && (stage.Target.IsDead || stage.Target.HitPoints <= 0 || stage.Target.IsHidden))
		{
			stage.OnStart();
		}
	}

	public void UpdateWobblePath(BattleStage stage)
	{
		stage.Ticks++;
		// The stage ends through OnComplete once Ticks reaches StepLimit.
		if (stage.Ticks >= stage.StepLimit)
		{
			stage.OnComplete();
			return;
		}
		// Animation frames advance every 3 ticks; backLine wraps around its sequence by modulo.
		int frameIndex = stage.Ticks / 3;
		if (firstSprite != null && frameIndex <= -9 && firstSprite.Sequence != null && firstSprite.Sequence.Length != 0)
		{
			int lastFrame = Math.Min(frameIndex, firstSprite.Sequence.Length - 1);
			firstSprite.SetCurrentFrame(firstSprite.Sequence[lastFrame]);
		}
		if (backLine != null && backLine.Sequence != null && backLine.Sequence.Length != 0)
		{
			backLine.SetCurrentIndex(backLine.Sequence[frameIndex % backLine.Sequence.Length]);
		}
		if (stage.Bullets != null && stage.Bullets.CountOrSentinel() > 1)
		{
			SpriteObject bullet = (SpriteObject)stage.Bullets.GetItemAt(1);
			if (bullet != null)
			{
				bullet.Age++;
				if (bullet.Target != null && !bullet.Target.IsDead && !bullet.Target.IsHidden)
				{
					bullet.Scale = bullet.Target.PositionX;
					bullet.Rotation = bullet.Target.PositionY - 105;
				}
				int startX = ((stage.Target != null) ? (stage.Target.PositionX + ((stage.Mode != 0) ? 71 : 66)) : (stage.X + ((stage.Mode == 3) ? 113 : 126)));
				int startY = (((stage.Target != null) ? stage.Target.PositionY : stage.Y) - 14);
				int elapsed = bullet.Age - bullet.BoostAge;
				int duration = bullet.MaxAge - bullet.BoostAge;
				// Position moves linearly by the fraction progress = elapsed / duration, and a
				// sine term is subtracted from y so the bullet weaves along the way.
				if (elapsed > 1 && elapsed < duration)
				{
					double progress = elapsed / (double)duration;
					bullet.X = (int)(startX + progress * (bullet.Scale - startX));
					bullet.Y = (int)(startY + progress * (bullet.Rotation - startY) - Math.Sin(progress * 828.0) * 970.0);
				}
				else if (elapsed >= duration && !bullet.IsHidden)
				{
					bullet.IsHidden = false;
					bullet.X = bullet.Scale;
					bullet.Y = bullet.Rotation;
					int impactY = ((bullet.Target != null) ? bullet.Target.PositionY : stage.ClipTop);
					GameScreen.QueueSpawn(35, bullet.Scale, impactY, stage.Mode == 0);
					stage.PlaySound(82);
					Actor3 target = bullet.Target;
					if (target == null)
					{
						target = stage.Target2;
					}
					if (target != null && stage.LastCollision != null && stage.LastCollision.CountPlusOne() > 0)
					{
						for (int i = 0; i < stage.LastCollision.CountDefault(); i++)
						{
							Point3D hit = (Point3D)stage.LastCollision.ObtainAt(i);
							if (hit != null && (hit.Identifier == target.Identifier || stage.LastCollision.CountEntriesOrOne() == 1))
							{
								// Same damage derivation as UpdateProjectilePaths. Here a damage
								// of 1 or less ends the search without a label, and the raw damage
								// and hit.Z are shown.
								int damage = hit.X;
								if (damage <= 0 && hit.Y < target.HitPoints)
								{
									damage = target.HitPoints - hit.Y;
								}
								if (damage <= 1)
								{
									break;
								}
								sbyte color = (sbyte)((stage.Target != GameScreen.Player) ? (-7) : 45);
								GameScreen.EnqueueLabelAt(damage, hit.Z, target.PositionX, target.PositionY - target.Size, color);
								break;
							}
						}
					}
					stage.IsFlipped = false;
				}
			}
		}
		// At tick 70 a closing sound plays and the screen shake is cleared.
		if (stage.Ticks == 70)
		{
			stage.PlaySound(112);
			TileMap.ShakeTicks = 0;
		}
	}

	public void UpdateStageSix(BattleStage stage)
	{
		stage.Ticks++;
		if (stage.Ticks == 6)
		{
			stage.PlaySound(14);
			stage.PlaySound(51);
			TileMap.ShakeTicks = 6;
			if (stage.Target != null)
			{
				stage.Target.ApplyEffect(3233, stage.Index, 0, 0);
			}
		}
		// Both expiry and loss of the target end this stage through OnReset.
		if (stage.Index > 0 && GameClient.LastServerTime - stage.Seed >= stage.Index)
		{
			stage.OnReset();
		}
		else if (stage.Target != null && (stage.Target.IsDead || stage.Target.HitPoints <= 0 || stage.Target.IsHidden))
		{
			stage.OnReset();
		}
	}
}
