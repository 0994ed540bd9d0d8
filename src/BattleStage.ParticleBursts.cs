public partial class BattleStage : ActorBase2 {
    /// <summary>
    /// Per-tick routine driven by Ticks. It keeps this actor beside anchorX, seeds steering agents
    /// in Bullets during ticks 10–19, and fires effects as each agent arrives. It finishes only
    /// once Ticks has passed StepLimit and Bullets is empty.
    /// </summary>
    public void UpdateActors2() {
        // The side follows Target.Mode: mode 0 puts X 20 left of anchorX, and any other mode puts
        // it 20 right. This is skipped once actor 1 is dead, so X then stays where it was.
        if (!IsDead(1)) {
            if (Target.Mode == 0) {
                X = anchorX - 20;
            } else {
                X = anchorX + 20;
            }
        }
        // One agent is aimed straight up from this actor, Target.Size + 50 above; for a Size of 30
        // the offset is (0, -80).
        if (Ticks == 10) {
            int reach = Target.Size + 50;
            int offsetX = 0;
            int offsetY = -reach;
            SteeringAgent agent = new SteeringAgent();
            agent = ComputeFractionK(offsetX, offsetY, agent);
            Bullets.PushBack(agent);
        }
        // One orbiter is added per tick for ten ticks. The angle is (Ticks - 10) * 36 degrees, so
        // ticks 10..19 give 0, 36, ..., 324 and cover the circle once. The cosine lookup is scaled
        // by 100/1000 and the sine by 30/1000, so the points lie on an ellipse wider than it is
        // tall, centred at (0, -(Target.Size + 50)).
        if (Ticks >= 10 && Ticks <= 19) {
            int radius = Target.Size + 50;
            int orbitX = 100 * TrigLookup.CosineLookupDegrees((Ticks - 10) * 360 / 10) / 1000;
            int orbitY = -radius + 30 * TrigLookup.SineLookupDegrees((Ticks - 10) * 360 / 10) / 1000;
            SteeringAgent orbiter = new SteeringAgent();
            orbiter = ComputeFractionF(orbitX, orbitY, orbiter, X, Y, orbitX - X, orbitY - Y);
            // Setting Behavior marks these agents as orbiters. The arrival code below picks shot
            // kind 2 for agents with a Behavior and 3 for agents whose Behavior is null.
            orbiter.Behavior = Target;
            Bullets.PushBack(orbiter);
        }
        // Removing an agent shifts later entries down, so index is stepped back to revisit the
        // same slot; the count is re-read on every pass.
        for (int index = 0; index < Bullets.CountNullSafe(); index++) {
            SteeringAgent bullet = (SteeringAgent)Bullets.LookupAt(index);
            bullet.CountAndAdvanceThird();
            // On arrival two sound slots play, a random flag is set, two effects fire at the
            // agent's position, and the agent leaves the list.
            if (bullet.StepCount >= bullet.Stage) {
                if (SoundEnabled) {
                    AudioManager.PlayEffectSlotShifted(19, AudioManager.MusicVolume);
                }
                if (SoundEnabled) {
                    AudioManager.PlayEffectSlotShifted(17, AudioManager.MusicVolume);
                }
                SetRandomFlag(5, 5, 10, true);
                sbyte shotKind = 2;
                if (bullet.Behavior == null) {
                    shotKind = 3;
                }
                GameScreen.FireAimedShot(39, shotKind, bullet.PosX, bullet.PosY, Mode, Leader);
                GameScreen.FireAimedShot(93, 1, bullet.PosX, bullet.PosY, Mode, Leader);
                Bullets.UnlinkItem(bullet);
                index--;
            }
        }
        // Both conditions must hold to finish: Ticks beyond StepLimit and no agents still in
        // flight.
        if (Ticks <= StepLimit || Bullets.CountNullSafe() != 0) {
            return;
        }
        // Each recorded collision that still resolves to an actor gets four effects stacked at its
        // vertical middle (PositionY - Size / 2). Null points and actors that cannot be found are
        // skipped.
        for (int index = 0; index < LastCollision.CountNullSafe(); index++) {
            Point3D hit = (Point3D)LastCollision.LookupAt(index);
            if (hit != null) {
                Actor3 victim = Actor3.Find(hit.Identifier, hit.Level);
                if (victim != null) {
                    GameScreen.FireAimedShot(42, 0, victim.PositionX, victim.PositionY - victim.Size / 2, Mode, victim);
                    GameScreen.FireAimedShot(41, 0, victim.PositionX, victim.PositionY - victim.Size / 2, Mode, victim);
                    GameScreen.FireAimedShot(8, 0, victim.PositionX, victim.PositionY - victim.Size / 2, Mode, victim);
                    GameScreen.FireAimedShot(108, 8, victim.PositionX, victim.PositionY - victim.Size / 2, Mode, victim);
                }
            }
        }
        OnReset();
    }
    /// <summary>
    /// Per-tick routine for a lift-and-strike. It steps a tracking agent, bounces Target2 upward
    /// during ticks 1–6, pulls Target toward it at tick 4, and strikes at ticks 8 and 12.
    /// </summary>
    public void UpdatePlayerFrame() {
        // Ends early once actor 3 is dead or StepLimit is reached. Target's DeltaX and Height are
        // cleared first, unless actor 1 is dead.
        if (Ticks >= StepLimit || IsDead(3)) {
            if (!IsDead(1)) {
                Target.DeltaX = 0;
                Target.Height = 0;
            }
            OnReset();
            return;
        }
        // The agent spawned at tick 1 is appended after this loop, so it is first advanced on tick
        // 2.
        for (int index = 0; index < Bullets.CountNullSafe(); index++) {
            SteeringAgent bullet = (SteeringAgent)Bullets.LookupAt(index);
            bullet.CountAndAdvanceThird();
            // One count after arrival the agent stops and snaps onto Target2. For priorities 183
            // and 215 it instead rises with VelocityY -4 and is kept until StepCount passes Stage
            // + 7; for any other priority it goes once StepCount passes Stage + 5.
            if (bullet.StepCount == bullet.Stage + 1) {
                bullet.VelocityX = 0;
                bullet.VelocityY = 0;
                if (Priority == 183 || Priority == 215) {
                    bullet.VelocityY = -4;
                }
                bullet.PosX = Target2.PositionX;
                bullet.PosY = Target2.PositionY;
            }
            if (Priority == 183 || Priority == 215) {
                if (bullet.StepCount > bullet.Stage + 7) {
                    Bullets.UnlinkItem(bullet);
                    index--;
                }
            } else if (bullet.StepCount > bullet.Stage + 5) {
                Bullets.UnlinkItem(bullet);
                index--;
            }
        }
        var lift = 5;
        // BounceSpeed starts at 12 on tick 1 and drops by 2 after each add, so ticks 1..6 add 12,
        // 10, 8, 6, 4 and 2 to Target2.Height, a total of 42.
        if (Ticks <= 14) {
            if (Ticks == 1) {
                BounceSpeed = 12;
            }
            if (Ticks >= 1 && Ticks <= 6) {
                Target2.Height += BounceSpeed;
                BounceSpeed -= 2;
            }
            // From tick 7 to tick 14 the heights are pinned every tick (Target 40, Target2 45), so
            // the strikes at ticks 8 and 12 always work from those heights.
            if (Ticks > 6) {
                BounceSpeed = 0;
                ApplyTargetState(-1, Target2);
                Target.PositionY = Target2.PositionY;
                Target.DeltaX = 0;
                Target.Height = 40;
                Target2.Height = 45;
            } else if (Ticks == 4) {
                ApplyTargetState(-1, Target2);
                var grabX = Target2.PositionX - 10;
                if (Mode == 0) {
                    grabX = Target2.PositionX + 10;
                }
                var distance = grabX - Target.PositionX;
                Target.DeltaX = distance / 4;
            } else if (Ticks >= 2) {
                ApplyTargetState(-1, Target2);
            }
        }
        // The strike uses heights already set earlier in this same call, so the effect on Target2
        // lands at PositionY - 45 - Size / 2.
        if (Ticks == 8 || Ticks == 12) {
            if (SoundEnabled) {
                AudioManager.PlayEffectSlotShifted(7, AudioManager.MusicVolume);
            }
            SetRandomFlag(5, 5, 10, true);
            ApplyTargetState(1, Target2);
            // The offset is 20 px, or -20 when Mode is 0. Shot kind -1 is used only for priority
            // 183, and priority 215 swaps effect 16 for effect 135 placed 5 px lower.
            var sideOffset = 20;
            if (Mode == 0) {
                sideOffset = -20;
            }
            var shotKind = 1;
            if (Priority == 183) {
                shotKind = -1;
            }
            GameScreen.FireAimedShot(10, 0, Target2.PositionX, Target2.PositionY - Target2.Height - Target2.Size / 2, Mode, Leader);
            GameScreen.FireAimedShot(108, 2, Target.PositionX + sideOffset, Target.PositionY - Target.Height - Target.Size / 2 - 10 + lift, Mode, Leader);
            if (Priority == 215) {
                GameScreen.FireAimedShot(135, 0, Target.PositionX + sideOffset, Target.PositionY - Target.Height - Target.Size / 2 - 5 + lift, Mode, Leader);
            } else {
                GameScreen.FireAimedShot(16, shotKind, Target.PositionX + sideOffset, Target.PositionY - Target.Height - Target.Size / 2 - 10 + lift, Mode, Leader);
            }
        }
        // Aims the tracking agent from this actor at Target2's position.
        if (Ticks == 1) {
            var deltaX = Target2.PositionX - X;
            var deltaY = Target2.PositionY - Y;
            SteeringAgent agent = new SteeringAgent();
            agent = ComputeFractionK(deltaX, deltaY, agent);
            Bullets.PushBack(agent);
        }
    }
    /// <summary>
    /// Leaves a trail sprite 2 px below Target and pushes Target sideways by four times its
    /// Tolerance: a negative DeltaX when Mode is 0, a positive one otherwise.
    /// </summary>
    public void FireShot() {
        SpriteObject trail = new SpriteObject(Target.PositionX, Target.PositionY + 2);
        // Phase advances every two ticks from tick 12 and is capped at the last Shadow column. For
        // example, Ticks 21 gives 4, which becomes 2 if Shadow has 3 columns. Only the upper end
        // is clamped, and C# division truncates toward zero, so tick 11 gives 0.
        trail.Phase = (Ticks - 12) / 2;
        if (trail.Phase >= Shadow.Columns) {
            trail.Phase = Shadow.Columns - 1;
        }
        Effects.PushBack(trail);
        if (Mode == 0) {
            Target.DeltaX = -Target.Tolerance * 4;
            return;
        }
        Target.DeltaX = Target.Tolerance * 4;
    }
    /// <summary>
    /// Per-tick routine for a launched shell. At tick 102 it fires a shell at Target2; on arrival
    /// this actor jumps to the shell, splinters fly to each collision victim and debris is
    /// scattered. OnKilled runs once Ticks reaches StepLimit and both lists report empty.
    /// </summary>
    public void UpdateShotsAndTargets2() {
        // anchorX is added to SavedX once, on the first tick.
        if (Ticks == 1) {
            SavedX += anchorX;
        }
        if (Ticks == 102) {
            PlaySound(39);
            if (!IsDead(7)) {
                SetRandomFlag(4, 7, 28, false);
                // The shell is aimed a sixth of Target2's Size above its position. This runs only
                // while actor 7 is alive, but the sound at tick 102 plays regardless.
                SteeringAgent launcher = new SteeringAgent();
                var deltaX = Target2.PositionX - X;
                var deltaY = Target2.PositionY - Target2.Size / 6 - Y;
                launcher = ComputeFractionJ(deltaX, deltaY, launcher);
                GameScreen.FireAimedShot(118, 1, X, Y, Mode, Leader);
                Bullets.StackItem(launcher);
            }
        }
        for (var index = 0; index < Bullets.CountOrDefault(); index++) {
            SteeringAgent shell = (SteeringAgent)Bullets.GetEntryAt(index);
            shell.CountAndAdvanceEighth();
            // On arrival X and Y move to the shell, so every splinter, effect 33 and the debris
            // start from the arrival point.
            if (shell.StepCount >= shell.Stage) {
                X = shell.PosX;
                Y = shell.PosY;
                for (int hitIndex = 0; hitIndex < LastCollision.CountDefault(); hitIndex++) {
                    Point3D hit = (Point3D)LastCollision.GetEntryAt(hitIndex);
                    if (hit != null) {
                        Actor3 victim = Actor3.Find(hit.Identifier, hit.Level);
                        if (victim != null) {
                            // Tolerance is reassigned right before each splinter is built, so
                            // every splinter gets its own roll.
                            Tolerance = 5 + TrigLookup.RandomWithSign(5);
                            SteeringAgent splinter = new SteeringAgent();
                            var splinterX = victim.PositionX - X;
                            var splinterY = victim.PositionY - victim.Size / 3 - Y;
                            splinter = ComputeFractionQ(splinterX, splinterY, splinter);
                            // Behavior ties the splinter to its victim; the Effects loop below
                            // uses it to apply state 1 to that actor.
                            splinter.Behavior = victim;
                            Effects.AddItemTail(splinter);
                        }
                    }
                }
                GameScreen.FireAimedShot(33, 0, X, Y, Mode, Leader);
                // Debris is added only while Effects holds fewer than 6 entries. The loop bound
                // reads Bullets, but only Effects grows inside the loop, and the shell is still in
                // Bullets here because it is removed afterwards.
                if (Effects.CountSafe() < 6) {
                    for (int extra = 0; extra < 7 - Bullets.CountNodes(); extra++) {
                        Tolerance = 3 + TrigLookup.RandomWithSign(0);
                        SteeringAgent debris = new SteeringAgent();
                        var debrisX = TrigLookup.RandomPositiveNonZeroB(59);
                        var debrisY = TrigLookup.RandomPositiveNonZeroB(-70);
                        debris = ComputeFractionL(debrisX, debrisY, debris);
                        Effects.EnlistItem(debris);
                    }
                }
                Bullets.RemoveFirstMatch(shell);
                index--;
            }
        }
        // A splinter acts once, at StepCount == Stage, and only if it carries a Behavior; the
        // debris above never sets one, so it only travels. Every entry is removed once StepCount
        // passes Stage + 1.
        for (int index = 0; index < Effects.SizeOrOne(); index++) {
            SteeringAgent effect = (SteeringAgent)Effects.ReadItemAt(index);
            effect.CountAndAdvanceTwelfth();
            if (effect.StepCount == effect.Stage && effect.Behavior != null) {
                GameScreen.FireAimedShot(1, 0, effect.PosX + TrigLookup.RandomPositiveNonZeroB(0), effect.PosY + TrigLookup.RandomPositiveNonZeroB(6), Mode, Leader);
                ApplyTargetState(1, effect.Behavior);
            }
            if (effect.StepCount > effect.Stage + 1) {
                Effects.EraseItem(effect);
                index--;
            }
        }
        // Unlike the other routines here, this one ends through OnKilled rather than OnReset.
        if (Ticks >= StepLimit && Effects.CountOrOne() == 0 && Bullets.CountPlusOne() == 0) {
            OnKilled();
        }
    }
    /// <summary>
    /// Per-tick routine for a wing burst, followed by four mirrored pairs of effects after
    /// StepLimit.
    /// </summary>
    public void UpdateBossPhase() {
        if (Ticks == 1) {
            // Each row is {horizontal offset, vertical offset, shot kind}. The kind is rolled once
            // at tick 1 and reused for both sides of the pair.
            Offsets = new int[][] {
                new int[] { 40, -60, TrigLookup.RandomWithSign(2, 4) },
                new int[] { 80, -25, TrigLookup.RandomWithSign(1, 3) },
                new int[] { 120, -60, TrigLookup.RandomWithSign(2, 4) },
                new int[] { 160, -25, TrigLookup.RandomWithSign(2, 4) }
            };
        }
        // The first ComputeFractionK result is discarded. Friction takes the sprite index for the
        // angle to (ClipLeft, ClipTop - Target2.Size - 50), measured from this actor. StepLimit
        // grows by 10 here, which delays every later stage that compares against it. The wings are
        // aimed 80 px to either side of ClipLeft at the same height.
        if (Ticks == 10 && !IsDead(3)) {
            var aimX = ClipLeft - X;
            var aimY = ClipTop - Target2.Size - Y - 50;
            ComputeFractionK(aimX, aimY, null);
            var angle = TrigLookup.ArcTangentQuadrant10(aimX, aimY);
            Friction = LookupSpriteIndexB(angle);
            StepLimit += 10;
            Tolerance = 14;
            RightWing = ComputeFractionK(ClipLeft + 80 - X, aimY, new SteeringAgent());
            LeftWing = ComputeFractionK(ClipLeft - 80 - X, aimY, new SteeringAgent());
            angle = TrigLookup.ArcTangentQuadrant10(ClipLeft + 80 - X, aimY);
            RightWingAngle = LookupSpriteIndexB(angle);
            angle = TrigLookup.ArcTangentQuadrant10(ClipLeft - 80 - X, aimY);
            LeftWingAngle = LookupSpriteIndexB(angle);
        }
        // The wings advance on ticks 11 through StepLimit - 1.
        if (Ticks > 10 && Ticks < StepLimit) {
            RightWing.CountAndAdvanceThird();
            LeftWing.CountAndAdvanceThird();
        }
        if (Ticks == 15) {
            SetRandomFlag(5, 5, 10, true);
            GameScreen.FireAimedShot(168, 1, X, Y, Mode, Leader);
            for (int index = 0; index < LastCollision.CountNullSafe(); index++) {
                Point3D hit = (Point3D)LastCollision.LookupAt(index);
                if (hit != null) {
                    Actor3 victim = Actor3.Find(hit.Identifier, hit.Level);
                    if (victim != null) {
                        GameScreen.FireAimedShot(183, 0, victim.PositionX, victim.PositionY - victim.Size / 3, Mode, Leader);
                        GameScreen.FireAimedShot(93, 2, victim.PositionX + TrigLookup.RandomPositiveNonZeroB(10), victim.PositionY - victim.Size + TrigLookup.RandomPositiveNonZeroB(10), Mode, Leader);
                    }
                }
            }
            // SpawnIndex, DeltaX and DeltaY are zeroed at tick 15, so the pair sequence after
            // StepLimit starts from row 0.
            SpawnIndex = 0;
            DeltaX = 0;
            DeltaY = 0;
        }
        if (Ticks == StepLimit) {
            GameScreen.FireAimedShot(183, 1, Leader.PositionX, Leader.PositionY - Leader.Size / 3, Mode, Leader);
        }
        // After StepLimit one row is used per odd tick. For example, with StepLimit 24 the rows go
        // out at ticks 25, 27, 29 and 31, and OnReset follows the fourth.
        if (Ticks <= StepLimit || Ticks % 2 != 1) {
            return;
        }
        // Row 0 gives effects at (X + 40, Y - 60) and (X - 40, Y - 60). SpawnIndex still advances
        // under low graphics, so the reset comes at the same tick.
        if (!GameClient.IsLowGraphics) {
            for (var side = 0; side < 2; side++) {
                GameScreen.FireAimedShot(168, Offsets[SpawnIndex][2], X + Offsets[SpawnIndex][0] * ((side == 0) ? 1 : (-1)), Y + Offsets[SpawnIndex][1], Mode, Leader);
            }
        }
        SpawnIndex++;
        if (SpawnIndex >= Offsets.Length) {
            OnReset();
        }
    }
    /// <summary>
    /// Entry step: sets Tolerance to 17 and StepLimit to 14, copies Target's facing into Mode, and
    /// derives anchorX from Score.
    /// </summary>
    public void StartStage() {
        Tolerance = 17;
        StepLimit = 14;
        Mode = Target.FacingDirection;
        Sprite = new TileSheet(75, 1);
        // anchorX lies 30 px per Score point from X. With Score 2 it is X + 60, and the agent
        // below is given that same 60 px horizontal offset.
        anchorX = X + 30 * Score;
        var offset = anchorX - X;
        Bullets.PushBack(ComputeFractionF(offset, 0, new SteeringAgent(), X, Y, ClipLeft, ClipTop));
        // The effect sits halfway to anchorX (15 px per Score point) and two thirds up Target. The
        // integer division runs first, so a Size of 50 gives 16 * 2 = 32, not 33.
        GameScreen.FireAimedShot(30, 0, X + 15 * Score, Target.PositionY - Target.Size / 3 * 2, 200, Mode, Leader);
    }
    /// <summary>
    /// Per-tick routine for a burst of four sparks, lingering flames and a late rain of effects.
    /// Here Bullets holds SpriteObject flames, while the other routines in this class cast Bullets
    /// entries to SteeringAgent.
    /// </summary>
    private void UpdateParticles() {
        // && binds tighter than ||, so the burst always fires at tick 10 and fires again at tick
        // 16 only for priority 237.
        if (Ticks == 10 || Ticks == 16 && Priority == 237) {
            // Positions are stored multiplied by 10. The corners sit 80 px left, 40 px above, 40
            // px below and 80 px right of this actor, and the map lookup divides by 10 again.
            for (int corner = 0; corner < 4; corner++) {
                SpriteObject particle = new SpriteObject();
                switch (corner) {
                case 0:
                    particle.X = (X - 80) * 10;
                    particle.Y = Y * 10;
                    particle.VelocityX = TrigLookup.RandomWithSign(30, 50);
                    particle.VelocityY = TrigLookup.RandomWithSign(30, 50);
                    break;
                case 1:
                    particle.X = X * 10;
                    particle.Y = (Y - 40) * 10;
                    particle.VelocityX = -TrigLookup.RandomWithSign(40, 60);
                    particle.VelocityY = TrigLookup.RandomWithSign(20, 40);
                    break;
                case 2:
                    particle.X = X * 10;
                    particle.Y = (Y + 40) * 10;
                    particle.VelocityX = TrigLookup.RandomWithSign(40, 60);
                    particle.VelocityY = -TrigLookup.RandomWithSign(25, 45);
                    break;
                case 3:
                    particle.X = (X + 80) * 10;
                    particle.Y = Y * 10;
                    particle.VelocityX = -TrigLookup.RandomWithSign(30, 50);
                    particle.VelocityY = -TrigLookup.RandomWithSign(30, 50);
                    break;
                }
                // With priority 237 the two bursts alternate Phase 1: corners 1 and 3 get it at
                // tick 10, corners 0 and 2 at tick 16.
                if (Priority == 237) {
                    if (corner % 2 == 1 && Ticks == 10 || corner % 2 == 0 && Ticks == 16) {
                        particle.Phase = 1;
                    }
                }
                particle.MaxAge = 22;
                Effects.PushBack(particle);
            }
            if (SoundEnabled) {
                AudioManager.PlayEffectSlotShifted(38, AudioManager.MusicVolume);
            }
        }
        if (Ticks == StepLimit - 5) {
            ApplyTargetState(2, Target2);
            GameScreen.FireAimedShot(112, 0, X, Y + 10, Mode, Leader);
        }
        // OnReset does not end this call; the flame, spark and rain steps below still run this
        // tick.
        if (Ticks >= StepLimit && Bullets.CountNullSafe() == 0) {
            OnReset();
        }
        for (var index = 0; index < Bullets.CountNullSafe(); index++) {
            SpriteObject flame = (SpriteObject)Bullets.LookupAt(index);
            flame.Age++;
            // A flame lasts twice the column count of Icon; with 4 columns it is removed at age 8.
            if (flame.Age >= Icon.Columns * 2) {
                Bullets.UnlinkItem(flame);
                index--;
            }
        }
        for (int index = 0; index < Effects.CountNullSafe(); index++) {
            SpriteObject spark = (SpriteObject)Effects.LookupAt(index);
            spark.MoveByVelocity();
            // When a spark's Age is a multiple of 5, its map cell is read, and cell values 0 or 2
            // get effect 63.
            if (spark.Age % 5 == 0) {
                var tile = GameClient.Map.GetCellValue(spark.X / 10, spark.Y / 10);
                if (tile == 0 || tile == 2) {
                    GameScreen.FireAimedShot(63, 0, spark.X / 10, spark.Y / 10, Mode, Leader);
                }
            }
            if (spark.Age >= spark.MaxAge) {
                Effects.UnlinkItem(spark);
                index--;
            }
        }
        if (Ticks == 16 && SoundEnabled) {
            AudioManager.PlayEffectSlotShifted(37, AudioManager.MusicVolume);
        }
        if (Ticks <= 16) {
            return;
        }
        // After tick 16 anchorY falls by 120 per tick and clamps at 0; for example, 300 becomes
        // 180, 60, then 0. The rain below waits until it reaches 0.
        if (anchorY > 0) {
            anchorY -= 120;
            if (anchorY < 0) {
                anchorY = 0;
            }
        }
        if (anchorY == 0 && Ticks < StepLimit) {
            GameScreen.FireAimedShot(108, 6, X, Y - TrigLookup.RandomWithSign(240), Mode, Leader);
            if (TrigLookup.RandomWithSign(2) == 0) {
                SpriteObject ember = new SpriteObject(X + TrigLookup.RandomPositiveNonZeroB(20), Y + 5 + TrigLookup.RandomPositiveNonZeroB(10));
                Bullets.PushBack(ember);
            }
            // Every fourth tick also sets TileMap.PendingEffect to 105 alongside effect 110.
            if (Ticks % 4 == 0) {
                TileMap.PendingEffect = 105;
                GameScreen.FireAimedShot(110, 0, X + TrigLookup.RandomPositiveNonZeroB(15), Y + 5 + TrigLookup.RandomPositiveNonZeroB(5), Mode, Leader);
            }
        }
    }
    /// <summary>
    /// Per-tick three-hit combo at ticks 5, 10 and 15. Each hit plays sound slot 7, changes
    /// Target2's state and fires an effect on each side that is still alive; the routine resets
    /// from StepLimit on.
    /// </summary>
    public void UpdateCharge() {
        var lift = 5;
        if (Ticks == 5) {
            if (SoundEnabled) {
                AudioManager.PlayEffectSlotShifted(7, AudioManager.MusicVolume);
            }
            var sideOffset = 20;
            if (Mode == 0) {
                sideOffset = -20;
            }
            ApplyTargetState(0, Target2);
            if (!IsDead(2)) {
                GameScreen.FireAimedShot(10, 0, Target2.PositionX, Target2.PositionY - Target2.Size / 2, Mode, Leader);
                GameScreen.FireAimedShot(93, 0, Target2.PositionX, Target2.PositionY - Target2.Size / 2, Mode, Leader);
            }
            if (!IsDead(1)) {
                // This effect is placed from this actor's X but at Target's height.
                GameScreen.FireAimedShot(16, 1, X + sideOffset, Target.PositionY - Target.Size / 2 - 10 + lift, Mode, Leader);
            }
        }
        // The middle hit reaches 30 px out instead of 20, uses kind 2 and drops the -10, so its
        // effect sits 10 px lower.
        if (Ticks == 10) {
            if (SoundEnabled) {
                AudioManager.PlayEffectSlotShifted(7, AudioManager.MusicVolume);
            }
            var wideOffset = 30;
            if (Mode == 0) {
                wideOffset = -30;
            }
            ApplyTargetState(0, Target2);
            if (!IsDead(2)) {
                GameScreen.FireAimedShot(10, 0, Target2.PositionX, Target2.PositionY - Target2.Size / 2, Mode, Leader);
                GameScreen.FireAimedShot(93, 0, Target2.PositionX, Target2.PositionY - Target2.Size / 2, Mode, Leader);
            }
            if (!IsDead(1)) {
                GameScreen.FireAimedShot(16, 2, X + wideOffset, Target.PositionY - Target.Size / 2 + lift, Mode, Leader);
            }
        }
        if (Ticks == 15) {
            if (SoundEnabled) {
                AudioManager.PlayEffectSlotShifted(7, AudioManager.MusicVolume);
            }
            var finalOffset = 20;
            if (Mode == 0) {
                finalOffset = -20;
            }
            // The last hit applies state 1 instead of 0 and uses effect 19 on Target2 in place of
            // effect 10.
            ApplyTargetState(1, Target2);
            if (!IsDead(2)) {
                GameScreen.FireAimedShot(19, 0, Target2.PositionX, Target2.PositionY - Target2.Size / 2, Mode, Leader);
                GameScreen.FireAimedShot(93, 0, Target2.PositionX, Target2.PositionY - Target2.Size / 2, Mode, Leader);
            }
            if (!IsDead(1)) {
                GameScreen.FireAimedShot(16, 1, X + finalOffset, Target.PositionY - Target.Size / 2 - 10 + lift, Mode, Leader);
            }
        }
        if (Ticks >= StepLimit) {
            OnReset();
        }
    }
}
