public partial class BattleStage : ActorBase2
{
    /// <summary>
    /// Runs one update of the ring-burst attack. It moves effects and bullets, drops sparks behind
    /// phase-1 bullets, raises dust early on, fires elliptical rings of shots at ticks 15, 20 and
    /// 23, applies state 1 to every collided actor at tick 26, and resets only once the step limit
    /// has passed and both lists are empty.
    /// </summary>
    private void UpdatePlayfield()
    {
        // The count is re-read on every pass because items are unlinked inside the loop. After an
        // unlink, i is stepped back so the same index is checked again and the next item is not
        // skipped.
        for (int i = 0; i < Effects.CountNullSafe(); i++)
        {
            SpriteObject effect = (SpriteObject)Effects.LookupAt(i);
            effect.MoveByVelocity();
            // Phase-0 effects expire by age alone, using integer division: Age 9 gives 4 and
            // stays, Age 10 gives 5 and is removed. Effects in any other phase live until their
            // own MaxAge.
            if (effect.Phase == 0)
            {
                if (effect.Age / 2 >= 5)
                {
                    Effects.UnlinkItem(effect);
                    i--;
                }
            }
            else if (effect.Age >= effect.MaxAge)
            {
                Effects.UnlinkItem(effect);
                i--;
            }
        }
        for (int j = 0; j < Bullets.CountNullSafe(); j++)
        {
            SpriteObject bullet = (SpriteObject)Bullets.LookupAt(j);
            bullet.MoveByVelocity();
            // Only phase-1 bullets trail sparks, and only on every fourth tick, so a bullet drops
            // at most one spark per four ticks.
            if (bullet.Phase == 1 && Ticks % 4 == 0)
            {
                SpriteObject spark = new SpriteObject();
                // Bullets are created at X*1000 and Y*1000, so dividing by 1000 brings the spark
                // back to the plain coordinates used by effects.
                spark.X = bullet.X / 1000;
                spark.Y = bullet.Y / 1000;
                spark.Phase = 1;
                spark.MaxAge = TrigLookup.RandomWithSign(8, 10);
                // The spark starts at a random Age, and MaxAge is shifted by the same amount. Its
                // remaining life is therefore the first random value, whatever the starting age.
                spark.Age = TrigLookup.RandomWithSign(3);
                spark.MaxAge += spark.Age;
                Effects.PushBack(spark);
            }
            // Expiring bullets play sound 15 as they are removed, so a ring ending together can
            // trigger it once per bullet in the same update.
            if (bullet.Age >= bullet.MaxAge)
            {
                PlaySound(15);
                Bullets.UnlinkItem(bullet);
                j--;
            }
        }
        if (Ticks <= 10 && TrigLookup.RandomWithSign(2) == 0)
        {
            SpriteObject dust = new SpriteObject();
            dust.X = X + TrigLookup.RandomPositiveNonZeroB(10);
            dust.Y = Y - 10 - TrigLookup.RandomWithSign(20);
            dust.VelocityX = TrigLookup.RandomPositiveNonZeroB(3);
            dust.VelocityY = -TrigLookup.RandomWithSign(3, 7);
            Effects.PushBack(dust);
        }
        // The first ring has 12 shots when Priority is 3 and 16 otherwise. The step 360/count is
        // an integer: 12 gives 30, so the ring closes evenly, but 16 gives 22, so its last shot
        // sits at 330 degrees and leaves a wider gap before 0.
        if (Ticks == 15)
        {
            PlaySound(15);
            int count = 12;
            if (Priority != 3)
            {
                count = 16;
            }

            int angle = 0;
            for (int k = 0; k < count; k++)
            {
                angle %= 360;
                // The spawn point is scaled by 1000 to match the bullet coordinate scale that the
                // spark code divides back down.
                SpriteObject shot = new SpriteObject(X * 1000, Y * 1000);
                shot.VelocityX = TrigLookup.CosineLookupDegrees(angle) * Tolerance;
                // The vertical speed uses half of Tolerance, which flattens the ring into an
                // ellipse. With Tolerance 12, the x factor is 12 and the y factor is 6.
                shot.VelocityY = TrigLookup.SineLookupDegrees(angle) * (Tolerance / 2);
                shot.MaxAge = 7;
                shot.Phase = 0;
                Bullets.PushBack(shot);
                angle += 360 / count;
            }
        }
        // The second ring starts at 15 degrees so its shots fall between the first ring's. It has
        // 16 or 20 shots (steps of 22 or 18), and its phase is 1, so these bullets trail sparks.
        if (Ticks == 20)
        {
            PlaySound(15);
            SetRandomFlag(1, 6, 12, true);
            int angle = 15;
            int count = 16;
            if (Priority != 3)
            {
                count = 20;
            }

            for (int k = 0; k < count; k++)
            {
                angle %= 360;
                SpriteObject shot = new SpriteObject(X * 1000, Y * 1000);
                shot.VelocityX = TrigLookup.CosineLookupDegrees(angle) * Tolerance;
                shot.VelocityY = TrigLookup.SineLookupDegrees(angle) * (Tolerance / 2);
                shot.MaxAge = 12;
                // BoostAge is randomised from the sprite sheet's row count, so shots in the same
                // ring differ in this value.
                shot.BoostAge = TrigLookup.RandomWithSign(Sprite.Rows);
                shot.Phase = 1;
                Bullets.PushBack(shot);
                angle += 360 / count;
            }
        }
        // The third ring appears only when Priority is not 3. It has 24 shots, starting at 30
        // degrees, in steps of 15.
        if (Priority != 3 && Ticks == 23)
        {
            PlaySound(15);
            SetRandomFlag(1, 6, 12, true);
            int angle = 30;
            for (int count = 24, k = 0; k < count; k++)
            {
                angle %= 360;
                SpriteObject shot = new SpriteObject(X * 1000, Y * 1000);
                shot.VelocityX = TrigLookup.CosineLookupDegrees(angle) * Tolerance;
                shot.VelocityY = TrigLookup.SineLookupDegrees(angle) * (Tolerance / 2);
                shot.MaxAge = 16;
                shot.BoostAge = TrigLookup.RandomWithSign(Sprite.Rows);
                shot.Phase = 1;
                Bullets.PushBack(shot);
                angle += 360 / count;
            }
        }
        // Every stored collision point is resolved back to its actor and given state 1. Null
        // entries in the list are skipped.
        if (Ticks == 26)
        {
            for (int k = 0; k < LastCollision.CountNullSafe(); k++)
            {
                Point3D point = (Point3D)LastCollision.LookupAt(k);
                if (point != null)
                {
                    Actor3 actor = Actor3.Find(point.Identifier, point.Level);
                    ApplyTargetState(1, actor);
                }
            }
        }
        // Both lists must be empty as well as the step limit reached, so the stage outlives its
        // last tick until every bullet and spark has expired.
        if (Ticks >= StepLimit && Bullets.CountNullSafe() == 0
                 && Effects.CountNullSafe() == 0)
        {
            // The target is unlocked only while actor slot 1 is not dead. OnReset runs either way.
            if (!IsDead(1))
            {
                Target.IsLocked = false;
            }

            OnReset();
        }
    }

    /// <summary>
    /// Runs one update of the spread-shot attack. It plays sounds on ticks 4, 8, 12 and 16, fires
    /// one aimed shot at the second target on tick 10, and launches vertical fans of steering
    /// agents on ticks 6, 9, 12, 15 and 18. Each agent is removed once its StepCount reaches its
    /// Stage.
    /// </summary>
    public void UpdateEnemyFire()
    {
        if (Ticks == 4 || Ticks == 8 || Ticks == 12 || Ticks == 16)
        {
            if (SoundEnabled)
            {
                AudioManager.PlayEffectSlotShifted(25, AudioManager.MusicVolume);
                // Ticks 8 and 16 layer a second sound over the first, giving every other beat an
                // accent.
                if (Ticks == 8 || Ticks == 16)
                {
                    AudioManager.PlayEffectSlotShifted(15, AudioManager.MusicVolume);
                }
            }
        }
        if (Ticks == 10 && !IsDead(2))
        {
            GameScreen.FireAimedShot(108, 1, Target2.PositionX, Target2.PositionY
                - Target2.Size / 2, Mode, Leader);
        }
        for (int i = 0; i < Bullets.CountNullSafe(); i++)
        {
            SteeringAgent agent = (SteeringAgent)Bullets.LookupAt(i);
            agent.CountAndAdvanceThird();
            if (agent.StepCount >= agent.Stage)
            {
                Bullets.UnlinkItem(agent);
                i--;
            }
        }
        // With ticks above 4, divisible by 3 and at most 19, the volleys fall on exactly ticks 6,
        // 9, 12, 15 and 18.
        if (Ticks > 4 && Ticks % 3 == 0 && Ticks <= 19)
        {
            GameScreen.FireAimedShot(3, 0, X, Y, Mode, Leader);
            for (int count = TrigLookup.RandomWithSign(6, 9), k = 0; k < count; k++)
            {
                SteeringAgent agent = new SteeringAgent();
                agent.PosX = X * 10;
                agent.PosY = Y * 10;
                // Score scales the base horizontal speed. With Tolerance 12 and Score 1 the base
                // is 120, plus random jitter.
                agent.VelocityX = Tolerance * 10 * Score + TrigLookup.RandomPositiveNonZeroB(7);
                // Agents are spaced 13 apart vertically, starting near minus half the fan's total
                // height. For count 6 the speeds run from -39 up to 26 in steps of 13.
                agent.VelocityY = -(count * 13) / 2 + 13 * k;
                agent.Phase = 0;
                agent.Stage = 16;
                agent.Slot = Mode;
                Bullets.PushBack(agent);
            }

            SetRandomFlag(5, 5, 10, true);
        }
        // Only the bullet list is checked here, so any remaining effects do not delay the reset.
        if (Ticks >= StepLimit && Bullets.CountNullSafe() == 0)
        {
            OnReset();
        }
    }

    /// <summary>
    /// Configures the boss phase with a 44-tick limit, Tolerance 12 and a fresh tile sheet. It
    /// plays the opening sound if enabled and fires the opening shot.
    /// </summary>
    public void InitializeBossPhase()
    {
        StepLimit = 44;
        Tolerance = 12;
        Sprite = new TileSheet(8, 40, 47, 40, 47);
        if (SoundEnabled)
        {
            AudioManager.PlayEffectSlotShifted(8, AudioManager.MusicVolume);
        }
        GameScreen.FireAimedShot(30, 0, X, Y, 300, Mode, Leader);
    }

    /// <summary>
    /// The constructor only fully sets up the stage when auto mode is active and at least one
    /// collision point exists. Otherwise it returns early, with only the fields assigned up to that
    /// point.
    /// </summary>
    public BattleStage(int priority, int stageNumber, Actor3 target, ObjectList collisions, int x
            , int y) : base()
    {
        SpawnIndex = 0;
        Layer = 0;
        if (!AutoPlayBot.IsAutoModeActive)
        {
            return;
        }
        Weight = -1;
        Target2 = null;
        StageNumber = stageNumber;
        IsActive = false;
        IsVisible = false;
        // A null or empty collision list leaves the stage inactive and invisible, with no targets
        // set.
        if (collisions == null || collisions.CountNullSafe() == 0)
        {
            return;
        }

        LastCollision = collisions;
        // Ticks starts at -1 and Gravity at 0. Seed records the server time so that
        // UpdateScrollingObjects can measure elapsed server time against Index.
        Ticks = -1;
        Gravity = 0;
        Priority = priority;
        Seed = GameClient.LastServerTime;
        Target = target;
        // The first collision point decides the second target. Later points are only used by the
        // tick-26 sweep in UpdatePlayfield.
        Point3D point = (Point3D)LastCollision.LookupAt(0);
        if (point != null)
        {
            Target2 = Actor3.Find(point.Identifier, point.Level);
        }
        if (Target2 != null && Target != null)
        {
            IsFlipped = false;
            // The stage is drawn flipped when it targets the local player, except in display mode
            // 3.
            if (Target == GameScreen.Player && TileMap.DisplayMode != 3)
            {
                IsFlipped = true;
            }
            Direction = 1;
            this.X = x;
            this.Y = y;
            ClipLeft = Target2.PositionX;
            // The aim point is the second target's mid-height: PositionY minus half its Size.
            ClipTop = Target2.PositionY - Target2.Size / 2;
            // When the two targets differ, the stage switches to its right-side state and copies
            // its Mode onto the primary target.
            if (Target != Target2)
            {
                SetSideStateRight();
                Target.FacingMode = Mode;
                Target.Mode = Mode;
            }
        }
    }

    /// <summary>
    /// While the second target exists and has positive size, it is hit every fourth tick. The tick
    /// limit ends the stage whether or not that target remains.
    /// </summary>
    public void UpdatePlayerShots()
    {
        if (Target2 != null && Target2.Size > 0)
        {
            if (Ticks == 1 && SoundEnabled)
            {
                AudioManager.PlayEffectSlotShifted(13, AudioManager.MusicVolume);
            }
            if (Ticks % 4 == 0)
            {
                if (Priority == 14)
                {
                    ApplyTargetState(0, Target2);
                }

                if (!IsDead(2))
                {
                    // The hits land randomly within the lower three quarters of the second
                    // target's height. Size/4*3 truncates, so Size 40 gives 30, and any size below
                    // 4 gives 0.
                    GameScreen.FireAimedShot(1, 0, Target2.PositionX + TrigLookup.RandomPositiveNonZeroB(15),
                            Target2.PositionY
                                    - TrigLookup.RandomWithSign(0, Target2.Size / 4 * 3), Mode, Leader);
                    GameScreen.FireAimedShot(93, 2,
                            Target2.PositionX + TrigLookup.RandomPositiveNonZeroB(15), Target2.PositionY
                                    - TrigLookup.RandomWithSign(0, Target2.Size / 4 * 3), Mode, Leader);
                }
                // Priority 44 adds state 1, an extra hit and a shot beside the primary target.
                // That shot is offset 25 to one side, or to the other when Mode is 0.
                if (Priority == 44)
                {
                    ApplyTargetState(1, Target2);
                    if (!IsDead(2))
                    {
                        GameScreen.FireAimedShot(1, 0, Target2.PositionX + TrigLookup.RandomPositiveNonZeroB(15),
                                Target2.PositionY
                                        - TrigLookup.RandomWithSign(0, Target2.Size / 4 * 3), Mode, Leader);
                    }
                    int offset = 25;
                    if (Mode == 0)
                    {
                        offset = -25;
                    }
                    if (!IsDead(1))
                    {
                        GameScreen.FireAimedShot(35, 0,
                                Target.PositionX + offset, Target.PositionY
                                        - Target.HeightOffset
                                        - Target.Size / 3 * 2 + 10, Mode, Leader);
                    }
                }
            }
        }
        if (Ticks >= StepLimit)
        {
            OnReset();
        }
    }

    /// <summary>
    /// Spawns a moving item every 12 ticks from tick 24 on and ages out old items. It ends after a
    /// stretch of server time rather than after a tick count.
    /// </summary>
    private void UpdateScrollingObjects()
    {
        if (Ticks > 12 && Ticks % 12 == 0)
        {
            SpriteObject item = new SpriteObject();
            item.VelocityX = Score * 15;
            if (!IsDead(1))
            {
                item.Y = Target.PositionY;
                // The item starts one velocity step ahead of the target, or of the stage itself
                // when actor slot 1 is dead.
                item.X = Target.PositionX + item.VelocityX;
            }
            else
            {
                item.Y = Y;
                item.X = X + item.VelocityX;
            }
            Bullets.PushBack(item);
        }
        for (int i = 0; i < Bullets.CountNullSafe(); i++)
        {
            SpriteObject item = (SpriteObject)Bullets.LookupAt(i);
            item.MoveByVelocity();
            // Once Age passes 6, each update adds one to Phase. The item is removed on reaching
            // Phase 3, which takes three such updates from Phase 0.
            if (item.Age > 6)
            {
                item.Phase++;
            }
            if (item.Phase >= 3)
            {
                Bullets.UnlinkItem(item);
                i--;
            }
        }

        // Elapsed time is measured from Seed, which the constructor took from the server clock,
        // and compared against Index.
        if (GameClient.LastServerTime - Seed >= Index)
        {
            OnReset();
        }
    }

    /// <summary>
    /// Draws nothing while actor slot 1 is dead. Otherwise it shows a shadow on ticks 3 to 6 and an
    /// animation on ticks 10 to 20, both anchored at the target's raised position.
    /// </summary>
    private void DrawAimSprites(CustomGuiRenderer renderer)
    {
        if (!IsDead(1))
        {
            if (Ticks >= 3 && Ticks <= 6)
            {
                Shadow.DrawTop(0, Target.PositionX,
                        Target.PositionY - Target.HeightOffset, 0, 33, renderer);
            }
            if (Ticks >= 10 && Ticks <= 20)
            {
                // The frame advances every two ticks and wraps at the column count. Tick 10 shows
                // frame 5 when there are at least six columns.
                Sprite.DrawTop(Ticks / 2 % Sprite.Columns, Target.PositionX,
                        Target.PositionY - Target.HeightOffset, 0, 33, renderer);
            }
        }
    }

    /// <summary>
    /// Sets up the opening phase with an icon sheet, a sprite sheet, a 20-tick limit and Tolerance
    /// 12.
    /// </summary>
    public void InitializeOpeningPhase()
    {
        Icon = new TileSheet(71, 64, 25);
        Sprite = new TileSheet(88, 32, 70);
        StepLimit = 20;
        Tolerance = 12;
    }

    /// <summary>
    /// Each cached sprite definition is rebuilt only when forced, missing, or holding a different
    /// column count than expected. Repeated calls therefore recreate only the entries that do not
    /// match.
    /// </summary>
    public static void LoadSprites3(bool force = false)
    {
        if (force || CachedFrameFirst == null || CachedFrameFirst.Columns != 12)
        {
            CachedFrameFirst = CreateSpriteDef(486, 12);
        }
        if (force || CachedFrameSecond == null || CachedFrameSecond.Columns != 8)
        {
            CachedFrameSecond = CreateSpriteDef(487, 8);
        }
        if (force || CachedFrameThird == null || CachedFrameThird.Columns != 8)
        {
            CachedFrameThird = CreateSpriteDef(488, 8);
        }
        if (force || BossSprites == null || BossSprites.Columns != 8)
        {
            BossSprites = CreateSpriteDef(489, 8);
        }
        if (force || BulletSprites == null || BulletSprites.Columns != 8)
        {
            BulletSprites = CreateSpriteDef(490, 8);
        }
        if (force || BoatFrames == null || BoatFrames.Columns != 11)
        {
            BoatFrames = CreateSpriteDef(491, 11);
        }
        if (force || CachedFrameSeventh == null || CachedFrameSeventh.Columns != 6)
        {
            CachedFrameSeventh = CreateSpriteDef(492, 6);
        }
        if (force || CachedFrameEighth == null || CachedFrameEighth.Columns != 6)
        {
            CachedFrameEighth = CreateSpriteDef(493, 6);
        }
        if (force || CachedFrameNinth == null || CachedFrameNinth.Columns != 8)
        {
            CachedFrameNinth = CreateSpriteDef(494, 8);
        }
        if (force || CachedFrameTenth == null || CachedFrameTenth.Columns != 8)
        {
            CachedFrameTenth = CreateSpriteDef(495, 8);
        }
        if (force || BonusSprites == null || BonusSprites.Columns != 6)
        {
            BonusSprites = CreateSpriteDef(496, 6);
        }
        if (force || CachedFrameTwelfth == null || CachedFrameTwelfth.Columns != 8)
        {
            CachedFrameTwelfth = CreateSpriteDef(497, 8);
        }
        if (force || CachedFrameThirteenth == null || CachedFrameThirteenth.Columns != 8)
        {
            CachedFrameThirteenth = CreateSpriteDef(498, 8);
        }
        if (force || CachedFrameFourteenth == null || CachedFrameFourteenth.Columns != 8)
        {
            CachedFrameFourteenth = CreateSpriteDef(499, 8);
        }
        if (force || ArrowFrames == null || ArrowFrames.Columns != 13)
        {
            ArrowFrames = CreateSpriteDef(500, 13);
        }
    }

    /// <summary>
    /// Runs one update of the boss attack. Dust ages out, each steering agent leaves a dust puff at
    /// its position every update, and an agent impacts on the update where its StepCount equals its
    /// Stage.
    /// </summary>
    private void UpdateBossStage()
    {
        for (int i = 0; i < Effects.CountNullSafe(); i++)
        {
            SpriteObject dust = (SpriteObject)Effects.LookupAt(i);
            dust.MoveByVelocity();
            // Dust is removed once Age reaches 10, since integer halving gives 5 at that point.
            if (dust.Age / 2 >= 5)
            {
                Effects.UnlinkItem(dust);
                i--;
            }
        }
        for (int j = 0; j < Bullets.CountNullSafe(); j++)
        {
            SteeringAgent agent = (SteeringAgent)Bullets.LookupAt(j);
            agent.CountAndAdvanceThird();
            SpriteObject dust = new SpriteObject(agent.PosX, agent.PosY);
            dust.VelocityX = TrigLookup.RandomPositiveNonZeroB(3);
            dust.VelocityY = -TrigLookup.RandomWithSign(3, 7);
            Effects.PushBack(dust);
            // The comparison is equality, so the impact and removal happen only on the update
            // where StepCount exactly matches Stage.
            if (agent.StepCount == agent.Stage)
            {
                if (!IsDead(2))
                {
                    ApplyTargetState(1, Target2);
                }
                if (Priority == 231)
                {
                    // Priority 231 fires a pair of side shots, 30 to either side of the agent.
                    // This happens when actor slot 3 is alive and the two targets are under 60
                    // apart; otherwise it fires a trailing pair tilted by the agent's vertical
                    // direction.
                    if (!IsDead(3)
                            && Actor3.Distance(Target.PositionX, Target.PositionY,
                                    Target2.PositionX, Target2.PositionY) < 60)
                    {
                        GameScreen.FireAimedShot(142, 1, agent.PosX - 30, agent.PosY + 8, Mode
                                , Leader);
                        GameScreen.FireAimedShot(142, 1, agent.PosX + 30, agent.PosY + 8, Mode
                                , Leader);
                    }
                    else
                    {
                        // Direction is -1 for upward speed, 0 for none and 1 otherwise. With
                        // direction 1 the two shots land at PosY-7 and PosY+1.
                        int direction = 1;
                        if (agent.VelocityY < 0)
                        {
                            direction = -1;
                        }
                        if (agent.VelocityY == 0)
                        {
                            direction = 0;
                        }
                        GameScreen.FireAimedShot(142, 0, agent.PosX - 40 * Score, agent.PosY + 8 - direction * 15
                                , Mode, Leader);
                        GameScreen.FireAimedShot(142, 1, agent.PosX - 20 * Score, agent.PosY + 8 - direction * 7
                                , Mode, Leader);
                    }
                }
                GameScreen.FireAimedShot(88, 0, agent.PosX, agent.PosY + 8, Mode, Leader);
                SetRandomFlag(2, 6, 12, true);
                Bullets.UnlinkItem(agent);
                j--;
            }
        }
        if (Ticks <= 15 && TrigLookup.RandomWithSign(4) == 0)
        {
            SpriteObject dust = new SpriteObject();
            dust.X = X + TrigLookup.RandomPositiveNonZeroB(15);
            dust.Y = Y - TrigLookup.RandomWithSign(20);
            dust.VelocityX = TrigLookup.RandomPositiveNonZeroB(3);
            dust.VelocityY = -TrigLookup.RandomWithSign(3, 7);
            Effects.PushBack(dust);
        }
        // At tick 18 the aim point is refreshed to the second target's base if it is still alive.
        // Otherwise the constructor's mid-height point is reused.
        if (Ticks == 18)
        {
            if (!IsDead(2))
            {
                ClipLeft = Target2.PositionX;
                ClipTop = Target2.PositionY;
            }
            SteeringAgent agent = new SteeringAgent();
            // The launch point sits Score*75 from the stage's X. The agent's course is derived
            // from the offset between that point and the aim point.
            int dx = ClipLeft - (X + Score * 75);
            int dy = ClipTop - Y;
            agent = ComputeFractionF(dx, dy, agent, X + Score * 75
                    , Y, ClipLeft, ClipTop);
            Bullets.PushBack(agent);
            SetRandomFlag(2, 6, 12, true);
            GameScreen.FireAimedShot(110, 2, agent.PosX, agent.PosY, Mode, Leader);
            GameScreen.FireAimedShot(110, 2, agent.PosX, agent.PosY, Mode, Leader);
        }
        // Only the effect list is checked, so the stage can reset while agents are still in
        // flight.
        if (Ticks >= StepLimit && Effects.CountNullSafe() == 0)
        {
            OnReset();
        }
    }

    /// <summary>
    /// Sets up the transition phase. The horizontal anchor is -25, or 25 when Mode is 2.
    /// </summary>
    public void InitializeTransitionPhase()
    {
        Sprite = new TileSheet(144, 37, 55);
        StepLimit = 30;
        anchorX = -25;
        anchorY = -25;
        if (Mode == 2)
        {
            anchorX = 25;
        }
        // DeltaX is one fifth of the horizontal gap. For example, with ClipLeft 200, X 100 and
        // anchor -25 it is (200-75)/5 = 25.
        DeltaX = (ClipLeft - (X + anchorX)) / 5;
        GameScreen.FireAimedShot(30, 0, X, Y, 300, Mode, Leader);
    }
}
