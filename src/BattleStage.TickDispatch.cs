public partial class BattleStage : ActorBase2 {
    /// <summary>
    /// Runs one tick of a battle-stage actor and chooses its work from Priority. Three priority
    /// bands (4024–4029, 4017–4020 and 3231–3233) are tested first, and each calls OnReset and
    /// stops when its target check fails. Every other priority calls OnReset when a non-null Target
    /// is removed or in State 4, then calls base.AdvanceTicks and chooses a handler in one of two
    /// switches. Most handlers are separate methods. The handlers written inline compare Ticks with
    /// StepLimit, fire effects through GameScreen.FireAimedShot on fixed ticks, and mostly end with
    /// OnReset. Handlers that own Bullets or Effects lists age and remove their items, and many of
    /// them wait for the list to empty before they reset.
    /// </summary>
    public override void AdvanceTicks() {
        // The three bands are tested before the general guard and before base.AdvanceTicks, so
        // each band sets its own rule for a missing target. A priority inside a band never reaches
        // the switches below.
        if (Priority >= 4024 && Priority <= 4029) {
            // Unlike the other two bands, this one resets only on a null Target and never calls
            // base.AdvanceTicks. Whatever the base tick does is skipped for priorities 4024 to
            // 4029.
            if (Target == null) {
                OnReset();
                return;
            }
            // The band splits into two triples with the same layout: 4024 and 4027 run
            // AdvanceTimeAndPhase, and 4025 and 4028 run AdvanceTimeline.
            if (Priority == 4024 || Priority == 4027) {
                AdvanceTimeAndPhase();
                return;
            }
            if (Priority == 4025 || Priority == 4028) {
                AdvanceTimeline();
                return;
            }
            // Only 4026 and 4029 are left at this point, so both run UpdateTimer.
            UpdateTimer();
            return;
        }
        if (Priority >= 4017 && Priority <= 4020) {
            // This band treats a removed target, or one in State 4, the same as a missing one. The
            // check comes before base.AdvanceTicks, so an actor that resets here does not run the
            // base tick.
            if (Target == null || Target.IsRemoved || Target.State == 4) {
                OnReset();
                return;
            }
            // The base tick runs only after the target check passes, and always before the
            // per-priority step.
            base.AdvanceTicks();
            if (Priority == 4017) {
                UpdateEvents2();
                return;
            }
            if (Priority == 4018) {
                ProcessTick();
                return;
            }
            if (Priority == 4019) {
                UpdateFrame6();
                return;
            }
            // 4020 is the last value left in the band, and the actor passes itself to
            // FollowTarget.
            FollowTarget(this);
            return;
        }
        if (Priority >= 3231 && Priority <= 3233) {
            // This is the same target test as the 4017 band, with one extra step: DeactivateShield
            // is called on an existing AnimationScript, with this actor, before OnReset runs.
            if (Target == null || Target.IsRemoved || Target.State == 4) {
                if (AnimationScript != null) {
                    AnimationScript.DeactivateShield(this);
                }
                OnReset();
                return;
            }
            base.AdvanceTicks();
            // The script is created the first time a tick passes the target check, then kept in
            // the field. Later ticks at any of 3231, 3232 or 3233 reuse that same instance.
            if (AnimationScript == null) {
                AnimationScript = new BattleAnimationScript();
            }
            if (Priority == 3231) {
                AnimationScript.UpdateImpactArc(this);
                return;
            }
            if (Priority == 3232) {
                AnimationScript.UpdateFormationPhase(this);
                return;
            }
            // 3233 is the only value left here.
            AnimationScript.UpdateStageSix(this);
            return;
        }
        // This is the general guard for every other priority. A null Target passes through, and
        // only a non-null target that is removed or in State 4 ends the step. Many handlers below
        // test IsDead(1), IsDead(2) or IsDead(3) before they touch Target or Target2.
        if (Target != null) {
            if (Target.IsRemoved || Target.State == 4) {
                OnReset();
                return;
            }
        }
        // This runs after the guard, so a step that resets on this tick skips the base update. The
        // switch reads Ticks and the other inherited state only after this call.
        base.AdvanceTicks();
        int a = Priority;
        // Priorities up to 811 go to this switch, and larger ones go to the second switch. A
        // priority that matches no case in either switch gets nothing beyond the base tick.
        if (a <= 811) {
            switch (a) {
            // While X is greater than ClipLeft it is pulled back to ClipLeft. Only on those ticks,
            // Y grows by 5 while it is below ClipTop + 20: with ClipTop 100 and Y 110, Y goes to
            // 115, then 120, then stays. One-off shots follow at Ticks 10 and 15, and the step
            // ends once Ticks reaches StepLimit.
            case 280: {
                if (X > ClipLeft) {
                    X = ClipLeft;
                    if (Y < ClipTop + 20) {
                        Y += 5;
                    }
                }
                if (Ticks == 15) {
                    GameScreen.FireAimedShot(178, 0, ClipLeft, ClipTop - 55, Mode, Leader);
                }
                if (Ticks == 10) {
                    GameScreen.FireAimedShot(119, 4, Target.PositionX + 20, Target.PositionY - Target.Size / 2 + 2, Mode, Leader);
                }
                if (Ticks < StepLimit) {
                    return;
                }
                OnReset();
                return;
            }
            // Most cases from here on only hand off to one method. Priorities listed together
            // share a handler.
            case 0:
                SeekStepB(Target2, 0);
                return;
            case 1:
            case 37:
                UpdateWaveSpawns();
                return;
            case 47:
            case 48:
                UpdateEntrance();
                return;
            case 154:
                UpdateFinale();
                return;
            case 155:
                UpdateTransition();
                return;
            case 7:
                UpdateProjectiles2();
                return;
            case 141:
                UpdateShots7();
                return;
            case 142:
                UpdateEnemyFire();
                return;
            case 57:
                UpdateDeathEffects();
                return;
            case 64:
            case 66:
                UpdateImpact();
                return;
            case 58:
                UpdateGeneral();
                return;
            case 159:
                UpdateEnemies();
                return;
            case 126:
            case 192:
                UpdateActors();
                return;
            case 224:
            case 301:
                Update3();
                return;
            case 501:
                UpdateScene();
                return;
            case 9:
            case 53:
            case 163:
                FireShots();
                return;
            case 63:
            case 190:
            case 222:
            case 312:
                ProcessAttacks();
                return;
            case 512:
                UpdateShots5();
                return;
            case 11:
                UpdateSecondPhase();
                return;
            case 139:
                UpdateAttackPhase();
                return;
            case 140:
                UpdateChildren();
                return;
            case 12:
            case 188:
            case 220:
            case 293:
                UpdateBullets();
                return;
            case 493:
                UpdateAttackPattern3();
                return;
            case 49:
            case 50:
                UpdateSpawning2();
                return;
            case 266:
                UpdateBunkers();
                return;
            case 276:
                UpdateBossAttack();
                return;
            case 277:
                FireVolley2();
                return;
            case 278:
            case 279:
                MoveEnemyShots();
                return;
            case 267:
                DrawEffects2();
                return;
            case 268:
                RunScriptedEvents();
                return;
            case 269:
                RenderSequence();
                return;
            case 14:
            case 44:
                UpdatePlayerShots();
                return;
            case 15:
            case 38:
                UpdateCharge();
                return;
            case 16:
            case 51:
                ShootPhase();
                return;
            case 52:
            case 189:
            case 221:
            case 311:
                Tick2();
                return;
            case 511:
                UpdateFrame2();
                return;
            case 19:
                UpdateFrameAnimation();
                return;
            case 42:
                RenderPhaseEffects();
                return;
            case 43:
                RenderShipEffects();
                return;
            case 21:
            case 33:
            case 176:
                FireTargetVolley();
                return;
            case 34:
                UpdateMotion2();
                return;
            case 35:
                UpdateEntrance3();
                return;
            case 41:
                UpdateWarningEffects();
                return;
            case 29:
                UpdateScrolling();
                return;
            case 31:
            case 55:
            case 56:
            case 191:
            case 223:
                UpdateAttacks2();
                return;
            case 313:
                UpdateActors2();
                return;
            case 513:
                FireVolley();
                return;
            // This is a plain timeout: nothing happens until Ticks reaches StepLimit, then the
            // step resets.
            case 46:
                if (Ticks < StepLimit) {
                    return;
                }
                OnReset();
                return;
            // This is the same timeout, but Target.IsHeld is set to false first when IsDead(1) is
            // false, so IsHeld is not left true after the step ends.
            case 17:
            case 165:
            case 166:
                if (Ticks < StepLimit) {
                    return;
                }
                if (!IsDead(1)) {
                    Target.IsHeld = false;
                }
                OnReset();
                return;
            case 67:
            case 68:
            case 69:
            case 194:
                UpdateBossPhase3();
                return;
            case 226:
                RunBurstPattern();
                return;
            case 303:
                RunBossPattern();
                return;
            case 503:
                UpdateBossPhase();
                return;
            // This case runs a spark list. Each spark moves and advances Phase, then wraps Phase
            // at the frame count of Sprite when Size is 0, or of Shadow for any other Size, so the
            // two kinds loop different animations.
            case 164:
            case 227: {
                for (int i = 0; i < Bullets.Count(); i++) {
                    SpriteObject spark = (SpriteObject)Bullets.Get(i);
                    spark.MoveByVelocity();
                    spark.Phase++;
                    if (spark.Size == 0) {
                        if (spark.Phase >= Sprite.FrameCount) {
                            spark.Phase = 0;
                        }
                    } else if (spark.Phase >= Shadow.FrameCount) {
                        spark.Phase = 0;
                    }
                    // A spark expires when its Age reaches MaxAge, and this loop never raises Age
                    // itself. Removal shifts later items down, so i steps back to visit the next
                    // spark at the same index. An expiring spark may also apply state 0 to
                    // Target2.
                    if (spark.Age >= spark.MaxAge) {
                        if (TrigLookup.RandomWithSign(2) == 1) {
                            ApplyTargetState(0, Target2);
                        }
                        Bullets.RemoveItem(spark);
                        i--;
                    }
                }
                // New sparks start only on ticks that are multiples of 3 and at least five ticks
                // before StepLimit: with StepLimit 20, that means Ticks 0, 3, 6, 9, 12 and 15. The
                // start offset and the X velocity are both multiplied by Score, so the sign of
                // Score picks the side.
                if (Ticks <= StepLimit - 5 && Ticks % 3 == 0) {
                    SpriteObject newSpark = new SpriteObject();
                    newSpark.X = X + Score * 15;
                    newSpark.Y = Y;
                    newSpark.VelocityX = Score * (5 + TrigLookup.RandomWithSign(2));
                    if (Priority == 227) {
                        newSpark.VelocityX = Score * (5 + TrigLookup.RandomWithSign(2));
                    }
                    newSpark.VelocityY = TrigLookup.RandomPositiveNonZeroB(2);
                    newSpark.MaxAge = 6 + TrigLookup.RandomWithSign(3);
                    // Size picks the wrap rule above: 0 uses Sprite's frame count and 1 uses
                    // Shadow's.
                    newSpark.Size = TrigLookup.RandomWithSign(3) == 0 ? 0 : 1;
                    Bullets.Add(newSpark);
                    // Sound 4 and the shot at Target2 go together. The shot is also skipped when
                    // IsDead(2) is true.
                    if (TrigLookup.RandomWithSign(2) == 0) {
                        PlaySound(4);
                        if (!IsDead(2)) {
                            GameScreen.FireAimedShot(108, 1, Target2.PositionX, Target2.PositionY - Target2.Size / 2, Mode, Leader);
                        }
                    }
                }
                // The step ends only when time is up and every spark has expired, so sparks born
                // near the deadline finish their life first.
                if (Ticks < StepLimit || Bullets.Count() != 0) {
                    return;
                }
                OnReset();
                return;
            }
            // This timeout fires one shot at the actor's own X and Y as it ends.
            case 30:
                if (Ticks < StepLimit) {
                    return;
                }
                GameScreen.FireAimedShot(3, 0, X, Y, Mode, Leader);
                OnReset();
                return;
            // This is a timeout with a closing hit. At StepLimit, Target gets HitFlash unless
            // IsDead(1), and a shot lands at ClipLeft and ClipTop, each moved by
            // RandomPositiveNonZeroB(15).
            case 71:
            case 72:
            case 75:
            case 92:
            case 145:
            case 146:
            case 147:
            case 148:
                if (Ticks < StepLimit) {
                    return;
                }
                if (!IsDead(1)) {
                    Target.HitFlash = true;
                }
                GameScreen.FireAimedShot(1, 0, ClipLeft + TrigLookup.RandomPositiveNonZeroB(15), ClipTop + TrigLookup.RandomPositiveNonZeroB(15), Mode, Leader);
                OnReset();
                return;
            // This uses the same flash and scattered shot as the group above, but on fixed beats
            // at Ticks 0 and 5, followed by a plain timeout.
            case 73:
            case 78:
                if (Ticks == 5 || Ticks == 0) {
                    if (!IsDead(1)) {
                        Target.HitFlash = true;
                    }
                    GameScreen.FireAimedShot(1, 0, ClipLeft + TrigLookup.RandomPositiveNonZeroB(15), ClipTop + TrigLookup.RandomPositiveNonZeroB(15), Mode, Leader);
                }
                if (Ticks < StepLimit) {
                    return;
                }
                OnReset();
                return;
            // This is the same as 73 and 78, with the beats at Ticks 0 and 6.
            case 79:
                if (Ticks == 6 || Ticks == 0) {
                    if (!IsDead(1)) {
                        Target.HitFlash = true;
                    }
                    GameScreen.FireAimedShot(1, 0, ClipLeft + TrigLookup.RandomPositiveNonZeroB(15), ClipTop + TrigLookup.RandomPositiveNonZeroB(15), Mode, Leader);
                }
                if (Ticks < StepLimit) {
                    return;
                }
                OnReset();
                return;
            // There are three beats, on Ticks 2, 7 and 12. When IsDead(2) is false, priority 24
            // adds a shot at Target2, moved sideways at random and lifted by RandomWithSign(0,
            // Target2.Size / 4 * 3) plus 10. A Size of 40 gives the bound 40 / 4 * 3 = 30.
            case 24:
            case 80:
                if (Ticks == 7 || Ticks == 2 || Ticks == 12) {
                    if (!IsDead(1)) {
                        Target.HitFlash = true;
                    }
                    GameScreen.FireAimedShot(1, 0, ClipLeft + TrigLookup.RandomPositiveNonZeroB(15), ClipTop + TrigLookup.RandomPositiveNonZeroB(15), Mode, Leader);
                    if (Priority == 24 && !IsDead(2)) {
                        GameScreen.FireAimedShot(4, 0, Target2.PositionX + TrigLookup.RandomPositiveNonZeroB(15), Target2.PositionY - TrigLookup.RandomWithSign(0, Target2.Size / 4 * 3) - 10, Mode, Leader);
                    }
                }
                if (Ticks < StepLimit) {
                    return;
                }
                OnReset();
                return;
            case 74:
                UpdateEndSequence();
                return;
            case 76:
                if (Ticks < StepLimit) {
                    return;
                }
                GameScreen.FireAimedShot(8, 0, ClipLeft, ClipTop, Mode, Leader);
                OnReset();
                return;
            case 77:
                UpdateFinishing();
                return;
            case 81:
            case 143:
            case 149:
                HandleDefeat();
                return;
            case 82:
            case 144:
                UpdateScrolling2();
                return;
            case 156:
                UpdateScriptedEvents();
                return;
            case 83:
            case 180:
            case 212:
                RenderState();
                return;
            case 271:
                UpdateBulletsAndEnemies();
                return;
            case 471:
                UpdateAttackSequence();
                return;
            case 274:
            case 275:
                UpdateEnemies9();
                return;
            case 160:
                UpdateBehavior();
                return;
            case 84:
            case 181:
            case 213:
            case 272:
                UpdateState2();
                return;
            case 472:
                UpdateFrame4();
                return;
            case 85:
            case 182:
                UpdateFrame7();
                return;
            case 214:
            case 273:
                AdvanceFrame2();
                return;
            case 473:
                AdvanceFrame4();
                return;
            case 157:
                UpdateBehavior3();
                return;
            case 86:
            case 183:
            case 215:
                UpdatePlayerFrame();
                return;
            case 281:
                RunStageFrame();
                return;
            case 481:
                UpdateAttackPattern();
                return;
            case 87:
            case 184:
            case 216:
                UpdatePhase2();
                return;
            case 282:
                UpdatePlayerState();
                return;
            case 482:
                UpdatePhases2();
                return;
            case 161:
                UpdateMovement();
                return;
            case 88:
                DrawStatusIcons();
                return;
            case 89:
                DrawEffects();
                return;
            // This timeout tests Ticks <= StepLimit, so it ends one tick later than the cases that
            // use <. With StepLimit 10 it resets at Ticks 11, where case 46 resets at 10. Sound 2
            // and a shot at ClipLeft, ClipTop come with the reset.
            case 90:
            case 91:
                if (Ticks <= StepLimit) {
                    return;
                }
                PlaySound(2);
                GameScreen.FireAimedShot(3, 0, ClipLeft, ClipTop, Mode, Leader);
                OnReset();
                return;
            case 93:
                UpdateBehavior2();
                return;
            case 94:
                PlayPhaseCue();
                return;
            case 95:
                UpdateShots4();
                return;
            case 96:
                UpdateAttackPhase2();
                return;
            case 97:
                UpdateEnemies2();
                return;
            case 22:
            case 98:
                RunEntrySequence();
                return;
            // This fixed-tick sequence on Target and Target2 runs only while IsDead(1) is false.
            // The timeout below runs either way, so the step still ends when the sequence is
            // skipped.
            case 248:
            case 255:
                if (!IsDead(1)) {
                    // Target is held on Ticks 6 and 11 and released on Ticks 7 and 14.
                    if (Ticks == 6 || Ticks == 11) {
                        Target.IsHeld = true;
                    }
                    if (Ticks == 7) {
                        Target.IsHeld = false;
                    }
                    if (Ticks == 12) {
                        if (SoundEnabled) {
                            PlaySound(51);
                        }
                        // On tick 12, Target is moved onto Target2, 5 lower in Y, only if the two
                        // are closer than 260. OffsetY 400 then sets the start of the countdown
                        // below.
                        if (Actor3.Distance(Target.PositionX, Target.PositionY, Target2.PositionX, Target2.PositionY) < 260) {
                            Target.PositionX = Target2.PositionX;
                            Target.PositionY = Target2.PositionY + 5;
                            Target.OffsetY = 400;
                        }
                    }
                    // Tick 14 releases the hold and sets OffsetY to 400 even when the move on tick
                    // 12 was skipped.
                    if (Ticks == 14) {
                        Target.IsHeld = false;
                        Target.OffsetY = 400;
                    }
                    // OffsetY drops by 80 on each tick where it is not negative: 400 becomes 320,
                    // 240, 160, 80 and 0 over Ticks 15 to 19. Priority 255 also fires two shots
                    // each tick, one at the current OffsetY and one 40 further down.
                    if (Ticks >= 15 && Ticks <= 19) {
                        if (Priority == 255) {
                            GameScreen.FireAimedShot(108, 5, Target.PositionX, Target.PositionY - Target.OffsetY, Mode, Leader);
                            GameScreen.FireAimedShot(108, 5, Target.PositionX, Target.PositionY - Target.OffsetY + 40, Mode, Leader);
                        }
                        if (Target.OffsetY >= 0) {
                            Target.OffsetY -= 80;
                        }
                    }
                    // Tick 19 forces OffsetY to 0 whatever the countdown left, applies state 1 to
                    // Target2 and fires the closing shots, and priority 255 adds one more.
                    if (Ticks == 19) {
                        if (SoundEnabled) {
                            PlaySound(5);
                        }
                        Target.OffsetY = 0;
                        ApplyTargetState(1, Target2);
                        GameScreen.FireAimedShot(148, 0, Target.PositionX, Target.PositionY, Mode, Leader);
                        if (Priority == 255) {
                            GameScreen.FireAimedShot(54, 12, Target.PositionX, Target.PositionY, Mode, Leader);
                        }
                        GameScreen.FireAimedShot(45, 0, Target.PositionX, Target.PositionY + 25, Mode, Leader);
                    }
                }
                // The test is <=, so the reset comes on the first tick after StepLimit.
                if (Ticks <= StepLimit) {
                    return;
                }
                OnReset();
                return;
            case 810:
                UpdateEvents();
                return;
            case 811:
                UpdateDebris();
                return;
            // Sound plays on tick 2, and shots fire on ticks 2 and 8. When Ticks passes StepLimit,
            // Target2 gets state 0 and then the step resets.
            case 99:
                if (Ticks == 2) {
                    PlaySound(10);
                }
                if (Ticks == 2 || Ticks == 8) {
                    GameScreen.FireAimedShot(3, 0, ClipLeft, ClipTop, Mode, Leader);
                }
                if (Ticks <= StepLimit) {
                    return;
                }
                ApplyTargetState(0, Target2);
                OnReset();
                return;
            case 100:
                RunApproachSequence();
                return;
            case 101:
                UpdatePlayerMotion();
                return;
            case 102:
                UpdateBursts();
                return;
            case 103:
                UpdateStage2();
                return;
            case 104:
                UpdateStage();
                return;
            // At StepLimit this plays sound 14, calls SetRandomFlag, fires a shot at the actor's
            // own X and Y, and applies state 1 to Target2.
            case 105:
            case 107:
                if (Ticks < StepLimit) {
                    return;
                }
                PlaySound(14);
                SetRandomFlag(3, 5, 10, false);
                GameScreen.FireAimedShot(35, 0, X, Y, Mode, Leader);
                ApplyTargetState(1, Target2);
                OnReset();
                return;
            // This is like 105, but it is placed at ClipLeft, ClipTop, fires three shots and
            // applies state 2 to Target2.
            case 65:
                if (Ticks < StepLimit) {
                    return;
                }
                PlaySound(5);
                SetRandomFlag(3, 5, 10, false);
                GameScreen.FireAimedShot(35, 0, ClipLeft, ClipTop, Mode, Leader);
                GameScreen.FireAimedShot(21, 0, ClipLeft, ClipTop, Mode, Leader);
                GameScreen.FireAimedShot(107, 0, ClipLeft, ClipTop, Mode, Leader);
                ApplyTargetState(2, Target2);
                OnReset();
                return;
            // On tick 4 the actor moves Score × 20 in X and 10 less in Y, then aims at ClipLeft,
            // ClipTop through ComputeFractionK. It also pushes its own deadline back by 4, so
            // StepLimit 10 becomes 14, and the closing shot waits for the new limit.
            case 70: {
                int dx, dy;
                if (Ticks == 4) {
                    X += Score * 20;
                    Y -= 10;
                    dx = ClipLeft - X;
                    dy = ClipTop - Y;
                    ComputeFractionK(dx, dy, null);
                    StepLimit += 4;
                }
                if (Ticks < StepLimit) {
                    return;
                }
                GameScreen.FireAimedShot(4, 0, ClipLeft + TrigLookup.RandomPositiveNonZeroB(15), ClipTop + TrigLookup.RandomPositiveNonZeroB(15), Mode, Leader);
                OnReset();
                return;
            }
            case 106:
                SpawnAndUpdateProjectiles();
                return;
            case 108:
                UpdateWaves();
                return;
            case 109:
                Update();
                return;
            case 110:
                UpdateFrame9();
                return;
            case 111:
                UpdateIntroPhase();
                return;
            case 112:
            case 270:
                UpdateEarlyPhase();
                return;
            case 113:
            case 150:
            case 151:
            case 152:
            case 153:
                UpdateShots();
                return;
            case 114:
                UpdateShots6();
                return;
            case 115:
                UpdateBurstAttacks();
                return;
            case 116:
                UpdateBossPhase2();
                return;
            case 117:
                ShowPhaseEffects();
                return;
            case 118:
                StepSpawnWave();
                return;
            case 119:
                UpdateBehavior4();
                return;
            case 120:
                UpdateSwarm();
                return;
            case 121:
                ProcessFrameEvents();
                return;
            case 122:
                UpdateSpawnedMissiles();
                return;
            case 123:
            case 185:
            case 217:
                UpdateFrame8();
                return;
            case 283:
                UpdateSpecialPhase();
                return;
            case 483:
                UpdateAttack2();
                return;
            case 158:
            case 177:
                RunFinalSequence();
                return;
            case 124:
            case 186:
            case 218:
                UpdateAttack();
                return;
            case 162:
                UpdatePlayerPhase();
                return;
            case 125:
            case 187:
                UpdateLevelPhase();
                return;
            case 127:
            case 193:
            case 225:
                ProcessPhase();
                return;
            case 302:
                UpdateProjectile();
                return;
            case 502:
                UpdateEntrance2();
                return;
            // Scattered shots fire on Ticks 0 and 8. Cases 129 and 130 below add a third on tick
            // 14.
            case 128:
                if (Ticks == 0 || Ticks == 8) {
                    GameScreen.FireAimedShot(8, 0, ClipLeft + TrigLookup.RandomPositiveNonZeroB(15), ClipTop + TrigLookup.RandomPositiveNonZeroB(15), Mode, Leader);
                }
                if (Ticks < StepLimit) {
                    return;
                }
                OnReset();
                return;
            case 129:
            case 130:
                if (Ticks == 0 || Ticks == 8 || Ticks == 14) {
                    GameScreen.FireAimedShot(8, 0, ClipLeft + TrigLookup.RandomPositiveNonZeroB(15), ClipTop + TrigLookup.RandomPositiveNonZeroB(15), Mode, Leader);
                }
                if (Ticks < StepLimit) {
                    return;
                }
                OnReset();
                return;
            case 131:
            case 132:
                UpdateOptions();
                return;
            case 133:
                UpdateEnemyWave();
                return;
            case 134:
            case 135:
                UpdateSprites();
                return;
            case 136:
                UpdateTargeting();
                return;
            case 137:
            case 138:
                UpdateState3();
                return;
            case 2:
                UpdateStagePhase();
                return;
            case 228:
            case 259:
            case 260:
            case 261:
                UpdateWorld();
                return;
            case 3:
            case 229:
            case 262:
            case 263:
            case 264:
                UpdatePlayfield();
                return;
            case 402:
                UpdateEnemies6();
                return;
            case 4:
            case 230:
                UpdateEnemies8();
                return;
            case 5:
            case 231:
                UpdateBossStage();
                return;
            case 6:
            case 232:
                UpdateEnemyWaves();
                return;
            case 10:
            case 234:
                UpdateFrame3();
                return;
            case 13:
            case 258:
                UpdateEntities();
                return;
            case 18:
                UpdateProjectiles3();
                return;
            case 20:
                UpdateBlinkPhase();
                return;
            case 23:
                PlayDefeatEffects();
                return;
            case 25:
            case 235:
                UpdateAttacks3();
                return;
            case 26:
            case 236:
                UpdateShotsAndTargets();
                return;
            // At StepLimit, if IsDead(2) is false, Target2 gets state 0 and a shot at its
            // position, lifted by half its Size. The reset runs either way.
            case 27:
                if (Ticks < StepLimit) {
                    return;
                }
                if (!IsDead(2)) {
                    ApplyTargetState(0, Target2);
                    GameScreen.FireAimedShot(36, 0, Target2.PositionX, Target2.PositionY - Target2.Size / 2, Mode, Leader);
                }
                OnReset();
                return;
            // This has the same end point as 27, but the closing hit goes through FireSkillShot
            // with StageNumber and with Target2's Identifier and Side. It passes null where
            // FireAimedShot would take Leader.
            case 28:
                if (Ticks < StepLimit) {
                    return;
                }
                if (!IsDead(2)) {
                    ApplyTargetState(0, Target2);
                    GameScreen.FireSkillShot(102, StageNumber, ClipLeft, ClipTop, Target2.Identifier, Target2.Side, Mode, null);
                }
                OnReset();
                return;
            case 32:
                UpdateEffects();
                return;
            // This timeout applies state 1 to Target2 just before the reset.
            case 36:
                if (Ticks < StepLimit) {
                    return;
                }
                ApplyTargetState(1, Target2);
                OnReset();
                return;
            case 39:
                UpdateEnemies4();
                return;
            case 40:
                UpdateRecoil();
                return;
            case 45:
                UpdateAttacks();
                return;
            case 54:
                UpdateSpawns();
                return;
            // This is a plain timeout shared by three priorities.
            case 59:
            case 60:
            case 62:
                if (Ticks < StepLimit) {
                    return;
                }
                OnReset();
                return;
            case 61:
                if (Ticks < StepLimit) {
                    return;
                }
                GameScreen.FireAimedShot(60, 2, ClipLeft, ClipTop, Mode, Leader);
                OnReset();
                return;
            case 167:
                UpdateSpecialPhase2();
                return;
            case 169:
            case 237:
                UpdateParticles();
                return;
            case 170:
            case 238:
                SpawnEnemyShots();
                return;
            case 171:
            case 239:
                UpdateShots3();
                return;
            case 172:
            case 240:
                UpdateBonusPickups();
                return;
            case 168:
                UpdateShots2();
                return;
            case 173:
                UpdateBurst();
                return;
            case 174:
                RefreshStatus();
                return;
            case 175:
                SpawnWave();
                return;
            case 178:
                UpdateLaserPhase();
                return;
            case 179:
            case 241:
                UpdateSpritesAndEffects();
                return;
            case 195:
                UpdateBurstAttack();
                return;
            case 196:
                UpdateSpawning();
                return;
            case 197:
                SpawnPhaseEffects();
                return;
            case 198:
                UpdateChildren3();
                return;
            case 199:
                HandleCameraSwap();
                return;
            case 200:
                UpdateAllyFire();
                return;
            case 201:
                UpdateEnemies7();
                return;
            case 202:
                UpdateOrbiters();
                return;
            case 203:
                UpdateDescent();
                return;
            case 204:
                UpdateEnemyShots();
                return;
            case 205:
                UpdateSpiralAttack();
                return;
            case 206:
            case 207:
                UpdateEnemies3();
                return;
            case 208:
                UpdateTimers();
                return;
            case 250:
                UpdateEnemyShots2();
                return;
            case 209:
            case 242:
                UpdateEnemies5();
                return;
            case 210:
            case 243:
                UpdateAttackWave();
                return;
            case 211:
            case 244:
                SpawnPattern();
                return;
            // This sequence on Target and Target2 is driven by Ticks 5 to 24. The end test does
            // not return, so on the call where it resets, the tick-based steps below still run.
            case 219: {
                if (Ticks >= StepLimit || IsDead(3)) {
                    Target.IsHeld = false;
                    OnReset();
                }
                // On Ticks 5 and 14, Target is snapped onto Target2 if they are closer than 160,
                // then held and given this actor's Mode, and the actor stands 30 to one side of
                // Target2. Mode 2 gives Score 1, so X = Target2.PositionX + 30. Any other Mode
                // gives -1 and X 30 less.
                if (Ticks == 5 || Ticks == 14) {
                    if (Actor3.Distance(Target.PositionX, Target.PositionY, Target2.PositionX, Target2.PositionY) < 160) {
                        Target.PositionX = Target2.PositionX;
                        Target.PositionY = Target2.PositionY;
                    }
                    Target.IsHeld = true;
                    ToggleDirection();
                    Score = -1;
                    if (Mode == 2) {
                        Score = 1;
                    }
                    Target.Mode = Mode;
                    X = Target2.PositionX + Score * 30;
                    Y = Target2.PositionY;
                }
                // Ticks 9 and 19 repeat the hold and placement without the distance snap.
                if (Ticks == 9 || Ticks == 19) {
                    Target.IsHeld = true;
                    ToggleDirection();
                    Score = -1;
                    if (Mode == 2) {
                        Score = 1;
                    }
                    Target.Mode = Mode;
                    X = Target2.PositionX + Score * 30;
                    Y = Target2.PositionY;
                }
                sbyte variant;
                // Hit beats fall on Ticks 6, 11, 15 and 20. Ticks 6 and 15 play effect 14 and use
                // variant 1 for the 36 shot, while 11 and 20 use variant 0. All three shots land
                // Score × 5 from Target2 on the side away from the actor, because the actor stands
                // at + Score × 30.
                if (Ticks == 6 || Ticks == 11 || Ticks == 15 || Ticks == 20) {
                    variant = 0;
                    if (Ticks == 6 || Ticks == 15) {
                        if (SoundEnabled) {
                            AudioManager.PlayEffectSlotShifted(14, AudioManager.MusicVolume);
                        }
                        variant = 1;
                    }
                    GameScreen.FireAimedShot(108, 7, Target2.PositionX - Score * 5, Target2.PositionY - Target2.Size / 2 + TrigLookup.RandomPositiveNonZeroB(10), Mode, Leader);
                    SetRandomFlag(5, 5, 10, true);
                    GameScreen.FireAimedShot(36, variant, Target2.PositionX - Score * 5, Target2.PositionY - Target2.Size / 2 + TrigLookup.RandomPositiveNonZeroB(10), Mode, Leader);
                    GameScreen.FireAimedShot(25, 4, Target2.PositionX - Score * 5, Target2.PositionY - Target2.Size / 2 + TrigLookup.RandomPositiveNonZeroB(10), Mode, Leader);
                    ApplyTargetState(1, Target2);
                }
                // Tick 24 ends the sequence: it releases Target and puts it back at anchorX,
                // anchorY.
                if (Ticks != 24) {
                    return;
                }
                Target.IsHeld = false;
                Target.PositionX = anchorX;
                Target.PositionY = anchorY;
                return;
            }
            // This works like 219, but placement falls on Ticks 0, 8, 15 and 25, with a climb and
            // a drop in between. The end test does not return here either.
            case 292: {
                if (Ticks >= StepLimit || IsDead(3)) {
                    Target.IsHeld = false;
                    OnReset();
                }
                if (Ticks == 0 || Ticks == 8 || Ticks == 15 || Ticks == 25) {
                    if (Actor3.Distance(Target.PositionX, Target.PositionY, Target2.PositionX, Target2.PositionY) < 160) {
                        Target.PositionX = Target2.PositionX;
                        Target.PositionY = Target2.PositionY;
                    }
                    Target.IsHeld = true;
                    ToggleDirection();
                    Score = -1;
                    if (Mode == 2) {
                        Score = 1;
                    }
                    Target.Mode = Mode;
                    X = Target2.PositionX + Score * 30;
                    Y = Target2.PositionY;
                }
                // Placement on tick 15 first resets Y to Target2.PositionY. Y then shrinks by 12,
                // 24, 36, 48 and 60 over Ticks 15 to 19, 180 in all, and grows by the same steps
                // over 20 to 24. If Target2 has not moved, Y is back at Target2.PositionY by tick
                // 24, and Target stays held throughout.
                if (Ticks >= 15 && Ticks <= 19) {
                    Y -= 12 * (Ticks - 14);
                    Target.IsHeld = true;
                }
                if (Ticks >= 20 && Ticks <= 24) {
                    Y += 12 * (Ticks - 19);
                    Target.IsHeld = true;
                }
                // Tick 25 is also a placement tick and is handled above first, so this shot uses
                // the freshly reset Y plus 5.
                if (Ticks == 25) {
                    GameScreen.FireAimedShot(172, 0, Target2.PositionX, Y + 5, Mode, Leader);
                }
                // The hit beats and variants match 219.
                if (Ticks != 6 && Ticks != 11 && Ticks != 15 && Ticks != 20) {
                    return;
                }
                sbyte variant = 0;
                if (Ticks == 6 || Ticks == 15) {
                    if (SoundEnabled) {
                        AudioManager.PlayEffectSlotShifted(14, AudioManager.MusicVolume);
                    }
                    variant = 1;
                }
                GameScreen.FireAimedShot(108, 7, Target2.PositionX - Score * 5, Target2.PositionY - Target2.Size / 2 + TrigLookup.RandomPositiveNonZeroB(10), Mode, Leader);
                SetRandomFlag(5, 5, 10, true);
                GameScreen.FireAimedShot(36, variant, Target2.PositionX - Score * 5, Target2.PositionY - Target2.Size / 2 + TrigLookup.RandomPositiveNonZeroB(10), Mode, Leader);
                GameScreen.FireAimedShot(25, 4, Target2.PositionX - Score * 5, Target2.PositionY - Target2.Size / 2 + TrigLookup.RandomPositiveNonZeroB(10), Mode, Leader);
                ApplyTargetState(1, Target2);
                return;
            }
            // This is the same as 292, except that the shot on tick 25 uses variant 1. It also
            // adds a 112 shot from Target's position, moved back by its OffsetX and owned by
            // Target instead of Leader.
            case 492: {
                if (Ticks >= StepLimit || IsDead(3)) {
                    Target.IsHeld = false;
                    OnReset();
                }
                if (Ticks == 0 || Ticks == 8 || Ticks == 15 || Ticks == 25) {
                    if (Actor3.Distance(Target.PositionX, Target.PositionY, Target2.PositionX, Target2.PositionY) < 160) {
                        Target.PositionX = Target2.PositionX;
                        Target.PositionY = Target2.PositionY;
                    }
                    Target.IsHeld = true;
                    ToggleDirection();
                    Score = -1;
                    if (Mode == 2) {
                        Score = 1;
                    }
                    Target.Mode = Mode;
                    X = Target2.PositionX + Score * 30;
                    Y = Target2.PositionY;
                }
                if (Ticks >= 15 && Ticks <= 19) {
                    Y -= 12 * (Ticks - 14);
                    Target.IsHeld = true;
                }
                if (Ticks >= 20 && Ticks <= 24) {
                    Y += 12 * (Ticks - 19);
                    Target.IsHeld = true;
                }
                if (Ticks == 25) {
                    GameScreen.FireAimedShot(172, 1, Target2.PositionX, Y + 5, Mode, Leader);
                    GameScreen.FireAimedShot(112, 2, Target.PositionX - Target.OffsetX, Target.PositionY + 10, Mode, Target);
                }
                if (Ticks != 6 && Ticks != 11 && Ticks != 15 && Ticks != 20) {
                    return;
                }
                sbyte variant = 0;
                if (Ticks == 6 || Ticks == 15) {
                    if (SoundEnabled) {
                        AudioManager.PlayEffectSlotShifted(14, AudioManager.MusicVolume);
                    }
                    variant = 1;
                }
                GameScreen.FireAimedShot(108, 7, Target2.PositionX - Score * 5, Target2.PositionY - Target2.Size / 2 + TrigLookup.RandomPositiveNonZeroB(10), Mode, Leader);
                SetRandomFlag(5, 5, 10, true);
                GameScreen.FireAimedShot(36, variant, Target2.PositionX - Score * 5, Target2.PositionY - Target2.Size / 2 + TrigLookup.RandomPositiveNonZeroB(10), Mode, Leader);
                GameScreen.FireAimedShot(25, 4, Target2.PositionX - Score * 5, Target2.PositionY - Target2.Size / 2 + TrigLookup.RandomPositiveNonZeroB(10), Mode, Leader);
                ApplyTargetState(1, Target2);
                return;
            }
            // Placement falls on Ticks 0, 8, 15 and 25, without the distance snap and without
            // ToggleDirection. Ticks 8 and 15 also fire a 119 shot Score × 10 toward the actor's
            // side of Target2, at half its Size plus 5 more.
            case 291: {
                if (Ticks >= StepLimit || IsDead(3)) {
                    Target.IsHeld = false;
                    OnReset();
                }
                if (Ticks == 0 || Ticks == 8 || Ticks == 15 || Ticks == 25) {
                    Target.IsHeld = true;
                    Score = -1;
                    if (Mode == 2) {
                        Score = 1;
                    }
                    Target.Mode = Mode;
                    X = Target2.PositionX + Score * 30;
                    Y = Target2.PositionY;
                    if (Ticks == 8 || Ticks == 15) {
                        GameScreen.FireAimedShot(119, 4, Target2.PositionX + Score * 10, Target2.PositionY - Target2.Size / 2 - 5, Mode, Leader);
                    }
                }
                if (Ticks != 6 && Ticks != 11 && Ticks != 15 && Ticks != 20) {
                    return;
                }
                sbyte variant = 0;
                if (Ticks == 6 || Ticks == 15) {
                    if (SoundEnabled) {
                        AudioManager.PlayEffectSlotShifted(14, AudioManager.MusicVolume);
                    }
                    variant = 1;
                }
                GameScreen.FireAimedShot(108, 7, Target2.PositionX - Score * 5, Target2.PositionY - Target2.Size / 2 + TrigLookup.RandomPositiveNonZeroB(10), Mode, Leader);
                SetRandomFlag(5, 5, 10, true);
                GameScreen.FireAimedShot(36, variant, Target2.PositionX - Score * 5, Target2.PositionY - Target2.Size / 2 + TrigLookup.RandomPositiveNonZeroB(10), Mode, Leader);
                GameScreen.FireAimedShot(25, 4, Target2.PositionX - Score * 5, Target2.PositionY - Target2.Size / 2 + TrigLookup.RandomPositiveNonZeroB(10), Mode, Leader);
                ApplyTargetState(1, Target2);
                return;
            }
            // This is like 291, but the hit beats call SetRandomFlag(3, ...), place the 36 shot
            // Score × 35 away, shift Target2.PositionX by Score × 18 and apply state 2. Over the
            // four beats Target2 moves 72 toward the actor's side.
            case 491: {
                if (Ticks >= StepLimit || IsDead(3)) {
                    Target.IsHeld = false;
                    OnReset();
                }
                if (Ticks == 0 || Ticks == 8 || Ticks == 15 || Ticks == 25) {
                    Target.IsHeld = true;
                    Score = -1;
                    if (Mode == 2) {
                        Score = 1;
                    }
                    Target.Mode = Mode;
                    X = Target2.PositionX + Score * 30;
                    Y = Target2.PositionY;
                    // This variant also calls ApplyTargetState(2, Target2) on every reposition tick, on
                    // top of the hits below.
                    ApplyTargetState(2, Target2);
                    if (Ticks == 8 || Ticks == 15) {
                        GameScreen.FireAimedShot(119, 4, Target2.PositionX + Score * 15, Target2.PositionY - Target2.Size / 2 - 5, Mode, Leader);
                    }
                }
                if (Ticks != 6 && Ticks != 11 && Ticks != 15 && Ticks != 20) {
                    return;
                }
                sbyte variant = 0;
                if (Ticks == 6 || Ticks == 15) {
                    if (SoundEnabled) {
                        AudioManager.PlayEffectSlotShifted(14, AudioManager.MusicVolume);
                    }
                    variant = 1;
                }
                GameScreen.FireAimedShot(108, 7, Target2.PositionX - Score * 5, Target2.PositionY - Target2.Size / 2 + TrigLookup.RandomPositiveNonZeroB(10), Mode, Leader);
                SetRandomFlag(3, 5, 10, true);
                GameScreen.FireAimedShot(36, variant, Target2.PositionX - Score * 35, Target2.PositionY - Target2.Size / 2 + TrigLookup.RandomPositiveNonZeroB(10), Mode, Leader);
                GameScreen.FireAimedShot(25, 4, Target2.PositionX - Score * 5, Target2.PositionY - Target2.Size / 2 + TrigLookup.RandomPositiveNonZeroB(10), Mode, Leader);
                Target2.PositionX += Score * 18;
                ApplyTargetState(2, Target2);
                return;
            }
            // Each falling drop has a four-phase life. Phase 0 moves until Age equals MaxAge.
            // Phase 1 stops, fires the impact shots, applies state 1 to the drop's own target and
            // waits BoostAge more. Phases 2 and 3 reset Age and last 4 and 2 before removal. Every
            // test uses equality and this loop never raises Age, so each change happens only on
            // the call where Age hits that exact value.
            case 246:
            case 253: {
                for (int i = 0; i < Bullets.Count(); i++) {
                    SpriteObject drop = (SpriteObject)Bullets.Get(i);
                    drop.MoveByVelocity();
                    if (drop.Phase == 0 && drop.Age == drop.MaxAge) {
                        drop.Phase = 1;
                        drop.VelocityX = 0;
                        drop.VelocityY = 0;
                        drop.BoostAge = TrigLookup.RandomWithSign(16, 24);
                        GameScreen.FireAimedShot(133, 1, drop.X, drop.Y, Mode, Leader);
                        GameScreen.FireAimedShot(59, 0, drop.X, drop.Y + 5, Mode, Leader);
                        if (drop.Target != null) {
                            ApplyTargetState(1, drop.Target);
                        }
                    }
                    if (drop.Phase == 1 && drop.Age == drop.MaxAge + drop.BoostAge) {
                        drop.Phase = 2;
                        drop.Age = 0;
                    }
                    if (drop.Phase == 2 && drop.Age == 4) {
                        drop.Phase = 3;
                        drop.Age = 0;
                    }
                    if (drop.Phase == 3 && drop.Age == 2) {
                        Bullets.RemoveItem(drop);
                        i--;
                    }
                }
                // All drops are created on tick 12, one for each LastCollision entry whose
                // Identifier and Level still resolve through Actor3.Find. Null entries and actors
                // that are not found are skipped.
                if (Ticks == 12) {
                    if (SoundEnabled) {
                        PlaySound(14);
                    }
                    for (int n = 0; n < LastCollision.Count(); n++) {
                        Point3D entry = (Point3D)LastCollision.Get(n);
                        if (entry != null) {
                            Actor3 enemy = Actor3.Find(entry.Identifier, entry.Level);
                            if (enemy != null) {
                                SpriteObject newDrop = new SpriteObject();
                                newDrop.VelocityY = TrigLookup.RandomWithSign(30, 40);
                                newDrop.Size = TrigLookup.RandomWithSign(14, 26);
                                // MaxAge 4 + n staggers the landings, one later for each entry.
                                newDrop.MaxAge = 4 + n;
                                newDrop.X = enemy.PositionX;
                                newDrop.Y = enemy.PositionY + TrigLookup.RandomWithSign(5);
                                // Priority 253 adds two side drops, 25 less X for k 0 and 25 more
                                // for k 1. They are 10 larger and land one or two later than the
                                // centre drop. Their Y comes from newDrop.Y before its own shift
                                // below is applied.
                                if (Priority == 253) {
                                    for (int k = 0; k < 2; k++) {
                                        SpriteObject sideDrop = new SpriteObject();
                                        sideDrop.VelocityY = TrigLookup.RandomWithSign(30, 40);
                                        sideDrop.Size = newDrop.Size + 10;
                                        sideDrop.MaxAge = 5 + n + k;
                                        sideDrop.X = enemy.PositionX - 25 + k * 50;
                                        sideDrop.Y = newDrop.Y - sideDrop.VelocityY * sideDrop.MaxAge;
                                        sideDrop.Phase = 0;
                                        Bullets.Add(sideDrop);
                                    }
                                }
                                // The start Y is moved back by VelocityY × MaxAge, the distance
                                // covered at that velocity over MaxAge steps. VelocityY 35 and
                                // MaxAge 6 start the drop at a Y 210 less than its landing point.
                                newDrop.Y += -newDrop.VelocityY * newDrop.MaxAge;
                                newDrop.Phase = 0;
                                newDrop.Target = enemy;
                                Bullets.Add(newDrop);
                            }
                        }
                    }
                    // Besides the drops on hit actors, a few stray drops scatter around Target2.
                    // Their MaxAge is larger than that of every centre drop, so they land after
                    // those.
                    if (!IsDead(1)) {
                        for (int count = TrigLookup.RandomWithSign(1, 3), j = 0; j < count; j++) {
                            SpriteObject strayDrop = new SpriteObject();
                            strayDrop.VelocityY = TrigLookup.RandomWithSign(30, 40);
                            strayDrop.Size = TrigLookup.RandomWithSign(14, 26);
                            strayDrop.MaxAge = 4 + LastCollision.Count() + j;
                            strayDrop.X = Target2.PositionX + TrigLookup.RandomPositiveNonZeroB(100);
                            strayDrop.Y = Target2.PositionY + TrigLookup.RandomPositiveNonZeroB(80);
                            strayDrop.Phase = 0;
                            if (GameClient.Map.GetCellValue(strayDrop.X, strayDrop.Y) == 0) {
                                // A stray drop is kept only where GetCellValue reports 0. Otherwise it
                                // is discarded, so fewer than the rolled count may appear.
                                strayDrop.Y += -(strayDrop.VelocityY * strayDrop.MaxAge) + TrigLookup.RandomWithSign(5);
                                Bullets.Add(strayDrop);
                            }
                        }
                    }
                }
                // The step ends only once time is up and every drop has finished its phases.
                if (Ticks < StepLimit || Bullets.Count() != 0) {
                    return;
                }
                OnReset();
                return;
            }
            // In this case Bullets holds SteeringAgent missiles and Effects holds SpriteObject
            // smoke. Missile positions are kept times 10 and divided by 10 wherever a screen
            // position is needed.
            case 247:
            case 254: {
                // Smoke is aged here and removed at MaxAge, which is 4 or sometimes 5 for priority
                // 254.
                for (int i = 0; i < Effects.Count(); i++) {
                    SpriteObject puff = (SpriteObject)Effects.Get(i);
                    puff.Age++;
                    if (puff.Age >= puff.MaxAge) {
                        Effects.RemoveItem(puff);
                        i--;
                    }
                }
                for (int i = 0; i < Bullets.Count(); i++) {
                    SteeringAgent missile = (SteeringAgent)Bullets.Get(i);
                    // StepCount is compared after CountAndAdvanceThird. A missile is removed once
                    // it reaches Stage + 10, and the hit below fires on the call where it equals
                    // Stage.
                    missile.CountAndAdvanceThird();
                    if (missile.StepCount >= missile.Stage + 10) {
                        Bullets.RemoveItem(missile);
                        i--;
                    } else {
                        // A live missile adds RandomWithSign(1, 4) smoke puffs. Each puff is moved
                        // back by the missile's velocity divided by 10 and scattered by
                        // RandomPositiveNonZeroB(4).
                        for (int count = TrigLookup.RandomWithSign(1, 4), j = 0; j < count; j++) {
                            SpriteObject smoke = new SpriteObject(missile.PosX / 10 + TrigLookup.RandomPositiveNonZeroB(4) - missile.VelocityX / 10, missile.PosY / 10 + TrigLookup.RandomPositiveNonZeroB(4) - missile.VelocityY / 10);
                            smoke.MaxAge = 4;
                            if (Priority == 254 && j == 0 && TrigLookup.RandomWithSign(3) == 0) {
                                smoke.MaxAge = 5;
                            }
                            Effects.Add(smoke);
                        }
                    }
                    // The hit check also runs for a missile removed on this call. That call cannot
                    // be its hit call, because removal needs StepCount ≥ Stage + 10.
                    if (missile.StepCount == missile.Stage && !IsDead(2)) {
                        ApplyTargetState(1, Target2);
                        GameScreen.FireAimedShot(8, 0, missile.PosX / 10, missile.PosY / 10, Mode, Leader);
                        if (Priority == 254) {
                            GameScreen.FireAimedShot(108, 1, missile.PosX / 10, missile.PosY / 10 + TrigLookup.RandomPositiveNonZeroB(10), Mode, Leader);
                        }
                    }
                }
                // There are two launches, on Ticks 10 and 15. Start point and aim go to
                // ComputeFractionF in the same ×10 units, so X 100 becomes 1000. Mode is 2 when dx
                // > 0 and 0 otherwise, and no missile is added while IsDead(2) is true.
                if (Ticks == 10 || Ticks == 15) {
                    if (SoundEnabled) {
                        PlaySound(18);
                    }
                    SteeringAgent newMissile = new SteeringAgent(X * 10, Y * 10);
                    int dx = 0;
                    int dy = 0;
                    if (!IsDead(2)) {
                        dx = Target2.PositionX - X;
                        dy = Target2.PositionY - Target2.Size / 2 - Y;
                        newMissile = ComputeFractionF(dx * 10, dy * 10, newMissile, X * 10, Y * 10, Target2.PositionX * 10, (Target2.PositionY - Target2.Size / 2) * 10);
                        newMissile.Mode = 0;
                        if (dx > 0) {
                            newMissile.Mode = 2;
                        }
                        Bullets.Add(newMissile);
                    }
                }
                if (Ticks < StepLimit || Bullets.Count() != 0) {
                    return;
                }
                OnReset();
                return;
            }
            // Here Bullets holds afterimages that only age. Each is created with MaxAge 6 and
            // dropped when its Age reaches that.
            case 245:
            case 251: {
                for (int i = 0; i < Bullets.Count(); i++) {
                    SpriteObject afterimage = (SpriteObject)Bullets.Get(i);
                    afterimage.Age++;
                    if (afterimage.Age >= afterimage.MaxAge) {
                        Bullets.RemoveItemAt(i);
                        i--;
                    }
                }
                // Tick 6 holds Target and leaves an afterimage Score × 30 to its side, using
                // Target's SpriteIndex as its Size.
                if (Ticks == 6 && !IsDead(1)) {
                    Target.IsHeld = true;
                    SpriteObject first = new SpriteObject(Target.PositionX + Score * 30, Target.PositionY - Target.Size / 2);
                    first.MaxAge = 6;
                    first.Size = Target.SpriteIndex;
                    Bullets.Add(first);
                }
                // Tick 7 moves Target to Target2.PositionX - Score × 30 only if Leader is closer
                // than 260 to Target2 and IsDead(3) is false. A second afterimage is left 30
                // beyond that, at Target2.PositionX - Score × 60.
                if (Ticks == 7 && Actor3.Distance(Leader.PositionX, Leader.PositionY, Target2.PositionX, Target2.PositionY) < 260 && !IsDead(3)) {
                    Target.PositionX = Target2.PositionX - Score * 30;
                    Target.PositionY = Target2.PositionY;
                    SpriteObject second = new SpriteObject(Target.PositionX - Score * 30, Target.PositionY - Target.Size / 2);
                    second.MaxAge = 6;
                    second.Size = Target.SpriteIndex;
                    Bullets.Add(second);
                }
                if (Ticks == 8 && !IsDead(1)) {
                    Target.IsHeld = false;
                }
                // Priority 251 lifts both targets in steps of 12 every third tick through integer
                // division. Ticks 8 to 10 give 0, 11 to 13 give 12, 14 to 16 give 24, 17 to 19
                // give 36, and tick 20 gives 48.
                if (Priority == 251 && Ticks >= 8 && Ticks <= 20 && !IsDead(3)) {
                    Target.OffsetY = (Ticks - 8) / 3 * 12;
                    Target2.OffsetY = Target.OffsetY;
                }
                // Strikes fall on Ticks 9, 12, 15 and 18, aimed at Target2 raised by its OffsetY
                // and half its Size. Only Ticks 9 and 15 apply state 1.
                if (!IsDead(2)) {
                    if (Ticks == 9 || Ticks == 12 || Ticks == 15 || Ticks == 18) {
                        if (SoundEnabled) {
                            AudioManager.PlayEffectSlotShifted(7, AudioManager.MusicVolume);
                        }
                        GameScreen.FireAimedShot(10, 0, Target2.PositionX, Target2.PositionY - Target2.OffsetY - Target2.Size / 2, Mode, Leader);
                        if (Ticks == 9 || Ticks == 15) {
                            ApplyTargetState(1, Target2);
                        }
                    }
                }
                if (Ticks < StepLimit || Bullets.Count() != 0) {
                    return;
                }
                OnReset();
                return;
            }
            // Each mark is created on tick 8 for an actor from LastCollision and then runs its own
            // clock. It strikes at Age 1, 4, 7 and 10, applies state 1 at Age 1 and 7, and is
            // removed at MaxAge, which is Offsets.Length.
            case 249:
            case 252: {
                for (int i = 0; i < Bullets.Count(); i++) {
                    SpriteObject mark = (SpriteObject)Bullets.Get(i);
                    mark.Age++;
                    // For 252 the mark also lifts its own actor by (Age - 1) / 3 × 12: Age 1 to 3
                    // gives 0, 4 to 6 gives 12, 7 to 9 gives 24, and 10 gives 36.
                    if (Priority == 252) {
                        mark.Frame = (mark.Age - 1) / 3 * 12;
                        mark.Target.OffsetY = mark.Frame;
                    }
                    if (mark.Age == 1 || mark.Age == 4 || mark.Age == 7 || mark.Age == 10) {
                        GameScreen.FireAimedShot(10, 0, mark.Target.PositionX, mark.Target.PositionY - mark.Target.OffsetY - mark.Target.Size / 2, Mode, Leader);
                        if (mark.Age == 1 || mark.Age == 7) {
                            ApplyTargetState(1, mark.Target);
                        }
                    }
                    if (mark.Age >= mark.MaxAge) {
                        Bullets.RemoveItemAt(i);
                        i--;
                    }
                }
                if (Ticks == 7 && !IsDead(1)) {
                    Target.IsHeld = true;
                }
                if (Ticks == 8) {
                    for (int n = 0; n < LastCollision.Count(); n++) {
                        Point3D entry = (Point3D)LastCollision.Get(n);
                        if (entry != null) {
                            Actor3 enemy = Actor3.Find(entry.Identifier, entry.Level);
                            if (enemy != null) {
                                SpriteObject newMark = new SpriteObject();
                                // A Size of 2 sets BoostAge to 1, which places the mark at X 30
                                // less than the actor's. Any other Size sets -1, which places it
                                // at X 30 more.
                                newMark.Size = TrigLookup.RandomWithSign(2) * 2;
                                newMark.BoostAge = -1;
                                if (newMark.Size == 2) {
                                    newMark.BoostAge = 1;
                                }
                                int shift = 30 * newMark.BoostAge;
                                newMark.X = enemy.PositionX - shift;
                                newMark.MaxAge = Offsets.Length;
                                newMark.Y = enemy.PositionY - enemy.Size / 2;
                                newMark.Phase = TrigLookup.RandomWithSign(4) * 3;
                                newMark.Target = enemy;
                                Bullets.Add(newMark);
                            }
                        }
                    }
                }
                // This block only plays sound. The strikes themselves come from each mark's own
                // Age in the loop above.
                if (!IsDead(2)) {
                    if (Ticks == 9 || Ticks == 12 || Ticks == 15 || Ticks == 18) {
                        if (SoundEnabled) {
                            AudioManager.PlayEffectSlotShifted(7, AudioManager.MusicVolume);
                        }
                        if (TrigLookup.RandomWithSign(2) == 0) {
                            AudioManager.PlayEffectSlotShifted(9, AudioManager.MusicVolume);
                        }
                    }
                }
                if (Ticks == 20 && !IsDead(1)) {
                    Target.IsHeld = false;
                }
                if (Ticks < StepLimit || Bullets.Count() != 0) {
                    return;
                }
                OnReset();
                return;
            }
            // While Ticks is below StepLimit, the actor steers through HomeTowardTarget and
            // Friction takes the value LookupSpriteIndexB returns for Angle. Trails in Bullets age
            // out each call.
            case -1: {
                if (Ticks < StepLimit) {
                    HomeTowardTarget();
                    Friction = LookupSpriteIndexB(Angle);
                }
                // The reset needs both an empty trail list and Ticks past StepLimit. It does not
                // return, so the trail loop still runs on that call. On the tick equal to
                // StepLimit the closing shot fires instead.
                if (Bullets.Count() == 0 && Ticks > StepLimit) {
                    OnReset();
                }
                for (int i = 0; i < Bullets.Count(); i++) {
                    SpriteObject trail = (SpriteObject)Bullets.Get(i);
                    trail.Age++;
                    // With integer division, Age / 2 > 3 first holds at Age 8, so a trail survives
                    // while its Age is 1 to 7 after aging.
                    if (trail.Age / 2 > 3) {
                        Bullets.RemoveItem(trail);
                        i--;
                    }
                }
                if (Ticks != StepLimit) {
                    return;
                }
                GameScreen.FireAimedShot(108, 0, X, Y + 10, Mode, Leader);
                return;
            }
            // The reset on Ticks past StepLimit does not return, so the steps below still run on
            // that call. Path[0] is the tick for effects 17 and 18, which are added only when
            // Ticks equals it.
            case 404: {
                if (Ticks > StepLimit) {
                    OnReset();
                }
                if (Ticks == Path[0]) {
                    for (short effect = 17; effect < 19; effect++) {
                        GameScreen.AddEffect(effect, Target2.PositionX, Target2.PositionY);
                    }
                }
                // From Path[0] + 7 onward, every tick adds a shot and a 112 effect and sets
                // ShakeTicks to a fresh RandomWithSign(6, 20) value.
                if (Ticks > Path[0] + 6) {
                    GameScreen.FireAimedShot(108, 5, Target2.PositionX + TrigLookup.RandomPositiveNonZeroB(60), Target2.PositionY - TrigLookup.RandomWithSign(30), Mode, Target2);
                    TileMap.ShakeTicks = TrigLookup.RandomWithSign(6, 20);
                    GameScreen.FireAimedShot(112, 0, Target2.PositionX, Target2.PositionY, Mode, Target2);
                }
                // Effect 38 plays on every call while SoundEnabled is true, not only on the effect
                // ticks.
                if (!SoundEnabled) {
                    return;
                }
                AudioManager.PlayEffectSlotShifted(38, AudioManager.MusicVolume);
                return;
            }
            // Path holds Age thresholds, and Friction serves as a count: steps 0 to Friction - 2
            // are matched against each strike's Age. Path is read at Path[1] and at Path[Friction
            // - 2], so it needs at least two entries and Friction must be at least 2.
            case 405: {
                if (Ticks > StepLimit) {
                    OnReset();
                }
                for (int i = 0; i < Bullets.Count(); i++) {
                    SpriteObject strike = (SpriteObject)Bullets.Get(i);
                    for (short step = 0; step < Friction - 1; step++) {
                        // A matching step adds effect step + 19 at the strike's target, so step 0
                        // gives 19. Step 1 also gives two shots and sets ShakeTicks from
                        // RandomWithSign(1, 5). Step 3 sets ShakeTicks from RandomWithSign(6, 20)
                        // and adds a 112 shot.
                        if (strike.Age == Path[step]) {
                            GameScreen.AddEffect((short)(step + 19), strike.Target.PositionX, strike.Target.PositionY);
                            if (step == 1) {
                                GameScreen.FireAimedShot(110, 0, strike.Target.PositionX + TrigLookup.RandomPositiveNonZeroB(15), strike.Target.PositionY + TrigLookup.RandomPositiveNonZeroB(5), Mode, strike.Target);
                                GameScreen.FireAimedShot(112, 0, strike.Target.PositionX, strike.Target.PositionY, Mode, strike.Target);
                                TileMap.ShakeTicks = TrigLookup.RandomWithSign(1, 5);
                            }
                            if (step == 3) {
                                TileMap.ShakeTicks = TrigLookup.RandomWithSign(6, 20);
                                GameScreen.FireAimedShot(112, 0, strike.Target.PositionX, strike.Target.PositionY, Mode, strike.Target);
                            }
                        }
                    }
                    // Past Path[1], every Age divisible by 3 fires a shot offset upward by
                    // RandomWithSign(240) and plays effect 17. Past the last matched threshold
                    // plus 4, a ground-level shot is added on every call.
                    if (strike.Age > Path[1]) {
                        if (strike.Age % 3 == 0) {
                            GameScreen.FireAimedShot(108, 5, strike.Target.PositionX + TrigLookup.RandomPositiveNonZeroB(10), strike.Target.PositionY - TrigLookup.RandomWithSign(240), Mode, strike.Target);
                            AudioManager.PlayEffectSlotShifted(17, AudioManager.MusicVolume);
                        }
                        if (strike.Age > Path[Friction - 2] + 4) {
                            GameScreen.FireAimedShot(108, 5, strike.Target.PositionX + TrigLookup.RandomPositiveNonZeroB(60), strike.Target.PositionY - TrigLookup.RandomWithSign(30), Mode, strike.Target);
                        }
                    }
                    // Age is raised after the checks, so a new strike is first tested at its
                    // starting Age. The case never waits for strikes to run out: the reset depends
                    // only on Ticks passing StepLimit.
                    strike.Age++;
                    if (strike.Age >= strike.MaxAge) {
                        Bullets.RemoveItemAt(i);
                        i--;
                    }
                }
                return;
            }
            // Waves do nothing until Ticks passes Friction, which acts here as a start delay.
            // After that each wave moves 20 per call: Speed 2 moves it to higher X and adds an
            // effect, and any other Speed moves it to lower X and queues a spawn.
            case 406: {
                if (Ticks > StepLimit) {
                    OnReset();
                }
                if (Ticks > Friction) {
                    for (int i = 0; i < Bullets.Count(); i++) {
                        SpriteObject wave = (SpriteObject)Bullets.Get(i);
                        if (wave.Speed == 2) {
                            wave.X += 20;
                            GameScreen.AddEffect(35, wave.X, wave.Y);
                        } else {
                            wave.X -= 20;
                            GameScreen.QueueSpawnAt(35, wave.X, wave.Y, true);
                        }
                        // Effect 28 appears 20 above the wave two steps before the end. On the
                        // last step it appears twice more, 40 above and at the wave, and the wave
                        // is removed. A wave starting at Age 0 with MaxAge 6 moves seven times,
                        // 140 in all, before removal.
                        if (wave.Age == wave.MaxAge - 2) {
                            GameScreen.AddEffect(28, wave.X, wave.Y - 20);
                        }
                        if (wave.Age == wave.MaxAge) {
                            GameScreen.AddEffect(28, wave.X, wave.Y - 40);
                            GameScreen.AddEffect(28, wave.X, wave.Y);
                            Bullets.RemoveItemAt(i);
                            i--;
                        }
                        wave.Age++;
                    }
                }
                if (!SoundEnabled) {
                    return;
                }
                AudioManager.PlayEffectSlotShifted(38, AudioManager.MusicVolume);
                return;
            }
            // When Ticks equals Path[step], Leader plays animation 30 + step. On the last step,
            // Friction - 1, that is followed by animation 32 and effect 33 at Target2. With
            // Friction 4 the ticks Path[0] to Path[3] play 30, 31 and 32, then 33 replaced by 32.
            case 407:
                if (Ticks > StepLimit) {
                    OnReset();
                }
                for (short step = 0; step < Friction; step++) {
                    if (Ticks == Path[step]) {
                        Leader.SetAnimation((short)(30 + step), 0);
                        if (step == Friction - 1) {
                            Leader.SetAnimation(32, 0);
                            GameScreen.AddEffect(33, Target2.PositionX, Target2.PositionY);
                        }
                    }
                }
                return;
            }
            // Priorities up to 811 that match no case end here, after the base tick.
            return;
        }
        // This switch handles priorities above 811, and values it does not list do nothing.
        switch (a) {
        // 2000, 1998 and 1999 all run UpdatePhases.
        case 2000:
            UpdatePhases();
            return;
        case 1998:
        case 1999:
            UpdatePhases();
            return;
        case 2107:
            UpdateStart();
            return;
        case 10030:
            SpinOrbitShots();
            return;
        case 10001:
            RunPhaseTransitions();
            return;
        case 10002:
            UpdateMovementFrame();
            return;
        case 10003:
        case 10017:
        case 10020:
        case 10021:
        case 10022:
        case 10026:
            // This timeout is measured on GameClient.LastServerTime instead of Ticks. With Seed
            // 5000 and Index 300, the step resets on the first call where LastServerTime reaches
            // 5300.
            if (GameClient.LastServerTime - Seed < Index) {
                return;
            }
            OnReset();
            return;
        case 10004:
            SpawnRadialBursts();
            return;
        case 10005:
            ProcessInput();
            return;
        case 10006:
            TickDebris();
            return;
        case 10007:
            UpdateHazards();
            return;
        case 10008:
            UpdateLateStage();
            return;
        case 10009:
            UpdateWaveBurst();
            return;
        case 10010:
        case 10013:
            UpdateIntro();
            return;
        case 10011:
        case 10024:
            UpdateChildTimers();
            return;
        case 10012:
            UpdateRainfall();
            return;
        case 10015:
            UpdateStars();
            return;
        case 10018:
            UpdateScrollingObjects();
            return;
        // While the step runs, Target's DeltaX is set to Score × 15 on every call, which is 15 or
        // -15 when Score is 1 or -1. At StepLimit it is set back to 0 before the reset. Both
        // writes are skipped when IsDead(1) is true.
        case 10019:
            if (!IsDead(1)) {
                Target.DeltaX = Score * 15;
            }
            if (Ticks < StepLimit) {
                return;
            }
            if (!IsDead(1)) {
                Target.DeltaX = 0;
            }
            OnReset();
            return;
        case 10023:
            TryAttackNearby();
            return;
        // This timeout ends with one shot at ClipLeft, ClipTop.
        case 10025:
            if (Ticks < StepLimit) {
                return;
            }
            GameScreen.FireAimedShot(57, 0, ClipLeft, ClipTop, Mode, Leader);
            OnReset();
            return;
        // This is a plain timeout with no closing action.
        case 10027:
            if (Ticks < StepLimit) {
                return;
            }
            OnReset();
            return;
        case 10028:
            UpdateAttacks5();
            return;
        }
    }
}
