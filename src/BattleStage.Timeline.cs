public partial class BattleStage : ActorBase2 {
    /// <summary>
    /// Advances one frame of a bounce-and-strike sequence on Target2 and returns early once Ticks
    /// reaches StepLimit or IsDead(3) holds. Before OnReset it zeroes Target's push, height and
    /// lift, but only when IsDead(1) is false, so a dead Target is left alone.
    /// </summary>
    public void RunStageFrame() {
        if (Ticks >= StepLimit || IsDead(3)) {
            if (!IsDead(1)) {
                Target.VelocityX = 0;
                Target.Height = 0;
                Target.IsLifted = false;
            }
            OnReset();
            return;
        }
        int offset;
        // Each bullet agent advances once per frame. At StepCount == Stage + 1 it turns straight
        // up at -4, and once StepCount passes Stage + 7 it is removed. After a removal the index
        // is decremented so the loop stays on the same index.
        for (int i = 0; i < Bullets.CountNullSafe(); i++) {
            SteeringAgent agent = (SteeringAgent)Bullets.LookupAt(i);
            agent.CountAndAdvanceThird();
            if (agent.StepCount == agent.Stage + 1) {
                agent.VelocityX = 0;
                agent.VelocityY = -4;
            }
            if (agent.StepCount > agent.Stage + 7) {
                Bullets.UnlinkItem(agent);
                i--;
            }
        }
        // Lowers the second tick 8/12 shot by 5 pixels; after the -10 in its Y, the net lift is 5.
        offset = 5;
        // Over ticks 1 to 6 Target2 rises by 12+10+8+6+4+2 = 42, because BounceSpeed starts at 12
        // on tick 1 and drops by 2 after each step.
        if (Ticks <= 14) {
            if (Ticks == 1) {
                BounceSpeed = 12;
            }
            if (Ticks >= 1 && Ticks <= 6) {
                Target2.Height += BounceSpeed;
                BounceSpeed -= 2;
            }
            // From tick 7 to 14 Target is snapped to Target2's row, its push is stopped, and the
            // two heights are held at 40 and 45. Every tick from 2 to 14 applies state -1 to
            // Target2; tick 1 does not.
            if (Ticks > 6) {
                BounceSpeed = 0;
                ApplyTargetState(-1, Target2);
                Target.PositionY = Target2.PositionY;
                Target.VelocityX = 0;
                Target.Height = 40;
                Target2.Height = 45;
            } else if (Ticks == 4) {
                ApplyTargetState(-1, Target2);
            } else if (Ticks >= 2) {
                ApplyTargetState(-1, Target2);
            }
        }
        // Two strike beats. The side offset puts the second shot 20 pixels to the right of Target,
        // or 20 to the left when Mode is 0.
        if (Ticks == 8 || Ticks == 12) {
            if (SoundEnabled) {
                AudioManager.PlayEffectSlotShifted(7, AudioManager.MusicVolume);
            }
            SetRandomFlag(5, 5, 10, true);
            ApplyTargetState(1, Target2);
            int sideOffset = 20;
            if (Mode == 0) {
                sideOffset = -20;
            }
            GameScreen.FireAimedShot(10, 0, Target2.PositionX, Target2.PositionY - Target2.Height - Target2.Size / 2, Mode, Leader);
            GameScreen.FireAimedShot(108, 2, Target.PositionX + sideOffset, Target.PositionY - Target.Height - Target.Size / 2 - 10 + offset, Mode, Leader);
        }
        // On the first tick one agent is seeded at Target2's position. Its vector has no X part
        // and runs from the stage's Y to Target2's Y.
        if (Ticks == 1) {
            int deltaX = 0;
            int deltaY = Target2.PositionY - Y;
            SteeringAgent agent = new SteeringAgent();
            agent = ComputeFractionK(deltaX, deltaY, agent);
            agent.PosX = Target2.PositionX;
            agent.PosY = Target2.PositionY;
            Bullets.PushBack(agent);
            int shotOffset = Mode == 0 ? 5 : -5;
            GameScreen.FireAimedShot(170, 0, Target.PositionX + shotOffset, Target.PositionY + 22, Mode, Leader);
        }
        // Staggers the effects: effect i starts moving only after tick 8 + 4i. For example, effect
        // 0 moves from tick 9 and effect 1 from tick 13.
        for (int i = 0; i < Effects.CountNullSafe(); i++) {
            if (Ticks > 8 + i * 4) {
                ((SteeringAgent)Effects.LookupAt(i)).CountAndAdvanceThird();
            }
        }
    }
    /// <summary>
    /// Two hit cues, on ticks 2 and 6, each at a random point near ClipLeft/ClipTop. Only the tick
    /// 2 cue plays a sound.
    /// </summary>
    public void PlayPhaseCue() {
        if (Ticks == 2) {
            PlaySound(7);
            GameScreen.FireAimedShot(1, 0, ClipLeft + TrigLookup.RandomPositiveNonZeroB(10), ClipTop + TrigLookup.RandomPositiveNonZeroB(10), Mode, Leader);
            ApplyTargetState(0, Target2);
        }
        if (Ticks == 6) {
            GameScreen.FireAimedShot(1, 0, ClipLeft + TrigLookup.RandomPositiveNonZeroB(10), ClipTop + TrigLookup.RandomPositiveNonZeroB(10), Mode, Leader);
            ApplyTargetState(0, Target2);
        }
        if (Ticks >= StepLimit) {
            OnReset();
        }
    }
    /// <summary>
    /// Sets a 32-tick limit and moves the stage up 5 pixels before firing. anchorX is mirrored to
    /// +30 when Mode is 2.
    /// </summary>
    public void EnterPhaseOne() {
        StepLimit = 32;
        Sprite = new TileSheet(144, 37, 55);
        anchorX = -30;
        if (Mode == 2) {
            anchorX = 30;
        }
        Y -= 5;
        GameScreen.FireAimedShot(30, 0, X, Y, 300, Mode, Leader);
    }
    /// <summary>
    /// The stage is moved 6 pixels up and 30 pixels sideways before the agent's vector to
    /// ClipLeft/ClipTop is computed, so the vector starts from the moved position. Target's
    /// position is then saved in SavedX/SavedY.
    /// </summary>
    public void StartDescent() {
        Sprite = new TileSheet(53, 9, 9);
        Shadow = new TileSheet(183, 20, 54);
        Tolerance = 24;
        StepLimit = 16;
        Y -= 6;
        if (Mode == 0) {
            X -= 30;
        } else {
            X += 30;
        }
        int deltaX = ClipLeft - X;
        int deltaY = ClipTop - Y;
        SteeringAgent agent = new SteeringAgent();
        agent = ComputeFractionK(deltaX, deltaY, agent);
        agent.Phase = 1;
        GameScreen.FireAimedShot(1, 0, X, Y, Mode, Leader);
        Bullets.PushBack(agent);
        SavedX = Target.PositionX;
        SavedY = Target.PositionY;
    }
    /// <summary>
    /// Lifts Target in a small hop while pushing it by DeltaX, then lands two hits on Target2, on
    /// ticks 16 and 26.
    /// </summary>
    public void ShowPhaseEffects() {
        if (Ticks >= StepLimit || IsDead(1)) {
            OnReset();
            return;
        }
        // The height climbs 0, 10, 20 on ticks 10 to 12 and falls 30, 20, 10 on ticks 13 to 15.
        // For example, tick 13 gives 10 * (16 - 13) = 30, the peak.
        if (Ticks >= 10 && Ticks <= 16) {
            if (Ticks < 13) {
                Target.Height = 10 * (Ticks - 10);
                Target.VelocityX = DeltaX;
            } else if (Ticks < 16) {
                Target.Height = 10 * (16 - Ticks);
                Target.VelocityX = DeltaX;
            }
            if (Ticks == 16) {
                if (!IsDead(2)) {
                    // Size / 3 * 2 divides before it multiplies. For example, Size 50 gives 16 * 2
                    // = 32, not 33.
                    GameScreen.FireAimedShot(25, 0, Target2.PositionX, Target2.PositionY - Target2.Size / 3 * 2 + 10, Mode, Leader);
                }
                Target.Height = 0;
                Target.VelocityX = 0;
                ApplyTargetState(1, Target2);
            }
        }
        if (Ticks == 18) {
            GameScreen.FireAimedShot(30, 0, X, Y + 10, 200, Mode, Leader);
        }
        // Second hit on Target2, 5 pixels lower than the tick 16 hit. Target is grounded again in
        // any case.
        if (Ticks == 26) {
            PlaySound(5);
            if (!IsDead(2)) {
                SetRandomFlag(2, 5, 10, false);
                GameScreen.FireAimedShot(25, 0, Target2.PositionX, Target2.PositionY - Target2.Size / 3 * 2 + 5, Mode, Leader);
            }
            Target.Height = 0;
            Target.VelocityX = 0;
            ApplyTargetState(1, Target2);
        }
    }
    /// <summary>
    /// OnReset here does not return, so the rest of the frame still runs on the reset call. The
    /// reset waits until every particle has expired.
    /// </summary>
    public void UpdateBulletsAndEnemies() {
        if (Ticks >= StepLimit && Effects.CountNullSafe() == 0) {
            OnReset();
        }
        if (Ticks == 1) {
            if (SoundEnabled) {
                AudioManager.PlayEffectSlotShifted(6, AudioManager.MusicVolume);
            }
            // The sign is the reverse of the later offsets: +15 when Mode is 0, otherwise -15.
            int sideOffset = -15;
            if (Mode == 0) {
                sideOffset = 15;
            }
            GameScreen.FireAimedShot(171, 0, X + sideOffset, Y, 450, Mode, Leader);
        }
        if (Ticks == 10) {
            if (SoundEnabled) {
                AudioManager.PlayEffectSlotShifted(5, AudioManager.MusicVolume);
            }
            SetRandomFlag(5, 5, 10, true);
            ApplyTargetState(2, Target2);
            int sideOffset = 28;
            if (Mode == 0) {
                sideOffset = -28;
            }
            if (!IsDead(2)) {
                GameScreen.FireAimedShot(8, 0, Target2.PositionX, Target2.PositionY - Target.Size / 2, Mode, Leader);
                GameScreen.FireAimedShot(108, 5, Target2.PositionX, Target2.PositionY - Target.Size / 2, Mode, Leader);
            }
            if (!IsDead(1)) {
                GameScreen.FireAimedShot(54, 5, Target.PositionX + sideOffset, Target.PositionY - Target.Height - Target.Size / 3 * 2 + 10, Mode, Leader);
            }
            GameScreen.FireAimedShot(119, 3, Target.PositionX + Score * 20, Target.PositionY - Target.Size / 2 + 2, Mode, Leader);
        }
        // A follow-up copy of the tick 10 shot on Target, with the second argument 6 instead of 5.
        if (Ticks == 14) {
            int sideOffset = 28;
            if (Mode == 0) {
                sideOffset = -28;
            }
            if (!IsDead(1)) {
                GameScreen.FireAimedShot(54, 6, Target.PositionX + sideOffset, Target.PositionY - Target.Height - Target.Size / 3 * 2 + 10, Mode, Leader);
            }
        }
        // Moves every particle and drops those whose Age has reached MaxAge, decrementing i after
        // each removal.
        for (int i = 0; i < Effects.CountNullSafe(); i++) {
            SpriteObject particle = (SpriteObject)Effects.LookupAt(i);
            particle.MoveByVelocity();
            if (particle.Age >= particle.MaxAge) {
                Effects.UnlinkItem(particle);
                i--;
            }
        }
        // Spawns a particle every third tick unless low graphics is on. The spawning stops at
        // StepLimit, so Effects can drain and the reset at the top can fire.
        if (Ticks < StepLimit && Ticks % 3 == 0 && !GameClient.IsLowGraphics) {
            SpriteObject particle = new SpriteObject();
            particle.X = X + TrigLookup.RandomPositiveNonZeroB(15);
            particle.Y = Y + 15 + TrigLookup.RandomPositiveNonZeroB(5);
            particle.VelocityX = TrigLookup.RandomPositiveNonZeroB(2);
            particle.VelocityY = -TrigLookup.RandomWithSign(1, 4);
            particle.MaxAge = TrigLookup.RandomWithSign(10, 14);
            Effects.PushBack(particle);
        }
    }
    /// <summary>
    /// Runs a lift-and-rain sequence. Target is frozen on tick 9, lifted on tick 11 and released on
    /// tick 18. On tick 15 one homing agent is spawned for each collision point.
    /// </summary>
    private void UpdateEntities() {
        for (int i = 0; i < Effects.CountNullSafe(); i++) {
            SpriteObject particle = (SpriteObject)Effects.LookupAt(i);
            particle.MoveByVelocity();
            if (particle.Age >= particle.MaxAge) {
                Effects.UnlinkItem(particle);
                i--;
            }
        }
        // Each agent leaves one short-lived trail particle per frame. When StepCount reaches Stage
        // it explodes with a sound and shot 18 at its position and is removed.
        for (int i = 0; i < Bullets.CountNullSafe(); i++) {
            SteeringAgent agent = (SteeringAgent)Bullets.LookupAt(i);
            agent.CountAndAdvanceThird();
            SpriteObject trail = new SpriteObject();
            trail.X = agent.PosX;
            trail.Y = agent.PosY;
            trail.VelocityX = 0;
            trail.VelocityY = -TrigLookup.RandomWithSign(1, 3);
            trail.MaxAge = TrigLookup.RandomWithSign(3, 6);
            Effects.PushBack(trail);
            if (agent.StepCount >= agent.Stage) {
                PlaySound(5);
                SetRandomFlag(5, 5, 10, false);
                GameScreen.FireAimedShot(18, 0, agent.PosX, agent.PosY, Mode, Leader);
                Bullets.UnlinkItem(agent);
                i--;
            }
        }
        // During the first 7 ticks an extra particle is added on each frame where
        // RandomWithSign(4) returns 0.
        if (Ticks <= 7 && TrigLookup.RandomWithSign(4) == 0) {
            SpriteObject particle = new SpriteObject();
            particle.X = X + TrigLookup.RandomPositiveNonZeroB(15);
            particle.Y = Y + TrigLookup.RandomWithSign(20);
            particle.VelocityX = TrigLookup.RandomPositiveNonZeroB(3);
            particle.VelocityY = -TrigLookup.RandomWithSign(3, 7);
            particle.MaxAge = TrigLookup.RandomWithSign(6, 10);
            Effects.PushBack(particle);
        }
        if (Ticks == 9 && !IsDead(1)) {
            Target.CanAct = false;
        }
        if (Ticks == 11) {
            PlaySound(3);
            if (!IsDead(1)) {
                Target.IsLifted = true;
            }
        }
        if (Ticks == 15) {
            // All agents drop from about 160 pixels above the stage. deltaX reduces to jitterX,
            // because victim.PositionX cancels out.
            int startY = Y - 160 + TrigLookup.RandomPositiveNonZeroB(20);
            for (int i = 0; i < LastCollision.CountNullSafe(); i++) {
                Point3D point = (Point3D)LastCollision.LookupAt(i);
                if (point != null) {
                    Actor3 victim = Actor3.Find(point.Identifier, point.Level);
                    if (victim != null) {
                        SteeringAgent agent = new SteeringAgent();
                        int jitterX = TrigLookup.RandomPositiveNonZeroB(15);
                        int jitterY = TrigLookup.RandomPositiveNonZeroB(10);
                        int deltaX = victim.PositionX + jitterX - victim.PositionX;
                        int deltaY = victim.PositionY + jitterY - startY;
                        agent = ComputeFractionF(deltaX, deltaY, agent, victim.PositionX, startY, victim.PositionX + jitterX, victim.PositionY + jitterY);
                        Bullets.PushBack(agent);
                    }
                }
            }
        }
        if (Ticks == 18 && !IsDead(1)) {
            Target.Height = 0;
            Target.IsLifted = false;
            Target.CanAct = true;
        }
        // Resets only after the tick limit is reached and both the agents and the particles are
        // gone.
        if (Ticks >= StepLimit && Bullets.CountNullSafe() == 0 && Effects.CountNullSafe() == 0) {
            OnReset();
        }
    }
    /// <summary>
    /// Returns the index of the first sample equal to 1058 and fires shot 20 at the actor's
    /// mid-height, using the actor's NextState as the mode. Returns -1 if point, actor or other is
    /// null, or if nothing matches.
    /// </summary>
    public static int FindTileCodeIndex(Point3D point, Actor3 actor, Actor3 other, Actor3 owner) {
        if (point == null || actor == null || other == null) {
            return -1;
        }
        for (int i = 0; i < point.Samples.Length; i++) {
            if (point.Samples[i] == 1058) {
                GameScreen.FireAimedShot(20, 0, actor.PositionX, actor.PositionY - actor.Size / 2, (sbyte)actor.NextState, owner);
                return i;
            }
        }
        return -1;
    }
    /// <summary>
    /// Ticks come from wall-clock time. Elapsed milliseconds are clamped to 0 to 100 and one tick
    /// is added per 42 ms. For example, a 100 ms gap with an empty counter adds 2 ticks and leaves
    /// 16.
    /// </summary>
    private void AdvanceTimeline() {
        RunPendingInits();
        long now = RuntimeUtils.UnixTimeMilliseconds();
        long elapsed = now - SpawnTicks;
        if (elapsed < 0L) {
            elapsed = 0L;
        }
        if (elapsed > 100L) {
            elapsed = 100L;
        }
        SpawnTicks = now;
        int previousTicks = Ticks;
        FrameCounter2 += (int)elapsed;
        while (FrameCounter2 >= 42) {
            FrameCounter2 -= 42;
            Ticks++;
        }
        // Aborts the whole sequence through ResetTargets if Target is destroyed, out of hit points
        // or hidden.
        if (Target != null) {
            if (Target.IsDestroyed || Target.HitPoints <= 0 || Target.IsHidden) {
                ResetTargets();
                return;
            }
        }
        // Through tick 35 the landing point follows FirstAnchor, as long as that actor is still
        // alive and visible.
        if (FirstAnchor != null && !FirstAnchor.IsDestroyed && !FirstAnchor.IsHidden && FirstAnchor.HitPoints > 0 && Ticks <= 35) {
            TargetX = FirstAnchor.PositionX;
            TargetY = FirstAnchor.PositionY;
        }
        int direction = NextStateIsRight() ? 1 : -1;
        int sideX = CenterX + direction * 45;
        if (Target != null) {
            if (Ticks <= 6) {
                Target.PositionX = CenterX;
                Target.PositionY = CenterY;
                Target.Height = 0;
                Target.IsLifted = false;
            } else if (Ticks <= 14) {
                int step = Ticks - 6;
                Target.PositionX = CenterX + direction * 45 * step / 8;
                Target.PositionY = CenterY;
                Target.Height = 135 * step / 8;
                Target.IsLifted = false;
            } else if (Ticks <= 28) {
                Target.PositionX = sideX;
                Target.PositionY = CenterY;
                Target.Height = 135;
                Target.IsLifted = true;
            } else if (Ticks <= 39) {
                int step = Ticks - 28;
                Target.PositionX = sideX + (TargetX - sideX) * step / 11;
                Target.PositionY = TargetY;
                Target.Height = 135 * (11 - step) / 11;
                Target.IsLifted = false;
            } else if (Ticks <= 54) {
                Target.PositionX = TargetX;
                Target.PositionY = TargetY;
                Target.Height = 0;
                Target.IsLifted = false;
            } else if (Ticks <= 67) {
                int step = Ticks - 54;
                Target.PositionX = TargetX + direction * 30 * step / 13;
                Target.PositionY = TargetY;
                Target.Height = 0;
                Target.IsLifted = false;
                Target.NextState = (sbyte)(direction == 1 ? 0 : 2);
                Target.CurrentState = Target.NextState;
            } else {
                Target.NextState = (sbyte)(direction == 1 ? 2 : 0);
                Target.CurrentState = Target.NextState;
            }
        }
        // Compares with previousTicks so the landing quake fires once even when a frame jumps past
        // 40, for example from 39 to 41.
        if (previousTicks < 40 && Ticks >= 40) {
            PlaySound(18);
            PlaySound(51);
            TileMap.ShakeTicks = 16;
            if (LastCollision != null) {
                for (int i = 0; i < LastCollision.CountNullSafe(); i++) {
                    Point3D point = (Point3D)LastCollision.LookupAt(i);
                    if (point != null) {
                        Actor3 victim = Actor3.Find(point.Identifier, point.Level);
                        if (victim != null && !victim.IsDestroyed && victim.HitPoints > 0 && !victim.IsHidden) {
                            ApplyTargetState(2, victim);
                        }
                    }
                }
            }
        }
        // Unpauses the player only when the carried Target is the player.
        if (Ticks >= 68 && Target == GameScreen.Player) {
            Actor.IsPaused = false;
        }
        if (Ticks >= StepLimit) {
            ResetTargets();
        }
    }
    private bool NextStateIsRight() {
        return Mode == 2;
    }
    /// <summary>
    /// Moves each shot first and then bends it upward, by 1 per frame through Age 10 and by 2 after
    /// that. At exactly Age 10 it strikes Target2 if IsDead(2) is false.
    /// </summary>
    private void UpdateEnemyShots() {
        for (int i = 0; i < Bullets.CountNullSafe(); i++) {
            SpriteObject shot = (SpriteObject)Bullets.LookupAt(i);
            shot.MoveByVelocity();
            if (shot.Age > 10) {
                shot.VelocityY -= 2;
            } else {
                shot.VelocityY--;
            }
            if (shot.Age == 10 && !IsDead(2)) {
                GameScreen.FireAimedShot(123, 0, Target2.PositionX, Target2.PositionY - Target2.Size / 2, Mode, Leader);
                ApplyTargetState(2, Target2);
            }
            if (shot.Age >= shot.MaxAge) {
                Bullets.UnlinkItem(shot);
                i--;
            }
        }
        // Aims at Target2's mid-height, or at ClipLeft/ClipTop when Target2 is dead. The start
        // offset of 240 * Score is ten times the per-step velocity, which lines up with the Age 10
        // strike. Size carries Mode.
        if (Ticks == 10) {
            SpriteObject shot = new SpriteObject();
            int aimX = ClipLeft;
            int aimY = ClipTop;
            if (!IsDead(2)) {
                aimX = Target2.PositionX;
                aimY = Target2.PositionY - Target2.Size / 2;
            }
            shot.X = aimX - Score * 240;
            shot.VelocityX = 24 * Score;
            shot.Y = aimY - 55;
            shot.VelocityY = 9;
            shot.Size = Mode;
            shot.MaxAge = 20;
            Bullets.PushBack(shot);
        }
        if (Ticks >= StepLimit && Bullets.CountNullSafe() == 0) {
            OnReset();
        }
    }
    /// <summary>
    /// The stage sprite is drawn only through tick StepLimit. Each shot is drawn with its Age as
    /// the frame index.
    /// </summary>
    private void DrawSprites4(CustomGuiRenderer renderer) {
        if (Ticks <= StepLimit) {
            Sprite.DrawTop(0, X, Y, 0, 3, renderer);
        }
        for (int i = 0; i < Bullets.CountNullSafe(); i++) {
            SpriteObject shot = (SpriteObject)Bullets.LookupAt(i);
            Sprite.DrawTop(shot.Age, shot.X, shot.Y, 0, 3, renderer);
        }
    }
    /// <summary>
    /// Pushes Target by VelocityX for ticks 0 and 1, pulls it back for ticks 2 to 4, then stops it.
    /// </summary>
    public void UpdateScrolling2() {
        if (!IsDead(1)) {
            if (Ticks < 2) {
                Target.VelocityX = VelocityX;
            } else if (Ticks < 5) {
                Target.VelocityX = -VelocityX;
            } else {
                Target.VelocityX = 0;
            }
        }
        // The impact lands on tick StepLimit. When Priority is 144 it uses shot 11 with a tighter
        // spread and also applies state 0 to Target2.
        if (Ticks == StepLimit) {
            if (!IsDead(1)) {
                Target.VelocityX = 0;
            }
            if (Priority == 144) {
                GameScreen.FireAimedShot(11, 0, ClipLeft + TrigLookup.RandomPositiveNonZeroB(5), ClipTop + TrigLookup.RandomPositiveNonZeroB(10), Mode, Leader);
                ApplyTargetState(0, Target2);
            } else {
                GameScreen.FireAimedShot(1, 0, ClipLeft + TrigLookup.RandomPositiveNonZeroB(15), ClipTop + TrigLookup.RandomPositiveNonZeroB(15), Mode, Leader);
            }
            if (StepLimit >= 4) {
                if (!IsDead(1)) {
                    Target.VelocityX = 0;
                }
                OnReset();
            }
        }
        // Limits below 4 still wait for the push-back to finish. For example, StepLimit 2 hits on
        // tick 2 and resets on tick 4.
        if (StepLimit < 4 && Ticks == 4) {
            if (!IsDead(1)) {
                Target.VelocityX = 0;
            }
            OnReset();
        }
    }
    /// <summary>
    /// Sets a 50-tick, tolerance-12 stage and aligns the stage's Y with Target. Target must not be
    /// null here.
    /// </summary>
    public void ConfigureStage() {
        StepLimit = 50;
        Tolerance = 12;
        Sprite = new TileSheet(88, 32, 70);
        Y = Target.PositionY;
    }
}
