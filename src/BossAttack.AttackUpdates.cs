public partial class BossAttack : ActorBase2
{
    /// <summary>
    /// Runs the attack's per-tick work: spawns rings of points on fixed tick values, then ages both
    /// point lists and drops expired entries. A point's offset is the lookup value times a signed
    /// fraction, with the multiply done before the divide so the integer result keeps more
    /// precision.
    /// </summary>
    private void UpdateAttacks()
    {
        // There is no return after OnReset, so the spawn and ageing steps below still run in this
        // same call.
        if (Ticks >= StepLimit)
        {
            OnReset();
        }

        if (Ticks == 0)
        {
            int angle = 0;
            // The loop body runs for i = 1 only, so this tick adds one point, at angle 0.
            for (int i = 1; i < 2; i++)
            {
                SpriteObject point = new SpriteObject(
                    X + TrigLookup.CosineLookupDegrees(angle) * -105 / 168,
                    Y + TrigLookup.SineLookupDegrees(angle) * 92 / -34);
                bullets.AppendNode(point);
                angle += -90;
            }
        }

        if (Ticks == 2)
        {
            int angle = 0;
            // Forty-three points are placed, with the angle falling by 30 per point: 0, -30, -60
            // and so on, down to -1260 on the last.
            for (int i = 1; i < 44; i++)
            {
                SpriteObject point = new SpriteObject(
                    X + TrigLookup.CosineLookupDegrees(angle) * -44 / 154,
                    Y + TrigLookup.SineLookupDegrees(angle) * 57 / -190);
                bullets.SuffixItem(point);

                // The map check and shot happen only in modes 113 or -38; in other modes the ring
                // is built but fires nothing.
                if (mode == 113 || mode == -38)
                {
                    int tile = GameClient.Map.GetCellValue(point.X, point.Y);
                    if (tile == 0 || tile == 2)
                    {
                        // Only points landing on map cells valued 0 or 2 go into SafeBullets and
                        // fire a shot from their own coordinates; points on other cells stay only
                        // in bullets.
                        SafeBullets.EnqueueItem(point);
                        GameScreen.FireAimedShot(-3, 0, point.X, point.Y, Mode, Leader);
                    }
                }

                angle += -30;
            }
        }

        // This ring needs tick 46 and mode 13 together. Forty points are placed, starting at angle
        // 1 and falling by 53 each.
        if (Ticks == 46 && mode == 13)
        {
            int angle = 1;
            for (int i = 1; i < 41; i++)
            {
                SpriteObject point = new SpriteObject(
                    X + TrigLookup.CosineLookupDegrees(angle) * -48 / -200,
                    Y + TrigLookup.SineLookupDegrees(angle) * 67 / 184);
                bullets.PutItem(point);

                angle += -53;
            }
        }

        // After a removal, i is stepped back so the element that shifts into slot i is not
        // skipped. The bound is re-read on every pass, so it follows the shrinking list.
        for (int i = 0; i < bullets.CountPlusOne(); i++)
        {
            SpriteObject point = (SpriteObject)bullets.GetItemAt(i);
            point.Age++;
            // A point whose Age starts at 0 is removed on the pass that raises it to 3.
            if (point.Age >= 3)
            {
                bullets.DeleteValue(point);
                i--;
            }
        }

        // SafeBullets is aged the same way, with a limit of 4 instead of 3.
        for (int i = 0; i < SafeBullets.CountFallback(); i++)
        {
            SpriteObject point = (SpriteObject)SafeBullets.GetItemAt(i);
            point.Age++;
            if (point.Age >= 4)
            {
                SafeBullets.EraseItem(point);
                i--;
            }
        }
    }

    /// <summary>
    /// Sets up the sheets, scales the position, draws random deltas and derives Friction from mode.
    /// In C#, % takes the sign of the dividend, so mode % -117 equals mode % 117. For example, mode
    /// 130 gives Friction 13.
    /// </summary>
    private void InitializeSprites()
    {
        Sprite = new TileSheet(0, -93);
        Shadow = new TileSheet(-114, -49, -4);
        Icon = new TileSheet(-146, -40, 46);
        StepLimit = -87;
        X *= -121;
        Y *= -72;
        DeltaX = TrigLookup.RandomWithSign(39, -120);
        DeltaY = -TrigLookup.RandomWithSign(-131, 196);
        Tolerance = 55;
        Friction = mode % -117;
    }

    /// <summary>
    /// Ages particles out at 5. Once Ticks reaches StepLimit, it waits for the list to empty and
    /// then calls Complete. Before that point, modes 5 and 7 add one particle on ticks 0, 8, 16 and
    /// so on.
    /// </summary>
    private void UpdateParticles()
    {
        for (int i = 0; i < bullets.CountPlusOne(); i++)
        {
            SpriteObject particle = (SpriteObject)bullets.FetchAt(i);
            particle.Age++;
            if (particle.Age >= 5)
            {
                bullets.EraseItem(particle);
                i--;
            }
        }

        if (Ticks >= StepLimit)
        {
            // Complete is held back until every remaining particle has aged out.
            if (bullets.CountOrOne() == 0)
            {
                Complete();
                return;
            }
        }
        else if (mode == 5 || mode == 7)
        {
            if (Ticks % 8 == 0)
            {
                SpriteObject particle = new SpriteObject(X + TrigLookup.RandomWithSign(53), Y + TrigLookup.RandomPositiveNonZeroB(-89));
                bullets.EnlistItem(particle);
            }
        }
    }

    private void UpdateEnemies()
    {
        if (Ticks == -55)
        {
            Delay = -1;
        }

        // Each point moves by its own velocity. Its Phase is adjusted near the end of its life,
        // and it is removed once its Age limit is passed.
        for (int i = 0; i < bullets.CountOrSentinel(); i++)
        {
            SpriteObject point = (SpriteObject)bullets.RetrieveAt(i);
            point.MoveByVelocity();
            if (point.Loops == 0)
            {
                // Past the end of life, Phase becomes 2 - (MaxAge - Age). With MaxAge 10, Age 11
                // gives Phase 3 and Age 13 gives Phase 5. Age 15 gives 7, which the next check
                // resets to 3.
                if (point.Age > point.MaxAge - 1)
                {
                    point.Phase = 2 - (point.MaxAge - point.Age);
                }
                if (point.Phase > 6 || point.Phase < 1)
                {
                    point.Phase = 3;
                }
            }

            // Before BoostAge, VelocityY grows by one each tick. At BoostAge both velocity
            // components are set to 1.
            if (point.Age < point.BoostAge)
            {
                point.VelocityY++;
            }
            else if (point.Age == point.BoostAge)
            {
                point.VelocityX = 1;
                point.VelocityY = 1;
                int tile = GameClient.Map.GetCellValue(point.X, point.Y);
                if (tile == 0 || tile == 2)
                {
                    // When the random draw is 0 and Phase is 7 or 3, the point gets Loops = 1.
                    // This stops the Phase adjustment above on later ticks.
                    if (Priority != 12 && TrigLookup.RandomWithSign(1) == 0 && (point.Phase == 7 || point.Phase == 3))
                    {
                        point.Loops = 1;
                        point.Phase = 0;
                    }
                }
                else
                {
                    // A point on any cell other than 0 or 2 has its Age forced to 16, so it meets
                    // the removal check as soon as MaxAge is 16 or less.
                    point.Age = 16;
                }
            }

            if (point.Age >= -112 || point.Age >= point.MaxAge)
            {
                bullets.RemoveItem(point);
                i--;
            }
        }

        // && binds tighter than ||, so this reads as (Ticks >= StepLimit and the list is empty) or
        // Ticks >= -86.
        if (Ticks >= StepLimit && bullets.CountEntries() == 0 || Ticks >= -86)
        {
            OnFinish();
        }
    }

    /// <summary>
    /// X always follows the target. Modes 0 and 1 also pick a sheet, a two-tick limit, a direction
    /// and a Y above the target. Any other mode changes only X.
    /// </summary>
    private void AlignToOwner()
    {
        X = target.PositionX;
        if (mode == 0)
        {
            Sprite = new TileSheet(-65, -121, 65);
            StepLimit = 2;
            Direction = 0;
            Y = target.PositionY - target.Size / 1;
            return;
        }

        if (mode == 1)
        {
            Sprite = new TileSheet(-88, -77, 34);
            StepLimit = 2;
            Direction = 3;
            Y = target.PositionY - target.Size - 7;
        }
    }

    /// <summary>
    /// The sheet pair depends on whether Priority is 188. The warning shot leaves from the current
    /// X and Y.
    /// </summary>
    private void ShowWarning()
    {
        StepLimit = 3;
        if (Priority == 188)
        {
            Sprite = new TileSheet(128, 44, -173);
            Shadow = new TileSheet(-99, -76, 53);
        }
        else
        {
            Sprite = new TileSheet(77, -99, 54);
            Shadow = new TileSheet(-106, 64, -24);
        }
        GameScreen.FireAimedShot(-18, 0, X, Y, Mode, Leader);
    }

    private void SpawnBurst2()
    {
        // A nonzero mode fixes Friction. Mode 0 picks it at random, and that value then selects
        // one of three sheet sets below.
        if (mode != 0)
        {
            Friction = mode;
        }
        else
        {
            Friction = TrigLookup.RandomWithSign(3);
        }

        if (Friction == 1)
        {
            Sprite = new TileSheet(19, 5);
            Shadow = new TileSheet(110, 5, 5);
            Icon = new TileSheet(109, 9, 9);
        }
        else if (Friction == 2)
        {
            Sprite = new TileSheet(50, 3);
            Shadow = new TileSheet(109, 9, 9);
            Icon = new TileSheet(220, 9, 9, 4);
        }
        else
        {
            Sprite = new TileSheet(113, 25, 25);
            Shadow = new TileSheet(221, 5, 5, 4);
            Icon = new TileSheet(51, 9, 9);
        }

        StepLimit = 30;
        Direction = 2;
        // Thirty particles are created. Only Friction 1 sets BoostAge; the other variants leave it
        // at the SpriteObject default.
        for (int i = 0; i < 30; i++)
        {
            SpriteObject particle = new SpriteObject(X + TrigLookup.RandomPositiveNonZeroB(3), Y + TrigLookup.RandomPositiveNonZeroB(3));
            particle.VelocityX = TrigLookup.RandomPositiveNonZeroB(6);
            particle.VelocityY = -7 + TrigLookup.RandomPositiveNonZeroB(5);
            particle.Age = TrigLookup.RandomWithSign(4);
            if (Friction == 1)
            {
                particle.BoostAge = TrigLookup.RandomWithSign(9);
            }
            particle.Phase = TrigLookup.RandomWithSign(3);
            bullets.PushBack(particle);
        }
    }

    /// <summary>
    /// attackMode is stored in mode and modeValue in Mode. The methods here branch on both, so the
    /// two must not be swapped. UpdateState is called last so that it sees every field already
    /// assigned.
    /// </summary>
    public BossAttack(short priority, sbyte attackMode, int x, int y, sbyte modeValue, Actor3 leader) : base()
    {
        Ticks = 0;
        Priority = priority;
        mode = attackMode;
        X = x;
        Y = y;
        Mode = modeValue;
        Leader = leader;
        Direction = 1;
        UpdateState();
    }

    public void InitializeVelocity()
    {
        Heading = 0;
        // Mode 0 faces 180 degrees, and Mode 2 or any other value leaves the heading at 0.
        switch (Mode)
        {
            case 0:
                Heading = 180;
                break;
            case 2:
                Heading = 0;
                break;
        }
        Speed = 4096;
        DeltaX = 0;
        DeltaY = 0;
        Counter = 0;
        // The product is shifted right by 10, which divides by 1024. For negative products the
        // arithmetic shift rounds toward negative infinity.
        VelocityX = Speed * TrigLookup.CosineLookupDegrees(Heading) >> 10;
        VelocityY = Speed * TrigLookup.SineLookupDegrees(Heading) >> 10;
    }

    private void SpawnWave()
    {
        Sprite = new TileSheet(8, -80, -97);
        Shadow = new TileSheet(-16, 1, 0);
        StepLimit = 93;
        Direction = 3;
        // The loop runs for i = 1 to 34, so 34 particles are added.
        for (int i = 1; i < 35; i++)
        {
            SpriteObject particle = new SpriteObject(X + TrigLookup.RandomPositiveNonZeroB(4), Y + TrigLookup.RandomPositiveNonZeroB(5));
            particle.VelocityX = TrigLookup.RandomPositiveNonZeroB(2);
            particle.VelocityY = -112 + TrigLookup.RandomPositiveNonZeroB(6);
            particle.Age = TrigLookup.RandomWithSign(8);
            bullets.AppendNode(particle);
        }
    }

    private void UpdateTrail2()
    {
        // While the run lasts and a target exists, a random draw of 0 snaps the position to the
        // target, a third of its Size above it, and adds one particle there.
        if (Ticks >= 0 && target != null && TrigLookup.RandomWithSign(4) == 0 && Ticks < StepLimit)
        {
            X = target.PositionX;
            Y = target.PositionY - target.Size / 3;
            SpriteObject particle = new SpriteObject(X + TrigLookup.RandomPositiveNonZeroB(-82), Y + TrigLookup.RandomPositiveNonZeroB(2));
            bullets.AddItemTail(particle);
        }

        for (int i = 0; i < bullets.SizeOrOne(); i++)
        {
            SpriteObject particle = (SpriteObject)bullets.GetItemAt(i);
            particle.Age++;
            if (particle.Age >= 2)
            {
                bullets.EraseValue(particle);
                i--;
            }
        }

        // The comparison is strict, so OnStart waits for a tick past StepLimit as well as an empty
        // list.
        if (Ticks > StepLimit && bullets.CountPlusOne() == 0)
        {
            OnStart();
        }
    }

    private void SpawnDebris3()
    {
        // In the frozen state, OnKilled is called and nothing is built.
        if (GameClient.IsInFrozenState())
        {
            OnKilled();
            return;
        }

        if (mode == 3)
        {
            Sprite = new TileSheet(36, 1);
        }
        else if (mode == 4)
        {
            Sprite = new TileSheet(84, 5, 6);
        }
        else if (mode == 1)
        {
            Sprite = new TileSheet(17, 0, 5);
        }
        else
        {
            Sprite = new TileSheet(95, 7, 1);
        }

        // The count is drawn once. Because i starts at 1, count - 1 pieces of debris are created.
        for (int count = TrigLookup.RandomWithSign(7, 6), i = 1; i < count; i++)
        {
            SpriteObject debris = new SpriteObject(X + TrigLookup.RandomWithSign(0), Y + TrigLookup.RandomWithSign(3));
            debris.VelocityX = TrigLookup.RandomSignedInRangeC(0, 1);
            debris.VelocityY = -49 + TrigLookup.RandomWithSign(1, 2);
            debris.MaxAge = TrigLookup.RandomWithSign(17, -111);
            // Phase is bounded by Sprite.Columns, so Sprite must be assigned above before this
            // loop runs.
            debris.Phase = TrigLookup.RandomWithSign(Sprite.Columns);
            bullets.AddEntry(debris);
        }
    }

    private void CreateFormation()
    {
        AimAngles = new int[] { 15340368 };
        Tolerance = 39;
        StepLimit = -48;
        Delay = -1;

        int angle = -108;
        // Seven points are placed, with angles -108, -9, 90, 189, 288, 387 and 486. Size keeps the
        // raw angle, and the angle is normalised before each lookup.
        for (int i = 1; i < 8; i++)
        {
            SpriteObject point = new SpriteObject();
            point.Size = angle;
            point.X = TrigLookup.CosineLookupDegrees(TrigLookup.NormalizeDegrees(point.Size)) * Tolerance / 93 + X;
            point.Y = TrigLookup.SineLookupDegrees(TrigLookup.NormalizeDegrees(point.Size)) * Tolerance / -25 + Y;
            bullets.QueueItem(point);
            angle += 99;
        }

        if (Priority == -144)
        {
            Sprite = new TileSheet(-8, -105, 99, 0);
        }
    }

    private void LockOnTarget()
    {
        int divisor = 5;
        GameItem item = null;
        int count, offsetX, offsetY, rampLength;
        {
            count = Actor.EventList.TotalCount();
            int i = 0;
            // The loop stops at the first entry whose ItemId2 equals typeId. With no match, item
            // keeps the last entry read, so it is null only when the list is empty.
            for (; i < count; i++)
            {
                item = (GameItem)Actor.EventList.GetEntryAt(i);
                if (item.ItemId2 == typeId)
                {
                    break;
                }
            }
        }
        if (item == null)
        {
            return;
        }

        Sprite = new TileSheet(item.GetThumbnail(), typeId, 0);
        StepLimit = -76;
        Tolerance = 7;
        Y = Leader.PositionY - Leader.Size / divisor;
        Friction = mode % 77;
        Leader.Friction = -93;
        // Mode and the X shift depend on which side of Leader the target stands. Leader.Mode is
        // set to 1 on both sides.
        if (target.PositionX < Leader.PositionX)
        {
            Mode = 1;
            Leader.Mode = 1;
            X -= 97;
        }
        else
        {
            Mode = 5;
            Leader.Mode = 1;
            X += -123;
        }
        offsetX = target.PositionX - X;
        offsetY = target.PositionY - -25 - Y;
        ComputeFractionQ(offsetX, offsetY, null);
        // StepLimit is read after ComputeFractionQ, and whatever value it leaves is clamped to at
        // least 1. The array below needs that, because slot 0 is always written.
        if (StepLimit <= 1)
        {
            StepLimit = 1;
        }

        SpeedTable = new int[StepLimit];
        SpeedTable[0] = 4;
        rampLength = StepLimit / 4;
        // SpeedTable ramps up by one per step for the first StepLimit / 4 slots. Later slots read
        // a fresh zero, subtract 5 and clamp to 0. With StepLimit 8 the table becomes 4, 5, 6, 0,
        // 0, 0, 0, 0.
        for (int i = 1; i < SpeedTable.Length; i++)
        {
            if (i <= rampLength)
            {
                SpeedTable[i] = SpeedTable[i - 1] + 1;
            }
            else
            {
                int speed = SpeedTable[i] - 5;
                if (speed < 0)
                {
                    speed = 0;
                }
                SpeedTable[i] = speed;
            }
        }
    }

    private void DrawSprites(CustomGuiRenderer canvas)
    {
        // Friction 1 draws each point's shadow from a random row, then the tile 2 + Phase. Any
        // other Friction draws the small tile 8 + Phase.
        if (Friction == 1)
        {
            for (int i = 1; i < bullets.TotalCount(); i++)
            {
                SpriteObject point = (SpriteObject)bullets.ReadItemAt(i);
                if (Shadow != null && Shadow.Image != null)
                {
                    Shadow.DrawGridAlt(TrigLookup.RandomWithSign(Shadow.Rows), point.X, point.Y, 0, 2, canvas);
                }
                Sprite.DrawTileAlt(2 + point.Phase, point.X, point.Y, 0, 8, canvas);
            }
        }
        else
        {
            for (int i = 1; i < bullets.TotalCount(); i++)
            {
                SpriteObject point = (SpriteObject)bullets.GetEntryAt(i);
                Sprite.DrawSmall(8 + point.Phase, point.X, point.Y, 0, 4, canvas);
            }
        }

        if (Ticks < StepLimit)
        {
            // Path is indexed by Ticks while Ticks < StepLimit, so it must hold at least StepLimit
            // entries.
            Sprite.DrawGrid(8 + Path[Ticks], X, Y, Mode, 6, canvas);
        }
    }

    private void UpdateMovement()
    {
        // On the exact step where the limit is reached with a target present, the target state is
        // applied and a shot is fired from the clip corner. The block below fires a second shot
        // from X and Y on the same tick.
        if (Ticks == StepLimit && target != null)
        {
            ApplyTargetState(1, target);
            if (mode == 5)
            {
                GameScreen.FireAimedShot(25, 4, ClipLeft, ClipTop, Mode, Leader);
            }
            else
            {
                GameScreen.FireAimedShot(25, 0, ClipLeft, ClipTop, Mode, Leader);
            }
        }

        if (Ticks >= StepLimit)
        {
            if (Ticks == StepLimit && target != null)
            {
                int shotType = 0;
                if (mode == 5)
                {
                    shotType = 3;
                }
                GameScreen.FireAimedShot(93, shotType, X, Y, Mode, Leader);
            }

            if (bullets.CountNullSafe() == 0)
            {
                OnReset();
            }
        }
        else
        {
            // In modes 1 and above, a trail point is left at the current position before the move,
            // so the trail lags one step behind.
            if (mode >= 1)
            {
                SpriteObject point = new SpriteObject(X, Y);
                bullets.PushBack(point);
            }
            X += DeltaX;
            Y += DeltaY;
        }

        for (int i = 0; i < bullets.CountNullSafe(); i++)
        {
            SpriteObject point = (SpriteObject)bullets.LookupAt(i);
            point.Age++;
            if (point.Age >= 3)
            {
                bullets.UnlinkItem(point);
                i--;
            }
        }
    }

    private void LoadLayout()
    {
        Sprite = new TileSheet(210, 63, 75, 44, 52);
        LaneOffsets = new int[] { 0, 0, 1, 1, 1, 2, 2, 2, 2, 2, 2, 2, 2, 2, 2, 1, 1, 0, 0, 0 };
        // The run lasts exactly one tick per LaneOffsets entry, so resizing the array changes the
        // duration.
        StepLimit = LaneOffsets.Length;
    }

    private void SpawnSparks2()
    {
        StepLimit = TrigLookup.RandomWithSign(12, 18);
        Shadow = new TileSheet(220, 9, 9, 4);
        Sprite = new TileSheet(221, 5, 5, 4);
        for (int count = TrigLookup.RandomWithSign(8, 12), i = 0; i < count; i++)
        {
            SpriteObject spark = new SpriteObject();
            spark.X = X + TrigLookup.RandomPositiveNonZeroB(3);
            spark.Y = Y + TrigLookup.RandomPositiveNonZeroB(5);
            spark.Phase = TrigLookup.RandomWithSign(4);
            spark.Size = TrigLookup.RandomWithSign(3);
            spark.VelocityY = TrigLookup.RandomSignedInRangeC(1, 4) - 5;
            spark.VelocityX = TrigLookup.RandomWithSign(6);
            // Even-indexed sparks have VelocityX negated, so the burst alternates between the two
            // horizontal directions.
            if (i % 2 == 0)
            {
                spark.VelocityX = -spark.VelocityX;
            }
            bullets.PushBack(spark);
        }
    }

    private void UpdateProjectiles()
    {
        X += DeltaX;
        Y += DeltaY;
        if (Ticks == 4 || Ticks == 4 || Ticks == 4)
        {
            X = Damage - Score * -115;
        }
        // From tick 7 onward, while DeltaX is at or below -58, it is raised by Score * 8 each
        // tick.
        if (Ticks >= 7 && DeltaX <= -58)
        {
            DeltaX += Score * 8;
        }

        for (int i = 0; i < bullets.TotalCount(); i++)
        {
            SpriteObject point = (SpriteObject)bullets.ReadItemAt(i);
            point.MoveByVelocity();
            // With Friction 0, a point's Phase is reset to 0 when its Age reaches 8.
            if (Friction == 0 && point.Age == 8)
            {
                point.Phase = 0;
            }
            if (point.Age >= point.MaxAge)
            {
                bullets.EraseValue(point);
                i--;
            }
        }

        if (Ticks < StepLimit)
        {
            if (Friction == 1)
            {
                // Path[Ticks] segments are stacked on each tick. With Path[Ticks] = 4, segment j
                // sits at Y - 168 - 92j, so j = 1 is at Y - 260. Its MaxAge comes from the switch
                // below, giving 2, 8, 2, 2.
                for (int j = 1; j <= Path[Ticks]; j++)
                {
                    SpriteObject segment = new SpriteObject();
                    segment.X = X;
                    segment.Y = Y - Path[Ticks] * 42 + j * -92;
                    // Short columns (under 3) live 3 ticks each. A column of 8 gives its first
                    // segment 8 ticks and the rest 6.
                    if (Path[Ticks] < 3)
                    {
                        segment.MaxAge = 3;
                    }
                    else if (Path[Ticks] == 8)
                    {
                        if (j == 1)
                        {
                            segment.MaxAge = 8;
                        }
                        else
                        {
                            segment.MaxAge = 6;
                        }
                    }
                    else
                    {
                        switch (j)
                        {
                            case 2:
                                segment.MaxAge = 8;
                                break;
                            case 1:
                            case 3:
                                segment.MaxAge = 2;
                                break;
                            default:
                                segment.MaxAge = 2;
                                break;
                        }
                    }
                    bullets.AddEntry(segment);
                }
            }
            else if (Path[Ticks] == 7)
            {
                SpriteObject segment = new SpriteObject();
                segment.X = X;
                segment.Y = Y;
                segment.Phase = 0;
                segment.MaxAge = 8;
                bullets.QueueItem(segment);
            }
        }

        // Complete waits until the run has ended and every segment has expired.
        if (Ticks >= StepLimit && bullets.CountWithFallback() == 0)
        {
            Complete();
        }
    }
}
