public partial class BattleStage : ActorBase2
{
    /// <summary>
    /// Per-tick update for one attack variant. It ends at StepLimit, sets up an aimed strike at
    /// tick 15, and applies the hit to Target2 shortly before the limit. The hit tick depends on
    /// Priority.
    /// </summary>
    private void ProcessPhase()
    {
        // This is checked first so that once the limit is reached, OnReset runs and no later
        // branch fires on that tick.
        if (Ticks >= StepLimit)
        {
            OnReset();
            return;
        }
        if (Ticks == 15)
        {
            if (SoundEnabled)
            {
                AudioManager.PlayEffectSlotShifted(23, AudioManager.MusicVolume);
            }
            // The Clip fields hold Target2's centre point: its X position, and its Y raised by
            // half its Size. The direction signs below are computed against this point, and
            // SpawnAimedProjectile later aims at it too.
            ClipLeft = Target2.PositionX;
            ClipTop = Target2.PositionY - Target2.Size / 2;
            // The origin moves 6 up and 30 sideways: left when Mode is 0, right for any other
            // Mode. ConfigureBigAttack applies the same shift.
            Y -= 6;
            if (Mode == 0)
            {
                X -= 30;
            }
            else
            {
                X += 30;
            }
            // Only the signs depend on where the target centre lies relative to the shifted
            // origin; the sizes stay 12 and 2. For example, a centre at X=200 with the origin at
            // X=150 gives DeltaX = 12.
            if (ClipLeft > X)
            {
                DeltaX = 12;
            }
            else
            {
                DeltaX = -12;
            }
            if (ClipTop > Y)
            {
                DeltaY = 2;
            }
            else
            {
                DeltaY = -2;
            }
            SetSideStateRight();
            GameScreen.FireAimedShot(57, 0, X, Y, Mode, Leader);
            SetRandomFlag(5, 5, 10, true);
        }
        // For Priority 225, and only outside low-graphics mode, an extra effect 140 is fired 40
        // below Y on every tick from 16 up to StepLimit-1.
        if (Ticks > 15 && Ticks < StepLimit)
        {
            if (Priority == 225)
            {
                if (!GameClient.IsLowGraphics)
                {
                    GameScreen.FireAimedShot(140, 0, X, Y + 40, Mode, Leader);
                }
            }
        }
        // Because && binds tighter than ||, this reads (Priority != 225 && Ticks == StepLimit-10)
        // || (Priority == 225 && Ticks == StepLimit-16). With the StepLimit of 40 that
        // InitializeByStage sets for 225, the hit lands at tick 24; any other priority with
        // StepLimit 34 hits at tick 24 as well.
        if (Priority != 225 && Ticks == StepLimit - 10 || (Priority == 225 && Ticks == StepLimit - 16))
        {
            ApplyTargetState(2, Target2);
            if (!IsDead(2))
            {
                // Effect 4 is scattered from Target2's centre by a random value from
                // RandomPositiveNonZeroB(12) on each axis, while effect 108 is placed exactly on
                // the centre.
                int spread = 12;
                GameScreen.FireAimedShot(4, 2, Target2.PositionX + TrigLookup.RandomPositiveNonZeroB(spread), Target2.PositionY - Target2.Size / 2 + TrigLookup.RandomPositiveNonZeroB(spread), Mode, Leader);
                GameScreen.FireAimedShot(108, 7, Target2.PositionX, Target2.PositionY - Target2.Size / 2, Mode, Leader);
            }
        }
    }
    /// <summary>
    /// At tick 4 this applies state 2 to each actor recorded in LastCollision and fires effect 42
    /// on it. The phase resets once StepLimit is reached.
    /// </summary>
    private void SpawnPhaseEffects()
    {
        if (Ticks == 4)
        {
            // DeltaX scales with Score, so Score 3 gives 24.
            DeltaX = Score * 8;
            // Null entries are skipped, as are points whose Identifier and Level no longer resolve
            // through Actor3.Find.
            for (int i = 0; i < LastCollision.CountNullSafe(); i++)
            {
                Point3D point = (Point3D)LastCollision.LookupAt(i);
                if (point == null)
                {
                    continue;
                }
                Actor3 actor = Actor3.Find(point.Identifier, point.Level);
                if (actor != null)
                {
                    ApplyTargetState(2, actor);
                    // Unlike the other shots, this one passes the hit actor in place of Leader as
                    // its last argument.
                    GameScreen.FireAimedShot(42, 0, actor.PositionX, actor.PositionY, Mode, actor);
                }
            }
        }
        if (Ticks >= StepLimit)
        {
            OnReset();
        }
    }
    /// <summary>
    /// Multi-hit sequence. Target dashes between ticks 6 and 14. From tick 12, one SteeringAgent is
    /// launched every third tick toward the next actor in LastCollision, and each agent applies
    /// state 1 when it arrives. The sequence ends at StepLimit or when side 1 dies.
    /// </summary>
    public void UpdateAttack2()
    {
        // On ending, every agent still in Bullets fires effect 64 and applies state 1 to its
        // actor, whether or not it has arrived.
        if (Ticks >= StepLimit || IsDead(1))
        {
            if (SoundEnabled)
            {
                AudioManager.PlayEffectSlotShifted(9, AudioManager.MusicVolume);
            }
            SetRandomFlag(10, 5, 10, true);
            for (int i = 0; i < Bullets.CountNullSafe(); i++)
            {
                SteeringAgent agent = (SteeringAgent)Bullets.LookupAt(i);
                GameScreen.FireAimedShot(64, 3, agent.PosX, agent.PosY - agent.Behavior.Size / 2, Mode, Leader);
                ApplyTargetState(1, agent.Behavior);
            }
            OnReset();
            return;
        }
        // anchorX moves by DeltaX every tick, including the ticks before 6, which use whatever
        // DeltaX already held.
        anchorX += DeltaX;
        // Tick 6 sets the dash speed to 8, or -8 when Mode is 0, and copies it to Target so both
        // move together; tick 14 sets both to zero.
        if (Ticks == 6)
        {
            DeltaX = 8;
            if (Mode == 0)
            {
                DeltaX = -8;
            }
            Target.DeltaX = DeltaX;
        }
        if (Ticks == 10 && !GameClient.IsLowGraphics)
        {
            GameScreen.FireAimedShot(137, 2, Target.PositionX, Target.PositionY + 10, Mode, Leader);
        }
        // IsBusy is set at ticks 12 and 14 and cleared only at tick 26, so Target stays busy
        // through the repositioning at tick 24.
        if (Ticks == 12)
        {
            Target.IsBusy = true;
        }
        if (Ticks == 14)
        {
            DeltaX = 0;
            Target.DeltaX = DeltaX;
            Target.IsBusy = true;
        }
        if (Ticks == 20)
        {
            for (int i = 0; i < LastCollision.CountNullSafe(); i++)
            {
                Point3D point = (Point3D)LastCollision.LookupAt(i);
                if (point == null)
                {
                    continue;
                }
                Actor3 actor = Actor3.Find(point.Identifier, point.Level);
                if (actor != null)
                {
                    GameScreen.FireAimedShot(108, 1, actor.PositionX, actor.PositionY - actor.Size / 2, Mode, Leader);
                }
            }
        }
        // SpawnIndex steps through LastCollision one entry per launch. With four entries, launches
        // happen at ticks 12, 15, 18 and 21. A null or unresolved entry still uses up its turn.
        if (Ticks >= 10 && Ticks % 3 == 0 && SpawnIndex < LastCollision.CountNullSafe())
        {
            Point3D point = (Point3D)LastCollision.LookupAt(SpawnIndex);
            SpawnIndex++;
            if (point != null)
            {
                Actor3 actor = Actor3.Find(point.Identifier, point.Level);
                if (actor != null)
                {
                    SteeringAgent agent = new SteeringAgent();
                    // The agent starts at Target's height while side 1 is alive, and otherwise at
                    // this object's own Y.
                    int startY = Y;
                    if (!IsDead(1))
                    {
                        startY = Target.PositionY;
                    }
                    int offsetX = actor.PositionX - X;
                    int offsetY = actor.PositionY - startY;
                    // The instance returned by ComputeFractionF is the one that is stored; it
                    // takes both the offsets and the start and end points.
                    agent = ComputeFractionF(offsetX, offsetY, agent, X, startY, actor.PositionX, actor.PositionY);
                    agent.Behavior = actor;
                    Bullets.PushBack(agent);
                }
            }
        }
        // Each agent counts its steps. On the exact arrival step (StepCount == Stage) it applies
        // state 1, stops and snaps onto its actor. On every later step it shakes the actor
        // vertically, and for Stage+1 through Stage+3 it also applies state -1. Agents are not
        // removed here.
        for (int i = 0; i < Bullets.CountNullSafe(); i++)
        {
            SteeringAgent agent = (SteeringAgent)Bullets.LookupAt(i);
            agent.CountAndAdvanceThird();
            if (agent.StepCount == agent.Stage)
            {
                ApplyTargetState(1, agent.Behavior);
                agent.VelocityX = 0;
                agent.VelocityY = 0;
                agent.PosX = agent.Behavior.PositionX;
                agent.PosY = agent.Behavior.PositionY;
            }
            if (agent.StepCount <= agent.Stage)
            {
                continue;
            }
            agent.Behavior.ShakeOffsetY = TrigLookup.RandomWithSign(20, 30);
            if (agent.StepCount < agent.Stage + 4)
            {
                ApplyTargetState(-1, agent.Behavior);
            }
        }
        // At tick 24 the direction flips, Target returns to SavedX/SavedY, and X, Y and the
        // anchors are rebuilt from that spot. For example, Target at (100,200) with Size 40 and
        // Mode 0 gives anchorX 85, anchorY 178, X 85 and Y 175. With Mode 2, X becomes 115 and
        // anchorX becomes 37.
        if (Ticks == 24)
        {
            ToggleDirection();
            Target.Mode = Mode;
            Target.PositionX = SavedX;
            Target.PositionY = SavedY;
            X = Target.PositionX;
            Y = Target.PositionY - Target.Size / 2;
            anchorX = X - 15;
            anchorY = Target.PositionY - 22;
            int shift = -15;
            if (Mode == 2)
            {
                shift = 15;
                anchorX = X - 63;
            }
            X += shift;
            Y -= 5;
        }
        if (Ticks == 26)
        {
            Target.IsBusy = false;
        }
    }
    /// <summary>
    /// Sets timing and sheets by Priority. Values 193, 225 and 302 use the four-entry path 0,1,2,1,
    /// and every other value uses the two-entry path. StepLimit is 34 except for Priority 225,
    /// which gets 40. This overload of FireAimedShot takes an extra value (400) and places effect
    /// 30 Score*25 to the right.
    /// </summary>
    public void InitializeByStage()
    {
        Tolerance = 12;
        StepLimit = 34;
        GameScreen.FireAimedShot(30, 0, X + Score * 25, Y - 5, 400, Mode, Leader);
        Sprite = new TileSheet(185, 55, 25);
        if (Priority == 193)
        {
            Shadow = new TileSheet(285, 111, 90);
            Path = new int[] { 0, 1, 2, 1 };
        }
        else if (Priority == 225)
        {
            StepLimit = 40;
            Sprite = new TileSheet(333, 55, 25);
            Shadow = new TileSheet(332, 111, 90);
            Path = new int[] { 0, 1, 2, 1 };
        }
        else if (Priority == 302)
        {
            Sprite = new TileSheet(419, 2);
            Shadow = new TileSheet(404, 3);
            Path = new int[] { 0, 1, 2, 1 };
            Overlay = new TileSheet(405, 3);
            // For Priority 302, one agent is queued that moves horizontally 50*Score to the left.
            // For example, Score 2 from X=300 gives destX=200, offsetX=-100 and offsetY=0.
            int destX = X - 50 * Score;
            int offsetX = destX - X;
            int offsetY = 0;
            Bullets.PushBack(ComputeFractionF(offsetX, offsetY, new SteeringAgent(), X, Y, destX, Y));
        }
        else
        {
            Shadow = new TileSheet(184, 111, 70, 79, 50);
            Path = new int[] { 0, 1 };
        }
        Icon = new TileSheet(251, 52, 21);
    }
    /// <summary>
    /// A frame is drawn during three two-tick windows: 3–4, 13–14 and 19–20. In each window the
    /// index passed is Ticks minus a constant, which gives -10 and then -9 every time (for example
    /// 13-23 and 14-23).
    /// </summary>
    private void DrawPhaseSprite(CustomGuiRenderer canvas)
    {
        if (Ticks > 2 && Ticks < 5)
        {
            Sprite.DrawTop(Ticks - 13, Target.PositionX, Target.PositionY - 10, Mode, 33, canvas);
        }
        else if (Ticks > 12 && Ticks < 15)
        {
            Sprite.DrawTop(Ticks - 23, Target.PositionX, Target.PositionY - 10, Mode, 33, canvas);
        }
        else if (Ticks > 18 && Ticks < 21)
        {
            Sprite.DrawTop(Ticks - 29, Target.PositionX, Target.PositionY - 10, Mode, 33, canvas);
        }
    }
    /// <summary>
    /// Short 10-tick variant. The origin moves +14 when Mode is 2 and -14 otherwise.
    /// </summary>
    public void ConfigureShortAttack()
    {
        StepLimit = 10;
        Sprite = new TileSheet(120, 50, 25);
        int shift = -14;
        if (Mode == 2)
        {
            shift = 14;
        }
        X += shift;
    }
    /// <summary>
    /// 30-tick variant. Only Priority 244 gets the extra shadow sheet. Two effect-30 shots are
    /// fired 10 either side of X at Target's centre height, and only then is Y moved to Target's
    /// base.
    /// </summary>
    private void ConfigureSpecialAttack()
    {
        Sprite = new TileSheet(118, 62, 64);
        if (Priority == 244)
        {
            Shadow = new TileSheet(138, 62, 64);
        }
        StepLimit = 30;
        GameScreen.FireAimedShot(30, 0, X + 10, Target.PositionY - Target.Size / 2, 600, Mode, Leader);
        GameScreen.FireAimedShot(30, 0, X - 10, Target.PositionY - Target.Size / 2, 600, Mode, Leader);
        Y = Target.PositionY;
        if (SoundEnabled)
        {
            HandleMenuChoice();
        }
    }
    /// <summary>
    /// Applies the same 6-up, 30-sideways origin shift as tick 15 of ProcessPhase. Direction 2
    /// halves the frame rate in RenderEffects, where the frame is Ticks / Direction % Columns; for
    /// example, tick 25 with 4 columns gives 12 % 4 = 0.
    /// </summary>
    public void ConfigureBigAttack()
    {
        Y -= 6;
        if (Mode == 0)
        {
            X -= 30;
        }
        else
        {
            X += 30;
        }
        StepLimit = 20;
        Tolerance = 10;
        Direction = 2;
        Sprite = new TileSheet(111, 40, 30, 40, 30);
        GameScreen.FireAimedShot(30, 0, X, Target.PositionY - Target.Size / 2 - 3, 300, Mode, Leader);
        if (SoundEnabled)
        {
            AudioManager.PlayEffectSlotShifted(24, AudioManager.MusicVolume);
        }
    }
    /// <summary>
    /// Places Y 55 above Target's base and computes motion toward the ClipLeft/ClipTop point stored
    /// in ProcessPhase, passing null as the third argument.
    /// </summary>
    private void SpawnAimedProjectile()
    {
        Sprite = new TileSheet(100, 15, 20);
        Tolerance = 20;
        Y = Target.PositionY - 55;
        int offsetX = ClipLeft - X;
        int offsetY = ClipTop - Y;
        ComputeFractionK(offsetX, offsetY, null);
    }
    /// <summary>
    /// Speed and duration come from the horizontal distance d between Target and Target2, with 24
    /// units left short. Over 50, it uses 5 steps of (d-24)/5 each, so d=124 gives 20. From 25 to
    /// 50, speed is 5 for (d-24)/5 steps, so d=49 gives 5, and d from 25 to 28 gives StepLimit 0.
    /// Within 24 it is one stationary step.
    /// </summary>
    public void ConfigureChargeAttack()
    {
        Sprite = new TileSheet(10, 40, 47);
        int distance = Target.PositionX - Target2.PositionX;
        if (TrigLookup.AbsoluteValueC(distance) > 50)
        {
            StepLimit = 5;
            DeltaX = (TrigLookup.AbsoluteValueC(distance) - 24) / 5;
        }
        else if (TrigLookup.AbsoluteValueC(distance) > 24)
        {
            DeltaX = 5;
            StepLimit = (TrigLookup.AbsoluteValueC(distance) - 24) / 5;
        }
        else
        {
            StepLimit = 1;
            DeltaX = 0;
        }
        // Mode 0 negates DeltaX and uses Rotation 20; every other Mode keeps DeltaX as it is and
        // uses -20.
        if (Mode == 0)
        {
            Rotation = 20;
            DeltaX = -DeltaX;
            return;
        }
        Rotation = -20;
    }
    /// <summary>
    /// Each queued effect shows Icon frames 2, 1 and 0 for ages 0 to 2, and after that redraws
    /// Target's image at the effect's spot. After tick 20, Sprite is also drawn 20 to the side of
    /// each effect (+20 for Mode 2, -20 otherwise) and once at this object's own X/Y. The effect
    /// count is logged on every call.
    /// </summary>
    public void RenderEffects(CustomGuiRenderer canvas)
    {
        RuntimeUtils.LogEntry("vestsub size   = " + Effects.CountNullSafe().ToString());
        for (int i = 0; i < Effects.CountNullSafe(); i++)
        {
            SpriteObject effect = (SpriteObject)Effects.LookupAt(i);
            if (effect.Age < 3)
            {
                Icon.DrawTop(2 - effect.Age, effect.X, effect.Y, effect.Speed, 33, canvas);
            }
            else
            {
                Target.DrawAt(canvas, effect.X, effect.Y, Target.Friction, effect.Speed, true);
            }
            int offset = -20;
            if (Mode == 2)
            {
                offset = 20;
            }
            if (Ticks > 20)
            {
                Sprite.DrawTop(Ticks / Direction % Sprite.Columns, effect.X + offset, effect.Y - Target.Size / 2, effect.Speed, 3, canvas);
            }
        }
        if (Ticks > 20)
        {
            Sprite.DrawTop(Ticks / Direction % Sprite.Columns, X, Y, Mode, 3, canvas);
        }
    }
    /// <summary>
    /// Dash-through attack. Target fires at tick 3 and jumps 320 to the far side at tick 7,
    /// flipping Mode. It hits Target2 at tick 20 and, in ticks 12–17, slides fast and leaves
    /// trails.
    /// </summary>
    public void UpdateState2()
    {
        // Precedence reads (Ticks >= StepLimit && (Priority is neither 213 nor 272 || Effects is
        // empty)) || IsDead(1). So 213 and 272 only end by time once their effects have expired,
        // while the death of side 1 ends it at once. When Target is the Player, input is locked on
        // the way out.
        if (Ticks >= StepLimit && (Priority != 213 && Priority != 272 || Effects.CountNullSafe() == 0) || IsDead(1))
        {
            OnReset();
            if (ReferenceEquals(Target, GameScreen.Player))
            {
                GameScreen.SetInputLocked(true);
            }
            return;
        }
        // During ticks 4–11 Target is busy, and when it is the Player, Actor.CanMove is cleared;
        // the else branch further down sets it again from tick 18.
        if (Ticks >= 4 && Ticks <= 11)
        {
            Target.IsBusy = true;
            if (ReferenceEquals(Target, GameScreen.Player))
            {
                Actor.CanMove = false;
            }
        }
        else
        {
            Target.IsBusy = false;
        }
        // At tick 7, Mode 0 jumps -320 and becomes 2, and any other Mode jumps +320 and becomes 0.
        // X follows Target.
        if (Ticks == 7)
        {
            int jump = 320;
            if (Mode == 0)
            {
                jump = -320;
            }
            Target.PositionX += jump;
            X = Target.PositionX;
            Mode = (sbyte)((Mode == 0) ? 2 : 0);
            Target.Mode = Mode;
        }
        if (Ticks == 3)
        {
            SetAnimTimerB(-10, Target2);
            int offset = 20;
            if (Mode == 0)
            {
                offset = -20;
            }
            GameScreen.FireAimedShot(0, 0, Target.PositionX + offset, Target.PositionY - Target.Size / 2 + 2, Mode, Leader);
            if (SoundEnabled)
            {
                AudioManager.PlayEffectSlotShifted(3, AudioManager.MusicVolume);
            }
        }
        if (Ticks == 20)
        {
            SetRandomFlag(5, 5, 10, true);
            ApplyTargetState(2, Target2);
            int offset = 20;
            if (Mode == 0)
            {
                offset = -20;
            }
            if (!IsDead(2))
            {
                GameScreen.FireAimedShot(8, 0, Target2.PositionX, Target2.PositionY - Target2.Size / 2, Mode, Leader);
                int variant = 5;
                if (Priority == 272)
                {
                    variant = 3;
                }
                GameScreen.FireAimedShot(108, variant, Target2.PositionX, Target2.PositionY - Target2.Size / 2, Mode, Leader);
            }
            if (!IsDead(1))
            {
                GameScreen.FireAimedShot(0, 0, Target.PositionX + offset, Target.PositionY - Target.Size / 2 + 2, Mode, Leader);
                if (Priority == 181 || Priority == 213 || Priority == 272)
                {
                    offset = 10;
                    if (Mode == 0)
                    {
                        offset = -10;
                    }
                    int variant = 0;
                    if (Priority == 213)
                    {
                        variant = 3;
                    }
                    else if (Priority == 272)
                    {
                        variant = 4;
                    }
                    GameScreen.FireAimedShot(119, variant, Target.PositionX + offset, Target.PositionY - Target.Size / 2 + 2, Mode, Leader);
                }
            }
            if (SoundEnabled)
            {
                AudioManager.PlayEffectSlotShifted(3, AudioManager.MusicVolume);
            }
        }
        if (Ticks == 22 && Priority == 272)
        {
            int offset = 10;
            if (Mode == 0)
            {
                offset = -10;
            }
            GameScreen.FireAimedShot(173, 0, Target.PositionX + offset, Target.PositionY - Target.Size / 2 + 2, Mode, Leader);
        }
        // Everything below runs only from tick 12 on.
        if (Ticks <= 11)
        {
            return;
        }
        // In ticks 12–17, Target slides in its Mode direction at four times its Tolerance. A trail
        // is dropped half a step behind on even ticks, or on every tick for Priority 35.
        if (Ticks < 18)
        {
            if (Mode == 0)
            {
                Target.DeltaX = -Target.Tolerance * 4;
            }
            else
            {
                Target.DeltaX = Target.Tolerance * 4;
            }
            if (Ticks % 2 == 0 || Priority == 35)
            {
                SpriteObject trail = new SpriteObject(Target.PositionX - Target.DeltaX / 2, Target.PositionY);
                Bullets.PushBack(trail);
            }
            if (!IsDead(1))
            {
                GameScreen.FireAimedShot(109, 0, Target.PositionX, Target.PositionY + 5, Mode, Leader);
            }
            if (Priority == 213 || Priority == 272)
            {
                SpriteObject effect = new SpriteObject(Target.PositionX, Target.PositionY + 2);
                // Phase rises every two ticks from 0 at tick 12 and is capped at Overlay's last
                // column, so ticks 12–17 give 0,0,1,1,2,2 when Overlay has at least three columns.
                effect.Phase = (Ticks - 12) / 2;
                if (effect.Phase >= Overlay.Columns)
                {
                    effect.Phase = Overlay.Columns - 1;
                }
                Effects.PushBack(effect);
            }
        }
        else
        {
            if (ReferenceEquals(Target, GameScreen.Player))
            {
                Actor.CanMove = true;
            }
            Target.DeltaX = 0;
        }
        // A trail stays while Age/2 < 3 and is removed once Age reaches 6. The i-- makes the loop
        // revisit the slot the removed item left, so the next item is not skipped.
        for (int i = 0; i < Bullets.CountNullSafe(); i++)
        {
            SpriteObject trail = (SpriteObject)Bullets.LookupAt(i);
            trail.Age++;
            if (trail.Age / 2 >= 3)
            {
                Bullets.UnlinkItem(trail);
                i--;
            }
        }
        // Effects age only for 213 and 272, the priorities whose end condition waits for Effects
        // to empty. Each one is deleted at age 5.
        if (Priority != 213 && Priority != 272)
        {
            return;
        }
        for (int i = 0; i < Effects.CountNullSafe(); i++)
        {
            SpriteObject effect = (SpriteObject)Effects.LookupAt(i);
            effect.Age++;
            if (effect.Age >= 5)
            {
                Effects.DeleteSlot(i);
                i--;
            }
        }
    }
    /// <summary>
    /// Plays sound 43, sets Color to 0 and builds Sprite from an image loaded by path with 18
    /// passed as the second argument. It then positions at the Player's location and sets
    /// Actor.IsPaused.
    /// </summary>
    private void InitializeSkillEffect()
    {
        if (SoundEnabled)
        {
            AudioManager.PlayEffectSlotShifted(43, AudioManager.MusicVolume);
        }
        Color = 0;
        Sprite = new TileSheet(LoadedImage.LoadImageFromText("/test_eff/skill2/eff.png"), 18);
        X = GameScreen.Player.PositionX;
        Y = GameScreen.Player.PositionY;
        Actor.IsPaused = true;
    }
}
