/*
 * Runs the per-tick setup, update and drawing routines of a battle stage actor. Setup routines
 * pick sprite sheets, set StepLimit and Tolerance, and nudge X/Y sideways according to Mode.
 * Update and draw routines then branch on the running Ticks counter to spawn, move and expire
 * effect objects held in Bullets, to reposition Target and Target2, and to choose animation
 * frames. anchorX/anchorY hold a rest position that several routines write and later restore. A
 * static loader reloads one shared sprite sheet per call while skipIntro is set.
 */
using System;
using UnityEngine;

public partial class BattleStage : ActorBase2 {
    public void DrawStatusIcons() {
        // Does nothing until Ticks reaches StepLimit; the first call at or past it fires every
        // effect below and then calls OnReset.
        if (Ticks < StepLimit) {
            return;
        }
        if (!IsDead(1)) {
            // All three icons share one height: Target's mid-height after shake, lifted 10 more.
            // For example PositionY 200, ShakeOffsetY 4 and Size 40 give 200-4-20-10 = 166.
            int offsetY = -10;
            int offsetX = 20;
            // The offsets 20, 13 and 5 are mirrored to the left side when Mode is 0.
            if (Mode == 0) {
                offsetX = -20;
            }
            GameScreen.FireAimedShot(16, 1, Target.PositionX + offsetX, Target.PositionY - Target.ShakeOffsetY - Target.Size / 2 + offsetY, Mode, Leader);
            offsetX = 13;
            if (Mode == 0) {
                offsetX = -13;
            }
            GameScreen.FireAimedShot(16, 1, Target.PositionX + offsetX, Target.PositionY - Target.ShakeOffsetY - Target.Size / 2 + offsetY, Mode, Leader);
            offsetX = 5;
            if (Mode == 0) {
                offsetX = -5;
            }
            GameScreen.FireAimedShot(16, 1, Target.PositionX + offsetX, Target.PositionY - Target.ShakeOffsetY - Target.Size / 2 + offsetY, Mode, Leader);
        }
        if (!IsDead(2)) {
            SetRandomFlag(3, 5, 10, false);
            ApplyTargetState(1, Target2);
            GameScreen.FireAimedShot(10, 0, Target2.PositionX, Target2.PositionY - Target2.ShakeOffsetY - Target2.Size / 2, Mode, Leader);
        }
        OnReset();
    }

    /// <summary>
    /// Fires the shot at the pre-move position on the side opposite the slide, then moves X. With
    /// Mode 0 the offset is -15, so the shot appears at X+15 and the actor moves 15 left.
    /// </summary>
    public void StartSlideIn() {
        StepLimit = 10;
        int offset = 15;
        if (Mode == 0) {
            offset = -15;
        }
        GameScreen.FireAimedShot(30, 0, X - offset, Y, 300, Mode, Leader);
        X += offset;
    }

    /// <summary>
    /// Draws a multi-phase effect chosen by Ticks: rise from the center (0–14), hover at the peak
    /// (15–28), fall onto the target (29–39), burst at the target (40–67), plus a drifting trail
    /// (54–67).
    /// </summary>
    private void DrawAnimatedSprites(CustomGuiRenderer renderer) {
        TileSheet[] frames = FrameTable;
        // Every index read below is at most 26, so a table of at least 31 entries keeps them in
        // range.
        if (frames == null || frames.Length < 31) {
            return;
        }
        bool quotaReached = HasReachedKillQuota();
        // direction is +1 when the target is at or right of the center; flip 2 mirrors most sheets
        // when it is -1.
        int direction = ((TargetX >= CenterX) ? 1 : (-1));
        int flip = ((direction != 1) ? 2 : 0);
        int riseIndex = 22;
        int flashIndex = 23;
        int burstIndex = 25;
        int sparkIndex = 26;
        int trailIndex = 7;
        // Reaching the kill quota swaps the glow sheet from 6 to 16 and enables the halo and bonus
        // layers below.
        int glowIndex = ((!quotaReached) ? 6 : 16);
        int bonusBurstIndex = 17;
        int bonusIndex = 18;
        int haloIndex = 15;
        // Adds FrameCounter2/42 as a fraction so positions move smoothly between ticks, e.g. Ticks
        // 7 and FrameCounter2 21 give 7.5.
        float progress = Ticks + FrameCounter2 / 42f;
        // The peak sits 45 px toward the target and 135 px above the center; the rise ends there
        // and the fall starts there.
        int peakX = CenterX + direction * 45;
        int peakY = CenterY - 135;
        if (Ticks <= 14) {
            float riseTime = progress;
            if (riseTime > 14f) {
                riseTime = 14f;
            }
            // Linear path clamped at 14. With riseTime 7, direction 1, CenterX 100 and CenterY
            // 300, riseX = (int)122.5 = 122 and riseY = (int)232.5 = 232.
            int riseX = (int)(CenterX + direction * 45f * riseTime / 14f);
            int riseY = (int)(CenterY - 135f * riseTime / 14f);
            if (Ticks >= 3 && frames[glowIndex] != null && frames[glowIndex].Columns > 0) {
                frames[glowIndex].DrawTop(Ticks / 2 % frames[glowIndex].Columns, CenterX, CenterY, 0, 3, renderer);
            }
            if (quotaReached && frames[haloIndex] != null && frames[haloIndex].Columns > 0) {
                frames[haloIndex].DrawTop(Ticks / 2 % frames[haloIndex].Columns, CenterX, CenterY, 0, 3, renderer);
            }
            if (frames[trailIndex] != null && frames[trailIndex].Columns > 0 && Ticks >= 2) {
                int trailFrame = Ticks / 2 % frames[trailIndex].Columns;
                int trailX = riseX - direction * 55;
                int trailY = riseY + 30;
                int trailAngle = ((direction == 1) ? (-25) : 25);
                // When the sheet has a usable large image, frames are stacked vertically (source
                // row trailFrame*tileHeight) and drawn tilted 25 degrees toward the climb.
                // Otherwise DrawTop draws it untilted.
                LoadedImage image = frames[trailIndex].GetLargeImage();
                int tileWidth = frames[trailIndex].TileWidth;
                int tileHeight = frames[trailIndex].TileHeight;
                if (image != null && image.Picture != null && tileWidth > 0 && tileHeight > 0) {
                    renderer.DrawRotatedTexture(image, 0, trailFrame * tileHeight, tileWidth, tileHeight, trailX, trailY, flip == 2, trailAngle, 3, 1f, 1f);
                }
                else {
                    frames[trailIndex].DrawTop(trailFrame, trailX, trailY, flip, 3, renderer);
                }
            }
        }
        if (Ticks >= 15 && Ticks <= 28) {
            if (quotaReached && frames[bonusIndex] != null && frames[bonusIndex].Columns > 0) {
                frames[bonusIndex].DrawTop((Ticks - 15) / 2 % frames[bonusIndex].Columns, peakX, peakY, flip, 3, renderer);
            }
            if (frames[riseIndex] != null && frames[riseIndex].Columns > 0) {
                // Starts at frame 3 and advances 8 frames over 14 ticks, capped at the last
                // column. Ticks 28 gives 3 + 13*8/14 = 10.
                int riseFrame = Math.Min(frames[riseIndex].Columns - 1, 3 + (Ticks - 15) * 8 / 14);
                frames[riseIndex].DrawTop(riseFrame, peakX, peakY, flip, 3, renderer);
            }
        }
        if (Ticks >= 29 && Ticks <= 39) {
            float fallTime = progress - 29f;
            if (fallTime < 0f) {
                fallTime = 0f;
            }
            if (fallTime > 10f) {
                fallTime = 10f;
            }
            // X moves linearly but Y uses the squared fraction, so the drop accelerates. fallTime
            // 5 gives X halfway to the target and Y a quarter of the way.
            float fallT = fallTime / 10f;
            float fallEase = fallT * fallT;
            int fallX = (int)(peakX + (TargetX - peakX) * fallT);
            int fallY = (int)(peakY + (TargetY - peakY) * fallEase);
            if (frames[trailIndex] != null && frames[trailIndex].Columns > 0) {
                frames[trailIndex].DrawTop((Ticks - 29) / 2 % frames[trailIndex].Columns, fallX - direction * 60, fallY - 30, flip, 3, renderer);
            }
            // Sheet 24 is read by literal index and trails 45 px behind the falling point.
            if (frames[24] != null && frames[24].Columns > 0) {
                frames[24].DrawTop((Ticks - 29) / 2 % frames[24].Columns, fallX - direction * 45, fallY - 20, flip, 3, renderer);
            }
            if (quotaReached && frames[bonusIndex] != null && frames[bonusIndex].Columns > 0) {
                frames[bonusIndex].DrawTop((Ticks - 29) % frames[bonusIndex].Columns, fallX, fallY, flip, 3, renderer);
            }
        }
        if (Ticks >= 40 && Ticks <= 67) {
            if (frames[burstIndex] != null && frames[burstIndex].Columns > 0) {
                // Advances one frame every 4 ticks and then holds the last frame; Ticks 40–67 map
                // to frames 0–6.
                int burstFrame = Math.Min(frames[burstIndex].Columns - 1, (Ticks - 40) / 4);
                frames[burstIndex].DrawTop(burstFrame, TargetX, TargetY, 0, 3, renderer);
            }
            if (quotaReached && frames[bonusBurstIndex] != null && frames[bonusBurstIndex].Columns > 0) {
                int bonusBurstFrame = Math.Min(frames[bonusBurstIndex].Columns - 1, (Ticks - 40) / 4);
                frames[bonusBurstIndex].DrawTop(bonusBurstFrame, TargetX, TargetY, 0, 3, renderer);
            }
            if (frames[sparkIndex] != null && frames[sparkIndex].Columns > 0) {
                int sparkFrame = (Ticks - 40) / 3 % frames[sparkIndex].Columns;
                frames[sparkIndex].DrawTop(sparkFrame, TargetX, TargetY, 0, 3, renderer);
            }
            if (frames[flashIndex] != null && frames[flashIndex].Columns > 0) {
                // Spreads 13 frame steps over 28 ticks, e.g. Ticks 54 gives 14*13/28 = 6, and
                // holds at the last column.
                int flashFrame = Math.Min(frames[flashIndex].Columns - 1, (Ticks - 40) * 13 / 28);
                frames[flashIndex].DrawTop(flashFrame, TargetX, TargetY - 25, 0, 3, renderer);
            }
        }
        if (Ticks >= 54 && Ticks <= 67 && frames[trailIndex] != null && frames[trailIndex].Columns > 0) {
            float driftTime = progress - 54f;
            if (driftTime < 0f) {
                driftTime = 0f;
            }
            if (driftTime > 13f) {
                driftTime = 13f;
            }
            // Slides up to 30 px past the target in the travel direction over 13 ticks. The flip
            // mapping here is the reverse of flip above.
            int driftX = (int)(TargetX + direction * 30f * driftTime / 13f);
            frames[trailIndex].DrawTop((Ticks - 54) / 2 % frames[trailIndex].Columns, driftX, TargetY, (direction == 1) ? 2 : 0, 3, renderer);
        }
    }

    public void StartMoveOut() {
        // Mode 2 steps right by 25 and every other mode steps left.
        StepLimit = 5;
        int offset = -25;
        if (Mode == 2) {
            offset = 25;
        }
        X += offset;
        Sprite = new TileSheet(124, 27, 22);
        Tolerance = 10;
    }

    public void UpdateChildTimers() {
        // After tick 10, every call adds one to the StepCount of each Debris2 agent.
        if (Ticks > 10) {
            for (int i = 0; i < Debris2.Count(); i++) {
                ((SteeringAgent)Debris2.Get(i)).StepCount++;
            }
        }
        // Resets once the server clock has advanced at least Index past Seed.
        if (GameClient.LastServerTime - Seed >= Index) {
            OnReset();
        }
    }

    public void SpawnFallingParticles() {
        StepLimit = 63;
        // Priority -105 selects an alternate Sprite/Shadow pair.
        if (Priority == -105) {
            Sprite = new TileSheet(-62, 31, -67);
            Shadow = new TileSheet(185, 19, 126);
        }
        else {
            Sprite = new TileSheet(0, -120, 98);
            Shadow = new TileSheet(10, 42, -5);
        }
        // While Target 1 is alive it is placed beside Target2, offset by 25 per unit of Score. The
        // actor then sits at that spot, raised by a sixth of the target's size.
        if (!IsDead(1)) {
            Target.PositionX = Target2.PositionX - Score * -25;
            Target.PositionY = Target2.PositionY;
            X = Target.PositionX;
            Y = Target.PositionY - Target.Size / 6;
        }
        // Spawns two particles per call. Horizontal speed is scaled by Score; Size is 1 only when
        // RandomWithSign(3) returns 0.
        for (int i = 0; i < 2; i++) {
            SpriteObject particle = new SpriteObject();
            particle.X = X + Score * -123;
            particle.Y = Y;
            particle.VelocityX = Score * (0 + TrigLookup.RandomWithSign(3));
            particle.VelocityY = TrigLookup.RandomWithSign(6);
            particle.MaxAge = 5 + TrigLookup.RandomWithSign(6);
            particle.Size = ((TrigLookup.RandomWithSign(3) != 0) ? 0 : 1);
            Bullets.AppendItem(particle);
        }
    }

    public void StartTransition() {
        Sprite = new TileSheet(22, 70, 50);
        Shadow = new TileSheet(298, 24, 24, 6);
        // Priorities 190, 222 and 312 use a different Shadow; 222 and 312 also swap Sprite and add
        // an Overlay.
        if (Priority == 190 || Priority == 222 || Priority == 312) {
            Shadow = new TileSheet(299, 26, 26, 2);
            if (Priority == 222 || Priority == 312) {
                Sprite = new TileSheet(324, 70, 50);
                Overlay = new TileSheet(326, 26, 26, 3);
            }
        }
        // Copies the target's Duration so this phase runs as long as the target's.
        Duration = Target.Duration;
        StepLimit = 24;
        Icon = new TileSheet(27, 24, 24);
        Tolerance = 12;
        if (SoundEnabled) {
            AudioManager.PlayEffectSlotShifted(22, AudioManager.MusicVolume);
        }
        int offset = 0;
        // The shot goes 15 px right for Mode 0 and 15 px left otherwise, at the target's
        // mid-height.
        offset = ((Mode == 0) ? (15) : (-15));
        GameScreen.FireAimedShot(30, 0, X + offset, Target.PositionY - Target.Size / 2, 500, Mode, Leader);
    }

    public void UpdateShots7() {
        if (Ticks == 1) {
            // On tick 1 the existing anchorX is added to X as an offset, and the result becomes
            // the new anchor. Later spawns restore X/Y from this anchor.
            X += anchorX;
            anchorX = X;
            anchorY = Y;
        }
        if (Ticks == -91) {
            PlaySound(-16);
            for (int i = 1; i < LastCollision.Size(); i += 0) {
                Point3D hit = (Point3D)LastCollision.At(i);
                if (hit != null) {
                    // Victims are looked up from collision records by identifier and level; a
                    // missing victim is skipped.
                    Actor3 victim = Actor3.Find(hit.Identifier, hit.Level);
                    if (victim != null) {
                        for (int j = 0; j < 1; j++) {
                            SteeringAgent shot = new SteeringAgent();
                            if (Mode == 0) {
                                X += TrigLookup.RandomWithSign(12);
                            }
                            else {
                                X -= TrigLookup.RandomWithSign(-14);
                            }
                            Y += TrigLookup.RandomPositiveNonZeroB(-16);
                            // Aims at the victim's mid-height from the jittered origin. The angle
                            // picks the shot's sprite frame.
                            int dx = victim.PositionX - X;
                            int dy = victim.PositionY - victim.Size / 2 - Y;
                            shot = ComputeFractionL(dx, dy, shot);
                            int angle = TrigLookup.ArcTangentQuadrant10(dx, dy);
                            shot.Phase = LookupSpriteIndexB(angle);
                            GameScreen.FireAimedShot(1, 1, X, Y, Mode, Leader);
                            if (j == 0) {
                                // Storing the victim in Behavior lets the advance loop below apply
                                // the hit when this shot arrives.
                                shot.Behavior = victim;
                            }
                            Bullets.AppendItem(shot);
                            // Restores the anchor so each shot jitters from the same origin
                            // instead of drifting.
                            X = anchorX;
                            Y = anchorY;
                        }
                    }
                }
            }
            // With fewer than 5 live shots, spread shots with random directions are added. Their
            // horizontal direction is negated for Mode 0.
            if (Bullets.Size() < 5) {
                for (int k = 1; k < 8 - Bullets.Length(); k += 0) {
                    SteeringAgent spread = new SteeringAgent();
                    if (Mode == 0) {
                        X += TrigLookup.RandomWithSign(-48);
                    }
                    else {
                        X -= TrigLookup.RandomWithSign(-33);
                    }
                    Y += TrigLookup.RandomPositiveNonZeroB(-66);
                    int dx = -81 + TrigLookup.RandomPositiveNonZeroB(-105);
                    int dy = TrigLookup.RandomPositiveNonZeroB(56);
                    if (Mode == 0) {
                        dx = -dx;
                    }
                    spread = ComputeFractionN(dx, dy, spread);
                    int angle = TrigLookup.ArcTangentQuadrant10(dx, dy);
                    spread.Phase = LookupSpriteIndexD(angle);
                    GameScreen.FireAimedShot(6, 0, X, Y, Mode, Leader);
                    Bullets.AppendItem(spread);
                    X = anchorX;
                    Y = anchorY;
                }
            }
        }
        // Advances every shot each tick. When StepCount equals Stage, a shot that carries a victim
        // fires an impact effect and applies state to that victim.
        for (int l = 0; l < Bullets.GetItemCount(); l++) {
            SteeringAgent active = (SteeringAgent)Bullets.At(l);
            active.CountAndAdvanceEleventh();
            if (active.StepCount == active.Stage && active.Behavior != null) {
                GameScreen.FireAimedShot(0, 0, active.PosX + TrigLookup.RandomPositiveNonZeroB(0), active.PosY + TrigLookup.RandomWithSign(1), Mode, Leader);
                ApplyTargetState(1, active.Behavior);
            }
            if (active.StepCount > active.Stage + -60) {
                Bullets.RemoveItem(active);
                // Stepping back after a removal keeps the next item from being skipped.
                l--;
            }
        }
        // Finishes only after StepLimit has passed and every shot has been removed.
        if (Ticks >= StepLimit && Bullets.GetItemCount() == 0) {
            Finish();
        }
    }

    public void DrawPlayerAndEffects(CustomGuiRenderer renderer) {
        // Frames are Ticks/2 for ticks 0–3, held at 2 for 4–16, then counted down as 22-Ticks (17
        // gives 5, 21 gives 1).
        if (Ticks < StepLimit) {
            int drawX = X;
            int frame = Ticks / 2;
            if (Ticks > 16) {
                frame = 22 - Ticks;
                // The body shakes by Rotation at ticks 10–12 and 19–20, and by twice Rotation
                // after tick 20.
                if (Ticks > 20) {
                    drawX = X + Rotation * 2;
                }
                else if (Ticks > 18) {
                    drawX = X + Rotation;
                }
            }
            else if (Ticks >= 4) {
                frame = 2;
            }
            if (Ticks >= 10 && Ticks <= 12) {
                drawX = X + Rotation;
            }
            Sprite.DrawTop(frame, drawX, Y, Mode, 3, renderer);
        }
        // Shots are drawn with the Shadow sheet using their own Phase as the frame, whether or not
        // the body is still drawn.
        for (int i = 0; i < Bullets.Count(); i++) {
            SteeringAgent shot = (SteeringAgent)Bullets.Get(i);
            QueueSpriteDrawAlt(renderer, Shadow, shot.Phase, shot.PosX, shot.PosY, false, 0);
        }
    }

    public void SetupDodgeMove() {
        // Moves 20 px away and sets the anchor halfway (10 px) along that move and 12 px up.
        if (Mode == 0) {
            anchorX = X - 10;
            X -= 20;
        }
        else {
            anchorX = X + 10;
            X += 20;
        }
        anchorY = Y - 12;
        Sprite = new TileSheet(114, 16, 13);
        Shadow = new TileSheet(35, 34, 27);
        StepLimit = 6;
        // Horizontal speed is three times Score.
        DeltaX = 3 * Score;
    }

    public void AimAtTarget() {
        Sprite = new TileSheet(188, 9, 16);
        Tolerance = 12;
        // Height comes from Target's position but Target2's size.
        Y = Target.PositionY - Target2.Size / 2;
        if (Mode == 0) {
            X -= 15;
        }
        else {
            X += 15;
        }
        int dx = ClipLeft - X;
        int dy = ClipTop - Y;
        ComputeFractionK(dx, dy, null);
    }

    public void ResetOrSpawnTargets() {
        Sprite = new TileSheet(145, 80, 80, 60, 60);
        StepLimit = 12;
        Target.IsFlickering = false;
        // With more than one collision, each found victim gets a marker at its mid-height and the
        // method returns without moving. Size 2 marks victims right of X, otherwise 0.
        if (LastCollision.Count() > 1) {
            for (int i = 0; i < LastCollision.Count(); i++) {
                Point3D hit = (Point3D)LastCollision.Get(i);
                if (hit != null) {
                    Actor3 victim = Actor3.Find(hit.Identifier, hit.Level);
                    if (victim != null) {
                        SpriteObject marker = new SpriteObject(victim.PositionX, victim.PositionY - victim.Size / 2);
                        if (X < marker.X) {
                            marker.Size = 2;
                        }
                        else {
                            marker.Size = 0;
                        }
                        Bullets.Add(marker);
                    }
                }
            }
            return;
        }
        // With one or no collision the actor steps 15 px back (forward for Mode 2) and 10 px up.
        int offset = -15;
        if (Mode == 2) {
            offset = 15;
        }
        X += offset;
        Y -= 10;
    }

    public void StartChargeUp() {
        StepLimit = 16;
        if (Mode == 0) {
            X -= 20;
        }
        else {
            X += 20;
        }
        Duration = Target.Duration;
        Shadow = new TileSheet(298, 24, 24, 6);
        // Priority 51 replaces Sprite with the sheet used as an alternate shadow elsewhere.
        if (Priority == 51) {
            Sprite = new TileSheet(299, 26, 26, 2);
        }
        if (SoundEnabled) {
            AudioManager.PlayEffectSlotShifted(10, AudioManager.MusicVolume);
        }
    }

    public static void DrawPlayerMarkers(BattleStage stage, CustomGuiRenderer renderer) {
        // Without a renderer or target nothing is drawn.
        if (renderer == null || stage.Target == null) {
            return;
        }
        int x = stage.Target.PositionX;
        int y = stage.Target.PositionY;
        // Unlocked stages draw two looping sheets at layer 33. The second runs two frames ahead
        // and shifts 4 px right for target Mode 2, otherwise 4 px left. Locked stages draw the
        // bullet sprite 10 px above at layer 3.
        if (stage.IsUnlocked()) {
            LoadSprites3(false);
            if (CachedFrameThirteenth != null && CachedFrameThirteenth.Columns > 0) {
                int frame = stage.Ticks / 2 % CachedFrameThirteenth.Columns;
                CachedFrameThirteenth.DrawTop(frame, x, y + 2, 0, 33, renderer);
            }
            if (CachedFrameFourteenth != null && CachedFrameFourteenth.Columns > 0) {
                int frame = (stage.Ticks / 2 + 2) % CachedFrameFourteenth.Columns;
                int offsetX = ((stage.Target.Mode == 2) ? 4 : (-4));
                CachedFrameFourteenth.DrawTop(frame, x + offsetX, y - 8, 0, 33, renderer);
                return;
            }
        }
        else {
            LoadFrameSets(false);
            if (BulletSprite != null && BulletSprite.Columns > 0) {
                int frame = stage.Ticks / 2 % BulletSprite.Columns;
                BulletSprite.DrawTop(frame, x, y - 10, 0, 3, renderer);
            }
        }
    }

    public void UpdateStage() {
        // && binds tighter than ||, so this resets either when StepLimit has passed with no
        // effects left, or at once when Target 1 is dead.
        if (Ticks >= StepLimit && Bullets.Count() == 0 || IsDead(1)) {
            if (!IsDead(1)) {
                Target.IsFlickering = false;
            }
            OnReset();
        }
        if (Ticks == 10 || Ticks == 24) {
            PlaySound(10);
        }
        if (Ticks == 32 || Ticks == 18) {
            PlaySound(7);
        }
        // During ticks 0–8 the target jitters 3 px either side of X.
        if (Ticks <= 8) {
            if (Ticks == 0 || Ticks == 4) {
                Target.PositionX = X + 3;
            }
            if (Ticks == 2 || Ticks == 8) {
                Target.PositionX = X - 3;
            }
        }
        else if (Ticks < StepLimit) {
            if (Ticks == 10) {
                // Patterns spawn on tick 10 and on every later multiple of 4 before StepLimit,
                // inside a 30 px area near ClipLeft/ClipTop.
                SpawnPattern(0, ClipLeft + TrigLookup.RandomPositiveNonZeroB(30), ClipTop - 10 + TrigLookup.RandomPositiveNonZeroB(30), TrigLookup.RandomWithSign(2, 5));
                ApplyTargetState(0, Target2);
            }
            else if (Ticks % 4 == 0) {
                SpawnPattern(TrigLookup.RandomWithSign(4), ClipLeft + TrigLookup.RandomPositiveNonZeroB(30), ClipTop - 10 + TrigLookup.RandomPositiveNonZeroB(30), TrigLookup.RandomWithSign(2, 5));
                ApplyTargetState(0, Target2);
            }
            // Random flicker toggling; each time flicker starts, the target jumps to a random spot
            // in the same area.
            if (Target.IsFlickering) {
                if (TrigLookup.RandomWithSign(5) == 0) {
                    Target.IsFlickering = false;
                }
            }
            else if (TrigLookup.RandomWithSign(3) == 0) {
                Target.IsFlickering = true;
                Target.PositionX = ClipLeft + TrigLookup.RandomPositiveNonZeroB(30);
                Target.PositionY = ClipTop + TrigLookup.RandomPositiveNonZeroB(30);
            }
            if (TrigLookup.RandomWithSign(5) == 0) {
                SpriteObject spark = new SpriteObject
                {
                    X = ClipLeft + TrigLookup.RandomPositiveNonZeroB(30),
                    Y = ClipTop + TrigLookup.RandomPositiveNonZeroB(30),
                    Phase = 4,
                    MaxAge = 3,
                    Size = ((TrigLookup.RandomWithSign(2) != 0) ? 2 : 0)
                };
                Bullets.Add(spark);
                SetRandomFlag(3, 5, 10, false);
            }
        }
        // Two ticks before the end an afterimage is left at the anchor, mirrored by Mode.
        if (Ticks == StepLimit - 2) {
            SpriteObject afterimage = new SpriteObject
            {
                X = anchorX,
                Y = anchorY,
                Phase = 4,
                MaxAge = 2,
                Size = Mode
            };
            Bullets.Add(afterimage);
        }
        // At StepLimit the target stops flickering and returns to the anchor.
        if (Ticks == StepLimit) {
            Target.IsFlickering = false;
            Target.PositionX = anchorX;
            Target.PositionY = anchorY;
        }
        for (int i = 0; i < Bullets.Count(); i++) {
            SpriteObject effect = (SpriteObject)Bullets.Get(i);
            effect.MoveByVelocity();
            // Expired effects are removed and the index steps back so none is skipped.
            if (effect.Age >= effect.MaxAge) {
                Bullets.RemoveItem(effect);
                i--;
            }
        }
    }

    public static void AdvanceLoadQueue() {
        // Works only while skipIntro is set, reloading one sheet per call in the fixed order of
        // the array below.
        if (!skipIntro) {
            return;
        }
        LoadFrameSets(false);
        LoadSprites3(false);
        TileSheet[] sheets = new TileSheet[]
        {
            ExplosionFrames, PlaneSheet, BombSheet, FlameFrames, SmokeSheet, CloudSheet, BlinkFrames, EnemySprites, CoinSprites, BulletSprite,
            EnemySprite, FrameSetE, CachedFrameFirst, CachedFrameSecond, CachedFrameThird, BossSprites, BulletSprites, BoatFrames, CachedFrameSeventh, CachedFrameEighth,
            CachedFrameNinth, CachedFrameTenth, BonusSprites, CachedFrameTwelfth, CachedFrameThirteenth, CachedFrameFourteenth, ArrowFrames
        };
        // A null sheet at the current index leaves loadQueueIndex unchanged, and that call reloads
        // nothing.
        if (loadQueueIndex < sheets.Length && sheets[loadQueueIndex] != null) {
            sheets[loadQueueIndex++].ReloadMetrics();
            return;
        }
        // skipIntro is cleared only by a call after the last of the 27 sheets has been reloaded,
        // because a reload returns early.
        if (loadQueueIndex >= sheets.Length) {
            skipIntro = false;
        }
    }

    public void ResetStage() {
        Sprite = new TileSheet(131, 53, 72);
        Shadow = new TileSheet(64, -92, 37);
        Icon = new TileSheet(-101, -100, 17);
        // Starts with the target flickering.
        Target.IsFlickering = true;
        StepLimit = -97;
        Tolerance = 116;
    }
}
