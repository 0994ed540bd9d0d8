public partial class BossAttack : ActorBase2 {

/// <summary>
/// Runs one tick of this attack. Ticks is incremented before the switch, so the first call sees
/// Ticks == 1 and checks such as Ticks == 1 or Ticks == 4 fire on that call. Priority picks the
/// branch. Most branches move the attack or its bullets list, then call OnReset once their end
/// condition holds. Some Priority values hand the whole tick to a dedicated update method instead.
/// </summary>
public override void AdvanceTicks() {
	Ticks++ ;
	switch ( Priority ) {
	// Steps WaveCount through levelByFrame and wraps it. With a length of 5, WaveCount runs 1..5;
	// on the sixth call it becomes 6, is set back to 0 and OnReset runs. Cooldown is loaded only
	// for indices below Length - 1 (0..3 here); on other calls it keeps its previous value.
	case 166:
		WaveCount++ ;
		if ( WaveCount > levelByFrame.Length ) {
			WaveCount = 0 ;
			OnReset() ;
		}
		if ( WaveCount < levelByFrame.Length - 1 ) {
		Cooldown = levelByFrame [ WaveCount ] ;
		}
		break ;
	// A purely timed group with no motion. With StepLimit 10, OnReset runs on the tenth call, when
	// Ticks first equals 10. The groups that follow use the same rule and are only split into
	// separate case lists.
	case 0 :
	case 1 :		case 3 :
	case 4 :
	case 5 :
	case 8 :		case 9 :
	case 10 :
	case 86 :
	case 90 :
		if ( Ticks >= StepLimit ) {
			OnReset() ;
		}
		break ;
	case 12 :
	case 19 :
		if ( Ticks >= StepLimit ) {
			OnReset() ;
		}
		break ;
	case 20 :
	case 26 :
		if ( Ticks >= StepLimit ) {
			OnReset() ;
		}
		break ;
	case 42 :
		if ( Ticks >= StepLimit ) {
			OnReset() ;
		}
		break ;
	case 2 :
	case 34 :
	case 45 :
	case 46 :
	case 52 :
	case 53 :
	case 57 :
	case 58 :
	case 61 :
	case 63 :
	case 64 :
	case 65 :
	case 66 :
	case 68 :
	case 71 :
	case 77 :
	case 80 :
	case 81 :
	case 82 :
	case 89 :
	case 91 :
	case 92 :
	case 100 :
	case 109 :
	case 118 :
	case 121 :
	case 122 :
	case 123 :
	case 124 :
	case 125 :
	case 133 :
	case 134 :
	case 136 :
		if ( Ticks >= StepLimit ) {
			OnReset() ;
		}
		break ;
	case 139 :
		if ( Ticks >= StepLimit ) {
			OnReset() ;
		}
		break ;
	case 184 :
		if ( Ticks >= StepLimit ) {
			OnReset() ;
		}
		break ;
	case 141 :
	case 148 :
	case 149 :
	case 151 :
	case 159 :
	case 170 :
		if ( Ticks >= StepLimit ) {
			OnReset() ;
		}
		break ;
	case 181 :
		if ( Ticks >= StepLimit ) {
			OnReset() ;
		}
		break ;
	case 171 :
		if ( Ticks >= StepLimit ) {
			OnReset() ;
		}
		break ;
	// Moves by the deltas, then clamps X to ClipLeft. While clamped and Y is still above ClipTop +
	// 20, Y gets an extra 5 per call. The clamp and the push both apply on the same call, after
	// the move.
	case 178 :
		X += DeltaX;
		Y += DeltaY;
		if ( X > ClipLeft ) {
			X = ClipLeft ;
			if ( Y < ClipTop + 20 ) {
				Y += 5 ;
			}
		}
		if ( Ticks >= StepLimit ) {
			OnReset() ;
		}
		break ;
	// Ends on server time rather than Ticks. The elapsed time is divided by 1000 before it is
	// compared with ReloadTime. The branch also ends as soon as target is null.
	case 131 :
	case 152 :
		if ( ( GameClient.LastServerTime - startTime ) / 1000 >= ReloadTime || target == null ) {
			OnReset() ;
		}
		break ;
	// Ballistic motion. The position moves by the current deltas first and then DeltaY grows by
	// Tolerance, so each step uses the previous call's vertical speed. X and Y are divided by 100
	// when a shot is fired, so the position is kept at a scale of 100. With Priority 128, a mode
	// above 20 fires kind 4; otherwise it fires kind 92.
	case 87 :
	case 128 :
		X += DeltaX;
		Y += DeltaY;
		DeltaY += Tolerance ;
		if ( Ticks >= StepLimit ) {
			if ( Priority == 128 ) {
				if ( mode > 20 ) {
			GameScreen.FireAimedShot (4, 0 , X / 100 , Y / 100 , Mode , Leader ) ;
				}
				else {
			GameScreen.FireAimedShot (92, 0 , X / 100 , Y / 100 , Mode , Leader ) ;
				}
			}
			OnReset() ;
		}
		break ;
	// In mode 3, trail particles are aged against Icon.FrameCount. A new particle is added every
	// third tick until StepLimit, unless GameClient.IsLowGraphics is set.
	case 6 :
		if ( mode == 3 ) {
			for ( int i = 0 ; i < bullets.Count() ; i ++ ) {
				SpriteObject particle = (SpriteObject)bullets.Get ( i );
				particle.Age++ ;
				if ( particle.Age >= Icon.FrameCount ) {
					bullets.RemoveItemAt  ( i ) ;
				}
			}
			if ( Ticks < StepLimit ) {
				if ( Ticks % 3 == 0 ) {
					if ( ! GameClient.IsLowGraphics ) {
						SpriteObject particle = new SpriteObject ( X , Y ) ;
						bullets.Add ( particle ) ;
					}
				}
			}
		}
		X += DeltaX;
		Y += DeltaY;
		DeltaY += Tolerance ;
		// In mode 3 the reset waits until the trail list is empty, so the attack outlives
		// StepLimit while particles finish. Other modes reset at StepLimit.
		if ( Ticks >= StepLimit ) {
			if ( mode != 3 || bullets.Count() == 0 ) {
				if ( Priority == 128 ) {
			GameScreen.FireAimedShot (92, 0 , X / 100 , Y / 100 , Mode , Leader ) ;
				}
				OnReset() ;
			}
		}
		break ;
	// These Priority values delegate the whole tick to their own update methods and return at
	// once. Their end conditions live in those methods.
	case 11 :
		UpdateSpawner();
		return ;
	case 13 :
		UpdateMovement();
		return ;
	case 21 :
	case 105 :
		TickChildren();
		return ;
	case 59 :
		UpdateLifecycle();
		return ;
	case 110 :
	case 115 :
		UpdateBulletsOnArena();
		return ;
	case 22 :
		UpdatePhase();
		return ;
	case 23 :
		UpdateSpawnerPhase();
		return ;
	case 24 :
		UpdateFollowTarget();
		return ;
	case 27 :
		UpdateBurstAttack();
		return ;
	case 29 :
		AdvanceAttack();
		return ;
	// Uses > rather than >=, so with StepLimit 10 the reset happens on the eleventh call, one tick
	// later than the groups above.
	case 30 :
	case 144 :
		if ( Ticks > StepLimit ) {
			OnReset() ;
		}
		break ;
	case 145 :
		UpdateBurstCycle();
		return ;
	case 25 :
		AgeProjectiles();
		return ;
	// Moves each particle and removes the ones whose Age has reached MaxAge. The i-- after
	// RemoveItemAt re-examines the slot the next element shifts into, so no particle is skipped.
	// The attack ends only once time is up and the list is empty.
	case 182 :
		for (  int i = 0 ; i < bullets.Count() ; i ++ ) {
			SpriteObject particle = (SpriteObject)bullets.Get ( i );
			particle.MoveByVelocity();
			if ( particle.Age >= particle.MaxAge ) {
				bullets.RemoveItemAt  ( i ) ;
				i -- ;
			}
		}
		if ( Ticks >= StepLimit && bullets.Count() == 0 ) {
			OnReset() ;
		}
		break ;
	// Moves through Ticks == StepLimit, then resets on the following call, with no movement on
	// that last call.
	case 36 :
		if ( Ticks <= StepLimit ) {
		X += DeltaX;
		Y += DeltaY;
		}
		if ( Ticks > StepLimit ) {
			OnReset() ;
		}
		break ;
	// Nothing here moves or ages the bullets list. The branch only waits for it to be empty once
	// Ticks reaches StepLimit.
	case 35 :
		if ( Ticks >= StepLimit && bullets.Count() == 0 ) {
			OnReset() ;
		}
		break ;
	case 37 :
		UpdateMainPhase();
		return ;
	case 38 :
		if ( Ticks >= StepLimit ) {
			OnReset() ;
		}
		break ;
	case 138 :
		UpdateChildren();
		return ;
	// Hovers 20 units above the target's top edge each call. At the end, OnReset runs first and
	// then the follow-up shots are fired. With a target, a skill shot goes to the target using its
	// SkillLevel and Team: kind 175 in mode 3, kind 40 otherwise. Shot 108 is also fired at the
	// target's mid-height. Without a target, the same kinds are fired at the attack's last X and
	// Y.
	case 39 :
		if ( target != null ) {
		X = target.PositionX;
		Y = target.PositionY - target.Size - 20;
		}
		if ( Ticks > StepLimit ) {
			OnReset() ;
			if ( target != null ) {
				if ( mode != 3 ) {
			GameScreen.FireSkillShot (40, mode, target.PositionX , target.PositionY - target.Size - 20 , target.SkillLevel , target.Team ,mode, Leader ) ;
				}
				else {
			GameScreen.FireSkillShot (175, 0 , target.PositionX , target.PositionY - target.Size - 20 , target.SkillLevel , target.Team,mode, Leader ) ;
				}
			GameScreen.FireAimedShot (108, 8 , target.PositionX , target.PositionY - target.Size / 2 , 0 , Leader ) ;
				return ;
			}
				if ( mode != 3 ) {
			GameScreen.FireAimedShot (40, mode, X , Y , Mode , Leader ) ;
				}
				else {
			GameScreen.FireAimedShot (175, 0 , X , Y , Mode , Leader ) ;
				}
			return ;
		}
		break ;
	// On tick 4, fires kind 38 at the target's mid-height. It also reads the map cell 85 units
	// below. When that cell is 0 or 2 and graphics are not low, it places three shots 75 below, at
	// X - 10, X and X + 10. Tracking of the target happens before the tick-4 check, so those
	// positions use this call's target position.
	case 40 :
		if ( target != null ) {
		X = target.PositionX;
		Y = target.PositionY - target.Size - 20;
			if ( Ticks == 4 ) {
			GameScreen.FireAimedShot (38, 0 , target.PositionX , target.PositionY - target.Size / 2 , Mode , Leader ) ;
			}
		}
		if ( Ticks == 4 ) {
			if ( !GameClient.IsLowGraphics ) {
				int tile = GameClient.Map.GetCellValue ( X , Y + 85 ) ;
				if ( tile == 0 || tile == 2 ) {
			GameScreen.FireAimedShot (63, 0 , X - 10 , Y + 75 , Mode , Leader ) ;
			GameScreen.FireAimedShot (110, 0 , X , Y + 75 , Mode , Leader ) ;
			GameScreen.FireAimedShot (63, 0 , X + 10 , Y + 75 , Mode , Leader ) ;
				}
			}
		}
		if ( Ticks > StepLimit ) {
			OnReset() ;
		}
		break ;
	// Same as the branch above, but with only two shots, both at X.
	case 175 :
		if ( target != null ) {
		X = target.PositionX;
		Y = target.PositionY - target.Size - 20;
			if ( Ticks == 4 ) {
			GameScreen.FireAimedShot (38, 0 , target.PositionX , target.PositionY - target.Size / 2 , Mode , Leader ) ;
			}
		}
		if ( Ticks == 4 ) {
			if ( !GameClient.IsLowGraphics ) {
				int tile = GameClient.Map.GetCellValue ( X , Y + 85 ) ;
				if ( tile == 0 || tile == 2 ) {
			GameScreen.FireAimedShot (63, 0 , X , Y + 75 , Mode , Leader ) ;
			GameScreen.FireAimedShot (110, 0 , X , Y + 75 , Mode , Leader ) ;
				}
			}
		}
		if ( Ticks > StepLimit ) {
			OnReset() ;
		}
		break ;
	// Same flow as the earlier hovering branch, except that the kind-40 shots get a fixed 4 as
	// their second argument instead of mode.
	case 185 :
		if ( target != null ) {
		X = target.PositionX;
		Y = target.PositionY - target.Size - 20;
		}
		if ( Ticks > StepLimit ) {
			OnReset() ;
			if ( target != null ) {
				if ( mode != 3 ) {
			GameScreen.FireSkillShot (40, 4 , target.PositionX , target.PositionY - target.Size - 20 , target.SkillLevel , target.Team ,mode, Leader ) ;
				}
				else {
			GameScreen.FireSkillShot (175, 0 , target.PositionX , target.PositionY - target.Size - 20 , target.SkillLevel , target.Team,mode, Leader ) ;
				}
			GameScreen.FireAimedShot (108, 8 , target.PositionX , target.PositionY - target.Size / 2 , 0 , Leader ) ;
				return ;
			}
				if ( mode != 3 ) {
			GameScreen.FireAimedShot (40, 4 , X , Y , Mode , Leader ) ;
				}
				else {
			GameScreen.FireAimedShot (175, 0 , X , Y , Mode , Leader ) ;
				}
			return ;
		}
		break ;
	// Acts only in mode 1 and only on the first call, where Ticks is 1 after the increment. It
	// snaps to 20 above the target and fires skill shot 39 once.
	case 41 :
		if ( mode == 1 && Ticks == 1 ) {
			if ( target != null ) {
		X = target.PositionX;
		Y = target.PositionY - target.Size - 20;
			GameScreen.FireSkillShot (39, 0 , target.PositionX , target.PositionY - target.Size - 20 , target.SkillLevel , target.Team ,0, Leader ) ;
			}
		}
		if ( Ticks > StepLimit ) {
			OnReset() ;
		}
		break ;
	// Has no tick limit. The branch ends as soon as the bullets list is empty, which happens on
	// the first call if nothing was added beforehand.
	case 47 :
		for (  int i = 0 ; i < bullets.Count() ; i ++ ) {
			SpriteObject particle = (SpriteObject)bullets.Get ( i );
			particle.MoveByVelocity();
			if ( particle.Age >= particle.MaxAge ) {
				bullets.RemoveItem ( particle ) ;
				i -- ;
			}
		}
		if ( bullets.Count() == 0 ) {
			OnReset() ;
		}
		break ;
	case 48 :
		if ( Ticks >= StepLimit ) {
			OnReset() ;
		}
		break ;
	case 50 :
		if ( Ticks >= StepLimit ) {
			OnReset() ;
		}
		break ;
	// Applies gravity: each particle moves, then its VelocityY rises by 1. Particles are never
	// removed here; they last until OnReset. Case 168 is identical, and case 183 moves particles
	// only when mode is above 0.
	case 120 :
		for (  int i = 0 ; i < bullets.Count() ; i ++ ) {
			SpriteObject particle = (SpriteObject)bullets.Get ( i );
			particle.MoveByVelocity();
			particle.VelocityY += 1 ;
		}
		if ( Ticks >= StepLimit ) {
			OnReset() ;
		}
		break ;
	case 168 :
		for (  int i = 0 ; i < bullets.Count() ; i ++ ) {
			SpriteObject particle = (SpriteObject)bullets.Get ( i );
			particle.MoveByVelocity();
			particle.VelocityY += 1 ;
		}
		if ( Ticks >= StepLimit ) {
			OnReset() ;
		}
		break ;
	case 183 :
		if ( mode > 0 ) {
			for (  int i = 0 ; i < bullets.Count() ; i ++ ) {
				SpriteObject particle = (SpriteObject)bullets.Get ( i );
				particle.MoveByVelocity();
				particle.VelocityY += 1 ;
			}
		}
		if ( Ticks >= StepLimit ) {
			OnReset() ;
		}
		break ;
	// At StepLimit, fires kind 50 at the target's mid-height and applies state 2 to the target
	// through ApplyTargetState, then resets. The target is used here without a null check.
	case 49 :
		X += DeltaX;
		Y += DeltaY;
		if ( Ticks >= StepLimit ) {
			GameScreen.FireAimedShot (50, 0 , target.PositionX , target.PositionY - target.Size / 2 , Mode , Leader ) ;
			ApplyTargetState ( 2 , target ) ;
			OnReset() ;
		}
		break ;
	case 54 :
		UpdateBulletWaves();
		return ;
	case 55 :
		if ( target != null ) {
		X = target.PositionX;
		Y = target.PositionY;
		}
		if ( Ticks >= StepLimit ) {
					OnReset();
		}
		break ;
	// On tick 3, moves the target and its ClipLeft/ClipTop to this attack's position, unless
	// target.State is 4. At the end, IsHeld is cleared before OnReset so the target is released.
	case 56 :
		if ( Ticks == 3 ) {
			if ( target != null ) {
				if ( target.State != 4 ) {
					target.PositionX = X ;
					target.PositionY = Y ;
					target.ClipLeft = X ;
					target.ClipTop = Y ;
				}
			}
		}
		if ( Ticks >= StepLimit ) {
			if ( target != null ) {
				target.IsHeld = false ;
			}
			OnReset() ;
		}
		break ;
	// Only moves particles. None are removed, so the list keeps every item until OnReset.
	case 60 :
	case 107 :
		for (  int i = 0 ; i < bullets.Count() ; i ++ ) {
			( (SpriteObject)bullets.Get ( i ) ).MoveByVelocity() ;
		}
		if ( Ticks >= StepLimit ) {
			OnReset() ;
		}
		break ;
	// Raises VelocityY only when the particle's Age is even, before moving it. Gravity therefore
	// builds more slowly than in the branches that add 1 on every call.
	case 108 :
		for (  int i = 0 ; i < bullets.Count() ; i ++ ) {
			SpriteObject particle = (SpriteObject)bullets.Get ( i );
			if ( particle.Age % 2 == 0 ) {
				particle.VelocityY ++ ;
			}
			particle.MoveByVelocity();
		}
		if ( Ticks >= StepLimit ) {
			OnReset() ;
		}
		break ;
	// Lays a segment on each odd tick up to StepLimit - 20. Phase marks the pieces: 0 for the
	// first (tick 1), 2 for the one laid exactly at StepLimit - 20, and 1 for the rest. With
	// StepLimit 31, segments are laid on ticks 1, 3, …, 11 and tick 11 gets Phase 2. With an even
	// StepLimit - 20, no segment gets Phase 2. X keeps advancing through the last 20 ticks without
	// new segments.
	case 62 :
		if ( Ticks <= StepLimit - 20 ) {
			if ( Ticks % 2 == 1 ) {
				SpriteObject segment = new SpriteObject ( X , Y ) ;
				if ( Ticks == 1 ) {
					segment.Phase = 0 ;
				}
				else if ( Ticks == StepLimit - 20 ) {
					segment.Phase = 2 ;
				}
				else {
					segment.Phase = 1 ;
				}
				bullets.Add ( segment ) ;
			}
		}
		X += DeltaX;
		if ( Ticks >= StepLimit ) {
			OnReset() ;
		}
		break ;
	// Lifetime is measured as LastServerTime - Seed against Index, not in Ticks. OnReset is called
	// before the particle loop, and the loop still runs on that call. Each particle bounces
	// between Y 0 and Y -30: its velocity flips when it moves downward at or past 0, or upward at
	// or past -30.
	case 69 :
	case 83 :
		if ( GameClient.LastServerTime - Seed >= Index ) {
				OnReset() ;
		}
		for (  int i = 0 ; i < bullets.Count() ; i ++ ) {
			SpriteObject particle = (SpriteObject)bullets.Get ( i );
			if ( ( particle.VelocityY > 0 && particle.Y >= 0 ) || ( particle.VelocityY < 0 && particle.Y <= - 30 ) ) {
				particle.VelocityY = - particle.VelocityY ;
			}
			particle.Y += particle.VelocityY;
		}
		return ;
	// The same vertical bounce as above. On tick 30 the target is moved to ClipLeft, ClipTop. The
	// target is not null-checked here.
	case 70 :
		for (  int i = 0 ; i < bullets.Count() ; i ++ ) {
			SpriteObject particle = (SpriteObject)bullets.Get ( i );
			if ( ( particle.VelocityY > 0 && particle.Y >= 0 ) || ( particle.VelocityY < 0 && particle.Y <= - 30 ) ) {
				particle.VelocityY = - particle.VelocityY ;
			}
			particle.Y += particle.VelocityY;
		}
		if ( Ticks == 30 ) {
			target.PositionX = ClipLeft ;
			target.PositionY = ClipTop;
		}
		if ( Ticks >= StepLimit ) {
			OnReset() ;
		}
		break ;
	case 16 :
		if ( Ticks >= StepLimit ) {
			OnReset() ;
		}
		break ;
	case 72 :
		X += DeltaX;
		if ( Ticks >= StepLimit ) {
			OnReset() ;
		}
		break ;
	// mode chooses which pair of values shifts by Tolerance each call. Mode 3 grows X and ClipTop,
	// mode 1 shrinks them, mode 0 shrinks ClipLeft and grows Y, mode 2 does the reverse, and mode
	// 4 grows ClipLeft and Y. Any other mode moves nothing.
	case 73 :
	case 74 :
		if ( mode == 3 ) {
		X += Tolerance;
		ClipTop += Tolerance;
		} else if ( mode == 0 ) {
		ClipLeft -= Tolerance;
		Y += Tolerance;
		} else if ( mode == 1 ) {
		X -= Tolerance;
		ClipTop -= Tolerance;
		} else if ( mode == 2 ) {
		ClipLeft += Tolerance;
		Y -= Tolerance;
		} else if ( mode == 4 ) {
		ClipLeft += Tolerance;
		Y += Tolerance;
		}
		if ( Ticks >= StepLimit ) {
			OnReset() ;
		}
		break ;
	// Each orbiter's Size serves as its angle in degrees and advances 30 per call. The trig lookup
	// result is scaled by Tolerance / 1000 and offset from X, Y. Tolerance drops by 2 per call, so
	// the orbit spirals inward: a radius of 40 reaches 0 after 20 calls.
	case 154 :
	case 155 :
		for (  int i = 0 ; i < bullets.Count() ; i ++ ) {
			SpriteObject orbiter = (SpriteObject)bullets.Get ( i );
			orbiter.X = TrigLookup.CosineLookupDegrees ( TrigLookup.NormalizeDegrees ( orbiter.Size ) ) * Tolerance / 1000 + X ;
			orbiter.Y = TrigLookup.SineLookupDegrees ( TrigLookup.NormalizeDegrees ( orbiter.Size ) ) * Tolerance / 1000 + Y ;
			orbiter.Size += 30 ;
		}
		Tolerance -= 2 ;
		if ( Ticks >= StepLimit ) {
			OnReset() ;
		}
		break ;
	// The attack starts moving only after tick 10. Unless mode is 1, sparks are added on each call
	// until StepLimit + 10: exactly one in mode 0, otherwise RandomWithSign(1, 4) of them. Sparks
	// fall with +1 gravity and are removed at MaxAge. The attack ends after StepLimit + 10, once
	// the list is empty.
	case 75 :
	case 78 :
		if ( Ticks > 10 ) {
		X += DeltaX;
		Y += DeltaY;
		}
		if ( mode != 1 && Ticks < StepLimit + 10 ) {
			int count = TrigLookup.RandomWithSign ( 1 , 4 ) ;
			if ( mode == 0 ) {
				count = 1 ;
			}
			for ( int i = 0 ; i < count ; i ++ ) {
				SpriteObject spark = new SpriteObject ( X + TrigLookup.RandomPositiveNonZeroB ( 4 ) , Y + TrigLookup.RandomPositiveNonZeroB ( 4 ) ) ;
				spark.Phase = TrigLookup.RandomWithSign ( 3 ) ;
				spark.VelocityY = - 1 + TrigLookup.RandomWithSign ( 3 ) ;
				spark.VelocityX = TrigLookup.RandomPositiveNonZeroB ( 2 ) ;
				spark.MaxAge = 8 + TrigLookup.RandomWithSign ( 4 ) ;
				bullets.Add ( spark ) ;
			}
		}
		for ( int i = 0 ; i < bullets.Count() ; i ++ ) {
			SpriteObject spark = (SpriteObject)bullets.Get ( i );
			spark.MoveByVelocity();
			spark.VelocityY ++ ;
			if ( spark.Age >= spark.MaxAge ) {
				bullets.RemoveItem ( spark ) ;
				i -- ;
			}
		}
		if ( Ticks >= StepLimit + 10 && bullets.Count() == 0 ) {
			OnReset() ;
		}
		break ;
	// Adds nothing. It only runs out the existing sparks and resets as soon as none remain, with
	// no tick check.
	case 76 :
		for (  int i = 0 ; i < bullets.Count() ; i ++ ) {
			SpriteObject spark = (SpriteObject)bullets.Get ( i );
			spark.MoveByVelocity();
			if ( spark.Age >= spark.MaxAge ) {
				bullets.RemoveItem ( spark ) ;
				i -- ;
			}
		}
		if ( bullets.Count() == 0 ) {
			OnReset() ;
		}
		break ;
	case 79 :
		Y += DeltaY;
		if ( Ticks >= StepLimit ) {
			OnReset() ;
		}
		break ;
	case 177 :
		Y += DeltaY;
		if ( Ticks >= StepLimit ) {
			OnReset() ;
		}
		break ;
	// A particle past MaxAge steps through its finishing frames. Phase becomes 2 when Age - MaxAge
	// is 2, Phase becomes 3 at 4, and the particle is removed at 6.
	case 84 :
		for (  int i = 0 ; i < bullets.Count() ; i ++ ) {
			SpriteObject particle = (SpriteObject)bullets.Get ( i );
			particle.MoveByVelocity();
			if ( particle.Age > particle.MaxAge ) {
				if ( particle.Age - particle.MaxAge == 2 ) {
					particle.Phase = 2 ;
				}
				if ( particle.Age - particle.MaxAge == 4 ) {
					particle.Phase = 3 ;
				}
				if ( particle.Age - particle.MaxAge == 6 ) {
					bullets.RemoveItem ( particle ) ;
					i -- ;
				}
			}
		}
		if ( bullets.Count() == 0 && Ticks >= StepLimit ) {
			OnReset() ;
		}
		break ;
	case 85 :
		UpdateWave();
		return ;
	case 14 :
	case 18 :
		Y += DeltaY;
		if ( Ticks >= StepLimit ) {
			OnReset() ;
		}
		break ;
	// Waits six ticks beyond StepLimit before resetting.
	case 17 :
		if ( Ticks >= StepLimit + 6 ) {
			OnReset() ;
		}
		break ;
	// Thanks to the &&, LaneOffsets[Ticks] is read only while DeltaY is still 0. Once an entry
	// equal to 4 sets DeltaY to 3, the array is no longer indexed. Ticks must stay within
	// LaneOffsets' bounds until that happens.
	case 88 :
		Y += DeltaY;
		if ( DeltaY == 0 && LaneOffsets [ Ticks ] == 4 ) {
			DeltaY = 3 ;
		}
		if ( Ticks >= StepLimit ) {
			OnReset() ;
		}
		break ;
	// The end check comes before the rest, so on the final call the branch still fires and
	// repositions after OnReset. Shot 50 fires on ticks 3, 9 and 15, where Ticks % 6 == 3 and
	// Ticks < 16. The final snap to the target's mid-height overrides the Y += DeltaY above,
	// unless target.State is 4.
	case 28 :
		Y += DeltaY;
		if ( Ticks >= StepLimit ) {
			OnReset() ;
		}
		if ( Ticks % 6 == 3 ) {
			if ( Ticks < 16 ) {
			GameScreen.FireAimedShot (50, 0 , X + TrigLookup.RandomPositiveNonZeroB ( 20 ) , Y , Mode , Leader ) ;
			}
		}
		if ( target != null ) {
			if ( target.State != 4 ) {
		X = target.PositionX;
		Y = target.PositionY - target.Size / 2;
			}
		}
		break ;
	// A flash particle, marked by Size 1, appears on tick 6. On tick 8 DeltaY becomes -25. Each
	// call, the flash copies DeltaY into its VelocityY, so it rises together with the attack.
	// Smoke (Size 0) is added four at a time on ticks 2, 5 and 8, where Ticks < 10 and Ticks % 3
	// == 2.
	case 31 :
		Y += DeltaY;
		if ( Ticks == 6 ) {
			SpriteObject flash = new SpriteObject ( X , Y ) ;
			flash.VelocityY = 0 ;
			flash.Size = 1 ;
			flash.Phase = 0 ;
			flash.MaxAge = 10 ;
			bullets.Add ( flash ) ;
		}
		if ( Ticks == 8 ) {
			DeltaY = - 25 ;
		}
		for (  int i = 0 ; i < bullets.Count() ; i ++ ) {
			SpriteObject particle = (SpriteObject)bullets.Get ( i );
			particle.MoveByVelocity();
			if ( particle.Size == 1 ) {
				particle.VelocityY = DeltaY ;
			}
			if ( particle.Age >= particle.MaxAge ) {
				bullets.RemoveItem ( particle ) ;
				i -- ;
			}
		}
		if ( Ticks < 10 && Ticks % 3 == 2 ) {
			for (  int i = 0 ; i < 4 ; i ++ ) {
				SpriteObject smoke = new SpriteObject ( X + TrigLookup.RandomPositiveNonZeroB ( 20 ) , Y - TrigLookup.RandomWithSign ( 30 ) + 10 ) ;
				smoke.VelocityY = - 2 - TrigLookup.RandomWithSign ( 4 ) ;
				smoke.Size = 0 ;
				smoke.Phase = TrigLookup.RandomWithSign ( Shadow.Columns ) ;
				smoke.MaxAge = TrigLookup.RandomWithSign ( 12 , 20 ) ;
				bullets.Add ( smoke ) ;
			}
		}
		if ( Ticks >= StepLimit && bullets.Count() == 0 ) {
			OnReset() ;
		}
		break ;
	// Attaches to the target only after tick 5. Smoke is spawned 72 units up and falls, added four
	// at a time on ticks 1, 2, 5, 8, 11 and so on until StepLimit. DeltaY is zeroed on tick 5,
	// which halts the attack's own vertical motion from then on.
	case 32 :
		if ( target != null && Ticks > 5 ) {
		X = target.PositionX;
		Y = target.PositionY;
		}
		if ( Ticks < StepLimit ) {
			if ( Ticks % 3 == 2 || Ticks < 3 ) {
				for (  int i = 0 ; i < 4 ; i ++ ) {
					SpriteObject smoke = new SpriteObject ( X + TrigLookup.RandomPositiveNonZeroB ( 20 ) , Y + TrigLookup.RandomWithSign ( 30 ) - 72 ) ;
					smoke.VelocityY = 2 + TrigLookup.RandomWithSign ( 4 ) ;
					smoke.Size = 0 ;
					smoke.Phase = TrigLookup.RandomWithSign ( Shadow.Columns ) ;
					smoke.MaxAge = TrigLookup.RandomWithSign ( 12 , 20 ) ;
					bullets.Add ( smoke ) ;
				}
			}
		}
		if ( Ticks == 5 ) {
			DeltaY = 0 ;
		}
		Y += DeltaY;
		for (  int i = 0 ; i < bullets.Count() ; i ++ ) {
			SpriteObject particle = (SpriteObject)bullets.Get ( i );
			particle.MoveByVelocity();
			if ( particle.Size == 1 ) {
				particle.VelocityY = DeltaY ;
			}
			if ( particle.Age >= particle.MaxAge ) {
				bullets.RemoveItem ( particle ) ;
				i -- ;
			}
		}
		if ( Ticks >= StepLimit && bullets.Count() == 0 ) {
			OnReset() ;
		}
		break ;
	// Every fifth tick, spawns effect 25 beside the Leader: 28 units to the right, or to the left
	// when Mode is 0. The height is PositionY - Elevation - Size / 3 * 2 + 10. Integer division
	// runs first, so a Size of 40 gives 13 * 2 = 26.
	case 33 :
		if ( Ticks % 5 == 0 ) {
			int offsetX = 28 ;
			if ( Mode == 0 ) {
				offsetX = - 28 ;
			}
			sbyte variant = 0 ;
			variant = 2 ;
			MainMenuScreen.SpawnEffect2 ( 25 , variant , Leader.PositionX + offsetX , Leader.PositionY - Leader.Elevation - Leader.Size / 3 * 2 + 10 , Mode , Leader ) ;
		}
		if ( Ticks >= StepLimit ) {
			OnReset() ;
		}
		break ;
	// Spawns three timed effects, on ticks 5, 10 and 15. The side offset flips when Mode is 0. The
	// braces keep each offsetX local to this case.
	case 15 :
		{
			int lift = 5 ;
			if ( Ticks == 5 ) {
				int offsetX = 20 ;
				if ( Mode == 0 ) {
					offsetX = - 20 ;
				}
				MainMenuScreen.SpawnEffect2 ( 16 , 1 , X + offsetX , Leader.PositionY - Target.Size / 2 - 10 + lift , Mode , Leader ) ;
			}
			if ( Ticks == 10 ) {
				int offsetX = 30 ;
				if ( Mode == 0 ) {
					offsetX = - 30 ;
				}
				MainMenuScreen.SpawnEffect2 ( 16 , 2 , X + offsetX , Target.PositionY - Target.Size / 2 + lift , Mode , Leader ) ;
			}
			if ( Ticks == 15 ) {
				int offsetX = 20 ;
				if ( Mode == 0 ) {
					offsetX = - 20 ;
				}
				MainMenuScreen.SpawnEffect2 ( 16 , 1 , X + offsetX , Target.PositionY - Target.Size / 2 - 10 + lift , Mode , Leader ) ;
			}
			if ( Ticks >= StepLimit ) {
				OnReset() ;
			}
			break ;
		}
	// Every fourth tick, spawns effect 35 beside Target, 25 units to the right or, when Mode is 0,
	// to the left, at about two thirds of its height above its feet.
	case 44 :
		if ( Ticks % 4 == 0 ) {
			int offsetX = 25 ;
			if ( Mode == 0 ) {
				offsetX = - 25 ;
			}
			MainMenuScreen.SpawnEffect2 ( 35 , 0 , Target.PositionX + offsetX , Target.PositionY - Target.Elevation - Target.Size / 3 * 2 + 10 , Mode , Leader ) ;
		}
		if ( Ticks >= StepLimit ) {
			OnReset() ;
		}
		break ;
	case 51 :
			if ( Ticks >= StepLimit ) {
				OnReset() ;
			}
			break ;
	// Each SteeringAgent shot advances through CountAndAdvanceThird. Once StepCount reaches Stage,
	// the shot is removed and effect 1 is spawned at its TargetX, TargetY.
	case 7 :
		for (  int i = 0 ; i < bullets.Count() ; i ++ ) {
			SteeringAgent shot = (SteeringAgent)bullets.Get ( i );
			shot.CountAndAdvanceThird();
			if ( shot.StepCount >= shot.Stage ) {
				bullets.RemoveItem ( shot ) ;
				MainMenuScreen.SpawnEffect2 ( 1 , 0 , shot.TargetX , shot.TargetY , Mode , Leader ) ;
				i -- ;
			}
		}
		// New shots launch on ticks 10, 13, 16 and 19. The aim point is set 140 units to the side
		// based on Target.Mode, with ClipTop equal to Y, so dx is ±140 and dy is 0. The angle
		// picks the shot's sprite, and ComputeFractionK's return value replaces the new agent.
		if ( Ticks == 10 || Ticks == 13 || Ticks == 16 || Ticks == 19 ) { // spawn shot
			ClipLeft = X + ( Target.Mode == 0 ? - 140 : 140 ) ;
			ClipTop = Y ;
			SetSideStateRight() ;
			int dx = ClipLeft - X ;
			int dy = ClipTop - Y ;
			int angle = TrigLookup.ArcTangentQuadrant10 ( dx , dy ) ;
			SteeringAgent newShot = new SteeringAgent () ;
			newShot = ComputeFractionK ( dx , dy , newShot ) ;
			newShot.Phase = LookupSpriteIndexB ( angle ) ;
			bullets.Add ( newShot ) ;
			MainMenuScreen.SpawnEffect2 ( 3 , 0 , X , Y , Mode , Leader ) ;
		}
		if ( Ticks >= StepLimit && bullets.Count() == 0 ) {
			OnReset() ;
		}
		break ;
	case 93 :
		for (  int i = 0 ; i < bullets.Count() ; i ++ ) {
			SpriteObject particle = (SpriteObject)bullets.Get ( i );
			particle.MoveByVelocity();
			particle.VelocityY ++ ;
			if ( particle.Age >= particle.MaxAge ) {
				bullets.RemoveItem ( particle ) ;
				i -- ;
			}
		}
		if ( Ticks > 0 && bullets.Count() == 0 ) {
			OnReset() ;
		}
		break ;
	// Particles that move more than 60 units above their Rotation value are put back at Rotation,
	// so Rotation acts as each particle's home Y. This branch has no end condition of its own.
	case 95 :
		for (  int i = 0 ; i < bullets.Count() ; i ++ ) {
			SpriteObject particle = (SpriteObject)bullets.Get ( i );
			particle.MoveByVelocity();
			if ( particle.Y < particle.Rotation - 60 ) {
				particle.Y = particle.Rotation ;
			}
		}
		return ;
	// Each homing shot flies until StepCount reaches Stage, then is pinned to the target's
	// mid-height. A missing, dead or State 4 target clears the list and resets.
	case 96 :
		for (  int i = 0 ; i < bullets.Count() ; i ++ ) {
			SteeringAgent shot = (SteeringAgent)bullets.Get ( i );
			shot.StepCount ++ ;
			if ( shot.StepCount < shot.Stage ) {
				shot.PosX += shot.VelocityX;
				shot.PosY += shot.VelocityY;
			}
			else {
				if ( target != null ) {
					shot.VelocityX = 0 ;
					shot.VelocityY = 0 ;
					shot.PosX = target.PositionX ;
					shot.PosY = target.PositionY - target.Size / 2 ;
				}
				if ( target == null || target.State == 4 || target.IsDead ) {
					bullets.ClearItems() ;
					OnReset() ;
				}
			}
		}
		// Compares elapsed server time with ReloadTime directly, with no division. When it fires,
		// each shot scatters three kind-4 shots: with k = 0, 1, 2 the offsets are (-20, -20), (0,
		// 0) and (+20, -20), since k % 2 * 20 lifts only the middle one.
		if ( GameClient.LastServerTime - startTime >= ReloadTime ) {
			for (  int i = 0 ; i < bullets.Count() ; i ++ ) {
				SteeringAgent shot = (SteeringAgent)bullets.Get ( i );
				for (  int k = 0 ; k < 3 ; k ++ ) {
			GameScreen.FireAimedShot (4, 0 , shot.PosX - 20 + 20 * k , shot.PosY - 20 + k % 2 * 20 , Mode , Leader ) ;
				}
			}
			bullets.ClearItems() ;
			OnReset() ;
		}
		break ;
	// Fires once, exactly on the tick equal to StepLimit, then lingers five more ticks before
	// resetting.
	case 97 :
		X += DeltaX;
		Y += DeltaY;
		if ( Ticks == StepLimit && target != null ) {
			GameScreen.FireAimedShot (35, 0 , target.PositionX , target.PositionY - target.Size / 2 , Mode , Leader ) ;
		}
		if ( Ticks >= StepLimit + 5 ) {
			OnReset() ;
		}
		break ;
	// Adds a spark every third tick until StepLimit - 5. Each spark ages itself and is removed at
	// age 5. The reset check runs before this call's ageing, so it sees the list as the previous
	// call left it.
	case 98 :
	case 99 :
		if ( Ticks % 3 == 0 && Ticks <= StepLimit - 5 ) {
			SpriteObject spark = new SpriteObject ( X + TrigLookup.RandomPositiveNonZeroB ( 30 ) , Y + TrigLookup.RandomPositiveNonZeroB ( 10 ) ) ;
			bullets.Add ( spark ) ;
		}
		if ( Ticks >= StepLimit && bullets.Count() == 0 ) {
			OnReset() ;
		}
		for (  int i = 0 ; i < bullets.Count() ; i ++ ) {
			SpriteObject spark = (SpriteObject)bullets.Get ( i );
			spark.Age ++ ;
			if ( spark.Age >= 5 ) {
				bullets.RemoveItem ( spark ) ;
				i -- ;
			}
		}
		return ;
	// Bursts of RandomWithSign(4, 7) rising sparks are added on ticks 3 and 6. Removal uses Age >
	// MaxAge, so a spark survives one check longer than in the >= branches.
	case 101 :
	case 104 :
		if ( Ticks == 3 || Ticks == 6 ) {
			for (  int count = TrigLookup.RandomWithSign ( 4 , 7 ) , j = 0 ; j < count ; j ++ ) {
				SpriteObject spark = new SpriteObject ( X + TrigLookup.RandomPositiveNonZeroB ( 20 ) , Y + TrigLookup.RandomPositiveNonZeroB ( 10 ) ) ;
				spark.MaxAge = TrigLookup.RandomWithSign ( 8 , 11 ) ;
				spark.VelocityY = - TrigLookup.RandomWithSign ( 5 , 7 ) ;
				bullets.Add ( spark ) ;
			}
		}
		for (  int i = 0 ; i < bullets.Count() ; i ++ ) {
			SpriteObject spark = (SpriteObject)bullets.Get ( i );
			spark.MoveByVelocity();
			if ( spark.Age > spark.MaxAge ) {
				bullets.RemoveItem ( spark ) ;
				i -- ;
			}
		}
		if ( bullets.Count() == 0 && Ticks >= StepLimit ) {
			OnReset() ;
		}
		break ;
	// Sits 6 units right of the target in mode 0, or 6 units left otherwise, and 14 units below
	// its mid-height.
	case 102 :
		if ( target != null ) {
			if ( mode == 0 ) {
		X = target.PositionX + 6;
			}
			else {
		X = target.PositionX - 6;
			}
		Y = target.PositionY - target.Size / 2 + 14;
		}
		if ( Ticks >= StepLimit ) {
			OnReset() ;
		}
		break ;
	case 103 :
		if ( Ticks == 15 ) {
			Delay = - 1 ;
		}
		if ( Ticks >= StepLimit ) {
			OnReset() ;
		}
		break ;
	// Each call that finds the target in State 4 switches it to State 2 with Friction 10.
	case 106 :
		if ( target != null ) {
			if ( target.State == 4 ) {
				target.State = 2 ;
				target.Friction = 10 ;
			}
		}
		if ( Ticks >= StepLimit ) {
			OnReset() ;
		}
		break ;
	// Bubbles are created near 0 rather than near X, Y, so their coordinates are offsets from the
	// attack. They rise and are dropped once their Y goes below -210.
	case 111 :
		if ( target != null ) {
		X = target.PositionX;
		Y = target.PositionY;
		}
		for (  int i = 0 ; i < bullets.Count() ; i ++ ) {
			SpriteObject particle = (SpriteObject)bullets.Get ( i );
			particle.MoveByVelocity();
			if ( particle.Y < - 210 ) {
				bullets.RemoveItemAt  ( i ) ;
				i -- ;
			}
		}
		if ( Ticks % 2 == 1 ) {
				for (  int i = 0 ; i < 3 ; i ++ ) {
					SpriteObject bubble = new SpriteObject ( TrigLookup.RandomPositiveNonZeroB ( 20 ) , - 5 + TrigLookup.RandomWithSign ( 10 ) ) ;
					bubble.VelocityY = - TrigLookup.RandomWithSign ( 12 , 20 ) ;
					bubble.Phase = TrigLookup.RandomWithSign ( Shadow.Columns ) ;
					bullets.Add ( bubble ) ;
				}
		}
		if ( Ticks >= StepLimit ) {
			OnReset() ;
		}
		break ;
	// Friction ramps up over the last six ticks. With StepLimit 20, ticks 14 through 20 give 0, 1,
	// 1, 2, 2, 3, 3, because (StepLimit - Ticks) / 2 is integer division.
	case 112 :
		if ( Ticks >= StepLimit - 6 ) {
			Friction = 3 - ( StepLimit - Ticks ) / 2 ;
		}
		else {
			Friction = 0 ;
		}
		if ( Ticks >= StepLimit ) {
			OnReset() ;
		}
		break ;
	// For the first seven ticks, fans out rays: 4 by default (90° apart), 5 in mode 1 (72° apart,
	// with ray 0 marked by Phase 1), or 8 in mode 2 (45° apart, with even rays marked). Ray
	// positions are kept at a scale of 1000. The pattern turns 5° per tick and grows with Ticks.
	// The vertical reach uses Tolerance - 4, which flattens the ring.
	case 113 :
		if ( Ticks == 1 ) {
			GameScreen.FireAimedShot (63, 3 , X , Y , Mode , Leader ) ;
		}
		if ( Ticks < 8 ) {
			int spread = 90 ;
			int rays = 4 ;
			int markedRay = - 1 ;
			if ( mode == 1 ) {
				rays = 5 ;
				markedRay = 0 ;
			}
			else if ( mode == 2 ) {
				rays = 8 ;
			}
			spread = 360 / rays ;
			int startAngle = TrigLookup.RandomWithSign ( spread ) ;
			for (  int i = 0 ; i < rays ; i ++ ) {
				SpriteObject ray = new SpriteObject () ;
				ray.X = X * 1000 + TrigLookup.CosineLookupDegrees ( TrigLookup.NormalizeDegrees ( startAngle + spread * i ) + Ticks * 5 ) * Ticks * Tolerance ;
				ray.Y = Y * 1000 + TrigLookup.SineLookupDegrees ( TrigLookup.NormalizeDegrees ( startAngle + spread * i ) + Ticks * 5 ) * Ticks * ( Tolerance - 4 ) ;
				ray.Size = Ticks % 1 ;
				ray.BoostAge = 1 ;
				if ( mode == 2 ) {
					if ( i % 2 == 0 ) {
						ray.Phase = 1 ;
					}
				}
				else if ( markedRay == i ) {
					ray.Phase = 1 ;
				}
				bullets.Add ( ray ) ;
			}
		}
		for (  int i = 0 ; i < bullets.Count() ; i ++ ) {
			SpriteObject ray = (SpriteObject)bullets.Get ( i );
			ray.Age ++ ;
			// On a ray's first age, the map cell under it is checked. Cell 0 or 2 fires kind 66,
			// using variant 0 for marked rays; any other cell hides the ray so the removal below
			// drops it. Kind 110 is fired additionally whenever RandomWithSign(6) returns 0.
			if ( ray.Age == 1 ) {
				if ( ray.Size == 0 ) {
					int tile = GameClient.Map.GetCellValue ( ray.X / 1000 , ray.Y / 1000 ) ;
					if ( tile == 0 || tile == 2 ) {
			GameScreen.FireAimedShot ( 66 , ray.Phase == 1 ? 0 : 1 , ray.X / 1000 , ray.Y / 1000 , Mode , Leader ) ;
			}
			else{
				ray.IsHidden = true ;
					}
				}
				if ( TrigLookup.RandomWithSign ( 6 ) == 0 ) {
			GameScreen.FireAimedShot ( 110 , ray.Phase == 1 ? 0 : 1 , ray.X / 1000 , ray.Y / 1000 , Mode , Leader ) ;
				}
			}
			if ( ray.Age / 3 >= Shadow.FrameCount || ray.IsHidden ) {
				bullets.RemoveItem ( ray ) ;
				i -- ;
			}
		}
		if ( Ticks >= StepLimit && bullets.Count() == 0 ) {
			OnReset() ;
		}
		break ;
	case 114 :
			X += DeltaX;
			if ( Ticks >= StepLimit ) {
				OnReset() ;
			}
			break ;
	// Every fifth tick, an ember is added only when RandomWithSign(2) returns 0. A shorter-lived
	// spark is added every fourth tick. Neither is added once StepLimit is reached, and the attack
	// ends when both kinds have expired.
	case 116 :
		for (  int i = 0 ; i < bullets.Count() ; i ++ ) {
			SpriteObject particle = (SpriteObject)bullets.Get ( i );
			particle.MoveByVelocity();
			if ( particle.Age >= particle.MaxAge ) {
				bullets.RemoveItem ( particle ) ;
				i -- ;
			}
		}
		if ( Ticks % 5 == 1 && Ticks < StepLimit ) {
			if ( TrigLookup.RandomWithSign ( 2 ) == 0 ) {
				SpriteObject ember = new SpriteObject () ;
				ember.X = X + TrigLookup.RandomPositiveNonZeroB ( 10 ) ;
				ember.Y = Y + TrigLookup.RandomWithSign ( 20 ) ;
				ember.VelocityX = TrigLookup.RandomPositiveNonZeroB ( 3 ) ;
				ember.VelocityY = - TrigLookup.RandomWithSign ( 3 , 7 ) ;
				ember.MaxAge = TrigLookup.RandomWithSign ( 12 , 18 ) ;
				bullets.Add ( ember ) ;
			}
		}
		if ( Ticks % 4 == 1 && Ticks < StepLimit ) {
			SpriteObject spark = new SpriteObject () ;
			spark.X = X + TrigLookup.RandomPositiveNonZeroB ( 15 ) ;
			spark.Y = Y + TrigLookup.RandomWithSign ( 20 ) ;
			spark.VelocityX = TrigLookup.RandomPositiveNonZeroB ( 3 ) ;
			spark.VelocityY = - TrigLookup.RandomWithSign ( 3 , 7 ) ;
			spark.MaxAge = TrigLookup.RandomWithSign ( 4 , 7 ) ;
			bullets.Add ( spark ) ;
		}
		if ( Ticks >= StepLimit && bullets.Count() == 0 ) {
			OnReset() ;
		}
		break ;
	case 117 :
		if ( Ticks >= StepLimit ) {
			OnReset() ;
		}
		break ;
	// A wave is added every third tick, moving 6 per call to the left when Mode is 0 and to the
	// right otherwise. Its MaxAge is taken from LaneOffsets.Length.
	case 119 :
		for (  int i = 0 ; i < bullets.Count() ; i ++ ) {
			SpriteObject wave = (SpriteObject)bullets.Get ( i );
			wave.MoveByVelocity();
			if ( wave.Age >= wave.MaxAge ) {
				bullets.RemoveItemAt  ( i ) ;
				i -- ;
			}
		}
		if ( Ticks % 3 == 0 && Ticks < StepLimit ) {
			SpriteObject wave = new SpriteObject () ;
			wave.X = X ;
			wave.Y = Y ;
			if ( Mode == 0 ) {
				wave.VelocityX = - 6 ;
			}
			else {
				wave.VelocityX = 6 ;
			}
			wave.MaxAge = LaneOffsets.Length ;
			bullets.Add ( wave ) ;
		}
		if ( Ticks >= StepLimit && bullets.Count() == 0 ) {
			OnReset() ;
		}
		break ;
	// Adds one wave per call until StepLimit, with Phase recording the tick it was created on. The
	// end check uses > and runs before this call's ageing.
	case 180 :
		if ( Ticks < StepLimit ) {
			SpriteObject wave = new SpriteObject () ;
			wave.X = X ;
			wave.Y = Y ;
			if ( Mode == 0 ) {
				wave.VelocityX = - 6 ;
			}
			else {
				wave.VelocityX = 6 ;
			}
			wave.Phase = Ticks ;
			bullets.Add ( wave ) ;
		}
		if ( Ticks > StepLimit && bullets.Count() == 0 ) {
			OnReset() ;
		}
		for (  int i = 0 ; i < bullets.Count() ; i ++ ) {
			SpriteObject wave = (SpriteObject)bullets.Get ( i );
			wave.MoveByVelocity();
			if ( wave.Age >= wave.MaxAge ) {
				bullets.RemoveItemAt  ( i ) ;
				i -- ;
			}
		}
		return ;
	// On the first three ticks, holds the Leader with Friction 33 and sets its facing to Mode. At
	// the end, mode picks the follow-up. 25 → kind 128. 14 → TierTwoNotice only, since 14 % 10 is
	// 4. 4 → TierOneNotice. 17 → kind 128. 3 → kind 126. The target is passed as the shot's owner.
	case 127 :
		if ( Ticks < 4 ) {
		Leader.Friction = 33 ;
		if ( target.PositionX < Leader.PositionX ) {
		Leader.FacingDirection = Mode ;
		} else {
		Leader.FacingDirection = Mode ;
		}
		}
		X += DeltaX;
		Y += DeltaY;
		if ( Ticks >= StepLimit ) {
			if ( mode >= 20 ) {
			GameScreen.FireAimedShot (128, mode, X , Y , 0, target ) ;
			}
			else if ( mode % 10 > 3 && mode % 10 != 7 ) {
				if ( target != null ) {
					if ( mode >= 10 ) {
			target.StatusText = Strings.TierTwoNotice ;
					}
					else {
			target.StatusText = Strings.TierOneNotice ;
					}
				}
			} else if ( mode >= 10 ) {
			GameScreen.FireAimedShot (128, mode, X , Y , 0, target ) ;
			}
			else {
			GameScreen.FireAimedShot (126, mode, X , Y , 0, target ) ;
			}
			OnReset() ;
		}
		break ;
	// Lives serves as a phase counter, with X and Y kept at a scale of 100. The phases are checked
	// in reverse order (2, then 1, then 0), so one call advances at most one phase.
	case 126 :
		for (  int i = 0 ; i < bullets.Count() ; i ++ ) {
			SteeringAgent shot = (SteeringAgent)bullets.Get ( i );
			shot.CountAndAdvanceThird();
			if ( shot.StepCount >= shot.Stage ) {
				bullets.RemoveItemAt  ( i ) ;
				i -- ;
			}
		}
		// Phase 2 waits for the beam to finish, then adds a rising burst and two kind-108 shots 4
		// units apart, moving to phase 3.
		if ( Lives == 2 ) {
			if ( bullets.Count() == 0 ) {
				Lives = 3 ;
				SteeringAgent burst = new SteeringAgent () ;
				burst.Phase = 1 ;
				burst.Stage = 8 ;
				burst.PosX = X / 100 ;
				burst.PosY = Y / 100 ;
				burst.VelocityY = - 4 ;
				bullets.Add ( burst ) ;
			GameScreen.FireAimedShot (108, 7 , X / 100 - 4 , Y / 100 , Mode , Leader ) ;
			GameScreen.FireAimedShot (108, 7 , X / 100 + 4 , Y / 100 , Mode , Leader ) ;
			}
		}
		// Phase 1 counts Friction to 8, then records the Leader's position in Damage and Health
		// and builds a beam from there to this point. It also locks the Leader.
		if ( Lives == 1 ) {
			Friction ++ ;
			if ( Friction == 8 ) {
				Lives = 2 ;
				Damage = Leader.PositionX ;
				Health = Leader.PositionY - 15 ;
				SteeringAgent beam = new SteeringAgent () ;
				int dx = X / 100 - Damage ;
				int dy = Y / 100 - Health ;
				beam.Phase = 0 ;
				ComputeFractionF ( dx , dy , beam , Damage , Health , X / 100 , Y / 100 ) ;
				bullets.Add ( beam ) ;
				Leader.IsLocked = true ;
			}
		}
		// Phase 0 rises ballistically until DeltaY turns non-negative. It then stops, fires kind
		// 85, and resets Friction to 0 for phase 1's count.
		if ( Lives == 0 ) {
		X += DeltaX;
		Y += DeltaY;
		DeltaY += Tolerance ;
		if ( DeltaY >= 0 ) {
			DeltaX = 0 ;
			DeltaY = 0 ;
			Tolerance = 6 ;
			Lives = 1 ;
			GameScreen.FireAimedShot (85, 0 , X / 100 , Y / 100 , 500 , Mode , Leader ) ;
			Friction = 0 ;
		}
		}
		if ( Ticks >= StepLimit ) {
			OnReset() ;
		}
		break ;
	// Five bubbles are added every tenth tick at offsets near 0. Bubbles rise and are removed at Y
	// ≤ -60. The end rule matches the time-based branch above.
	case 130 :
		for (  int i = 0 ; i < bullets.Count() ; i ++ ) {
			SpriteObject particle = (SpriteObject)bullets.Get ( i );
			particle.X += particle.VelocityX;
			particle.Y += particle.VelocityY;
			if ( particle.Y <= - 60 ) {
				bullets.RemoveItemAt  ( i ) ;
				i -- ;
			}
		}
		if ( Ticks % 10 == 0 ) {
			for (  int i = 0 ; i < 5 ; i ++ ) {
				SpriteObject bubble = new SpriteObject () ;
				bubble.X = TrigLookup.RandomPositiveNonZeroB ( 15 ) ;
				bubble.Y = 10 - TrigLookup.RandomWithSign ( 40 ) ;
				bubble.Size = 1 + TrigLookup.RandomWithSign ( 3 ) ;
				bubble.VelocityY = - 4 ;
				bubble.Phase = TrigLookup.RandomWithSign ( 12 ) ;
				bullets.Add ( bubble ) ;
		}
		}
		if ( ( GameClient.LastServerTime - startTime ) / 1000 >= ReloadTime || target == null ) {
			OnReset() ;
		}
		break ;

	// In mode 1, DeltaX decreases by 2 while it is 20 or less. When Mode is 2, the +2 cancels the
	// change.
	case 132 :
		X += DeltaX;
		if ( mode == 1 && DeltaX <= 20 ) {
			DeltaX -= 2 ;
			if ( Mode == 2 ) {
				DeltaX += 2 ;
			}
		}
		if ( Ticks >= StepLimit ) {
			OnReset() ;
		}
		break ;
	// DeltaX halves after each move. 40 moves by 40, 20, 10, 5, 2, 1 and then 0, a total of 78. A
	// negative value truncates toward zero, so -5 becomes -2.
	case 135 :
		X += DeltaX;
		DeltaX /= 2 ;
		if ( Ticks >= StepLimit ) {
			OnReset() ;
		}
		break ;
	// Particles are pushed by the attack's DeltaX rather than their own velocity, and they age by
	// this loop's own counter.
	case 137 :
		for (  int i = 0 ; i < bullets.Count() ; i ++ ) {
			SpriteObject particle = (SpriteObject)bullets.Get ( i );
			particle.X += DeltaX;
			particle.Age ++ ;
			if ( particle.Age >= particle.MaxAge ) {
				bullets.RemoveItemAt  ( i ) ;
				i -- ;
			}
		}
		if ( Ticks >= StepLimit ) {
			OnReset() ;
		}
		break ;
	// Each particle jumps to a new spot near X, Y only when RandomWithSign(3) returns 0, which
	// gives a flicker.
	case 140 :
	case 167 :
		for (  int i = 0 ; i < bullets.Count() ; i ++ ) {
			SpriteObject particle = (SpriteObject)bullets.Get ( i );
			if ( TrigLookup.RandomWithSign ( 3 ) == 0 ) {
				particle.X = X + TrigLookup.RandomPositiveNonZeroB ( 3 ) ;
				particle.Y = Y + TrigLookup.RandomPositiveNonZeroB ( 3 ) ;
			}
		}
		if ( Ticks >= StepLimit ) {
			OnReset() ;
		}
		break ;
	// Upward speed decays by 1 per call. A DeltaY of -3 moves by -3, -2 and -1, then stays at 0.
	case 143 :
		Y += DeltaY;
		if ( DeltaY < 0 ) {
			DeltaY ++ ;
		}
		if ( Ticks >= StepLimit ) {
			OnReset() ;
		}
		break ;
	case 146 :
		for (  int i = 0 ; i < bullets.Count() ; i ++ ) {
			( (SpriteObject)bullets.Get ( i ) ).MoveByVelocity() ;
		}
		if ( Ticks >= StepLimit ) {
			OnReset() ;
		}
		break ;
	case 147 :
		UpdateBullets2();
		return ;
	case 150 :
		if ( target != null ) {
		X = target.PositionX;
		Y = target.PositionY - target.Size;
		}
		if ( ( GameClient.LastServerTime - startTime ) / 1000 >= ReloadTime || target == null ) {
			OnReset() ;
		}
		break ;
	// Runs a timeline: Friction 1 at tick 20 and 2 at tick 40, then DeltaY -1 at tick 50 and -2 at
	// tick 60. The sideways drift check changes from RandomWithSign(10) to RandomWithSign(6) at
	// tick 50.
	case 153 :
		if ( Ticks == 20 ) {
			Friction = 1 ;
		}
		else if ( Ticks == 40 ) {
			Friction = 2 ;
		}
		else if ( Ticks == 50 ) {
			DeltaY = - 1 ;
		}
		else if ( Ticks == 60 ) {
			DeltaY = - 2 ;
		}
		if ( Ticks >= 50 ) {
			if ( TrigLookup.RandomWithSign ( 6 ) == 0 ) {
				DeltaX = TrigLookup.RandomSignedInRangeC ( 1 , 2 ) ;
			}
			else {
				DeltaX = 0 ;
			}
		}
		else {
			if ( TrigLookup.RandomWithSign ( 10 ) == 0 ) {
				DeltaX = TrigLookup.RandomSignedInRangeC ( 1 , 2 ) ;
			}
			else {
				DeltaX = 0 ;
			}
		}
		// Particles wrap horizontally within the screen window that starts at ScrollOrigin.X and
		// is ScaledWidth wide.
		for (  int i = 0 ; i < bullets.Count() ; i ++ ) {
			SpriteObject particle = (SpriteObject)bullets.Get ( i );
			particle.MoveByVelocity();
			if ( particle.X < GameState.ScrollOrigin.X ) {
				particle.X += InputRouter.ScaledWidth ;
			}
			else if ( particle.X > GameState.ScrollOrigin.X + InputRouter.ScaledWidth ) {
				particle.X -= InputRouter.ScaledWidth ;
			}
			if ( particle.Age >= particle.MaxAge ) {
				bullets.RemoveItemAt  ( i ) ;
				i -- ;
			}
		}
		// On ticks 140 to 180, drops may start in ScaledWidth / 10 - 1 columns 10 units apart. A
		// width of 240 gives 23 columns, starting 5 units in. A drop starts in a column only when
		// RandomWithSign(4) returns 0. Each drop falls at 5 per call, with MaxAge based on
		// ScaledHeight / 5.
		if ( Ticks >= 140 && Ticks <= 180 ) {
			for (  int i = 0 ; i < InputRouter.ScaledWidth / 10 - 1 ; i ++ ) {
				if ( TrigLookup.RandomWithSign ( 4 ) == 0 ) {
					SpriteObject drop = new SpriteObject ( GameState.ScrollOrigin.X + 5 + i * 10 + TrigLookup.RandomWithSign ( 3 ) , Y ) ;
					drop.VelocityY = 5 ;
					drop.VelocityX = TrigLookup.RandomPositiveNonZeroB ( 2 ) ;
					drop.MaxAge = InputRouter.ScaledHeight / 5 + TrigLookup.RandomPositiveNonZeroB ( 10 ) ;
					drop.Phase = TrigLookup.RandomWithSign ( 9 ) ;
					bullets.Add ( drop ) ;
				}
			}
		}
		X += DeltaX;
		Y += DeltaY;
		if ( Ticks >= StepLimit && bullets.Count() == 0 ) {
			OnReset() ;
		}
		break ;
	// Elapsed time is divided by 100 here, not 1000. OnReset comes first but the branch continues
	// afterwards. Health changes by DeltaY while DeltaY climbs toward 0: with -3, Health changes
	// by -3, -2 and -1, then stops.
	case 156 :
		if ( ( GameClient.LastServerTime - startTime ) / 100 >= ReloadTime || target == null ) {
			OnReset() ;
		}
		if ( target != null ) {
		X = target.PositionX;
		Y = target.PositionY - target.Size;
		}
		Health += DeltaY;
		if ( DeltaY < 0 ) {
			DeltaY ++ ;
			return ;
		}
		break ;
	case 157 :
		X += DeltaX;
		if ( Ticks >= StepLimit ) {
			OnReset() ;
		}
		break ;
	// Score scales both the horizontal spread and the sideways push. Left-side shots fire every
	// third tick before tick 30 and on every call from tick 30 on. Right-side shots start at tick
	// 30. Ticks 30 through 36 accelerate the attack up by 3 and by -Score horizontally per call.
	case 158:
		if ( Ticks % 3 == 0 || Ticks >= 30 ) {
			GameScreen.FireAimedShot (108, (sbyte)TrigLookup.RandomWithSign(7, 9), X - Score * 5 , Y + 5 , 0, Leader ) ;
		}
		if ( Ticks >= 30 ) {
			GameScreen.FireAimedShot (108, (sbyte)TrigLookup.RandomWithSign(7, 9), X + Score * 5 , Y - 5 , 0, Leader ) ;
		}
		if ( Ticks >= 30 && Ticks <= 36 ) {
			DeltaY -= 3 ;
			DeltaX -= Score ;
		}
		for (  int i = 0 ; i < bullets.Count() ; i ++ ) {
			SpriteObject particle = (SpriteObject)bullets.Get ( i );
			particle.MoveByVelocity();
			if ( particle.X < GameState.ScrollOrigin.X ) {
				particle.X += InputRouter.ScaledWidth ;
			}
			else if ( particle.X > GameState.ScrollOrigin.X + InputRouter.ScaledWidth ) {
				particle.X -= InputRouter.ScaledWidth ;
			}
			if ( particle.Age >= particle.MaxAge ) {
				bullets.RemoveItemAt  ( i ) ;
				i -- ;
			}
		}
		if ( Ticks == 50 ) {
			Delay = 0 ;
		}
		// Ticks 40 to 48 (even ticks only) fire five kind-120 shots ScaledWidth / 5 apart,
		// starting 20 from the left, or from the right when Mode is 2. A width of 240 gives
		// offsets 20, 68, 116, 164 and 212. This set is skipped on low graphics.
		if ( Ticks >= 40 && Ticks <= 48 && Ticks % 2 == 0 ) {
			if ( !GameClient.IsLowGraphics ) {
				int targetX = GameState.ScrollOrigin.X + 20 + ( Ticks - 40 ) / 2 * ( InputRouter.ScaledWidth / 5 ) ;
				if ( Mode == 2 ) {
					targetX = GameState.ScrollOrigin.X + InputRouter.ScaledWidth - 20 - ( Ticks - 40 ) / 2 * ( InputRouter.ScaledWidth / 5 ) ;
				}
			GameScreen.FireAimedShot (120, 0 , targetX , GameState.ScrollOrigin.Y + 50 , Mode , Leader ) ;
			}
		}
		// Ticks 50, 52 and 54 fire three shots ScaledWidth / 3 apart at ScrollOrigin.Y + 30. These
		// shots are not gated on graphics.
		if ( Ticks >= 50 && Ticks <= 54 && Ticks % 2 == 0 ) {
			int targetX = GameState.ScrollOrigin.X + 40 + ( Ticks - 50 ) / 2 * ( InputRouter.ScaledWidth / 3 ) ;
			if ( Mode == 2 ) {
				targetX = GameState.ScrollOrigin.X + InputRouter.ScaledWidth - 20 - ( Ticks - 50 ) / 2 * ( InputRouter.ScaledWidth / 3 ) ;
			}
			GameScreen.FireAimedShot (120, 0 , targetX , GameState.ScrollOrigin.Y + 30 , Mode , Leader ) ;
		}
		if ( Ticks >= 40 && Ticks <= 90 ) {
			for (  int i = 0 ; i < InputRouter.ScaledWidth / 10 - 1 ; i ++ ) {
				if ( TrigLookup.RandomWithSign ( 4 ) == 0 ) {
					SpriteObject drop = new SpriteObject ( GameState.ScrollOrigin.X + 5 + i * 10 + TrigLookup.RandomWithSign ( 3 ) , GameState.ScrollOrigin.Y - 10 ) ;
					drop.VelocityY = 5 ;
					drop.VelocityX = TrigLookup.RandomPositiveNonZeroB ( 2 ) ;
					drop.MaxAge = InputRouter.ScaledHeight / 5 + TrigLookup.RandomPositiveNonZeroB ( 10 ) ;
					drop.Phase = TrigLookup.RandomWithSign ( 9 ) ;
					bullets.Add ( drop ) ;
				}
			}
		}
		X += DeltaX;
		Y += DeltaY;
		if ( Ticks >= StepLimit && bullets.Count() == 0 ) {
			OnReset() ;
		}
		break ;
	// VelocityY is set after the move, so it takes effect on the next call. It is +1 for ticks 6
	// to 12 and -1 otherwise. After tick 10, the first and last particles are hidden and the
	// others get a random Phase of 2 or more.
	case 160 :
		for (  int i = 0 ; i < bullets.Count() ; i ++ ) {
			SpriteObject particle = (SpriteObject)bullets.Get ( i );
			particle.X += particle.VelocityX;
			particle.Y += particle.VelocityY;
			if ( Ticks < 6 || Ticks > 12 ) {
				particle.VelocityY = - 1 ;
			}
			else {
				particle.VelocityY = 1 ;
			}
			if ( Ticks > 10 ) {
				if ( i == 0 || i == bullets.Count() - 1 ) {
					particle.IsHidden = true ;
				}
				else {
					particle.Phase = 2 + TrigLookup.RandomWithSign ( 2 ) ;
				}
			}
			else if ( Ticks > 14 ) {
				if ( i == 1 ) {
					particle.IsHidden = true ;
				}
			}
		}
		if ( Ticks >= StepLimit ) {
			OnReset() ;
		}
		break ;
	case 161 :
		for (  int i = 0 ; i < bullets.Count() ; i ++ ) {
			SpriteObject particle = (SpriteObject)bullets.Get ( i );
			particle.MoveByVelocity();
			if ( particle.Age >= particle.MaxAge ) {
				bullets.RemoveItemAt  ( i ) ;
				i -- ;
			}
		}
		// Before tick 20 - SpawnOffset, DeltaX flips whenever RandomWithSign(4) returns 0. From
		// then on, DeltaX decays by 1 per call toward 0, and so does a negative DeltaY.
		if ( Ticks < 20 - SpawnOffset ) {
			if ( TrigLookup.RandomWithSign ( 4 ) == 0 ) {
				DeltaX = - DeltaX ;
			}
		}
		else {
			if ( DeltaX > 0 ) {
				DeltaX -- ;
			}
			if ( DeltaX < 0 ) {
				DeltaX ++ ;
			}
			if ( DeltaY < 0 ) {
				DeltaY ++ ;
			}
		}
		// Shards spawn once, on tick 20 + Phase2 - SpawnOffset, positioned at X * 100 and Y * 100,
		// so they use a scale of 100. The count is 7 + RandomWithSign(3).
		if ( Ticks == 20 + Phase2 - SpawnOffset ) {
			for (  int count = 7 + TrigLookup.RandomWithSign ( 3 ) , j = 0 ; j < count ; j ++ ) {
				SpriteObject shard = new SpriteObject () ;
				shard.X = X * 100 + TrigLookup.RandomPositiveNonZeroB ( 200 ) ;
				shard.Y = Y * 100 + TrigLookup.RandomPositiveNonZeroB ( 200 ) ;
				shard.VelocityX = TrigLookup.RandomPositiveNonZeroB ( 200 ) ;
				shard.VelocityY = TrigLookup.RandomPositiveNonZeroB ( 200 ) ;
				shard.Phase = 2 + TrigLookup.RandomWithSign ( 2 ) ;
				shard.MaxAge = 6 + TrigLookup.RandomWithSign ( 3 ) ;
				bullets.Add ( shard ) ;
			}
		}
		X += DeltaX;
		Y += DeltaY;
		if ( Ticks >= StepLimit && bullets.Count() == 0 ) {
			OnReset() ;
		}
		break ;
	// DeltaY stops at tick 20. On ticks 100, 105 and 110, a sound plays and kind 10 is fired at
	// the target.
	case 162 :
		if ( Ticks == 20 ) {
			DeltaY = 0 ;
		}
		if ( Ticks == 100 || Ticks == 105 || Ticks == 110 ) {
			AudioManager.PlayEffectSlotShifted ( 7 , AudioManager.MusicVolume ) ;
			GameScreen.FireAimedShot (10, 0 , target.PositionX , target.PositionY - target.Elevation - target.Size / 2 , Mode , target ) ;
		}
		// Lifts the target on ticks 31 to 119 through Elevation = (Ticks - 20) / 10, for example 1
		// at tick 31, 8 at tick 100 and 9 at tick 119.
		if ( Ticks > 30 && Ticks < 120 ) {
			target.Elevation = ( Ticks - 20 ) / 10 ;
		}
		Y += DeltaY;
		X += DeltaX;
		// On tick 114, switches to coordinates at a scale of 100 at the target and launches with
		// DeltaX ±50, matching target.FacingDirection, and DeltaY -15.
		if ( Ticks == 114 ) {
			X = target.PositionX * 100 ;
			Y = ( target.PositionY - target.Elevation - target.Size / 2 ) * 100 ;
			DeltaX = 50 ;
			if ( target.FacingDirection == 0 ) {
				DeltaX = - 50 ;
			}
			DeltaY = - 15 ;
		}
		// If the target is the player, control and screen state are restored before the shared
		// GameScreen.ResetState and OnReset.
		if ( Ticks >= StepLimit ) {
			if ( target == GameScreen.Player ) {
				Actor.CanMove = true ;
				GameClient.CurrentScreen.Selection = 1 ;
				GameClient.CurrentScreen.EnterIdleFromState (GameClient.CurrentScreen) ;
				GameClient.CurrentScreen.Timer = 0 ;
				GameScreen.Player.Reset () ;
				GameClient.ResetInputState() ;
			}
			GameScreen.ResetState() ;
			OnReset() ;
		}
		break ;
	case 163 :
		if ( Ticks >= StepLimit ) {
			OnReset() ;
		}
		break ;
	// Cooldown cycles 0, 1, 2. A particle with Age 0 is still travelling. At StepLimit it moves to
	// Age 1 and counts up, and it is removed when (Age - 1) / 2 reaches 5, at Age 11. allDone
	// stays true only if no particle has Age 0 or more, so an empty list resets immediately.
	case 164 :
		Cooldown ++ ;
		if ( Cooldown > 2 ) {
			Cooldown = 0 ;
		}
		bool allDone = true ;
		for (  int i = 0 ; i < bullets.Count() ; i ++ ) {
			SpriteObject particle = (SpriteObject)bullets.Get ( i );
			if ( particle.Age == 0 ) {
				allDone = false ;
				if ( Ticks >= StepLimit ) {
					particle.Age = 1 ;
				}
				else {
			particle.X += particle.VelocityX;
			particle.Y += particle.VelocityY;
				}
			}
			else if ( particle.Age > 0 ) {
				particle.Age ++ ;
				if ( ( particle.Age - 1 ) / 2 >= 5 ) {
					particle.Age = - 1 ;
					bullets.RemoveItem( particle );
				}
				allDone = false ;
			}
		}
		if ( allDone ) {
			OnReset() ;
		}
		break ;
	// Cooldown advances on even GameClient.FrameCounter values and cycles 0 to 3. There is no tick
	// limit: the branch runs for as long as Leader.Action is 5.
	case 165 :
		if ( GameClient.FrameCounter % 2 == 0 ) {
			Cooldown ++ ;
		}
		if ( Cooldown > 3 ) {
			Cooldown = 0 ;
		}
		if ( Leader.Action != 5 ) {
			OnReset() ;
		}
		break ;
	// Same Leader hold and motion as the earlier Leader-holding branch, but it only resets at
	// StepLimit and fires no follow-up.
	case 179 :
		if ( Ticks < 4 ) {
		Leader.Friction = 33 ;
		if ( target.PositionX < Leader.PositionX ) {
		Leader.FacingDirection = Mode ;
		} else {
		Leader.FacingDirection = Mode ;
		}
		}
		X += DeltaX;
		Y += DeltaY;
		if ( Ticks >= StepLimit ) {
			OnReset() ;
		}
		break ;
	// Any Priority without its own case ends on the plain StepLimit rule.
	default:
		if ( Ticks >= StepLimit ) {
			OnReset() ;
		}
		break ;
	}
}
}
