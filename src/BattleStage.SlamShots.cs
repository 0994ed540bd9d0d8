public partial class BattleStage : ActorBase2 {
    public void UpdatePhase2() {
        int heightAdjust = 5;
        // The finishing check returns, so on that tick none of the scripted blocks below run.
        // OnReset is reached whatever IsDead reports for 1 and 2.
        if (Ticks >= StepLimit || IsDead(3)) {
            if (SoundEnabled) {
                AudioManager.PlayEffectSlotShifted(9, AudioManager.MusicVolume);
            }
            if (!IsDead(2)) {
                ApplyTargetState(2, Target2);
                GameScreen.FireAimedShot(19, 0, Target2.PositionX, Target2.PositionY - Target2.Elevation - Target2.Size / 2, Mode, Leader);
            }
            if (!IsDead(1)) {
                // Priority 184 picks variant 2 and 216 picks 3. Any other priority keeps 0.
                int variant = 0;
                if (Priority == 184) {
                    variant = 2;
                } else if (Priority == 216) {
                    variant = 3;
                }
                GameScreen.FireAimedShot(26, variant, Target2.PositionX, Target2.PositionY, Mode, Leader);
                Target.VelocityX = 0;
                Target.VelocityY = 0;
                Target.TargetOffsetX = Target.PositionX;
                Target.TargetOffsetY = Target.PositionY;
                Target.IsHeld = false;
            }
            OnReset();
            return;
        }
        // Target is held on ticks 13–19, 23–25, 29–31 and 35–37 and released otherwise, including
        // the gaps 20–22, 26–28 and 32–34 where the strikes land.
        if (Ticks > 12 && Ticks < 20 || (Ticks > 22 && Ticks < 26 || (Ticks > 28 && Ticks < 32 || Ticks > 34 && Ticks < 38))) {
            Target.IsHeld = true;
        } else {
            Target.IsHeld = false;
        }
        if (Ticks == 17) {
            Target.PositionY = Target2.PositionY;
            BounceSpeed = 8;
        }
        // Each bounce tick adds the speed and then halves it with integer division. Ticks 17, 18
        // and 19 add 8, 4 and 2, raising Target2.Elevation by 14 before tick 20 overwrites it.
        if (Ticks < 20 && Ticks >= 17) {
            Target2.Elevation += BounceSpeed;
            BounceSpeed /= 2;
        }
        // From tick 20 the elevations are fixed per strike: 20/15 through tick 25 and 30/25 for
        // ticks 26–31. Tick 32 sets 40/35, which are kept until tick 38 zeroes them.
        if (Ticks >= 20 && Ticks < 26) {
            BounceSpeed = 0;
            Target2.Elevation = 20;
            Target.Elevation = 15;
        }
        if (Ticks == 20) {
            if (SoundEnabled) {
                AudioManager.PlayEffectSlotShifted(7, AudioManager.MusicVolume);
            }
            SetRandomFlag(5, 5, 10, true);
            // In Mode 0 Target stands 2 units right of ClipLeft; in any other Mode it stands 2
            // units left.
            int offset = 2;
            if (Mode == 0) {
                offset = -2;
            }
            Target.PositionX = ClipLeft - offset;
            Target.PositionY = ClipTop + Target2.Size / 2;
            ApplyTargetState(0, Target2);
            GameScreen.FireAimedShot(10, 0, Target2.PositionX, Target2.PositionY - Target2.Elevation - Target2.Size / 2, Mode, Leader);
            int direction = 1;
            // Priorities 184 and 216 reverse the shot direction and widen the offset. For example,
            // Mode 0 with Priority 184 places Target at ClipLeft + 2 and fires at ClipLeft + 2 -
            // 10 = ClipLeft - 8.
            if (Priority == 184 || Priority == 216) {
                direction = -1;
                offset = 10;
                if (Mode == 0) {
                    offset = -10;
                }
            }
            // With Elevation 15 set earlier this tick, the height is Target.PositionY - 15 -
            // Size/2 - 5, because -10 and heightAdjust combine to -5.
            GameScreen.FireAimedShot(16, direction, Target.PositionX + offset, Target.PositionY - Target.Elevation - Target.Size / 2 - 10 + heightAdjust, Mode, Leader);
            if (Priority == 216) {
                GameScreen.FireAimedShot(136, 0, Target.PositionX + offset, Target.PositionY - Target.Elevation - Target.Size / 2 - 10 + heightAdjust, Mode, Leader);
            }
        }
        if (Ticks >= 26 && Ticks < 32) {
            Target2.Elevation = 30;
            Target.Elevation = 25;
        }
        if (Ticks == 26) {
            if (SoundEnabled) {
                AudioManager.PlayEffectSlotShifted(7, AudioManager.MusicVolume);
            }
            SetRandomFlag(5, 5, 10, true);
            // Both Target.NextState and the offset sign below are read from Mode after
            // ToggleDirection has run.
            ToggleDirection();
            Target.NextState = Mode;
            // This strike stands Target 30 units out instead of 2. Its second shot uses direction
            // 2 or -2 and has no -10 height term.
            int offset = 30;
            if (Mode == 0) {
                offset = -30;
            }
            Target.PositionX = ClipLeft - offset;
            Target.PositionY = ClipTop + Target2.Size / 2;
            ApplyTargetState(0, Target2);
            GameScreen.FireAimedShot(10, 0, Target2.PositionX, Target2.PositionY - Target2.Elevation - Target2.Size / 2, Mode, Leader);
            int direction = 2;
            if (Priority == 184 || Priority == 216) {
                direction = -2;
                offset = 15;
                if (Mode == 0) {
                    offset = -15;
                }
            }
            GameScreen.FireAimedShot(16, direction, Target.PositionX + offset, Target.PositionY - Target.Elevation - Target.Size / 2 + heightAdjust, Mode, Leader);
        }
        // The third strike stands Target 20 units out. It sets the higher elevations itself before
        // firing and uses shot 19 for Target2.
        if (Ticks == 32) {
            if (SoundEnabled) {
                AudioManager.PlayEffectSlotShifted(7, AudioManager.MusicVolume);
            }
            ToggleDirection();
            Target.NextState = Mode;
            int offset = 20;
            if (Mode == 0) {
                offset = -20;
            }
            Target.PositionX = ClipLeft - offset;
            Target.PositionY = ClipTop + Target2.Size / 2;
            ApplyTargetState(0, Target2);
            Target2.Elevation = 40;
            Target.Elevation = 35;
            GameScreen.FireAimedShot(19, 0, Target2.PositionX, Target2.PositionY - Target2.Elevation - Target2.Size / 2, Mode, Leader);
            int direction = 1;
            if (Priority == 184 || Priority == 216) {
                direction = -1;
                offset = 10;
                if (Mode == 0) {
                    offset = -10;
                }
            }
            GameScreen.FireAimedShot(16, direction, Target.PositionX + offset, Target.PositionY - Target.Elevation - Target.Size / 2 - 10 + heightAdjust, Mode, Leader);
        }
        // Swaps X,Y with ClipLeft,ClipTop, then aims Target from beside the new X,Y back at the
        // old one. Example with Mode 1 (offset 20), X=100 and ClipLeft=60: afterwards X=60 and
        // ClipLeft=100, Target starts at 40, and deltaX = 100 - 40 = 60.
        if (Ticks == 38) {
            ToggleDirection();
            Target.NextState = Mode;
            SteeringAgent agent = new SteeringAgent();
            int offset = 20;
            if (Mode == 0) {
                offset = -20;
            }
            int previousX = ClipLeft;
            int previousY = ClipTop;
            ClipLeft = X;
            ClipTop = Y;
            X = previousX;
            Y = previousY;
            int deltaX = ClipLeft - (X - offset);
            int deltaY = ClipTop - Y;
            Target.PositionX = X - offset;
            Target.PositionY = Y;
            Target.Elevation = 0;
            Target2.Elevation = 0;
            ComputeFractionK(deltaX, deltaY, agent);
            Target.VelocityX = agent.VelocityX;
            // The agent's vertical velocity is copied with its sign flipped. Its target point is
            // copied unchanged.
            Target.VelocityY = -agent.VelocityY;
            Target.TargetOffsetX = agent.TargetX;
            Target.TargetOffsetY = agent.TargetY;
        }
        // After tick 38, Target is stopped in place once it comes within Tolerance of
        // TargetOffset.
        if (Ticks > 38 && Actor3.Distance(Target.PositionX, Target.PositionY, Target.TargetOffsetX, Target.TargetOffsetY) < Tolerance) {
            Target.VelocityX = 0;
            Target.VelocityY = 0;
            Target.TargetOffsetX = Target.PositionX;
            Target.TargetOffsetY = Target.PositionY;
        }
    }
    /// <summary>
    /// Resolves each recorded hit against its victim and queues floating labels. Hits whose victim
    /// cannot be found or is removed are skipped with no label.
    /// </summary>
    private void DrawObjects(ObjectList hits) {
        if (hits == null || hits.CountNullSafe() == 0) {
            return;
        }
        for (int i = 0; i < hits.CountNullSafe(); i++) {
            Point3D hit = (Point3D)hits.LookupAt(i);
            Actor3 victim = Actor3.Find(hit.Identifier, hit.Level);
            if (victim != null && !victim.IsRemoved) {
                bool applied = ExecuteCommands(hit, victim, Target, Leader);
                // Victims already in state 4 are not passed to OnStruckBy again.
                if (victim.HitPoints <= 0 && victim.State != 4) {
                    victim.OnStruckBy(Target);
                }
                // Colour precedence starts at 15. It becomes 13 when Target is the player and
                // IsDead(1) is false, and 14 whenever Target.Team is 1, which also negates the
                // amount. For non-zero X, an applied command overrides all of these with 16. For
                // example, Team 1 with hit.X 12 and nothing applied gives -12 in colour 14.
                sbyte color = 15;
                if (!IsDead(1) && Target == GameScreen.Player) {
                    color = 13;
                }
                int amount = hit.X;
                if (Target.Team == 1) {
                    color = 14;
                    amount = -amount;
                }
                // Labels are always queued when the player is attacker or victim. For everyone
                // else they are dropped in low-graphics mode.
                if (Target == GameScreen.Player || victim == GameScreen.Player || !GameClient.IsLowGraphics) {
                    // A zero X always uses colour 17, ignoring the colour chosen above.
                    if (hit.X == 0) {
                        GameScreen.EnqueueLabelAt(amount, hit.Z, victim.PositionX, victim.PositionY - victim.Size, 17);
                    } else {
                        if (applied) {
                            color = 16;
                        }
                        GameScreen.EnqueueLabelAt(amount, hit.Z, victim.PositionX, victim.PositionY - victim.Size, color);
                    }
                    // An extra colour-25 label shows the weight at the returned index, but only
                    // for a non-negative index with a positive weight.
                    int codeIndex = FindTileCodeIndex(hit, victim, Target, Leader);
                    if (codeIndex >= 0 && hit.Weights[codeIndex] > 0) {
                        GameScreen.EnqueueLabelAt(hit.Weights[codeIndex], hit.Z, victim.PositionX, victim.PositionY - victim.Size, 25);
                    }
                }
            }
        }
        // After all hits, Target itself goes to OnStruckBy if its hit points have run out. This is
        // skipped if it is the player or already in state 4.
        if (Target != GameScreen.Player && Target.HitPoints <= 0 && Target.State != 4) {
            Target.OnStruckBy(Target);
        }
    }
    /// <summary>
    /// Runs one tick of a volley. From tick 6 to StepLimit a bullet is queued every third tick (6,
    /// 9, 12, …). Each live bullet then advances and drops a trail sprite, and old trails are
    /// removed.
    /// </summary>
    public void UpdateBullets() {
        if (Ticks == 4) {
            SetRandomFlag(5, 5, 10, true);
        }
        if (Ticks >= 6 && Ticks <= StepLimit) {
            // While IsDead(1) is false, Target shakes on random ticks and Rotation mirrors the
            // shake.
            if (!IsDead(1) && TrigLookup.RandomWithSign(2) == 0) {
                Target.ShakeX = TrigLookup.RandomPositiveNonZeroB(2);
                Rotation = Target.ShakeX;
            }
            if (Ticks % 3 == 0) {
                if (SoundEnabled) {
                    AudioManager.PlayEffectSlotShifted(15, AudioManager.MusicVolume);
                }
                // Bullets aim first at the victims in LastCollision, in order. SpawnIndex advances
                // even when the hit or victim is null, so those entries are used up with no
                // bullet.
                if (SpawnIndex < LastCollision.CountNullSafe()) {
                    Point3D hit = (Point3D)LastCollision.LookupAt(SpawnIndex);
                    SpawnIndex++;
                    if (hit != null) {
                        Actor3 victim = Actor3.Find(hit.Identifier, hit.Level);
                        if (victim != null) {
                            int deltaX = victim.PositionX - X;
                            int deltaY = victim.PositionY - Target.Size / 2 - Y;
                            SteeringAgent bullet = new SteeringAgent();
                            // Y is raised by a random amount only around the ComputeFractionK call
                            // and then restored, so the stage keeps its position.
                            int savedY = Y;
                            Y += TrigLookup.RandomPositiveNonZeroB(15);
                            bullet = ComputeFractionK(deltaX, deltaY, bullet);
                            Y = savedY;
                            // Slot 1 marks an aimed bullet that fires impact shots. Priorities 220
                            // and 293 move its removal point 5 StepCount past Stage.
                            bullet.Slot = 1;
                            bullet.ArriveRadius = 0;
                            if (Priority == 220 || Priority == 293) {
                                bullet.ArriveRadius = 5;
                            }
                            // Phase alternates between 0 and 1 with SpawnIndex and is passed to
                            // every trail this bullet drops.
                            bullet.Phase = SpawnIndex % 2;
                            Bullets.PushBack(bullet);
                        }
                    }
                } else if (!GameClient.IsLowGraphics) {
                    // Once the collisions are used up, decorative Slot 0 bullets are aimed at
                    // random points offset by Score * 140 in X. This only happens outside
                    // low-graphics mode.
                    SpawnIndex++;
                    int deltaX = Score * 140 + TrigLookup.RandomPositiveNonZeroB(20);
                    int deltaY = TrigLookup.RandomPositiveNonZeroB(80);
                    SteeringAgent bullet = new SteeringAgent();
                    int savedY = Y;
                    Y += TrigLookup.RandomPositiveNonZeroB(15);
                    bullet = ComputeFractionK(deltaX, deltaY, bullet);
                    Y = savedY;
                    bullet.Slot = 0;
                    if (Priority == 220 || Priority == 293) {
                        bullet.ArriveRadius = 5;
                    }
                    bullet.Phase = SpawnIndex % 2;
                    Bullets.PushBack(bullet);
                }
            }
        }
        // Live bullets keep dropping trails, so this reset waits until the bullets are gone and
        // the last trail has aged out.
        if (Ticks >= StepLimit && Effects.CountNullSafe() == 0) {
            if (!IsDead(1)) {
                Target.ShakeX = 0;
            }
            OnReset();
        }
        // A trail is removed once its Age reaches Overlay.Columns. Stepping i back after an unlink
        // keeps the next item from being skipped.
        for (int i = 0; i < Effects.CountNullSafe(); i++) {
            SpriteObject effect = (SpriteObject)Effects.LookupAt(i);
            effect.Age++;
            if (effect.Age >= Overlay.Columns) {
                Effects.UnlinkItem(effect);
                i--;
            }
        }
        // The aging loop above has already run, so trails dropped here are first aged on the next
        // tick.
        for (int i = 0; i < Bullets.CountNullSafe(); i++) {
            SteeringAgent bullet = (SteeringAgent)Bullets.LookupAt(i);
            bullet.CountAndAdvanceThird();
            SpriteObject trail = new SpriteObject(bullet.PosX, bullet.PosY);
            trail.Phase = bullet.Phase;
            Effects.PushBack(trail);
            // Impact shots fire once, on the step where StepCount equals Stage, and only for aimed
            // bullets. Priority 293 uses variant 0 for the second shot; every other priority uses
            // 7.
            if (bullet.StepCount == bullet.Stage && bullet.Slot == 1) {
                GameScreen.FireAimedShot(35, 0, bullet.PosX, bullet.PosY, Mode, Leader);
                int variant = 7;
                if (Priority == 293) {
                    variant = 0;
                }
                GameScreen.FireAimedShot(108, variant, bullet.PosX, bullet.PosY, Mode, Leader);
            }
            // A bullet with ArriveRadius 5 keeps dropping trails after its impact until StepCount
            // reaches Stage + 5.
            if (bullet.StepCount >= bullet.Stage + bullet.ArriveRadius) {
                Bullets.UnlinkItem(bullet);
                i--;
            }
        }
    }
    /// <summary>
    /// Moves the stage 30 units along X (left in Mode 0, right otherwise) and 6 up. It then queues
    /// one bullet aimed from there at ClipLeft, ClipTop.
    /// </summary>
    public void InitializeStageOne() {
        Sprite = new TileSheet(53, 9, 9);
        Shadow = new TileSheet(20, 10, 10);
        Tolerance = 24;
        StepLimit = 5;
        Y -= 6;
        if (Mode == 0) {
            X -= 30;
        } else {
            X += 30;
        }
        int deltaX = ClipLeft - X;
        int deltaY = ClipTop - Y;
        SteeringAgent bullet = new SteeringAgent();
        bullet = ComputeFractionK(deltaX, deltaY, bullet);
        bullet.Phase = 1;
        GameScreen.FireAimedShot(1, 0, X, Y, Mode, Leader);
        Bullets.PushBack(bullet);
    }
    public void InitializeStageTwo() {
        Sprite = new TileSheet(183, 20, 54);
        StepLimit = 16;
    }
    /// <summary>
    /// Holds Target, copies Target2's row into ClipTop and copies Target's row into Y.
    /// </summary>
    public void InitializeStageThree() {
        Sprite = new TileSheet(45, 80, 25);
        Shadow = new TileSheet(8, 40, 47, 40, 47);
        StepLimit = 18;
        Target.IsHeld = true;
        ClipTop = Target2.PositionY;
        Y = Target.PositionY;
    }
    /// <summary>
    /// Plays the effect at the music volume, and only when SoundEnabled is set. The update methods
    /// use the same pattern inline.
    /// </summary>
    public void PlaySound(sbyte soundId) {
        if (SoundEnabled) {
            AudioManager.PlayEffectSlotShifted(soundId, AudioManager.MusicVolume);
        }
    }
    /// <summary>
    /// Every Mode-dependent value is mirrored. Mode 0 gives offset -10, anchorX -15 and Rotation
    /// 10; any other Mode gives the opposite signs. SavedX and SavedY record the position after the
    /// shift.
    /// </summary>
    public void InitializeStageFour() {
        Sprite = new TileSheet(134, 30, 42);
        Shadow = new TileSheet(136, 16, 12);
        Icon = new TileSheet(131, 20, 10);
        Tolerance = 8;
        int offset = 10;
        anchorX = 15;
        Rotation = -10;
        if (Mode == 0) {
            offset = -10;
            anchorX = -15;
            Rotation = 10;
        }
        X += offset;
        Y -= 5;
        StepLimit = 22;
        SavedX = X;
        SavedY = Y;
    }
    /// <summary>
    /// The sprite is set only when StageNumber is 0, so other stages keep their current Sprite.
    /// InitRun is called after Tolerance and Direction are set.
    /// </summary>
    public void InitializeFinalStage() {
        StepLimit = 60;
        if (StageNumber == 0) {
            Sprite = new TileSheet(0, 14, 14);
        }
        Tolerance = 8000;
        Direction = 2;
        InitRun(Target);
    }
    /// <summary>
    /// Queues count sprites into Bullets, spaced 7 units apart. An unknown pattern, or a count of
    /// zero or less, queues nothing.
    /// </summary>
    public void SpawnPattern(int pattern, int x, int y, int count) {
        switch (pattern) {
        default:
            return;
        case 0:
            for (int i = 0; i < count; i++) {
                SpriteObject sprite = new SpriteObject();
                sprite.Y = y;
                // Pattern 0 lays a row that grows rightward only in Mode 2 and leftward otherwise.
                // For example, x 100 with count 3 in Mode 2 gives 100, 107 and 114. Every sprite
                // in the row moves at VelocityY -7.
                if (Mode == 2) {
                    sprite.X = x + 7 * i;
                } else {
                    sprite.X = x - 7 * i;
                }
                sprite.VelocityY = -7;
                sprite.Phase = 2;
                sprite.MaxAge = 5;
                // Each sprite's Size is picked at random as 2 or 0.
                sprite.Size = TrigLookup.RandomWithSign(2) != 0 ? 2 : 0;
                Bullets.PushBack(sprite);
            }
            return;
        // Pattern 1 stacks a column down from y that drifts at -5 whatever Mode is.
        case 1:
            for (int i = 0; i < count; i++) {
                SpriteObject sprite = new SpriteObject();
                sprite.Y = y + i * 7;
                sprite.X = x;
                sprite.VelocityX = -5;
                sprite.Phase = 3;
                sprite.MaxAge = 5;
                sprite.Size = TrigLookup.RandomWithSign(2) != 0 ? 2 : 0;
                Bullets.PushBack(sprite);
            }
            return;
        // Patterns 2 and 3 differ only in Phase. Both use VelocityX 3 in Mode 0 and -3 otherwise,
        // with MaxAge 4.
        case 2:
            for (int i = 0; i < count; i++) {
                SpriteObject sprite = new SpriteObject();
                sprite.Y = y + i * 7;
                sprite.X = x;
                sprite.VelocityX = -3;
                if (Mode == 0) {
                    sprite.VelocityX = 3;
                }
                sprite.Phase = 0;
                sprite.MaxAge = 4;
                sprite.Size = TrigLookup.RandomWithSign(2) != 0 ? 2 : 0;
                Bullets.PushBack(sprite);
            }
            return;
        case 3:
            for (int i = 0; i < count; i++) {
                SpriteObject sprite = new SpriteObject();
                sprite.Y = y + i * 7;
                sprite.X = x;
                sprite.VelocityX = -3;
                if (Mode == 0) {
                    sprite.VelocityX = 3;
                }
                sprite.Phase = 1;
                sprite.MaxAge = 4;
                sprite.Size = TrigLookup.RandomWithSign(2) != 0 ? 2 : 0;
                Bullets.PushBack(sprite);
            }
            return;
        }
    }
}
