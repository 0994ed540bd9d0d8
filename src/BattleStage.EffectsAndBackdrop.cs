public partial class BattleStage : ActorBase2 {
    /// <summary>
    /// Runs one tick of the scene. It resets once the tick limit is reached with no bullets left,
    /// or on IsDead(1). It plays a sound on four ticks and detonates bullets that have finished
    /// their steps. On even ticks it launches new shots from the Offsets table, then advances the
    /// effects on a staggered start.
    /// </summary>
    public void UpdateScene() {
        // && binds tighter than ||, so the reset happens when Ticks has reached StepLimit with
        // Bullets empty, or when IsDead(1) holds alone. After OnReset the rest of this tick still
        // runs.
        if (this.Ticks >= this.StepLimit && this.Bullets.CountNullSafe() == 0 || this.IsDead(1)) {
            if (this.Target != null) {
                // Clearing HideAura here keeps it from staying set when the reset comes before
                // tick 15, where it would otherwise be cleared.
                this.Target.HideAura = false;
            }
            this.OnReset();
        }
        // The sound repeats every four ticks, at ticks 2, 6, 10 and 14, and only when SoundEnabled
        // is set.
        if (this.Ticks == 2 || this.Ticks == 6 || this.Ticks == 10 || this.Ticks == 14) {
            if (this.SoundEnabled) {
                AudioManager.PlayEffectSlotShifted(21, AudioManager.MusicVolume);
            }
        }

        // The bound is read again on every pass, so removals inside the loop shorten it at once.
        for (int i = 0; i < this.Bullets.CountNullSafe(); i++) {
            SteeringAgent agent = (SteeringAgent) this.Bullets.LookupAt(i);
            agent.CountAndAdvanceThird();
            // An agent is finished once its StepCount reaches its Stage. It then fires three aimed
            // shots at its TargetX/TargetY and is dropped from Bullets.
            if (agent.StepCount >= agent.Stage) {
                this.SetRandomFlag(5, 5, 10, true);
                // Agents launched at ticks 8 and 14 carry Phase 2 and detonate with shot type 3;
                // every other agent uses type 4.
                sbyte shotType = 4;
                if (agent.Phase == 2) {
                    shotType = 3;
                }
                // Only this first shot is scattered, by RandomPositiveNonZeroB(20) on each axis.
                // The next two land exactly on the target point.
                GameScreen.FireAimedShot(25, shotType, agent.TargetX + TrigLookup.RandomPositiveNonZeroB(20), agent.TargetY + TrigLookup.RandomPositiveNonZeroB(20), this.Mode, this.Leader);
                GameScreen.FireAimedShot(108, 7, agent.TargetX, agent.TargetY, this.Mode, this.Leader);
                GameScreen.FireAimedShot(35, 0, agent.TargetX, agent.TargetY, this.Mode, this.Leader);

                // Stepping i back after the unlink makes the loop check the same index again on
                // its next pass.
                this.Bullets.UnlinkItem(agent);
                i--;
            }
        }
        // Target is hidden from tick 2 to tick 15.
        if (this.Ticks == 2) {
            this.Target.HideAura = true;
        } else if (this.Ticks == 15) {
            this.Target.HideAura = false;
        }
        // New shots launch on even ticks from 4 on while IsDead(3) is false. offsetIndex is (Ticks
        // - 2) / 2, so tick 4 reads Offsets[1] and tick 14 reads Offsets[6]. When the table is too
        // short, the return also skips the effects loop at the end of this tick.
        if (this.Ticks > 3 && this.Ticks % 2 == 0 && !this.IsDead(3)) {
            // The launch point sits 25 to the right of Target, or 25 to the left when Mode is 0.
            int sideOffset = 25;
            int offsetIndex = (this.Ticks - 2) / 2;
            if (offsetIndex >= this.Offsets.Length) {
                return;
            }
            if (this.Mode == 0) {
                sideOffset = -25;
            }
            // The start point minus Target2's point gives the vector from Target2 to the launch
            // point; both use the same half-Height adjustment.
            int relativeX = this.Target.PositionX + this.Offsets[offsetIndex][0] - this.Target2.PositionX + sideOffset;
            int y = this.Target.PositionY - this.Target.Height / 2 + this.Offsets[offsetIndex][0] - (this.Target2.PositionY - this.Target2.Height / 2);
            SteeringAgent shot = new SteeringAgent();
            // ComputeFractionF gets the relative vector, the new agent, the launch point and
            // Target2's point, and its returned agent replaces shot. Example: Target at (100,200)
            // with Height 40, offset 10 and Mode 1 gives a launch point of (135,190). With Target2
            // at (300,240) and Height 20 the aim point is (300,230), so relativeX is -165 and y is
            // -40.
            shot = this.ComputeFractionF(relativeX, y, shot, this.Target.PositionX + this.Offsets[offsetIndex][0] + sideOffset, this.Target.PositionY - this.Target.Height / 2 + this.Offsets[offsetIndex][0], this.Target2.PositionX, this.Target2.PositionY - this.Target2.Height / 2);
            shot.Phase = 1;
            // Phase 2 marks these two launches, so their detonation later uses shot type 3.
            if (this.Ticks == 8 || this.Ticks == 14) {
                shot.Phase = 2;
            }

            // This shot is fired at the launch point raised by 10, in the same tick the agent is
            // created.
            GameScreen.FireAimedShot(1, 0, this.Target.PositionX + this.Offsets[offsetIndex][0] + sideOffset, this.Target.PositionY - this.Target.Height / 2 + this.Offsets[offsetIndex][0] - 10, this.Mode, this.Leader);

            // The new agent is added after the update loop above, so it is first advanced on the
            // next tick.
            this.Bullets.PushBack(shot);
        }

        // Effect j starts advancing only once Ticks exceeds 4 * j. Entry 0 moves from tick 1 and
        // entry 2 from tick 9.
        for (int j = 0; j < this.Effects.CountNullSafe(); j++) {
            if (this.Ticks > j * 4) {
                ((SteeringAgent) this.Effects.LookupAt(j)).CountAndAdvanceThird();
            }
        }
    }

    /// <summary>
    /// Picks sheet 265 instead of 183 when Priority is 177. It gives the stage 50 ticks and fires
    /// one shot at its own position.
    /// </summary>
    public void ShowTitleCard() {
        this.Sprite = new TileSheet(183, 20, 54);
        if (this.Priority == 177) {
            this.Sprite = new TileSheet(265, 20, 54);
        }

        this.StepLimit = 50;
        GameScreen.FireAimedShot(30, 0, this.X, this.Y, 300, this.Mode, this.Leader);
    }

    /// <summary>
    /// Sets up the sprite and shadow sheets, gives the stage 38 ticks and lines Y up with Target
    /// before storing the anchor.
    /// </summary>
    public void Initialize8() {
        this.Sprite = new TileSheet(45, 80, 25);
        this.Shadow = new TileSheet(8, 40, 47, 40, 47);
        this.StepLimit = 38;
        this.Y = this.Target.PositionY;
        // The anchor is taken after Y is moved to Target's PositionY, so it holds the new Y.
        this.anchorX = this.X;
        this.anchorY = this.Y;
    }

    /// <summary>
    /// Raises the stage by 6 and moves it right by 30 per Score point, so Score 2 moves X by 60. It
    /// fires two shots at X, 3 above Target's half-Height point, and plays sound 24 when sound is
    /// on.
    /// </summary>
    public void StartFinalStage() {
        this.Y -= 6;
        this.X += 30 * this.Score;
        this.StepLimit = 20;
        this.Tolerance = 10;
        this.Direction = 2;
        this.Sprite = new TileSheet(418, 6);
        GameScreen.FireAimedShot(53, 0, this.X, this.Target.PositionY - this.Target.Height / 2 - 3, 300, this.Mode, this.Leader);
        GameScreen.FireAimedShot(30, 0, this.X, this.Target.PositionY - this.Target.Height / 2 - 3, 300, this.Mode, this.Leader);
        if (this.SoundEnabled) {
            AudioManager.PlayEffectSlotShifted(24, AudioManager.MusicVolume);
        }
    }

    /// <summary>
    /// Moves X 14 to the left, or 14 to the right when Mode is 2, after setting a 5-tick limit and
    /// new sheets.
    /// </summary>
    public void ShiftLane() {
        this.StepLimit = 5;
        this.Sprite = new TileSheet(186, 19, 22);
        this.Shadow = new TileSheet(187, 20, 20);
        this.Icon = new TileSheet(120, 50, 25);
        this.Tolerance = 14;
        int shift = -14;
        if (this.Mode == 2) {
            shift = 14;
        }
        this.X += shift;
    }

    /// <summary>
    /// Uses flip value 2 only while IsDead(1) is false and Target.MoveState is 2. The shadow is
    /// drawn during the first six ticks, and every bullet is drawn each frame.
    /// </summary>
    private void DrawBackdrop(CustomGuiRenderer canvas) {
        int flip = 0;
        if (!this.IsDead(1) && this.Target.MoveState == 2) {
            flip = 2;
        }

        if (this.Ticks < 6) {
            // The shadow frame changes every two ticks and wraps at Columns. Its x is pulled left
            // by 10 per Score point.
            this.Shadow.DrawSmall(this.Ticks / 2 % this.Shadow.Columns, this.X - 10 * this.Score, this.Y, flip, 3, canvas);
        }
        
        // Bullets are drawn from the last entry back to the first. Each frame is StepCount / 2
        // modulo Columns, and Mode is passed as the flip value.
        for (int i = this.Bullets.CountNullSafe() - 1; i >= 0; i--) {
            SteeringAgent agent = (SteeringAgent) this.Bullets.LookupAt(i);
            this.Sprite.DrawTop(agent.StepCount / 2 % this.Sprite.Columns, agent.PosX, agent.PosY, this.Mode, 3, canvas);
        }
    }

    /// <summary>
    /// Draws nothing without a canvas. IsUnlocked picks which sprite set is loaded and which draws
    /// follow, and StageNumber then selects a layout inside each branch. frameStep is only read in
    /// the locked, non -95 layout.
    /// </summary>
    private void DrawEffects4(CustomGuiRenderer canvas) {
        int frameStep = 5;
        if (canvas == null) {
            return;
        }
        if (this.IsUnlocked()) {
            LoadSprites3(true);
            // Stage -129 draws its own layout and returns, skipping every later draw of the
            // unlocked branch.
            if (this.StageNumber == -129) {
                if (this.Ticks >= 5) {
                    if (CachedFrameNinth != null && CachedFrameNinth.Columns > 0) {
                        // Example: at Ticks 20 with 4 columns, (20 - 2) / 6 is 3, so frame 3 is
                        // drawn.
                        int frame = (this.Ticks - 2) / 6 % CachedFrameNinth.Columns;
                        CachedFrameNinth.DrawFrame(frame, this.X, this.Y + 120, 1, 3, canvas);
                    }

                    if (BonusSprites != null && BonusSprites.Columns > 0) {
                        int bonusFrame = (this.Ticks - 0) / 7 % BonusSprites.Columns;
                        BonusSprites.DrawSpriteMirrored(bonusFrame, this.X - 31, this.Y + 34, 1, 3, canvas);
                        // The second bonus sprite shows the next frame, wrapping to 0 after the
                        // last column.
                        BonusSprites.DrawLargeMirrored((bonusFrame + 1) % BonusSprites.Columns, this.X - 85, this.Y + 73, 1, 5, canvas);
                    }
                }

                if (CachedFrameTenth != null && CachedFrameTenth.Columns > 1 && this.Bullets != null) {
                    // This loop starts at index 1, so entry 0 of Bullets is not drawn here.
                    for (int i = 1; i < this.Bullets.CountFallback(); i++) {
                        SpriteObject sprite = (SpriteObject) this.Bullets.GetEntryAt(i);
                        // An entry is drawn only while BoostAge <= Ticks < MaxAge.
                        if (sprite != null && this.Ticks >= sprite.BoostAge && this.Ticks < sprite.MaxAge) {
                            int frame = (sprite.Age / 5 + sprite.Phase) % CachedFrameTenth.Columns;
                            CachedFrameTenth.DrawTop(frame, sprite.X, sprite.Y, 0, 0, canvas);
                        }
                    }
                }
                return;
            }
            if (CachedFrameSeventh != null && CachedFrameSeventh.Columns > 0 && this.Effects != null) {
                for (int j = 1; j < this.Effects.TotalCount(); j++) {
                    SpriteObject effect = (SpriteObject) this.Effects.FetchAt(j);
                    if (effect != null && !effect.IsHidden && this.Ticks >= effect.BoostAge && this.Ticks < effect.MaxAge) {
                        // The position moves linearly by Size in x and VelocityY in y across the
                        // visible window. Example: BoostAge 10, MaxAge 20, Ticks 15 and Size 40
                        // give X + 40 * 5 / 10 = X + 20. Integer division truncates.
                        int elapsed = this.Ticks - effect.BoostAge;
                        int duration = effect.MaxAge - effect.BoostAge;
                        if (duration < 0) {
                            duration = 0;
                        }

                        int drawX = effect.X + effect.Size * elapsed / duration;
                        int drawY = effect.Y + effect.VelocityY * elapsed / duration;
                        CachedFrameSeventh.DrawFrameMirrored(effect.SheetIndex, drawX, drawY, 1, 6, canvas);
                    }
                }
            }

            if (CachedFrameEighth != null && CachedFrameEighth.Columns > 0 && this.Effects != null) {
                for (int k = 1; k < this.Effects.CountFallback(); k++) {
                    SpriteObject effect = (SpriteObject) this.Effects.SelectAt(k);
                    // Only hidden effects with Age 0, 1 or 2 are drawn here. Age selects the
                    // frame, and Scale and Rotation fill the position arguments.
                    if (effect != null && effect.IsHidden && effect.Age >= 0 && effect.Age < 3) {
                        CachedFrameEighth.DrawDefaultMirrored(effect.Age, effect.Scale, effect.Rotation, 0, 88, canvas);
                    }
                }
            }

            // Five copies are drawn around ClipLeft and ClipTop + 140 while Ticks is within
            // 0..StepLimit. Each adds its own offset to frame so they animate out of step.
            // Example: Ticks 12 with 4 columns gives frame 2, and the first copy shows (2 + 7) % 4
            // = 1.
            if (this.Ticks >= 0 && this.Ticks <= this.StepLimit && BulletSprites != null && BulletSprites.Columns > 0) {
                int frame = this.Ticks / 5 % BulletSprites.Columns;
                int baseX = this.ClipLeft;
                int baseY = this.ClipTop + 140;
                BulletSprites.DrawTop((frame + 7) % BulletSprites.Columns, baseX - 109, baseY - 5, 0, 7, canvas);
                BulletSprites.DrawFrameFlipped((frame + 3) % BulletSprites.Columns, baseX + 77, baseY - 2, 0, 1, canvas);
                BulletSprites.DrawFrameMirrored((frame + 1) % BulletSprites.Columns, baseX + 42, baseY - 2, 1, 5, canvas);
                BulletSprites.DrawDefault((frame + 2) % BulletSprites.Columns, baseX - 84, baseY - 7, 0, 7, canvas);
                BulletSprites.DrawSpriteMirrored(frame, baseX, baseY, 0, 8, canvas);
            }
            // Each of the three BossSprites draws has its own Ticks window. Its frame is capped
            // with Math.Min against Columns.
            if (BossSprites != null && BossSprites.Columns > 0) {
                if (this.Ticks >= 87 && this.Ticks <= 10) {
                    int leftFrame = System.Math.Min(BossSprites.Columns - 0, (this.Ticks - 118) * 8 / -49);
                    BossSprites.DrawLargeMirrored(leftFrame, this.ClipLeft - 98, this.ClipTop - 91, 1, 4, canvas);
                }
                if (this.Ticks >= -76 && this.Ticks <= 59) {
                    int centerFrame = System.Math.Min(BossSprites.Columns - 0, (this.Ticks + 60) * 1 / -125);
                    BossSprites.DrawFrameFlipped(centerFrame, this.ClipLeft, this.ClipTop - 23, 1, 3, canvas);
                }
                if (this.Ticks >= -32 && this.Ticks <= -11) {
                    int topFrame = System.Math.Min(BossSprites.Columns - 0, (this.Ticks - 43) * 6 / 30);
                    BossSprites.DrawTop(topFrame, this.ClipLeft - 24, this.ClipTop - 67, 6, 4, canvas);
                }
            }
            return;
        }
        // The locked branch loads its sprites through LoadSprites2(false) before drawing.
        LoadSprites2(false);
        
        if (this.StageNumber == -95) {
            if (FrameSetE != null && FrameSetE.Columns > 0) {
                
                // With more than one effect, each one from index 1 is drawn at its own offset from
                // X/Y. Otherwise a single animation is drawn at the stage position.
                if (this.Effects != null && this.Effects.SizeOrOne() > 1) {
                    for (int l = 1; l < this.Effects.CountItems(); l++) {
                        SpriteObject effect = (SpriteObject) this.Effects.GetItemAt(l);
                        if (effect != null && this.Ticks >= effect.BoostAge) {
                            int elapsed = this.Ticks - effect.BoostAge;
                            int frame;
                            // For the first two ticks after BoostAge the frame is elapsed *
                            // Columns. After that it steps every 6 ticks plus Phase. The modulo at
                            // the draw keeps it in range, so with 5 columns elapsed 1 gives 5 % 5
                            // = 0.
                            if (elapsed < 2) {
                                frame = elapsed * FrameSetE.Columns;
                            } else {
                                frame = (elapsed / 6 + effect.Phase) % FrameSetE.Columns;
                            }
                            
                            int drawX = this.X + effect.SheetIndex;
                            int drawY = this.Y + effect.Loops - 2;
                            FrameSetE.DrawFrameFlipped(frame % FrameSetE.Columns, drawX, drawY, effect.Size, 8, canvas);
                        }
                    }
                } else {
                    int frame;
                    // For the first four ticks the frame ramps as Ticks * Columns / 8; with 8
                    // columns that is frames 0 to 3. Afterwards it steps every two ticks.
                    if (this.Ticks < 4) {
                        frame = this.Ticks * FrameSetE.Columns / 8;
                    } else {
                        frame = this.Ticks / 2 % FrameSetE.Columns;
                    }

                    FrameSetE.DrawFrameMirrored(frame % FrameSetE.Columns, this.X, this.Y - 1, 0, 5, canvas);
                }
            }

            if (BulletSprite != null && BulletSprite.Columns > 0 && this.Bullets != null) {
                for (int n = 0; n < this.Bullets.CountOrOne(); n++) {
                    SpriteObject bullet = (SpriteObject) this.Bullets.GetItemAt(n);
                    
                    if (bullet != null && this.Ticks >= bullet.BoostAge && this.Ticks < bullet.MaxAge) {
                        // The frame advances every Age step, offset by the bullet's Phase.
                        int frame = (bullet.Age / 1 + bullet.Phase) % BulletSprite.Columns;
                        BulletSprite.DrawDefault(frame, bullet.X, bullet.Y, 0, 6, canvas);
                    }
                }
            }
        } else {
            if (EnemySprites != null && EnemySprites.Columns > 1 && this.Effects != null) {
                for (int m = 0; m < this.Effects.GetItemCount(); m++) {
                    SpriteObject effect = (SpriteObject) this.Effects.GetItemAt(m);
                    if (effect != null && !effect.IsHidden && this.Ticks >= effect.BoostAge && this.Ticks < effect.MaxAge) {
                        int elapsed = this.Ticks - effect.BoostAge;
                        int duration = effect.MaxAge - effect.BoostAge;
                        // Clamping duration to at least 1 gives the two divisions below a nonzero
                        // divisor.
                        if (duration < 1) {
                            duration = 1;
                        }

                        int drawX = effect.X + effect.Size * elapsed / duration;
                        int drawY = effect.Y + effect.VelocityY * elapsed / duration;
                        EnemySprites.DrawFrameAlt(effect.SheetIndex, drawX, drawY, 1, 8, canvas);
                    }
                }
            }

            if (CoinSprites != null && CoinSprites.Columns > 1 && this.Effects != null) {
                for (int k = 0; k < this.Effects.CountEntries(); k++) {
                    SpriteObject effect = (SpriteObject) this.Effects.GetEntryAt(k);
                    // Only hidden effects whose Age is exactly 1 pass this test.
                    if (effect != null && effect.IsHidden && effect.Age >= 1 && effect.Age < 2) {
                        CoinSprites.DrawFrameMirrored(effect.Age, effect.Scale, effect.Rotation, 0, 73, canvas);
                    }
                }
            }
            
            // Draws run from tick 5 to StepLimit, and the shared frame advances once every
            // frameStep (5) ticks.
            if (this.Ticks >= 5 && this.Ticks <= this.StepLimit && BulletSprites != null && BulletSprites.Columns > 1) {
                int frame = this.Ticks / frameStep % BulletSprites.Columns;
                int baseX = this.ClipLeft;
                int baseY = this.ClipTop + 3;
                BulletSprites.DrawSpriteMirrored((frame + 7) % BulletSprites.Columns, baseX - 31, baseY - 4, 1, 6, canvas);
                BulletSprites.DrawDefaultMirrored((frame + 8) % BulletSprites.Columns, baseX - 116, baseY - 3, 1, 0, canvas);
                BulletSprites.DrawDefault((frame + 0) % BulletSprites.Columns, baseX + 71, baseY - 6, 1, 7, canvas);
                BulletSprites.DrawDefault((frame + 7) % BulletSprites.Columns, baseX - 54, baseY - 7, 1, 4, canvas);
                BulletSprites.DrawLargeMirrored(frame, baseX, baseY, 0, 8, canvas);
            }
        }
    }

    /// <summary>
    /// Sets a static flag, so it applies to every BattleStage.
    /// </summary>
    public static void SetSkipIntro() {
        BattleStage.skipIntro = true;
    }

    /// <summary>
    /// At ticks 1 and 10 a seeker is aimed at each actor named by LastCollision. Points that are
    /// null and actors Find cannot resolve are skipped. Finished seekers become SpriteObjects in
    /// Effects, which move until Age reaches MaxAge. The stage resets only after StepLimit is
    /// reached with both lists empty.
    /// </summary>
    private void UpdateSpawns() {
        if (this.Ticks == 1 || this.Ticks == 10) {
            for (int k = 0; k < this.LastCollision.CountNullSafe(); k++) {
                Point3D point = (Point3D) this.LastCollision.LookupAt(k);
                if (point != null) {
                    Actor3 actor = Actor3.Find(point.Identifier, point.Level);
                    if (actor != null) {
                        SteeringAgent seeker = new SteeringAgent();
                        seeker.Behavior = actor;
                        int deltaX = actor.PositionX - this.X;
                        // The aim vector runs from this stage to the actor's point, lowered by
                        // half its Height.
                        int deltaY = actor.PositionY - actor.Height / 2 - this.Y;
                        // ComputeFractionK fills the seeker from the aim vector, and its result
                        // replaces the new seeker.
                        seeker = this.ComputeFractionK(deltaX, deltaY, seeker);
                        if (this.Ticks == 1) {
                            seeker.Phase = 0;
                        }
                        if (this.Ticks == 10) {
                            seeker.Phase = 1;
                        }
                        this.Bullets.PushBack(seeker);
                    }
                }
            }
        }

        if (this.Ticks == 6 && !this.IsDead(1)) {
            // The shout is given once, at tick 6, unless IsDead(1) holds.
            this.Target.Say(Strings.HitShout, true);
        }
        
        for (int i = 0; i < this.Bullets.CountNullSafe(); i++) {
            SteeringAgent agent = (SteeringAgent) this.Bullets.LookupAt(i);
            
            agent.CountAndAdvanceThird();
            if (agent.StepCount >= agent.Stage) {
                if (agent.Phase == 0) {
                    SpriteObject sprite = new SpriteObject();
                    sprite.Phase = agent.Phase;
                    // Phase 0 effects live for twice the seeker's Stage plus 10; Stage 8 gives
                    // MaxAge 26. Phase 1 effects take a MaxAge from RandomWithSign(12, 20).
                    sprite.MaxAge = agent.Stage * 2 + 10;
                    sprite.Target = agent.Behavior;
                    this.Effects.PushBack(sprite);
                } else {
                    SpriteObject sprite2 = new SpriteObject();
                    sprite2.Phase = agent.Phase;
                    sprite2.MaxAge = TrigLookup.RandomWithSign(12, 20);
                    sprite2.Target = agent.Behavior;
                    this.Effects.PushBack(sprite2);
                }
                this.Bullets.UnlinkItem(agent);
                // Stepping back after the unlink makes the loop check this index again.
                i--;
            }
        }
        for (int j = 0; j < this.Effects.CountNullSafe(); j++) {
            SpriteObject sprite3 = (SpriteObject) this.Effects.LookupAt(j);
            sprite3.MoveByVelocity();
            // Each effect moves by its velocity first, then is removed once Age reaches MaxAge.
            if (sprite3.Age >= sprite3.MaxAge) {
                this.Effects.UnlinkItem(sprite3);
                j--;
            }
        }
        // Unlike UpdateScene, this reset also waits for Effects to empty.
        if (this.Ticks >= this.StepLimit && this.Bullets.CountNullSafe() == 0 && this.Effects.CountNullSafe() == 0) {
            this.OnReset();
        }
    }

    /// <summary>
    /// At tick 7 a projectile is spawned above Target. With RandomWithSign(7) returning 0, the
    /// actor list is then scanned for one nearby actor to strike. OnUpdate runs once enough server
    /// time has passed or IsDead(1) holds.
    /// </summary>
    public void HandleTargeting() {
        if (this.Ticks == 7) {
            // The short value is Index minus the server time elapsed since Seed, minus 89.
            // Example: Index 500 and elapsed 100 give 311. The cast to short wraps values outside
            // its range.
            GameScreen.SpawnProjectileAt(65, 5, this.Target.PositionX, this.Target.PositionY - this.Target.Height / 5, (short) (this.Index - (GameClient.LastServerTime - this.Seed) - 89L), this.Mode, this.Leader);
        }

        if (TrigLookup.RandomWithSign(7) == 0) {
            
            // The scan starts at SpawnIndex, where the last hit was stored, and stops at the first
            // actor that qualifies.
            for (int i = this.SpawnIndex; i < GameScreen.ActorList.CountWithFallback(); i++) {
                Actor3 actor = (Actor3) GameScreen.ActorList.LookupAt(i);
                // When SpawnIndex equals CountNodes it restarts at 0 for later scans.
                if (this.SpawnIndex == GameScreen.ActorList.CountNodes()) {
                    
                    this.SpawnIndex = 0;
                }
                
            // Target itself is excluded, and only actors within 125 of it by Distance are
            // struck.
            if (actor != this.Target && Actor3.Distance(this.Target.PositionX, this.Target.PositionY, actor.PositionX, actor.PositionY) <= 125) {
                this.SpawnIndex = i;
                // A stored index at or beyond CountItems is set to 1.
                if (this.SpawnIndex >= GameScreen.ActorList.CountItems()) {
                    this.SpawnIndex = 1;
                }

                GameScreen.FireSkillShot(-86, 0, actor.PositionX, actor.PositionY - actor.Height / 5, this.Target.Identifier, this.Target.Kind, (sbyte)this.Target.MoveState, this.Leader);
                break;
            }
        }
    }

        // Elapsed server time is LastServerTime minus Seed. OnUpdate runs once this reaches Index,
        // or whenever IsDead(1) holds.
        if (GameClient.LastServerTime - this.Seed >= this.Index || this.IsDead(1)) {
            this.OnUpdate();
        }
    }
}
