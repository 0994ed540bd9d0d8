/*
 * Runs several scripted battle effect sequences, each stepped once per call by comparing the
 * shared Ticks counter against fixed tick numbers and against StepLimit, and calling OnReset when
 * a sequence finishes. The update methods put child objects into the Bullets and Effects lists
 * (SpriteObject sparks and trails, SteeringAgent shots), advance or age them on each call, and
 * remove expired ones. Hits are spawned through GameScreen.FireAimedShot against Target2, Target
 * or actors found from LastCollision entries. The draw methods read the same lists and Ticks to
 * pick sprite frames. Activate and Initialize9 set timers, duration and facing that the update
 * methods later rely on.
 */
using System;
using UnityEngine;

public partial class BattleStage : ActorBase2 {

	/// <summary>
	/// Once Ticks reaches StepLimit this resets instead of spawning anything, but the spark-aging
	/// loop at the end still runs on every call.
	/// </summary>
	public void UpdateFrame2() {
		if (Ticks >= StepLimit) {
			OnReset();
		} else {
			if (SoundEnabled && Ticks == 8) {
				AudioManager.PlayEffectSlotShifted(10, AudioManager.MusicVolume);
			}
			if (Ticks == 5 || Ticks == 15) {
				if (SoundEnabled) {
					AudioManager.PlayEffectSlotShifted(17, AudioManager.MusicVolume);
				}
			}
			// This else-if chain allows at most one of its branches per frame: a single hit on
			// each of ticks 1 to 4, or a Target2 shift on ticks 6, 10, 14 and 18.
			if (Ticks == 4) {
				GameScreen.FireAimedShot(138, 0, Target2.PositionX, Target2.PositionY, Mode, Target2);
			} else if (Ticks == 3) {
				GameScreen.FireAimedShot(38, 2, Target2.PositionX, Target2.PositionY, Mode, Target2);
			} else if (Ticks == 2) {
				GameScreen.FireAimedShot(38, 1, Target2.PositionX, Target2.PositionY, Mode, Target2);
			} else if (Ticks == 1) {
				GameScreen.FireAimedShot(38, 3, Target2.PositionX, Target2.PositionY, Mode, Target2);
			} else if (Ticks == 6 || Ticks == 10 || Ticks == 14 || Ticks == 18) {
				// Each shift moves Target2 by Score * 18 on X. With Score 1 that is 18 per shift
				// and 72 over the four shift ticks, and a negative Score moves it the other way.
				Target2.PositionX = Target2.PositionX + Score * 18;
				ApplyTargetState(2, Target2);
			}
			// Fires on ticks 5, 10, 15 and so on. The Y offset uses integer division before
			// multiplying, so Size 40 gives 40/4*3 = 30 and Size 10 gives only 6.
			if (Ticks > 4 && Ticks % 5 == 0 && Target2 != null) {
				SetRandomFlag(5, 5, 10, true);
				ApplyTargetState(2, Target2);
				sbyte variant = 1;
				if (TrigLookup.RandomWithSign(2) == 0) {
					variant = 3;
				}
				GameScreen.FireAimedShot(38, variant, Target2.PositionX + TrigLookup.RandomPositiveNonZeroB(15), Target2.PositionY - TrigLookup.RandomWithSign(0, Target2.Size / 4 * 3), Mode, Leader);
				variant = 3;
				if (TrigLookup.RandomWithSign(2) == 0) {
					variant = 8;
				}
				GameScreen.FireAimedShot(108, variant, Target2.PositionX + TrigLookup.RandomPositiveNonZeroB(15), Target2.PositionY - TrigLookup.RandomWithSign(0, Target2.Size / 4 * 3), Mode, Leader);
			}
			// Fires on ticks 6, 9, 12 and so on. Ticks such as 15 also match the five-tick block,
			// so both volleys go out on those frames.
			if (Ticks > 4 && Ticks % 3 == 0 && Target2 != null) {
				short effectId = 38;
				if (TrigLookup.RandomWithSign(2) == 0) {
					effectId = 138;
				}
				GameScreen.FireAimedShot(effectId, 2, Target2.PositionX + TrigLookup.RandomPositiveNonZeroB(15), Target2.PositionY - TrigLookup.RandomWithSign(0, Target2.Size / 4 * 3), Mode, Leader);
			}
			// Mode 0 puts the spark origin 20 units to the right of X and any other Mode puts it
			// 20 to the left. The vertical spread is half of Target.Size, or 25 when Size is 1 or
			// less.
			if (Target != null && !GameClient.IsLowGraphics) {
				int sparkX = X - 20;
				if (Mode == 0) {
					sparkX = X + 20;
				}
				int spread = 25;
				if (Target.Size > 1) {
					spread = Target.Size / 2;
				}
				SpriteObject spark = new SpriteObject(sparkX + TrigLookup.RandomPositiveNonZeroB(20), Y + TrigLookup.RandomPositiveNonZeroB(spread));
				if (TrigLookup.RandomWithSign(2) == 0) {
					spark.Phase = 1;
				}
				Bullets.PushBack(spark);
			}
		}
		// Each spark is removed once its Age reaches 4. The i-- revisits the slot so the item that
		// moves into it is not skipped.
		for (int i = 0; i < Bullets.CountNullSafe(); i++) {
			SpriteObject item = (SpriteObject)Bullets.LookupAt(i);
			item.Age++;
			if (item.Age >= 4) {
				Bullets.UnlinkItem(item);
				i--;
			}
		}
	}

	private void DrawEffects2(CustomGuiRenderer canvas) {
		for (int i = 0; i < Effects.CountNullSafe(); i++) {
			SpriteObject effect = (SpriteObject)Effects.LookupAt(i);
			// Effect positions are stored at ten times screen scale, so they are divided by 10
			// here.
			Shadow.DrawTop(effect.Age % Shadow.Columns, effect.X / 10, effect.Y / 10, 0, 33, canvas);
		}
		// The body frames play 0, 1, 2 on ticks 0 to 2 and run back 2, 1, 0 on ticks 10 to 12. For
		// example, Ticks 11 draws frame 1.
		if (Ticks <= 2) {
			Sprite.DrawTop(Ticks, X, Y, 0, 33, canvas);
		}
		if (Ticks >= 10 && Ticks <= 12) {
			Sprite.DrawTop(12 - Ticks, X, Y, 0, 33, canvas);
		}
	}

	/// <summary>
	/// Effects are moved and dropped when Age reaches MaxAge. Bullets are SteeringAgents that leave
	/// a 4-step trail on every even StepCount and are removed once StepCount reaches Stage.
	/// </summary>
	private void UpdateAttacks3() {
		for (int i = 0; i < Effects.CountNullSafe(); i++) {
			SpriteObject effect = (SpriteObject)Effects.LookupAt(i);
			effect.MoveByVelocity();
			if (effect.Age >= effect.MaxAge) {
				Effects.DeleteSlot(i);
				i--;
			}
		}
		for (int j = 0; j < Bullets.CountNullSafe(); j++) {
			SteeringAgent agent = (SteeringAgent)Bullets.LookupAt(j);
			agent.CountAndAdvanceThird();
			if (agent.StepCount % 2 == 0) {
				SpriteObject trail = new SpriteObject(agent.PosX, agent.PosY);
				trail.MaxAge = 4;
				Effects.PushBack(trail);
			}
			if (agent.StepCount >= agent.Stage) {
				Bullets.DeleteSlot(j);
				j--;
			}
		}
		// On tick 9 Target is placed beside Target2, offset by Score * 48. For example, Target2 at
		// X 300 with Score 1 puts Target at 252. The optional dash agent is built first because it
		// needs Target's old position as its start, given at tenfold scale.
		if (Ticks == 9 && !IsDead(2)) {
			if (Priority == 235 && !GameClient.IsLowGraphics) {
				int dx = Target2.PositionX - Score * 48 - Target.PositionX;
				int dy = Target2.PositionY - Target.PositionY;
				SteeringAgent dash = new SteeringAgent(Target.PositionX * 10, Target.PositionY * 10);
				ComputeFractionF(dx * 10, dy * 10, dash, Target.PositionX * 10, Target.PositionY * 10, (Target2.PositionX - Score * 48) * 10, Target2.PositionY);
				Bullets.PushBack(dash);
			}
			Target.PositionX = Target2.PositionX - Score * 48;
			Target.PositionY = Target2.PositionY;
		}
		// Tick 12 shows Target again unless IsDead(1).
		if (Ticks == 12 && !IsDead(1)) {
			Target.IsHidden = false;
		}
		// Tick 15 is the impact. ApplyTargetState(2, Target2) runs here even when IsDead(2) skips
		// the hits.
		if (Ticks == 15) {
			if (!IsDead(2)) {
				if (SoundEnabled) {
					AudioManager.PlayEffectSlotShifted(5, AudioManager.MusicVolume);
				}
				SetRandomFlag(10, 5, 10, true);
				// With more than one collision entry, each victim that can be found gets its own
				// hit set and state 1. With one entry or none, a fixed cluster lands around
				// Target2.
				if (LastCollision.CountNullSafe() > 1) {
					for (int k = 0; k < LastCollision.CountNullSafe(); k++) {
						Point3D hit = (Point3D)LastCollision.LookupAt(k);
						if (hit != null) {
							Actor3 victim = Actor3.Find(hit.Identifier, hit.Level);
							if (victim != null) {
								GameScreen.FireAimedShot(63, 0, victim.PositionX + 10, victim.PositionY, Mode, victim);
								GameScreen.FireAimedShot(98, 0, victim.PositionX, victim.PositionY + 5, Mode, victim);
								GameScreen.FireAimedShot(110, 0, victim.PositionX, victim.PositionY + 5, Mode, victim);
								GameScreen.FireAimedShot(108, 5, victim.PositionX, victim.PositionY - victim.Size / 2, Mode, victim);
								ApplyTargetState(1, victim);
							}
						}
					}
				} else {
					GameScreen.FireAimedShot(63, 0, Target2.PositionX, Target2.PositionY, Mode, Leader);
					GameScreen.FireAimedShot(63, 0, Target2.PositionX - 10, Target2.PositionY, Mode, Leader);
					GameScreen.FireAimedShot(63, 0, Target2.PositionX + 10, Target2.PositionY, Mode, Leader);
					GameScreen.FireAimedShot(98, 0, Target2.PositionX, Target2.PositionY + 5, Mode, Leader);
					GameScreen.FireAimedShot(59, 0, Target2.PositionX, Target2.PositionY + 5, Mode, Leader);
					GameScreen.FireAimedShot(110, 0, Target2.PositionX, Target2.PositionY + 5, Mode, Leader);
					GameScreen.FireAimedShot(108, 5, Target2.PositionX, Target2.PositionY - Target2.Size / 2, Mode, Leader);
				}
				if (Priority == 235 && !GameClient.IsLowGraphics) {
					GameScreen.FireAimedShot(54, 10, Target2.PositionX, Target2.PositionY, Mode, Leader);
				}
			}
			ApplyTargetState(2, Target2);
		}
		// Target is shown before OnReset unless it is dead.
		if (Ticks >= StepLimit) {
			if (!IsDead(1)) {
				Target.IsHidden = false;
			}
			OnReset();
		}
	}

	public void TickDebris() {
		// After tick 25 each Debris2 agent's StepCount is bumped by one extra step per call.
		if (Ticks > 25) {
			for (int i = 0; i < Debris2.CountNullSafe(); i++) {
				((SteeringAgent)Debris2.LookupAt(i)).StepCount++;
			}
		}
		// Activate stores the server time in Seed and the resolved duration in Index, so this ends
		// the sequence once that much server time has passed.
		if (GameClient.LastServerTime - Seed >= Index) {
			OnReset();
		}
	}

	/// <summary>
	/// On ticks 10, 13 and 15 a shot is launched from X,Y toward ClipLeft/ClipTop. When a shot's
	/// StepCount reaches Stage it is removed and a hit fires at its TargetX/TargetY.
	/// </summary>
	public void UpdateProjectiles2() {
		if (Ticks == 8 || Ticks == 12) {
			if (SoundEnabled) {
				AudioManager.PlayEffectSlotShifted(25, AudioManager.MusicVolume);
			}
		}
		for (int i = 0; i < Bullets.CountNullSafe(); i++) {
			SteeringAgent shot = (SteeringAgent)Bullets.LookupAt(i);
			shot.CountAndAdvanceThird();
			if (shot.StepCount >= shot.Stage) {
				Bullets.UnlinkItem(shot);
				GameScreen.FireAimedShot(1, 0, shot.TargetX, shot.TargetY, Mode, Leader);
				i--;
			}
		}
		if (Ticks == 10 || Ticks == 13 || Ticks == 15) {
			if (!IsDead(2)) {
				// If Target2 is dead, the previous ClipLeft/ClipTop are kept as the aim point. The
				// aim Y is jittered randomly around the middle of Target2.
				ClipLeft = Target2.PositionX;
				ClipTop = Target2.PositionY - Target2.Size / 2 + TrigLookup.RandomPositiveNonZeroB(8);
			}
			SetSideStateRight();
			if (!IsDead(1)) {
				Target.Mode = Mode;
			}
			int dx = ClipLeft - X;
			int dy = ClipTop - Y;
			int angle = TrigLookup.ArcTangentQuadrant10(dx, dy);
			SteeringAgent newShot = new SteeringAgent();
			newShot = ComputeFractionK(dx, dy, newShot);
			// The shot's sprite Phase is chosen from the launch angle.
			newShot.Phase = LookupSpriteIndexB(angle);
			Bullets.PushBack(newShot);
			GameScreen.FireAimedShot(3, 0, X, Y, Mode, Leader);
			GameScreen.FireAimedShot(93, 2, X, Y, Mode, Leader);
		}
		// Reset waits until the timer has expired and every in-flight shot has landed.
		if (Ticks >= StepLimit && Bullets.CountNullSafe() == 0) {
			OnReset();
		}
	}

	/// <summary>
	/// Sets a 72-tick timer, with Priority chosen by whether the kill quota is reached. The aim
	/// point is taken in this order: the first found target, then ClipLeft/ClipTop, then 140 units
	/// ahead of the origin.
	/// </summary>
	private void Initialize9() {
		if (HasReachedKillQuota()) {
			Priority = 4028;
		} else {
			Priority = 4025;
		}
		Ticks = 0;
		StepLimit = 72;
		BuildFrameTable();
		int originX = Target != null ? Target.PositionX : X;
		int originY = Target != null ? Target.PositionY : Y;
		CenterX = originX;
		CenterY = originY;
		// Mode 2 counts as facing right (+1) and every other Mode as facing left (-1).
		int direction = Mode == 2 ? 1 : -1;
		FirstAnchor = FindTarget(0);
		if (FirstAnchor != null) {
			TargetX = FirstAnchor.PositionX;
			TargetY = FirstAnchor.PositionY;
			direction = FirstAnchor.PositionX >= originX ? 1 : -1;
		} else if (ClipLeft != 0 || ClipTop != 0) {
			TargetX = ClipLeft;
			TargetY = ClipTop;
			direction = ClipLeft >= originX ? 1 : -1;
		} else {
			TargetX = originX + direction * 140;
			TargetY = originY;
		}
		if (Target != null) {
			// Only when Target exists is Mode rewritten to 2 or 0 and copied to Target's facing
			// and mode.
			Mode = (sbyte)(direction == 1 ? 2 : 0);
			Target.FacingDirection = Mode;
			Target.Mode = Mode;
		}
		if (Target == GameScreen.Player) {
			Actor.IsPaused = true;
		}
		SpawnTicks = RuntimeUtils.UnixTimeMilliseconds();
		FrameCounter2 = 0;
		PlaySound(10);
		PlaySound(51);
	}

	/// <summary>
	/// Works out a lifetime in server-time units. Values under 1000 are multiplied by 100, so 50
	/// becomes 5000, while 1500 stays 1500. The sources are tried in order: Index, Arena.Lifetime,
	/// skill attributes, skill.Duration, and finally 18000.
	/// </summary>
	private void Activate() {
		bool unlocked = IsUnlocked();
		if (unlocked) {
			LoadSprites3(true);
		} else {
			LoadFrameSets(true);
		}
		StepLimit = 999999;
		Delay = -1;
		Seed = GameClient.LastServerTime;
		int duration = 0;
		if (Index > 0) {
			if (Index < 1000) {
				duration = Index * 100;
			} else {
				duration = Index;
			}
		}
		if (duration <= 0 && Arena != null) {
			if (Arena.Lifetime > 0) {
				if (Arena.Lifetime < 1000) {
					duration = Arena.Lifetime * 100;
				} else {
					duration = Arena.Lifetime;
				}
			}
			SkillInfo skill = SkillInfo.FindSkillByKeyIndex(Arena.Id);
			if (skill != null && skill.Attributes != null) {
				for (int i = 0; i < skill.Attributes.CountNullSafe(); i++) {
					ConfigEntry entry = (ConfigEntry)skill.Attributes.LookupAt(i);
					// Only the first attribute with category 32 and a positive Id is used, and it
					// only replaces duration when it is larger.
					if (entry != null && entry.Category == 32 && entry.Id > 0) {
						int candidate = entry.Id < 1000 ? entry.Id * 100 : entry.Id;
						if (candidate <= duration) {
							break;
						}
						duration = candidate;
						break;
					}
				}
				if (duration <= 0 && skill.Duration > 0) {
					duration = skill.Duration < 1000 ? skill.Duration * 100 : skill.Duration;
				}
			}
		}
		if (duration <= 0) {
			duration = 18000;
		}
		// Clamping to 32000 keeps the short cast from wrapping. For example, 50000 is stored as
		// 32000.
		Index = (short)Math.Min(32000, duration);
		// When unlocked, a companion BattleStage with a 24-tick limit is queued at the same
		// position with the same Target and Arena.
		if (unlocked) {
			int spawnX = Target != null ? Target.PositionX : X;
			int spawnY = Target != null ? Target.PositionY : Y;
			BattleStage echo = new BattleStage();
			echo.Priority = 4019;
			echo.StageNumber = 1009;
			echo.Delay = 1;
			echo.X = spawnX;
			echo.Y = spawnY;
			echo.ClipLeft = spawnX;
			echo.ClipTop = spawnY;
			echo.Mode = Mode;
			echo.Target = Target;
			echo.Ticks = 0;
			echo.StepLimit = 24;
			echo.Arena = Arena;
			echo.Defeated = true;
			GameScreen.EffectList.PushBack(echo);
		}
		PlaySound(10);
	}

	public void MoveUpward() {
		Sprite = new TileSheet(-168, -114, 35);
		StepLimit = -61;
		if (SoundEnabled) {
			AudioManager.PlayEffectBounded(1, AudioManager.MusicVolume);
		}
		// The spawn effect is queued at the current position before X and Y are shifted. The shift
		// is 116 on X when Mode is 8, otherwise -90.
		GameScreen.QueueSpawnEffect(75, 0, X, Y, -36, Mode, Leader);
		int offset = -90;
		if (Mode == 8) {
			offset = 116;
		}
		X = X + offset;
		Y--;
	}

	/// <summary>
	/// On tick 2 one shot per collision victim is aimed at the victim's middle (PositionY -
	/// Size/2). On arrival (StepCount == Stage) it fires a jittered hit and applies state 1 to that
	/// victim, then it lingers six more steps before removal.
	/// </summary>
	private void UpdateBurst() {
		for (int i = 0; i < Bullets.CountNullSafe(); i++) {
			SteeringAgent shot = (SteeringAgent)Bullets.LookupAt(i);
			shot.CountAndAdvanceThird();
			if (shot.StepCount == shot.Stage) {
				GameScreen.FireAimedShot(1, 0, shot.PosX + TrigLookup.RandomPositiveNonZeroB(10), shot.PosY + TrigLookup.RandomPositiveNonZeroB(10), Mode, Leader);
				ApplyTargetState(1, shot.Behavior);
			}
			if (shot.StepCount >= shot.Stage + 6) {
				Bullets.UnlinkItem(shot);
				i--;
			}
		}
		if (Ticks == 2) {
			for (int j = 0; j < LastCollision.CountNullSafe(); j++) {
				Point3D hit = (Point3D)LastCollision.LookupAt(j);
				if (hit != null) {
					Actor3 victim = Actor3.Find(hit.Identifier, hit.Level);
					if (victim != null) {
						SteeringAgent newShot = new SteeringAgent();
						newShot.PosX = X;
						newShot.PosY = Y;
						int dx = victim.PositionX - newShot.PosX;
						int dy = victim.PositionY - victim.Size / 2 - newShot.PosY;
						newShot = ComputeFractionK(dx, dy, newShot);
						newShot.Behavior = victim;
						newShot.Slot = 0;
						// Slot 2 marks a victim to the right of X, and Slot 0 one at or to the
						// left.
						if (X < victim.PositionX) {
							newShot.Slot = 2;
						}
						Bullets.PushBack(newShot);
					}
				}
			}
		}
		if (Ticks >= StepLimit && Bullets.CountNullSafe() == 0) {
			OnReset();
		}
	}

	private void DrawBody(CustomGuiRenderer canvas) {
		TileSheet[] frames = FrameTable;
		// FrameTable indices 27, 29 and 30 are read below, so fewer than 31 entries skips drawing.
		if (frames == null || frames.Length < 31) {
			return;
		}
		bool quotaReached = HasReachedKillQuota();
		int drawX = Target != null ? Target.PositionX : X;
		int drawY = Target != null ? Target.PositionY : Y;
		// The overlay is flipped unless the facing is 2. The base layer is never flipped.
		int flip = (Target != null ? Target.FacingDirection : Mode) == 2 ? 0 : 2;
		Delay = -1;
		int baseIndex = 27;
		int overlayIndex = quotaReached ? 30 : 29;
		if (frames[baseIndex] != null && frames[baseIndex].Columns > 0) {
			// The frame advances every two ticks and wraps over Columns. For example, Ticks 7 with
			// 3 columns gives 3 % 3 = 0.
			int baseFrame = Ticks / 2 % frames[baseIndex].Columns;
			frames[baseIndex].DrawTop(baseFrame, drawX, drawY, 0, 3, canvas);
		}
		if (frames[overlayIndex] != null && frames[overlayIndex].Columns > 0) {
			int overlayFrame = Ticks / 2 % frames[overlayIndex].Columns;
			int overlayY = drawY - 32;
			frames[overlayIndex].DrawTop(overlayFrame, drawX, overlayY, flip, 3, canvas);
		}
	}

	public void Render(CustomGuiRenderer canvas) {
		int frameCount = 3;
		// For the first 20 ticks only the first three frames loop, and after that the whole sheet
		// is used.
		if (Ticks > 20) {
			frameCount = Sprite.Columns;
		}
		Sprite.DrawTop(Ticks / 2 % frameCount, Target.PositionX, Target.PositionY, Mode, 3, canvas);
		for (int i = 0; i < Bullets.CountNullSafe(); i++) {
			SpriteObject spark = (SpriteObject)Bullets.LookupAt(i);
			// Each spark is drawn four times at the same point, with flip values 0 to 3 and
			// matching anchor flags.
			Shadow.DrawTop(spark.Phase + spark.Age / 3 % 2, spark.X, spark.Y, 0, CustomGuiRenderer.AlignBottom | CustomGuiRenderer.AlignRight, canvas);
			Shadow.DrawTop(spark.Phase + spark.Age / 3 % 2, spark.X, spark.Y, 2, CustomGuiRenderer.AlignBottom | CustomGuiRenderer.AnchorRight, canvas);
			Shadow.DrawTop(spark.Phase + spark.Age / 3 % 2, spark.X, spark.Y, 1, CustomGuiRenderer.AnchorBottom | CustomGuiRenderer.AlignRight, canvas);
			Shadow.DrawTop(spark.Phase + spark.Age / 3 % 2, spark.X, spark.Y, 3, 0, canvas);
		}
	}

	private void DrawTrails(CustomGuiRenderer canvas) {
		for (int i = 0; i < Effects.CountNullSafe(); i++) {
			SpriteObject trail = (SpriteObject)Effects.LookupAt(i);
			// Phase-0 trails use Shadow only when Priority is 244. Every other case uses Sprite,
			// with the frame advancing every three Age units.
			if (trail.Phase == 0 && Priority == 244) {
				Shadow.DrawSmall(trail.Age / 3 % Shadow.Columns, trail.X, trail.Y, Mode, 33, canvas);
			} else {
				Sprite.DrawSmall(trail.Age / 3 % Sprite.Columns, trail.X, trail.Y, Mode, 33, canvas);
			}
		}
	}
}
