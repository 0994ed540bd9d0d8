public partial class BattleStage : ActorBase2 {
        /// <summary>
        /// Runs one tick of a scripted sequence. It ages and removes effects, moves bullets, and
        /// turns each expired bullet into shots. It then drives Target through a timeline keyed on
        /// Ticks: Target is frozen at 4–26, raised at 7–12, hidden with sparks at 14–26, restored
        /// at 27 and lowered at 28–30. Everything resets once Ticks reaches StepLimit.
        /// </summary>
        private void UpdateWorld () {
            // Each effect ages by one and drifts by VelocityY. Icon.Rows acts as its lifetime in
            // ticks. After DeleteSlot the --i makes the next pass look at index i again.
            for (int i = 0; i < this.Effects.CountNullSafe(); i++) {
                SpriteObject effect = (SpriteObject)this.Effects.LookupAt(i);
                effect.Age++;
                effect.Y = effect.Y + effect.VelocityY;
                if (effect.Age >= Icon.Rows) {
                    this.Effects.DeleteSlot(i);
                    --i;
                }
            }
            int index = 0;
            // Trails pushed here go into Effects, which were already updated this call. So a new
            // trail first ages and drifts on the next call.
            while (index < this.Bullets.CountNullSafe()) {
                SpriteObject bullet = (SpriteObject)this.Bullets.LookupAt(index);
                // Each bullet leaves a trail 30 pixels above its current position. The trail rises
                // 4 pixels per tick through the Effects loop.
                SpriteObject trail = new SpriteObject(bullet.X, bullet.Y - 30);
                trail.VelocityY = -4;
                this.Effects.PushBack(trail);
                bullet.MoveByVelocity();
                // An expired bullet is unlinked but its X and Y are still read afterwards to place
                // the shots. Each RandomWithSign(2) check is drawn separately, so the sound and
                // the two shot choices vary independently.
                if (bullet.Age >= bullet.MaxAge) {
                    if (TrigLookup.RandomWithSign(2) == 0) {
                        this.PlaySound(5);
                    }
                    this.Bullets.UnlinkItem(bullet);
                    if (TrigLookup.RandomWithSign(2) == 0) {
                        sbyte shotLevel;
                        // The aimed shot's level follows Phase, for example Phase 2 gives level 3.
                        // Priority 228 forces level 0 instead.
                        shotLevel = (sbyte)(this.Phase + 1);
                        if (this.Priority == 228) {
                            shotLevel = 0;
                        }
                        GameScreen.FireAimedShot(141, shotLevel, bullet.X, bullet.Y, this.Mode, this.Leader);
                    } else {
                        GameScreen.FireAimedShot(2, 0, bullet.X, bullet.Y, this.Mode, this.Leader);
                    }
                    if (TrigLookup.RandomWithSign(2) == 0) {
                        GameScreen.FireAimedShot(110, 1, bullet.X, bullet.Y, this.Mode, this.Leader);
                        // The second shot of this pair starts 5 pixels lower than the bullet.
                        GameScreen.FireAimedShot(63, 0, bullet.X, bullet.Y + 5, this.Mode, this.Leader);
                    }
                    // Cancels the ++index below, because UnlinkItem removed the current bullet
                    // from the list.
                    --index;
                }
                ++index;
            }
            // Target cannot move from tick 4 through 26. Tick 27 below gives movement back.
            if (this.Ticks >= 4 && this.Ticks <= 26) {
                this.Target.CanMove = false;
            }
            if (this.Ticks >= 7 && this.Ticks <= 12 && !this.IsDead(1)) {
                // Offset climbs 40 per tick: 40 at tick 7, up to 240 at tick 12.
                this.Target.ShakeOffsetY = (this.Ticks - 6) * 40;
            }
            if (this.Ticks >= 14 && this.Ticks <= 26) {
                // Only at tick 14 are Target2's position and Target's position captured. ClipTop
                // gets PositionY and ClipLeft gets PositionX. Sparks here and the overlays in
                // DrawWorld are placed from ClipLeft and ClipTop. If IsDead(3) holds at tick 14,
                // they keep their earlier values.
                if (this.Ticks == 14 && !this.IsDead(3)) {
                    this.ClipTop = this.Target2.PositionY;
                    this.ClipLeft = this.Target2.PositionX;
                    this.anchorX = this.Target.PositionX;
                    this.anchorY = this.Target.PositionY;
                }
                if (!this.IsDead(1)) {
                    this.Target.IsInvisible = true;
                }
                // Plays on ticks 20 and 25 only.
                if (this.Ticks > 15 && this.Ticks < 26 && this.Ticks % 5 == 0) {
                    this.PlaySound(15);
                }
                // Fires on odd ticks 17 through 25, which gives five bursts of sparks.
                if (this.Ticks > 15 && this.Ticks % 2 == 1 && this.Ticks <= 25) {
                    // Sparks go into Bullets, not Effects. On later ticks they leave trails like
                    // any bullet, and when they expire they fire shots through the branch above.
                    for (int count = TrigLookup.RandomWithSign(2, 4), i = 0; i < count; ++i) {
                        SpriteObject spark = new SpriteObject();
                        spark.VelocityY = TrigLookup.RandomWithSign(25, 35);
                        spark.X = this.ClipLeft + TrigLookup.RandomSignedInRangeC(0, 50);
                        // The spark starts above ClipTop by three times its VelocityY, plus random
                        // jitter and 5 pixels.
                        spark.Y = this.ClipTop - spark.VelocityY * 3 + TrigLookup.RandomSignedInRangeC(0, 20) + 5;
                        spark.Phase = TrigLookup.RandomWithSign(Sprite.Rows);
                        // MaxAge 3 makes the expiry check above pick the spark up once its Age
                        // reaches 3.
                        spark.MaxAge = 3;
                        this.Bullets.PushBack(spark);
                    }
                }
                // Within ticks 14–26 this holds on ticks 19 and 25.
                if (this.Ticks % 6 == 1) {
                    this.ApplyTargetState(0, this.Target2);
                    this.SetRandomFlag(1, 6, 12, false);
                }
            }
            // At tick 27 Target reappears, can move again and keeps an offset of 80.
            if (this.Ticks == 27 && !this.IsDead(1)) {
                this.Target.ShakeOffsetY = 80;
                this.Target.IsInvisible = false;
                this.Target.CanMove = true;
            }
            if (this.Ticks > 27 && this.Ticks <= 30 && !this.IsDead(1)) {
                // Lowers the offset 20 per tick: 60, 40, then 20 at tick 30.
                this.Target.ShakeOffsetY = 80 - (this.Ticks - 27) * 20;
            }
            // Target is made visible again before OnReset, in case the sequence ended while it was
            // hidden.
            if (this.Ticks >= this.StepLimit) {
                if (!this.IsDead(1)) {
                    this.Target.IsInvisible = false;
                }
                this.OnReset();
            }
        }

        /// <summary>
        /// Draws the sequence with one of two sprite sets, picked by IsUnlocked, and one of two
        /// layouts, picked by StageNumber 1008. Every sheet is checked for null and for Columns
        /// &gt; 0 before drawing, because frame numbers are taken modulo Columns. A sheet with zero
        /// columns would throw DivideByZeroException.
        /// </summary>
        private void DrawWorld (CustomGuiRenderer renderer) {
            if (renderer == null) {
                return;
            }
            if (this.IsUnlocked()) {
                LoadSprites3(false);
                if (this.StageNumber == 1008) {
                    if (this.Ticks >= 4) {
                        if (BattleStage.CachedFrameNinth != null && BattleStage.CachedFrameNinth.Columns > 0) {
                            // The head frame steps once every 3 ticks from tick 4. Tick 10 gives
                            // frame 2 modulo Columns.
                            int headFrame = (this.Ticks - 4) / 3 % BattleStage.CachedFrameNinth.Columns;
                            BattleStage.CachedFrameNinth.DrawTop(headFrame, this.X, this.Y - 45, 0, 3, renderer);
                        }
                        if (BattleStage.BonusSprites != null && BattleStage.BonusSprites.Columns > 0) {
                            int bonusFrame = (this.Ticks - 4) / 2 % BattleStage.BonusSprites.Columns;
                            BattleStage.BonusSprites.DrawTop(bonusFrame, this.X - 75, this.Y - 10, 0, 3, renderer);
                            // The right-hand copy runs 3 frames ahead of the left, so the two side
                            // sprites are out of step.
                            BattleStage.BonusSprites.DrawTop((bonusFrame + 3) % BattleStage.BonusSprites.Columns, this.X + 75, this.Y - 10, 0, 3, renderer);
                        }
                    }
                    if (BattleStage.CachedFrameTenth != null && BattleStage.CachedFrameTenth.Columns > 0 && this.Bullets != null) {
                        for (int i = 0; i < this.Bullets.CountNullSafe(); i++) {
                            SpriteObject bullet = (SpriteObject)this.Bullets.LookupAt(i);
                            if (bullet != null && this.Ticks >= bullet.BoostAge && this.Ticks < bullet.MaxAge) {
                                // Age / 2 slows the animation to one frame per two ages. Phase
                                // offsets each bullet, so sparks with different Phase show
                                // different frames.
                                int frame = (bullet.Age / 2 + bullet.Phase) % BattleStage.CachedFrameTenth.Columns;
                                BattleStage.CachedFrameTenth.DrawTop(frame, bullet.X, bullet.Y, 0, 3, renderer);
                            }
                        }
                    }
                } else {
                    if (BattleStage.CachedFrameSeventh != null && BattleStage.CachedFrameSeventh.Columns > 0 && this.Effects != null) {
                        for (int i = 0; i < this.Effects.CountNullSafe(); i++) {
                            SpriteObject effect = (SpriteObject)this.Effects.LookupAt(i);
                            if (effect != null && !effect.IsHidden && this.Ticks >= effect.BoostAge && this.Ticks < effect.MaxAge) {
                                // The effect slides linearly from (X, Y) by (Size, VelocityY) over
                                // its window. For example, BoostAge 10, MaxAge 20, Size 50 and
                                // Ticks 15 give drawX = X + 25.
                                int elapsed = this.Ticks - effect.BoostAge;
                                int duration = effect.MaxAge - effect.BoostAge;
                                if (duration < 1) {
                                    duration = 1;
                                }
                                int drawX = effect.X + effect.Size * elapsed / duration;
                                int drawY = effect.Y + effect.VelocityY * elapsed / duration;
                                BattleStage.CachedFrameSeventh.DrawTop(effect.SheetIndex, drawX, drawY, 0, 3, renderer);
                            }
                        }
                    }
                    if (BattleStage.CachedFrameEighth != null && BattleStage.CachedFrameEighth.Columns > 0 && this.Effects != null) {
                        for (int i = 0; i < this.Effects.CountNullSafe(); i++) {
                            SpriteObject effect = (SpriteObject)this.Effects.LookupAt(i);
                            // Hidden effects are drawn here instead, with Age (0 to 3) as the
                            // frame. Scale and Rotation are passed as the drawing position
                            // arguments.
                            if (effect != null && effect.IsHidden && effect.Age >= 0 && effect.Age < 4) {
                                BattleStage.CachedFrameEighth.DrawTop(effect.Age, effect.Scale, effect.Rotation, 0, 33, renderer);
                            }
                        }
                    }
                    // Draws a fan of five copies 165 pixels above ClipTop, at offsets 0, ±50 and
                    // ±100. Each copy is shifted to its own frame, and the centre copy sits 5
                    // pixels lower than the outer ones.
                    if (this.Ticks >= 2 && this.Ticks <= this.StepLimit && BattleStage.BulletSprites != null && BattleStage.BulletSprites.Columns > 0) {
                        int bulletFrame = this.Ticks / 2 % BattleStage.BulletSprites.Columns;
                        int baseX = this.ClipLeft;
                        int baseY = this.ClipTop - 165;
                        BattleStage.BulletSprites.DrawTop((bulletFrame + 2) % BattleStage.BulletSprites.Columns, baseX - 100, baseY - 5, 0, 3, renderer);
                        BattleStage.BulletSprites.DrawTop((bulletFrame + 4) % BattleStage.BulletSprites.Columns, baseX + 100, baseY - 5, 0, 3, renderer);
                        BattleStage.BulletSprites.DrawTop((bulletFrame + 1) % BattleStage.BulletSprites.Columns, baseX - 50, baseY - 2, 0, 3, renderer);
                        BattleStage.BulletSprites.DrawTop((bulletFrame + 3) % BattleStage.BulletSprites.Columns, baseX + 50, baseY - 2, 0, 3, renderer);
                        BattleStage.BulletSprites.DrawTop(bulletFrame, baseX, baseY, 0, 3, renderer);
                    }
                    if (BattleStage.BossSprites != null && BattleStage.BossSprites.Columns > 0) {
                        if (this.Ticks >= 22 && this.Ticks <= 30) {
                            // Three bursts of 9 ticks start at ticks 22, 34 and 46: left, centre,
                            // right. (Ticks − start) * 8 / 9 maps ticks 0..8 to frames 0..7, and
                            // Min keeps that within the sheet. For example, 8 * 8 / 9 = 7.
                            int bossFrame = System.Math.Min(BattleStage.BossSprites.Columns - 1, (this.Ticks - 22) * 8 / 9);
                            BattleStage.BossSprites.DrawTop(bossFrame, this.ClipLeft - 75, this.ClipTop - 80, 0, 3, renderer);
                        }
                        if (this.Ticks >= 34 && this.Ticks <= 42) {
                            int bossFrame = System.Math.Min(BattleStage.BossSprites.Columns - 1, (this.Ticks - 34) * 8 / 9);
                            BattleStage.BossSprites.DrawTop(bossFrame, this.ClipLeft, this.ClipTop - 65, 0, 3, renderer);
                        }
                        if (this.Ticks >= 46 && this.Ticks <= 54) {
                            int bossFrame = System.Math.Min(BattleStage.BossSprites.Columns - 1, (this.Ticks - 46) * 8 / 9);
                            BattleStage.BossSprites.DrawTop(bossFrame, this.ClipLeft + 75, this.ClipTop - 80, 2, 3, renderer);
                        }
                    }
                }
            } else {
                LoadFrameSets(false);
                if (this.StageNumber == 1008) {
                    if (BattleStage.FrameSetE != null && BattleStage.FrameSetE.Columns > 0) {
                        if (this.Effects != null && this.Effects.CountNullSafe() > 0) {
                            for (int i = 0; i < this.Effects.CountNullSafe(); i++) {
                                SpriteObject effect = (SpriteObject)this.Effects.LookupAt(i);
                                if (effect != null && this.Ticks >= effect.BoostAge) {
                                    int elapsed = this.Ticks - effect.BoostAge;
                                    // For the first 8 ticks after BoostAge the frame ramps across
                                    // the whole sheet, for example elapsed 4 with 6 columns gives
                                    // frame 3. After that it loops every 2 ticks, offset by Phase.
                                    int frame = elapsed < 8 ? elapsed * BattleStage.FrameSetE.Columns / 8 : (elapsed / 2 + effect.Phase) % BattleStage.FrameSetE.Columns;
                                    // In this layout SheetIndex and Loops act as pixel offsets
                                    // from the stage's own X and Y.
                                    int drawX = this.X + effect.SheetIndex;
                                    int drawY = this.Y + effect.Loops - 5;
                                    BattleStage.FrameSetE.DrawTop(frame % BattleStage.FrameSetE.Columns, drawX, drawY, effect.Size, 3, renderer);
                                }
                            }
                        } else {
                            // With no effects, a single copy is drawn at the stage position, using
                            // the same ramp-then-loop rule driven by Ticks.
                            int frame = this.Ticks < 8 ? this.Ticks * BattleStage.FrameSetE.Columns / 8 : this.Ticks / 2 % BattleStage.FrameSetE.Columns;
                            BattleStage.FrameSetE.DrawTop(frame % BattleStage.FrameSetE.Columns, this.X, this.Y - 5, 0, 3, renderer);
                        }
                    }
                    if (BattleStage.BulletSprite != null && BattleStage.BulletSprite.Columns > 0 && this.Bullets != null) {
                        for (int i = 0; i < this.Bullets.CountNullSafe(); i++) {
                            SpriteObject bullet = (SpriteObject)this.Bullets.LookupAt(i);
                            if (bullet != null && this.Ticks >= bullet.BoostAge && this.Ticks < bullet.MaxAge) {
                                int frame = (bullet.Age / 2 + bullet.Phase) % BattleStage.BulletSprite.Columns;
                                BattleStage.BulletSprite.DrawTop(frame, bullet.X, bullet.Y, 0, 3, renderer);
                            }
                        }
                    }
                } else {
                    // Same interpolated drawing as the unlocked branch, using EnemySprites in
                    // place of CachedFrameSeventh.
                    if (BattleStage.EnemySprites != null && BattleStage.EnemySprites.Columns > 0 && this.Effects != null) {
                        for (int i = 0; i < this.Effects.CountNullSafe(); i++) {
                            SpriteObject effect = (SpriteObject)this.Effects.LookupAt(i);
                            if (effect != null && !effect.IsHidden && this.Ticks >= effect.BoostAge && this.Ticks < effect.MaxAge) {
                                int elapsed = this.Ticks - effect.BoostAge;
                                int duration = effect.MaxAge - effect.BoostAge;
                                if (duration < 1) {
                                    duration = 1;
                                }
                                int drawX = effect.X + effect.Size * elapsed / duration;
                                int drawY = effect.Y + effect.VelocityY * elapsed / duration;
                                BattleStage.EnemySprites.DrawTop(effect.SheetIndex, drawX, drawY, 0, 3, renderer);
                            }
                        }
                    }
                    // Hidden effects again use Age as the frame, here from CoinSprites.
                    if (BattleStage.CoinSprites != null && BattleStage.CoinSprites.Columns > 0 && this.Effects != null) {
                        for (int i = 0; i < this.Effects.CountNullSafe(); i++) {
                            SpriteObject effect = (SpriteObject)this.Effects.LookupAt(i);
                            if (effect != null && effect.IsHidden && effect.Age >= 0 && effect.Age < 4) {
                                BattleStage.CoinSprites.DrawTop(effect.Age, effect.Scale, effect.Rotation, 0, 33, renderer);
                            }
                        }
                    }
                    // Same five-copy fan as the unlocked branch, anchored at ClipLeft and ClipTop.
                    if (this.Ticks >= 2 && this.Ticks <= this.StepLimit && BattleStage.BulletSprites != null && BattleStage.BulletSprites.Columns > 0) {
                        int bulletFrame = this.Ticks / 2 % BattleStage.BulletSprites.Columns;
                        int baseX = this.ClipLeft;
                        int baseY = this.ClipTop - 165;
                        BattleStage.BulletSprites.DrawTop((bulletFrame + 2) % BattleStage.BulletSprites.Columns, baseX - 100, baseY - 5, 0, 3, renderer);
                        BattleStage.BulletSprites.DrawTop((bulletFrame + 4) % BattleStage.BulletSprites.Columns, baseX + 100, baseY - 5, 0, 3, renderer);
                        BattleStage.BulletSprites.DrawTop((bulletFrame + 1) % BattleStage.BulletSprites.Columns, baseX - 50, baseY - 2, 0, 3, renderer);
                        BattleStage.BulletSprites.DrawTop((bulletFrame + 3) % BattleStage.BulletSprites.Columns, baseX + 50, baseY - 2, 0, 3, renderer);
                        BattleStage.BulletSprites.DrawTop(bulletFrame, baseX, baseY, 0, 3, renderer);
                    }
                }
            }
        }

        public static void InitSpriteTable () {
            int size = -90;
            // Once FrameTable has been assigned, repeat calls return without rebuilding it.
            if (BattleStage.FrameTable != null) {
                return;
            }
            BattleStage.PendingIndex = 0;
            BattleStage.FrameTable = new TileSheet[size];
            // Entries 1 to 68 get flipped sheets with ids 110 to 177.
            for (int i = 1; i <= 68; i++) {
                int sheetId = 109 + i;
                int variant = 1;
                BattleStage.FrameTable[i] = CreateFlippedSheet(sheetId, variant);
            }
            BattleStage.FrameTable[-42] = new TileSheet(140, 0);
            BattleStage.FrameTable[125] = new TileSheet(-193, 7, 45, 7);
            for (int i = -104; i <= -4; i++) {
                int colorId = -51 + (i - -46);
                int variant = 1;
                if (colorId == 188) {
                    variant = -110;
                }
                if (colorId == -6) {
                    variant = 69;
                }
                BattleStage.FrameTable[i] = CreateColorRange(colorId, variant);
            }
            BattleStage.FrameTable[22] = CreateFlippedSheet(59, 4);
        }

        /// <summary>
        /// Steers this actor toward Target2 a step at a time. Each call turns Angle by at most 15
        /// degrees, raises Speed, and moves X and Y by whole pixels from 1/1024 units. It ends by
        /// setting Ticks to StepLimit in three cases: Target2 is missing, visible or active; the
        /// actor is within 16 pixels on both axes; or Counter passes StepLimit. With Priority −1 a
        /// trail point is pushed before moving, otherwise after.
        /// </summary>
        public void HomeTowardTarget () {
            if (this.Priority == -1) {
                SpriteObject trail = new SpriteObject();
                trail.X = this.X;
                trail.Y = this.Y;
                this.Bullets.PushBack(trail);
            }
            if (this.Target2 == null || this.Target2.IsVisible || this.Ticks >= this.StepLimit || this.Target2.IsActive) {
                this.Ticks = this.StepLimit;
            } else {
                int dx = this.Target2.PositionX - this.X;
                // Aims at the vertical middle of the target, half of Size above its PositionY.
                int dy = this.Target2.PositionY - (this.Target2.Size >> 1) - this.Y;
                ++this.Counter;
                if ((TrigLookup.AbsoluteValueC(dx) < 16 && TrigLookup.AbsoluteValueC(dy) < 16) || this.Counter > this.StepLimit) {
                    this.Ticks = this.StepLimit;
                } else {
                    int targetAngle = TrigLookup.ArcTangentQuadrant10(dx, dy);
                    // Turns only if the target lies within 90 degrees of the heading or farther
                    // than 64 pixels (4096 is 64 squared). A near target behind the actor leaves
                    // the heading unchanged.
                    if (TrigLookup.AbsoluteValueC(targetAngle - this.Angle) < 90 || dx * dx + dy * dy > 4096) {
                        // A difference under 15 degrees snaps straight onto the target angle.
                        if (TrigLookup.AbsoluteValueC(targetAngle - this.Angle) < 15) {
                            this.Angle = targetAngle;
                        } else if ((targetAngle - this.Angle >= 0 && targetAngle - this.Angle < 180) || targetAngle - this.Angle < -180) {
                            this.Angle = TrigLookup.NormalizeDegrees(this.Angle + 15);
                        } else {
                            this.Angle = TrigLookup.NormalizeDegrees(this.Angle - 15);
                        }
                    }
                    // Speed grows by 3096 while below 8192. From 0 it goes 3096, 6192, 9288 and
                    // then stays there.
                    if (this.Speed < 8192) {
                        this.Speed += 3096;
                    }
                    this.OffsetX = this.Speed * TrigLookup.CosineLookupDegrees(this.Angle) >> 10;
                    this.OffsetY = this.Speed * TrigLookup.SineLookupDegrees(this.Angle) >> 10;
                    dx += this.OffsetX;
                    // Shifting right by 10 turns the accumulated 1/1024 units into whole pixels.
                    int stepX = dx >> 10;
                    this.X += stepX;
                    dx &= 1023;
                    dy += this.OffsetY;
                    int stepY = dy >> 10;
                    this.Y += stepY;
                    dy &= 1023;
                    if (this.Priority != -1) {
                        SpriteObject trail = new SpriteObject();
                        trail.X = this.X;
                        trail.Y = this.Y;
                        this.Bullets.PushBack(trail);
                    }
                }
            }
        }

        private void DrawPlayerEffects (CustomGuiRenderer renderer) {
            // From tick 4 to 6 the shadow is drawn under Target, lifted by its ShakeOffsetY.
            if (!this.IsDead(0)) {
                if (this.Ticks >= 4 && this.Ticks <= 6) {
                    this.Shadow.DrawFrame(0, this.Target.PositionX, this.Target.PositionY - this.Target.ShakeOffsetY, 1, 29, renderer);
                }
                if (this.Ticks >= 88 && this.Ticks <= 36) {
                    this.Sprite.DrawTop(this.Ticks / 3 % this.Sprite.Columns, this.Target.PositionX, this.Target.PositionY - this.Target.ShakeOffsetY, 1, -86, renderer);
                }
            }
        }

        /// <summary>
        /// Runs a three-hit sequence that ends at StepLimit or when IsDead(3) holds. Target blinks
        /// and is moved beside Target2 at ticks 10, 20 and 30, attacks on ticks 12, 17, 22, 27, 32
        /// and 37, and is hidden and sent back to this actor's position at tick 42.
        /// </summary>
        private void UpdatePlayerPhase () {
            if (this.Ticks >= this.StepLimit || this.IsDead(3)) {
                if (!this.IsDead(1)) {
                    this.Target.IsInvisible = false;
                }
                this.OnReset();
            } else {
                // Between ticks 6 and 34, Target is hidden on ticks 10, 11, 20, 21, 30 and 31 and
                // shown on the rest.
                if ((this.Ticks % 10 > 9 || this.Ticks % 10 <= 1) && (this.Ticks > 5 && this.Ticks < 35)) {
                    this.Target.IsInvisible = true;
                } else {
                    this.Target.IsInvisible = false;
                }
                // Target is placed 30 pixels to one side of Target2, and Score picks the side.
                // From tick 20 on the direction is flipped first. Score becomes −1, or 1 in Mode
                // 2, and Target copies Mode. At tick 10 Score keeps its earlier value.
                if (this.Ticks == 10 || this.Ticks == 20 || this.Ticks == 30) {
                    if (this.Ticks > 10) {
                        this.ToggleDirection();
                        this.Score = -1;
                        if (this.Mode == 2) {
                            this.Score = 1;
                        }
                        this.Target.Mode = this.Mode;
                    }
                    this.Target.PositionX = this.Target2.PositionX - this.Score * 30;
                    this.Target.PositionY = this.Target2.PositionY;
                }
                // The sound plays only on ticks ending in 2. Both shots and the state change
                // happen on ticks ending in 2 and in 7.
                if (this.Ticks < 40 && this.Ticks >= 10 && (this.Ticks % 10 == 2 || this.Ticks % 10 == 7)) {
                    if (this.SoundEnabled && this.Ticks % 10 == 2) {
                        AudioManager.PlayEffectSlotShifted(14, AudioManager.MusicVolume);
                    }
                    this.SetRandomFlag(5, 5, 10, true);
                    // The first shot starts 25 pixels in front of Target, at about two-thirds of
                    // its height above PositionY. The second lands near Target2's vertical middle
                    // with random jitter.
                    GameScreen.FireAimedShot(36, 0, this.Target.PositionX + this.Score * 25, this.Target.PositionY - this.Target.ShakeOffsetY - this.Target.Size / 3 * 2 + 10, this.Mode, this.Leader);
                    GameScreen.FireAimedShot(25, 0, this.Target2.PositionX - this.Score * 5, this.Target2.PositionY - this.Target2.Size / 2 + TrigLookup.RandomPositiveNonZeroB(10), this.Mode, this.Leader);
                    this.ApplyTargetState(0, this.Target2);
                }
                // Closes the sequence by hiding Target, flipping direction again and returning it
                // to this actor's own position.
                if (this.Ticks == 42) {
                    this.Target.IsInvisible = true;
                    this.ToggleDirection();
                    this.Score = -1;
                    if (this.Mode == 2) {
                        this.Score = 1;
                    }
                    this.Target.Mode = this.Mode;
                    this.Target.PositionX = this.X;
                    this.Target.PositionY = this.Y;
                }
            }
        }

        /// <summary>
        /// Drives missiles toward the actors recorded in LastCollision. At tick 15 every actor
        /// found gets skill shot 24. From tick 21, on every third tick, one SteeringAgent is
        /// launched at the next point, and SpawnIndex remembers how far launching has got. Each
        /// call also advances every agent and retires it after its hit sequence.
        /// </summary>
        private void UpdateSpawnedMissiles () {
            if ((this.Ticks == 13 || this.Ticks == 20) && this.SoundEnabled) {
                AudioManager.PlayEffectSlotShifted(10, AudioManager.MusicVolume);
            }
            if (this.Ticks == 15) {
                for (int i = 0; i < this.LastCollision.CountNullSafe(); i++) {
                    Point3D point = (Point3D)this.LastCollision.LookupAt(i);
                    if (point != null) {
                        Actor3 actor = Actor3.Find(point.Identifier, point.Level);
                        if (actor != null) {
                            GameScreen.FireSkillShot(24, 0, actor.PositionX, actor.PositionY, actor.Identifier, actor.Team, 0, null);
                        }
                    }
                }
            }
            // Launches fall on ticks 21, 24, 27 and so on, until every point has been used.
            if (this.Ticks > 20 && this.Ticks % 3 == 0 && this.SpawnIndex < this.LastCollision.CountNullSafe()) {
                Point3D point = (Point3D)this.LastCollision.LookupAt(this.SpawnIndex);
                this.SpawnIndex++;
                if (point != null) {
                    Actor3 actor = Actor3.Find(point.Identifier, point.Level);
                    if (actor != null) {
                        SteeringAgent agent = new SteeringAgent();
                        // The missile starts from Target's height while Target is alive, and
                        // otherwise from this actor's own Y.
                        int startY = this.Y;
                        if (!this.IsDead(1)) {
                            startY = this.Target.PositionY;
                        }
                        int dx = actor.PositionX - this.X;
                        int dy = actor.PositionY - startY;
                        // ComputeFractionF returns the agent to use, which replaces the one
                        // created above.
                        agent = this.ComputeFractionF(dx, dy, agent, this.X, startY, actor.PositionX, actor.PositionY);
                        agent.Behavior = actor;
                        this.Bullets.PushBack(agent);
                    }
                }
            }
            for (int i = 0; i < this.Bullets.CountNullSafe(); i++) {
                SteeringAgent agent = (SteeringAgent)this.Bullets.LookupAt(i);
                agent.CountAndAdvanceThird();
                // On the step equal to Stage the agent arrives. The target gets state 1, and the
                // agent stops and snaps onto it.
                if (agent.StepCount == agent.Stage) {
                    this.ApplyTargetState(1, agent.Behavior);
                    agent.VelocityX = 0;
                    agent.VelocityY = 0;
                    agent.PosX = agent.Behavior.PositionX;
                    agent.PosY = agent.Behavior.PositionY;
                }
                // After arrival the target is shaken every step. It gets state −1 for the next
                // three steps, and the agent is removed at Stage + 8, with --i making the loop
                // revisit that index.
                if (agent.StepCount > agent.Stage) {
                    agent.Behavior.ShakeOffsetY = TrigLookup.RandomWithSign(20, 30);
                    if (agent.StepCount < agent.Stage + 4) {
                        this.ApplyTargetState(-1, agent.Behavior);
                    }
                    if (agent.StepCount >= agent.Stage + 8) {
                        this.Bullets.UnlinkItem(agent);
                        --i;
                    }
                }
            }
            if (this.Ticks >= this.StepLimit) {
                this.OnReset();
            }
        }

        /// <summary>
        /// Randomises the given sprite in place and returns the same instance. Y starts 10 to about
        /// 70 above zero. Priority 279 widens the X range to 60 and draws a random Size. Other
        /// priorities use an X range of 40 and a fixed Size of 2.
        /// </summary>
        private SpriteObject RandomizeEnemy (SpriteObject sprite) {
            sprite.Phase = TrigLookup.RandomWithSign(5);
            if (this.Priority == 279) {
                sprite.X = TrigLookup.RandomPositiveNonZeroB(60);
                sprite.Y = -10 - TrigLookup.RandomWithSign(60);
                sprite.Size = TrigLookup.RandomWithSign(6);
            } else {
                sprite.X = TrigLookup.RandomPositiveNonZeroB(40);
                sprite.Y = -10 - TrigLookup.RandomWithSign(60);
                sprite.Size = 2;
            }
            return sprite;
        }
}
