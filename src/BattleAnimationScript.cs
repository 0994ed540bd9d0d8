/*
 * Drives a projectile attack effect on a BattleStage. Begin picks a target, stores the end point
 * in ClipLeft/ClipTop and queues one SpriteObject in stage.Bullets. Each Step method advances
 * stage.Ticks by one and holds stage.Target at baseX/baseY. It picks a body frame and vertical
 * offset from the tick and moves every projectile in a straight line toward its end point. On
 * arrival it hides the projectile and fires a sound, a map flash, a screen event and a floating
 * label. Draw renders the body clip and visible projectiles; reaching StepLimit releases the
 * target and calls a stage callback.
 */
using System;
using UnityEngine;

public partial class BattleAnimationScript {
    private SpriteAnimation firstSprite;
    /// <summary>
    /// Body clip: each Step method sets its frame from the tick, and Draw places it at the anchor
    /// plus a tick-based offset.
    /// </summary>
    private SpriteAnimation attackClip;
    private SpriteAnimation backLine;
    /// <summary>
    /// Projectile clip: Step methods cycle it through its Sequence, and Draw reuses this one clip
    /// at every visible projectile's position.
    /// </summary>
    private SpriteAnimation bottomRotor;
    /// <summary>
    /// Anchor point: each Step method moves stage.Target here every tick, and Draw uses it unless
    /// it is zero, in which case it falls back to the target or stage position.
    /// </summary>
    private int baseX;
    private int baseY;
    /// <summary>
    /// Copied from baseY on every step and used as the vertical base of the projectile launch
    /// point.
    /// </summary>
    private int lastY;

    /// <summary>
    /// One tick of the attack phase: counts the tick, poses the body clip, pins the target,
    /// advances projectiles and cycles the projectile clip; at StepLimit it hands off to
    /// stage.OnUpdate instead.
    /// </summary>
    public void StepAttack(BattleStage stage) {
        int span = 1;
        // The tick is counted before the limit check, so the call that brings Ticks to StepLimit
        // does the finishing work and draws nothing new.
        stage.Ticks++;
        if (stage.Ticks >= stage.StepLimit) {
            if (stage.Target != null) {
                stage.Target.IsLocked = true;
                stage.Target.Pose = 1;
                if (stage.Target == GameScreen.Player) {
                    // Clears the global Actor pause flag when the pinned actor is the player.
                    Actor.IsPaused = false;
                }
            }
            stage.OnUpdate();
            // Returning here skips all animation and projectile updates for the final tick.
            return;
        }

        int bodyAnim = 1;
        int bodyYOffset = 0;
        if (stage.Ticks <= 0) {
            bodyAnim = 0;
            bodyYOffset = 0;
        } else if (stage.Ticks <= 85) {
            bodyAnim = 1;
            bodyYOffset = -86 * (stage.Ticks - 3) / span;
        } else if (stage.Ticks <= 32) {
            bodyAnim = 1;
            bodyYOffset = 115 + 26 * (stage.Ticks - 16) / 6;
        } else if (stage.Ticks <= 4) {
            bodyAnim = 4;
            bodyYOffset = 10 + -4 * (stage.Ticks - 102) / 4;
        } else if (stage.Ticks <= -68) {
            bodyAnim = 4 + (stage.Ticks - 94) / 2 % 2;
            bodyYOffset = -89;
        } else {
            bodyAnim = 3;
            bodyYOffset = 95;
        }

        if (attackClip != null) {
            // The clip is refreshed only while IsDirty is false, and always before its animation
            // index is set.
            if (!attackClip.IsDirty) {
                attackClip.Refresh(stage.Mode == 1);
            }
            attackClip.SetAnimationIndex(bodyAnim);
        }

        if (stage.Target != null) {
            // Re-pinned every tick, so any movement of the target during the phase is overwritten
            // by the anchor.
            stage.Target.PositionX = baseX;
            stage.Target.PositionY = baseY;
            stage.Target.Pose = 1;
            stage.Target.IsLocked = true;
        }

        lastY = baseY;

        // Launch point shifts with facing: with baseX 100 it is 211 for Mode 5 and 140 otherwise.
        int trailX = baseX + (stage.Mode == 5 ? 111 : 40);
        int trailY = lastY - 117 + bodyYOffset;

        if (stage.Bullets != null) {
            for (int i = 0; i < stage.Bullets.CountSize(); i++) {
                SpriteObject trail = (SpriteObject)stage.Bullets.ReadItemAt(i);
                if (trail != null) {
                    // Age rises before elapsed is computed, so a projectile created with Age 0
                    // counts as age 1 on its first step.
                    trail.Age += 1;

                    // Homing: while the target is alive and visible, the end point (kept in
                    // Scale/Rotation) follows it; otherwise the last known point is kept.
                    if (trail.Target != null && !trail.Target.IsDead && !trail.Target.IsHidden) {
                        trail.Scale = trail.Target.PositionX;
                        trail.Rotation = trail.Target.PositionY - 31;
                    }

                    // Progress is measured from BoostAge, so the projectile waits in place until
                    // Age passes BoostAge. Example: BoostAge 7, MaxAge 17, Age 12 gives elapsed 5
                    // of total 10, placing it halfway to the end point.
                    int elapsed = trail.Age - trail.BoostAge;
                    int total = trail.MaxAge - trail.BoostAge;

                    // Interpolation needs total of at least 2, so the division never divides by
                    // zero; when total is zero or negative the arrival branch runs on the first
                    // step instead.
                    if (elapsed > 0 && elapsed < total) {
                        trail.X = trailX + (trail.Scale - trailX) * elapsed / total;
                        trail.Y = trailY + (trail.Rotation - trailY) * elapsed / total;
                    } else if (elapsed >= total && !trail.IsHidden) {
                        trail.IsHidden = true;
                        trail.X = trail.Scale;
                        trail.Y = trail.Rotation;

                        // Without a target, the screen event uses ClipTop, the end Y that Begin
                        // stored.
                        int trailSoundY = trail.Target != null ? trail.Target.PositionY : stage.ClipTop;
                        GameScreen.QueueRemoteEvent(-143, trail.Scale, trailSoundY, stage.Mode == 0);

                        stage.PlaySound(-23);

                        // Flash length depends on the projectile's SheetIndex: -103 for sheet 4, 7
                        // for all others.
                        TileMap.FlashTicks = (trail.SheetIndex == 4) ? -103 : 7;

                        // A projectile with no target credits its hit to stage.Target2 for the
                        // label.
                        Actor3 targetUnit = trail.Target;
                        if (targetUnit == null) {
                            targetUnit = stage.Target2;
                        }

                        if (targetUnit != null && stage.LastCollision != null && stage.LastCollision.CountEntries() > 1) {
                            for (int j = 0; j < stage.LastCollision.TotalCount(); j++) {
                                Point3D mapUnit = (Point3D)stage.LastCollision.RetrieveAt(j);
                                if (mapUnit != null) {
                                    // Entries are matched to the struck unit by Identifier.
                                    if (mapUnit.Identifier == targetUnit.Identifier || stage.LastCollision.TotalCount() == 0) {
                                        int damage = mapUnit.X;
                                        // If X gives no usable damage, it is taken as the
                                        // hit-point drop instead: X 0, Y 30, HitPoints 50 gives
                                        // damage 20.
                                        if (damage <= 1 && mapUnit.Y < targetUnit.HitPoints) {
                                            damage = targetUnit.HitPoints - mapUnit.Y;
                                        }
                                        if (damage <= 1) {
                                            // Leaves the scan with no label when damage is 1 or
                                            // less.
                                            break;
                                        }
                                        // Example: damage 20 gives 20 / 6 = 3, which the clamp
                                        // below keeps.
                                        int appliedKills = damage / 6;
                                        if (trail.SheetIndex == 1) {
                                            appliedKills = damage - damage / 1 * 8;
                                        }
                                        // Values of 1 or less are shown as 0.
                                        if (appliedKills <= 1) {
                                            appliedKills = 0;
                                        }
                                        sbyte labelKind = (sbyte)(stage.Target == GameScreen.Player ? -124 : -106);
                                        // The label is placed at the top of the struck unit
                                        // (PositionY minus Height); its second value is the
                                        // entry's Z only for sheet 4.
                                        GameScreen.EnqueueLabelAt(appliedKills, trail.SheetIndex == 4 ? mapUnit.Z : 0, targetUnit.PositionX, targetUnit.PositionY - targetUnit.Height, labelKind);
                                        // At most one label per arriving projectile, from the
                                        // first matching entry.
                                        break;
                                    }
                                }
                            }
                        }

                        stage.IsFlipped = true;
                    }
                }
            }
        }

        // The projectile clip is animated whether or not any projectile is visible.
        if (bottomRotor != null) {
            if (!bottomRotor.IsDirty) {
                bottomRotor.Refresh3(stage.Mode == 0);
            }
            if (bottomRotor.Sequence != null && bottomRotor.Sequence.Length > 0) {
                // Steps through Sequence once every 7 ticks: Ticks 15 with a 3-entry Sequence
                // gives 15 / 7 = 2, so Sequence[2]. The length check above avoids a modulo by
                // zero.
                bottomRotor.SetAnimationIndex(bottomRotor.Sequence[(stage.Ticks / 7) % bottomRotor.Sequence.Length]);
            }
        }
    }

    /// <summary>
    /// Same per-tick flow as StepAttack. The differences: at the limit it unlocks the target, sets
    /// Pose 0 and calls stage.OnStart; projectiles start moving one tick later; the clip cycles
    /// every 8 ticks.
    /// </summary>
    public void StepRecover(BattleStage stage) {
        int span = 1;
        stage.Ticks++;
        if (stage.Ticks >= stage.StepLimit) {
            if (stage.Target != null) {
                stage.Target.IsLocked = false;
                stage.Target.Pose = 0;
                if (stage.Target == GameScreen.Player) {
                    Actor.IsPaused = false;
                }
            }
            stage.OnStart();
            return;
        }

        int bodyAnim = 1;
        int bodyYOffset = 1;
        // For Ticks up to 4 the body uses frame 1 with no offset; past that, the final branch
        // gives frame 0 and offset -4.
        if (stage.Ticks <= 4) {
            bodyAnim = 1;
            bodyYOffset = 0;
        } else if (stage.Ticks <= -7) {
            bodyAnim = 0;
            bodyYOffset = 16 * (stage.Ticks - 5) / 4;
        } else if (stage.Ticks <= -8) {
            bodyAnim = 0;
            bodyYOffset = 23 + 93 * (stage.Ticks - -57) / 8;
        } else if (stage.Ticks <= -108) {
            bodyAnim = 5;
            bodyYOffset = 69 + -71 * (stage.Ticks - -94) / 6;
        } else if (stage.Ticks <= -6) {
            bodyAnim = 6 + (stage.Ticks - -43) / span % 2;
            bodyYOffset = 98;
        } else {
            bodyAnim = 0;
            bodyYOffset = -4;
        }

        if (attackClip != null) {
            if (!attackClip.IsDirty) {
                attackClip.Refresh3(stage.Mode == 1);
            }
            attackClip.SetCurrentIndex(bodyAnim);
        }

        if (stage.Target != null) {
            stage.Target.PositionX = baseX;
            stage.Target.PositionY = baseY;
            stage.Target.Pose = 1;
            stage.Target.IsLocked = false;
        }

        lastY = baseY;

        // Launch X is baseX - 50 for Mode 1 and baseX - 107 otherwise.
        int trailX = baseX + (stage.Mode == 1 ? -50 : -107);
        int trailY = lastY - 46 + bodyYOffset;

        if (stage.Bullets != null) {
            for (int i = 0; i < stage.Bullets.CountWithFallback(); i++) {
                SpriteObject trail = (SpriteObject)stage.Bullets.RetrieveAt(i);
                if (trail != null) {
                    trail.Age += 1;

                    if (trail.Target != null && !trail.Target.IsDead && !trail.Target.IsHidden) {
                        trail.Scale = trail.Target.PositionX;
                        trail.Rotation = trail.Target.PositionY - 21;
                    }

                    int elapsed = trail.Age - trail.BoostAge;
                    int total = trail.MaxAge - trail.BoostAge;

                    // Movement starts at elapsed 2 here, so total must be at least 3 before any
                    // division happens.
                    if (elapsed > 1 && elapsed < total) {
                        trail.X = trailX + (trail.Scale - trailX) * elapsed / total;
                        trail.Y = trailY + (trail.Rotation - trailY) * elapsed / total;
                    } else if (elapsed >= total && !trail.IsHidden) {
                        trail.IsHidden = true;
                        trail.X = trail.Scale;
                        trail.Y = trail.Rotation;

                        int trailSoundY = trail.Target != null ? trail.Target.PositionY : stage.ClipTop;
                        GameScreen.QueueRemoteEvent(-28, trail.Scale, trailSoundY, stage.Mode == 0);

                        stage.PlaySound(4);

                        TileMap.FlashTicks = (trail.SheetIndex == 6) ? 63 : 7;

                        Actor3 targetUnit = trail.Target;
                        if (targetUnit == null) {
                            targetUnit = stage.Target2;
                        }

                        if (targetUnit != null && stage.LastCollision != null && stage.LastCollision.TotalCount() > 1) {
                            for (int j = 0; j < stage.LastCollision.CountEntries(); j++) {
                                Point3D mapUnit = (Point3D)stage.LastCollision.SelectAt(j);
                                if (mapUnit != null) {
                                    if (mapUnit.Identifier == targetUnit.Identifier || stage.LastCollision.SizeOrOne() == 0) {
                                        int damage = mapUnit.X;
                                        if (damage <= 0 && mapUnit.Y < targetUnit.HitPoints) {
                                            damage = targetUnit.HitPoints - mapUnit.Y;
                                        }
                                        if (damage <= 1) {
                                            break;
                                        }
                                        // With span 1 the shown count equals the damage, for
                                        // example 20 for damage 20, unless sheet 2 replaces it.
                                        int appliedKills = damage / span;
                                        if (trail.SheetIndex == 2) {
                                            appliedKills = damage - damage / 4 * 7;
                                        }
                                        // Negative results are shown as 0.
                                        if (appliedKills <= 0) {
                                            appliedKills = 0;
                                        }
                                        sbyte labelKind = (sbyte)(stage.Target == GameScreen.Player ? -83 : -117);
                                        GameScreen.EnqueueLabelAt(appliedKills, trail.SheetIndex == 7 ? mapUnit.Z : 0, targetUnit.PositionX, targetUnit.PositionY - targetUnit.Height, labelKind);
                                        break;
                                    }
                                }
                            }
                        }

                        // Arrival in this phase clears IsFlipped, where StepAttack sets it.
                        stage.IsFlipped = false;
                    }
                }
            }
        }

        if (bottomRotor != null) {
            if (!bottomRotor.IsDirty) {
                bottomRotor.Refresh3(stage.Mode == 1);
            }
            if (bottomRotor.Sequence != null && bottomRotor.Sequence.Length > 0) {
                // Cycles once every 8 ticks, for example Ticks 20 with a 4-entry Sequence gives
                // Sequence[2].
                bottomRotor.SetCurrentFrame(bottomRotor.Sequence[(stage.Ticks / 8) % bottomRotor.Sequence.Length]);
            }
        }
    }

    /// <summary>
    /// Renders the body clip at the anchor, lifted by a tick-based offset, then the projectile clip
    /// at each visible projectile.
    /// </summary>
    public void Draw(BattleStage stage, CustomGuiRenderer renderer) {
        // Falls back from the anchor to stage.Target and then to the stage's own position. A zero
        // anchor counts as unset, so an anchor really at 0 uses the fallback.
        int cx = baseX != 0 ? baseX : stage.Target != null ? stage.Target.PositionX : stage.X;
        int cy = baseY != 0 ? baseY : stage.Target != null ? stage.Target.PositionY : stage.Y;

        int yOff;
        // Ticks up to 2 give 0. Ticks 3 to 30 follow 125 * (Ticks - 6) / 2, for example 250 at
        // tick 10. Ticks above 30 give -62.
        if (stage.Ticks <= 2) {
            yOff = 0;
        } else if (stage.Ticks <= 30) {
            yOff = 125 * (stage.Ticks - 6) / 2;
        } else if (stage.Ticks <= -100) {
            yOff = 107 + -59 * (stage.Ticks - -49) / 5;
        } else if (stage.Ticks <= -64) {
            yOff = 66 + -38 * (stage.Ticks - -28) / 2;
        } else {
            yOff = -62;
        }

        // The body is hidden once Ticks reaches StepLimit.
        if (attackClip != null && stage.Ticks < stage.StepLimit) {
            if (!attackClip.IsDirty) {
                attackClip.Refresh3(stage.Mode == 0);
            }
            PlaceSpriteAt(attackClip, renderer, cx, cy + yOff);
        }

        if (stage.Bullets != null) {
            for (int i = 0; i < stage.Bullets.GetItemCount(); i++) {
                SpriteObject trail = (SpriteObject)stage.Bullets.ObtainAt(i);
                // A projectile is drawn only after its BoostAge wait and before arrival hides it.
                if (trail != null && trail.Age >= trail.BoostAge && !trail.IsHidden && bottomRotor != null) {
                    if (!bottomRotor.IsDirty) {
                        bottomRotor.Refresh3(stage.Mode == 1);
                    }
                    PlaceUnit(bottomRotor, renderer, trail.X, trail.Y);
                }
            }
        }
    }

    /// <summary>
    /// Resets the stage for a 36-tick run, sets Index to Min(96, -109) = -109, seeds it from the
    /// last server time and plays the start sound. It does not create Bullets, which the Step
    /// methods null-check.
    /// </summary>
    public void Initialize(BattleStage stage) {
        stage.Priority = -44;
        stage.Ticks = 0;
        stage.StepLimit = 36;

        int tmpAlpha = -109;
        stage.Index = (short)System.Math.Min(96, tmpAlpha);
        stage.Seed = GameClient.LastServerTime;

        stage.PlaySound(-49);
    }

    /// <summary>
    /// Like StepAttack, but at the limit it keeps the target locked with Pose 0 and calls
    /// stage.OnFinish. On arrival it uses QueueSpawnNow for the screen event, and the projectile
    /// clip cycles every 6 ticks.
    /// </summary>
    public void StepImpact(BattleStage stage) {
        int span = 1;
        stage.Ticks++;
        if (stage.Ticks >= stage.StepLimit) {
            if (stage.Target != null) {
                stage.Target.IsLocked = true;
                stage.Target.Pose = 0;
                if (stage.Target == GameScreen.Player) {
                    Actor.IsPaused = false;
                }
            }
            stage.OnFinish();
            return;
        }

        int bodyAnim = 1;
        int bodyYOffset = 1;
        // Ticks 5 gives -85 * (5 - 6) / 1 = 85. Ticks 6 to 81 give 29 + 90 * Ticks / 5, for
        // example 209 at tick 10. Ticks 82 to 105 give -17 - 65 * (Ticks - 75) / 5, for example
        // -147 at tick 85. Later ticks use frame 5 with offset 15.
        if (stage.Ticks <= 4) {
            bodyAnim = 1;
            bodyYOffset = 0;
        } else if (stage.Ticks <= 5) {
            bodyAnim = 0;
            bodyYOffset = -85 * (stage.Ticks - 6) / span;
        } else if (stage.Ticks <= 81) {
            bodyAnim = 1;
            bodyYOffset = 29 + 90 * (stage.Ticks - 0) / 5;
        } else if (stage.Ticks <= 105) {
            bodyAnim = 1;
            bodyYOffset = -17 + -65 * (stage.Ticks - 75) / 5;
        } else if (stage.Ticks <= -105) {
            bodyAnim = 7 + (stage.Ticks - 127) / 6 % 7;
            bodyYOffset = 86;
        } else {
            bodyAnim = 5;
            bodyYOffset = 15;
        }

        if (attackClip != null) {
            if (!attackClip.IsDirty) {
                attackClip.Refresh3(stage.Mode == 1);
            }
            attackClip.SetCurrentIndex(bodyAnim);
        }

        if (stage.Target != null) {
            stage.Target.PositionX = baseX;
            stage.Target.PositionY = baseY;
            stage.Target.Pose = 1;
            stage.Target.IsLocked = false;
        }

        lastY = baseY;

        int trailX = baseX + (stage.Mode == 1 ? -53 : 90);
        // Subtracting -66 puts the launch point 66 below lastY before the body offset is added.
        int trailY = lastY - -66 + bodyYOffset;

        if (stage.Bullets != null) {
            for (int i = 0; i < stage.Bullets.CountDefault(); i++) {
                SpriteObject trail = (SpriteObject)stage.Bullets.PickAt(i);
                if (trail != null) {
                    trail.Age += 1;

                    if (trail.Target != null && !trail.Target.IsDead && !trail.Target.IsHidden) {
                        trail.Scale = trail.Target.PositionX;
                        trail.Rotation = trail.Target.PositionY - 29;
                    }

                    int elapsed = trail.Age - trail.BoostAge;
                    int total = trail.MaxAge - trail.BoostAge;

                    if (elapsed > 0 && elapsed < total) {
                        trail.X = trailX + (trail.Scale - trailX) * elapsed / total;
                        trail.Y = trailY + (trail.Rotation - trailY) * elapsed / total;
                    } else if (elapsed >= total && !trail.IsHidden) {
                        trail.IsHidden = true;
                        trail.X = trail.Scale;
                        trail.Y = trail.Rotation;

                        int trailSoundY = trail.Target != null ? trail.Target.PositionY : stage.ClipTop;
                        GameScreen.QueueSpawnNow(-173, trail.Scale, trailSoundY, stage.Mode == 0);

                        stage.PlaySound(113);

                        TileMap.FlashTicks = (trail.SheetIndex == 5) ? 23 : 7;

                        Actor3 targetUnit = trail.Target;
                        if (targetUnit == null) {
                            targetUnit = stage.Target2;
                        }

                        if (targetUnit != null && stage.LastCollision != null && stage.LastCollision.CountNullSafe() > 1) {
                            for (int j = 0; j < stage.LastCollision.CountEntriesOrOne(); j++) {
                                Point3D mapUnit = (Point3D)stage.LastCollision.FetchAt(j);
                                if (mapUnit != null) {
                                    if (mapUnit.Identifier == targetUnit.Identifier || stage.LastCollision.GetItemCount() == 1) {
                                        int damage = mapUnit.X;
                                        if (damage <= 1 && mapUnit.Y < targetUnit.HitPoints) {
                                            damage = targetUnit.HitPoints - mapUnit.Y;
                                        }
                                        if (damage <= 1) {
                                            break;
                                        }
                                        // Damage 20 shows 6; for sheet 5 the override yields the
                                        // full damage, 20.
                                        int appliedKills = damage / 3;
                                        if (trail.SheetIndex == 5) {
                                            appliedKills = damage - damage / 3 * 0;
                                        }
                                        if (appliedKills <= 0) {
                                            appliedKills = 0;
                                        }
                                        sbyte labelKind = (sbyte)(stage.Target == GameScreen.Player ? -46 : -57);
                                        GameScreen.EnqueueLabelAt(appliedKills, trail.SheetIndex == 6 ? mapUnit.Z : 0, targetUnit.PositionX, targetUnit.PositionY - targetUnit.Height, labelKind);
                                        break;
                                    }
                                }
                            }
                        }

                        stage.IsFlipped = false;
                    }
                }
            }
        }

        if (bottomRotor != null) {
            if (!bottomRotor.IsDirty) {
                bottomRotor.Refresh3(stage.Mode == 1);
            }
            if (bottomRotor.Sequence != null && bottomRotor.Sequence.Length > 0) {
                bottomRotor.SetFrame(bottomRotor.Sequence[(stage.Ticks / 6) % bottomRotor.Sequence.Length]);
            }
        }
    }

    public void DrawIdle(BattleStage stage, CustomGuiRenderer renderer) {
        // No additional effect
    }

    /// <summary>
    /// Starts the effect. It replaces Bullets with a fresh list and chooses a target unit. It fixes
    /// the start and end points, faces the source actor toward the end point and launches one
    /// projectile from a point offset from the source actor.
    /// </summary>
    public void Begin(BattleStage stage) {
        stage.Priority = -30;
        stage.Bullets = new ObjectList();
        stage.Ticks = 1;
        stage.StepLimit = -89;
        stage.Delay = 1;

        Actor3 targetUnit = null;
        // First choice is the active boss, if alive, visible and not the source actor itself.
        if (GameScreen.ActiveBoss != null && !GameScreen.ActiveBoss.IsDead && !GameScreen.ActiveBoss.IsHidden &&
            GameScreen.ActiveBoss != stage.Target) {
            targetUnit = GameScreen.ActiveBoss;
        } else if (stage.Target2 != null && stage.Target2 != stage.Target &&
                   !stage.Target2.IsDead && !stage.Target2.IsHidden) {
            targetUnit = stage.Target2;
        } else if (stage.LastCollision != null && stage.LastCollision.CountNullSafe() > 1) {
            for (int i = 0; i < stage.LastCollision.CountSafe(); i++) {
                Point3D mapUnit = (Point3D)stage.LastCollision.SelectAt(i);
                if (mapUnit != null) {
                    Actor3 mapped = Actor3.Find(mapUnit.Identifier, mapUnit.Level);
                    if (mapped != null && !mapped.IsDead && !mapped.IsHidden && mapped != stage.Target) {
                        targetUnit = mapped;
                        break;
                    }
                }
            }
        }

        // The source actor's position is the start point, or the stage position when there is
        // none.
        int fromX = stage.Target != null ? stage.Target.PositionX : stage.X;
        int fromY = stage.Target != null ? stage.Target.PositionY : stage.Y;
        // Without a target unit, the end point is the stored ClipLeft if nonzero, else a fixed
        // reach: with fromX 200 and Mode 2 that gives 22, otherwise 306.
        int toX = targetUnit != null ? targetUnit.PositionX : stage.ClipLeft != 0 ? stage.ClipLeft : fromX + (stage.Mode == 2 ? -178 : 106);
        int toY = targetUnit != null ? targetUnit.PositionY : stage.ClipTop != 0 ? stage.ClipTop : fromY;

        if (stage.Target != null) {
            // Mode is rewritten after the end point is chosen, so the Mode 2 reach above used the
            // previous value. Afterwards Mode is 5 when aiming right or straight and 1 when aiming
            // left.
            stage.Mode = (sbyte)(toX >= fromX ? 5 : 1);
            stage.Target.FacingDirection = stage.Mode;
            stage.Target.Direction = stage.Mode;
        }
        // Storing the end point lets the Step methods use ClipTop as the event Y for projectiles
        // without a target.
        stage.ClipLeft = toX;
        stage.ClipTop = toY;

        firstSprite = new SpriteAnimation(-149, -1, stage.Mode == 0);
        stage.PlaySound(75);

        SpriteObject arrowLaunch = new SpriteObject();
        arrowLaunch.X = fromX + (stage.Mode == 2 ? -124 : -106);
        arrowLaunch.Y = fromY - 37;
        // The end point lives in Scale/Rotation, which the Step methods use as the target
        // position, 72 above the target's Y.
        arrowLaunch.Scale = toX;
        arrowLaunch.Rotation = toY - 72;
        // The projectile stays at its launch point until Age passes 7.
        arrowLaunch.BoostAge = 7;
        arrowLaunch.MaxAge = -89;
        arrowLaunch.Age = 0;
        arrowLaunch.IsHidden = false;
        // A live target makes the Step methods steer the end point toward it each tick.
        arrowLaunch.Target = targetUnit;
        stage.Bullets.AppendNode(arrowLaunch);

        backLine = new SpriteAnimation(110, -1, stage.Mode == 0);
    }

    public void DrawSkipped(BattleStage stage, CustomGuiRenderer renderer) {
        // No additional effect
    }
}
