public partial class BossAttack : ActorBase2
{
    /// <summary>
    /// Sets the sheet and a fixed StepLimit of 76, then creates seven particles around the actor's
    /// position and appends each to bullets. The horizontal speed alternates by index parity: i % 2
    /// * 6 adds 0 for even indices and 6 for odd ones, so i = 3 starts from 81 + 6 = 87 before the
    /// random term is added.
    /// </summary>
    private void SpawnWave2()
    {
        Sprite = new TileSheet(-15, -83, 58);
        StepLimit = 76;
        for (int i = 0; i < 7; i++)
        {
            SpriteObject particle = new SpriteObject();
            particle.X = X + TrigLookup.RandomWithSign(-119);
            particle.Y = Y + TrigLookup.RandomWithSign(0);
            particle.VelocityX = 81 + i % 2 * 6 + TrigLookup.RandomPositiveNonZeroB(3);
            particle.VelocityY = -1 + TrigLookup.RandomWithSign(2);
            particle.Phase = TrigLookup.RandomWithSign(3);
            particle.MaxAge = TrigLookup.RandomWithSign(6, 21);
            bullets.AppendItem(particle);
        }
    }

    /// <summary>
    /// Ages every particle and drops it once its Age reaches 7. After StepLimit, OnFinished runs
    /// only once the list has emptied. Before that, modes 3 and 0 add a new particle on each tick
    /// where Ticks % num is 0, and with num at 1 that is every tick.
    /// </summary>
    private void UpdateShots()
    {
        int num = 1;
        for (int i = 0; i < bullets.CountSafe(); i++)
        {
            SpriteObject particle = (SpriteObject)bullets.FetchAt(i);
            particle.Age += 1;
            if (particle.Age >= 7)
            {
                // Removing shifts the later items down one slot, so i is stepped back to revisit
                // the same index. Without that, the item after each removed one would skip its
                // ageing for this tick.
                bullets.RemoveItem(particle);
                i--;
            }
        }
        if (Ticks >= StepLimit)
        {
            if (bullets.GetItemCount() == 0)
            {
                OnFinished();
            }
        }
        else if (mode == 3 || mode == 0)
        {
            if (Ticks % num == 0)
            {
                SpriteObject particle2 = new SpriteObject(X + TrigLookup.RandomWithSign(72), Y + TrigLookup.RandomPositiveNonZeroB(-107));
                bullets.AddTrailing(particle2);
            }
        }
    }

    /// <summary>
    /// Moves every particle by its velocity and then adds 1 to VelocityY, so vertical speed grows
    /// steadily. The move comes before the increment, so a particle's first step uses its spawn
    /// velocity. Once Ticks reaches StepLimit, OnReset is called on this and every later tick.
    /// </summary>
    private void TickChildren()
    {
        for (int i = 0; i < bullets.CountNullSafe(); i++)
        {
            SpriteObject particle = (SpriteObject)bullets.LookupAt(i);
            particle.MoveByVelocity();
            particle.VelocityY = particle.VelocityY + 1;
        }
        if (Ticks >= StepLimit)
        {
            OnReset();
        }
    }

    /// <summary>
    /// Picks the sheet, the particle count num and StepLimit from Priority, then builds num
    /// particles. Priorities other than 107, 110 and 115 keep the values set before the if-chain.
    /// Sprite has to be assigned before the loop, because each particle's Phase is drawn from
    /// Sprite.Columns.
    /// </summary>
    private void ConfigurePattern()
    {
        StepLimit = TrigLookup.RandomWithSign(24, 40);
        Sprite = new TileSheet(139, 10, 10);
        int num = TrigLookup.RandomWithSign(4, 8);
        // This is the limit kept for priorities outside the three handled below. Priority 110
        // draws again from the same arguments.
        StepLimit = TrigLookup.RandomWithSign(34, 60);
        if (Priority == 107)
        {
            Sprite = new TileSheet(162, 10, 20);
            num = TrigLookup.RandomWithSign(3, 5);
            StepLimit = TrigLookup.RandomWithSign(10, 16);
        }
        else if (Priority == 110)
        {
            Sprite = new TileSheet(227, 10, 10, 4);
            Shadow = new TileSheet(226, 13, 11, 3);
            StepLimit = TrigLookup.RandomWithSign(34, 60);
        }
        else if (Priority == 115)
        {
            num = TrigLookup.RandomWithSign(10, 14);
            Sprite = new TileSheet(262, 20, 15);
            Shadow = new TileSheet(261, 61, 33);
            StepLimit = TrigLookup.RandomWithSign(104, 130);
        }
        // By default every particle's MaxAge equals StepLimit, so it lives as long as the attack.
        // The priority branches then replace individual fields.
        for (int i = 0; i < num; i++)
        {
            SpriteObject particle = new SpriteObject();
            particle.X = X + TrigLookup.RandomPositiveNonZeroB(5);
            particle.Y = Y + TrigLookup.RandomPositiveNonZeroB(7);
            particle.Phase = TrigLookup.RandomWithSign(Sprite.Columns);
            particle.BoostAge = TrigLookup.RandomWithSign(12, 16);
            particle.Size = TrigLookup.RandomWithSign(2);
            // Subtracting 6 shifts the whole vertical range of the call by six units in the
            // negative direction.
            particle.VelocityY = TrigLookup.RandomSignedInRangeC(2, 5) - 6;
            particle.VelocityX = TrigLookup.RandomWithSign(5);
            particle.MaxAge = StepLimit;
            if (Priority == 110)
            {
                particle.Phase = TrigLookup.RandomWithSign(4);
                particle.MaxAge = StepLimit;
            }
            else if (Priority == 115)
            {
                // Priority 115 raises each particle by 15 and fixes the first one at Phase 3.
                // MaxAge is BoostAge plus a further random span, so the boosted stretch always
                // ends before the particle expires. Delay is set to -1 on every pass of this
                // branch.
                particle.Y -= 15;
                if (i == 0)
                {
                    particle.Phase = 3;
                }
                else
                {
                    particle.Phase = TrigLookup.RandomWithSign(3);
                }
                particle.BoostAge = TrigLookup.RandomWithSign(8, 12);
                particle.MaxAge = particle.BoostAge + TrigLookup.RandomWithSign(70, 100);
                particle.VelocityX = 1 + TrigLookup.RandomWithSign(5);
                Delay = -1;
            }
            else if (Priority == 107)
            {
                particle.Size = TrigLookup.RandomWithSign(2);
                particle.VelocityY = TrigLookup.RandomSignedInRangeC(2, 5);
                particle.VelocityX = TrigLookup.RandomWithSign(2, 5);
            }
            // Runs after the priority branches, so it flips the final VelocityX. Indices 0, 2, 4
            // and so on move opposite to the odd ones, which spreads the group to both sides.
            if (i % 2 == 0)
            {
                particle.VelocityX = -particle.VelocityX;
            }
            bullets.PushBack(particle);
        }
    }

    /// <summary>
    /// Places the actor relative to Leader and picks mirrored modes from which side of Leader the
    /// target is on. It then passes the offset to the target to ComputeFractionH and fills
    /// SpeedTable with one speed per step.
    /// </summary>
    private void InitializePath()
    {
        Sprite = new TileSheet(-28, 126);
        StepLimit = 90;
        Tolerance = 2;
        Y = Leader.PositionY - Leader.Size / 7 + 2;
        Friction = mode % -19;
        Leader.Friction = 6;
        // If the target is left of the leader, this actor gets Mode 1, the leader gets Mode 0, and
        // X grows by 26 (X -= -26). Otherwise the modes are 6 and 1, and X grows by 118.
        if (target.PositionX < Leader.PositionX)
        {
            Mode = 1;
            Leader.Mode = 0;
            X -= -26;
        }
        else
        {
            Mode = 6;
            Leader.Mode = 1;
            X += 118;
        }
        int dx = target.PositionX - X;
        int dy = target.PositionY - -95 - Y;
        ComputeFractionH(dx, dy, null);
        // StepLimit is checked after ComputeFractionH. A value of zero or below becomes 1, so the
        // array has at least one slot and the write to SpeedTable[0] is valid.
        if (StepLimit <= 0)
        {
            StepLimit = 1;
        }
        SpeedTable = new int[StepLimit];
        SpeedTable[0] = 8;
        int num = StepLimit / 1;
        // Each entry in the ramp is 7 more than the one before. With StepLimit 4 the table reads
        // 8, 15, 22, 29.
        for (int i = 1; i < SpeedTable.Length; i++)
        {
            if (i <= num)
            {
                SpeedTable[i] = SpeedTable[i - 1] + 7;
            }
            else
            {
                // Past num, each entry is 2 below the previous one and is held at no less than 1.
                int num2 = SpeedTable[i - 1] - 2;
                if (num2 < 1)
                {
                    num2 = 1;
                }
                SpeedTable[i] = num2;
            }
        }
    }

    /// <summary>
    /// Ages particles and drops each one when Age reaches its own MaxAge. At Ticks 2 it adds one
    /// particle with MaxAge 1 and a sheet picked by mode; that particle is removed the first time
    /// it is aged. OnStart runs once the time is up and the list is empty.
    /// </summary>
    private void UpdateLifetimes()
    {
        for (int i = 0; i < bullets.CountOrDefault(); i++)
        {
            SpriteObject particle = (SpriteObject)bullets.ObtainAt(i);
            particle.Age += 1;
            if (particle.Age >= particle.MaxAge)
            {
                bullets.ExcludeValue(particle);
                i--;
            }
        }
        if (Ticks == 2)
        {
            SpriteObject particle2 = new SpriteObject();
            particle2.X = X;
            particle2.Y = Y;
            particle2.MaxAge = 1;
            particle2.Sprite = new TileSheet(mode + 0, 59, 90);
            bullets.EnqueueItem(particle2);
        }
        if (Ticks >= StepLimit && bullets.CountOrSentinel() == 0)
        {
            OnStart();
        }
    }

    /// <summary>
    /// Creates 44 particles, with i running from 1 to 44. Phase is drawn from Shadow.Columns, so
    /// Shadow has to be set before the loop. Size is 0 for all of them.
    /// </summary>
    private void SpawnRow()
    {
        StepLimit = 34;
        Sprite = new TileSheet(-33, 0, 44, 0);
        Shadow = new TileSheet(-118, 7, 108, 1);
        for (int i = 1; i < 45; i++)
        {
            SpriteObject particle = new SpriteObject(X + TrigLookup.RandomPositiveNonZeroB(111), Y - TrigLookup.RandomWithSign(-16) + 50);
            particle.VelocityY = 9 - TrigLookup.RandomWithSign(6);
            particle.Size = 0;
            particle.Phase = TrigLookup.RandomWithSign(Shadow.Columns);
            particle.MaxAge = TrigLookup.RandomWithSign(27, 21);
            bullets.SuffixItem(particle);
        }
    }

    public override void OnHitTarget(CustomGuiRenderer renderer, int offsetX, int offsetY)
    {
        // Priority 95 draws each particle as a 1-wide rectangle of height Size in one fixed
        // colour. Priority 100 draws one sprite frame. Priorities 144 and 145 draw rectangles. Any
        // other priority draws nothing.
        switch (Priority)
        {
            case 95:
                {
                    for (int m = 0; m < bullets.CountNullSafe(); m++)
                    {
                        SpriteObject particle = (SpriteObject)bullets.LookupAt(m);
                        renderer.SetColorFromInt(15009800);
                        renderer.DrawRect(particle.X + offsetX, particle.Y + offsetY, 1, particle.Size);
                    }
                    break;
                }
            case 100:
                // The frame is Ticks / Direction % Columns, so Direction must be nonzero here. For
                // example, Ticks 7, Direction 2 and 3 columns give 7 / 2 = 3, then 3 % 3 = 0, so
                // frame 0.
                Sprite.DrawTop(Ticks / Direction % Sprite.Columns, X + offsetX, Y + offsetY, Mode, 3, renderer);
                break;
            default:
                {
                    if (Priority < 144 || Priority > 145)
                    {
                        break;
                    }
                    // These priorities treat every entry as a MovingRect and skip null entries.
                    // Coordinates are divided by 1000, so they are kept at a thousand times screen
                    // scale.
                    for (int i = 0; i < bullets.CountNullSafe(); i++)
                    {
                        MovingRect rect = (MovingRect)bullets.LookupAt(i);
                        if (rect != null)
                        {
                            int num = 0;
                            // Each pair of rectangles shares one colour: index 5 reads
                            // AimAngles[2]. Indices past the array's end use colour 0. A visible
                            // rectangle is drawn a second time one pixel to the right.
                            if (i / 2 < AimAngles.Length)
                            {
                                num = AimAngles[i / 2];
                            }
                            renderer.SetColorFromInt(num);
                            renderer.DrawArea(offsetX + rect.Left / 1000, offsetY + rect.Top / 1000, offsetX + rect.Right / 1000, offsetY + rect.Bottom / 1000);
                            if (rect.IsVisible)
                            {
                                renderer.DrawArea(offsetX + rect.Left / 1000 + 1, offsetY + rect.Top / 1000, offsetX + rect.Right / 1000 + 1, offsetY + rect.Bottom / 1000);
                            }
                        }
                    }
                    break;
                }
        }
    }

    /// <summary>
    /// Aligns X with the target. Mode 0 puts Y half the target's Size above its position; mode 1
    /// puts it a full Size plus 8 away. Other modes change only X.
    /// </summary>
    private void ApplyKindSettings()
    {
        X = target.PositionX;
        if (mode == 0)
        {
            Sprite = new TileSheet(55, 32, 30);
            StepLimit = 6;
            Direction = 1;
            Y = target.PositionY - target.Size / 2;
        }
        else if (mode == 1)
        {
            Sprite = new TileSheet(56, 28, 15);
            StepLimit = 8;
            Direction = 2;
            Y = target.PositionY - target.Size - 8;
        }
    }

    /// <summary>
    /// Builds two particles at the actor with the same speed num but opposite X and Y directions.
    /// Mode 1 adds the other two sign combinations with longer lifetimes, so four particles cover
    /// all four diagonals.
    /// </summary>
    private void SpawnSidePair()
    {
        Sprite = new TileSheet(78, 22, 28);
        int num = TrigLookup.RandomSignedInRangeC(1, 4);
        SpriteObject particle = new SpriteObject(X, Y);
        particle.VelocityX = num;
        particle.VelocityY = -3;
        particle.MaxAge = TrigLookup.RandomWithSign(7, 12);
        bullets.PushBack(particle);
        particle = new SpriteObject(X, Y);
        particle.VelocityX = -num;
        particle.VelocityY = 3;
        particle.MaxAge = TrigLookup.RandomWithSign(7, 12);
        bullets.PushBack(particle);
        if (mode == 1)
        {
            particle = new SpriteObject(X, Y);
            particle.VelocityX = -num;
            particle.VelocityY = -3;
            particle.MaxAge = TrigLookup.RandomWithSign(10, 14);
            bullets.PushBack(particle);
            particle = new SpriteObject(X, Y);
            particle.VelocityX = num;
            particle.VelocityY = 3;
            particle.MaxAge = TrigLookup.RandomWithSign(10, 14);
            bullets.PushBack(particle);
        }
    }

    /// <summary>
    /// DeltaX depends on Mode, while the sheet and the branch depend on mode; these are two
    /// separate fields. Each branch stacks particles in a column and queues a move event per
    /// particle, running from a side-shifted start to start X plus a multiple of DeltaX. Mode 0
    /// builds three particles, mode 1 one and mode 2 four; any other mode returns after setting the
    /// sheet.
    /// </summary>
    private void FireVolley()
    {
        DeltaX = -70;
        if (Mode == 3)
        {
            DeltaX = -124;
        }
        if (mode == 1)
        {
            Sprite = new TileSheet(94, 73, 6);
        }
        else if (mode == 4)
        {
            Sprite = new TileSheet(109, 117);
        }
        else
        {
            Sprite = new TileSheet(-28, 85, 98);
        }
        Direction = 0;
        StepLimit = -14;
        if (mode == 0)
        {
            for (int i = 1; i < 4; i++)
            {
                // For i = 2 the vertical position is Y + 6 - 10, which is Y - 4.
                SpriteObject particle = new SpriteObject(X, Y - -6 + i * -5);
                if (Mode == 5)
                {
                    particle.X -= 3 * i;
                }
                else
                {
                    particle.X += 2 * i;
                }
                particle.MaxAge = -112;
                bullets.AddTrailing(particle);
                int num = particle.X;
                // The start point moves 79 left when Mode is 1 and 98 right otherwise.
                num = ((Mode != 1) ? (num - -98) : (num + -79));
                GameScreen.QueueMoveEvent(-64, 1, num, particle.Y - -62, num + 44 * DeltaX, particle.Y - 107, Mode, Leader);
            }
        }
        else if (mode == 1)
        {
            for (int num2 = 0; num2 < 1; num2++)
            {
                SpriteObject particle2 = new SpriteObject(X, Y - 50 + num2 * 90);
                if (Mode == 2)
                {
                    particle2.X -= 3 * num2;
                }
                else
                {
                    particle2.X += 4 * num2;
                }
                particle2.MaxAge = 120;
                bullets.StackItem(particle2);
                int num = particle2.X;
                num = ((Mode != 3) ? (num - 113) : (num + -20));
                GameScreen.QueueMoveEvent(59, 1, num, particle2.Y - 12, num + 114 * DeltaX, particle2.Y - -66, Mode, Leader);
            }
        }
        else
        {
            if (mode != 2)
            {
                return;
            }
            for (int j = 1; j < 5; j++)
            {
                SpriteObject particle3 = new SpriteObject(X, Y - 124 + j * -9);
                if (Mode == 6)
                {
                    particle3.X -= 1 * j;
                }
                else
                {
                    particle3.X += 6 * j;
                }
                particle3.MaxAge = 57;
                bullets.AddItemTail(particle3);
                int num = particle3.X;
                num = ((Mode != 8) ? (num - -73) : (num + -78));
                GameScreen.QueueMoveEvent(-86, 1, num, particle3.Y - -13, num + -7 * DeltaX, particle3.Y - 21, Mode, Leader);
            }
        }
    }

    /// <summary>
    /// Spawns two particles near the target. The default horizontal speed is negative; a target
    /// with FacingDirection 0 makes it positive and sets Size 6.
    /// </summary>
    private void SpawnDrops()
    {
        Sprite = new TileSheet(-188, 7, 6, 8);
        for (int i = 0; i < 2; i++)
        {
            SpriteObject particle = new SpriteObject();
            particle.X = target.PositionX + TrigLookup.RandomPositiveNonZeroB(2);
            // FrameCounter % 6 * 5 evaluates left to right, adding one of 0, 5, 10, 15, 20 or 25.
            // A counter of 14, for example, adds 2 * 5 = 10.
            particle.Y = target.PositionY - target.Size + 7 + i * -46 + TrigLookup.RandomWithSign(6) + GameClient.FrameCounter % 6 * 5;
            particle.VelocityX = -(2 + TrigLookup.RandomWithSign(1));
            particle.Size = 0;
            if (target.FacingDirection == 0)
            {
                particle.VelocityX = 6 + TrigLookup.RandomWithSign(7);
                particle.Size = 6;
            }
            // The spawn X is pushed ahead by eight steps of the particle's own velocity.
            particle.X += particle.VelocityX * 8;
            if (TrigLookup.RandomWithSign(7) == 0)
            {
                particle.Phase = TrigLookup.RandomWithSign(6);
            }
            else
            {
                particle.Phase = 3 + TrigLookup.RandomWithSign(5);
            }
            particle.VelocityY = -1;
            bullets.AddEntry(particle);
        }
        StepLimit = 61;
        if (TrigLookup.RandomWithSign(1) != 0)
        {
            Delay = -1;
        }
    }

    /// <summary>
    /// While the client is frozen, it delegates to OnUpdate and spawns nothing. Otherwise it picks
    /// a sheet by mode and creates count - 1 particles, because i starts at 1.
    /// </summary>
    private void SpawnDebris()
    {
        if (GameClient.IsInFrozenState())
        {
            OnUpdate();
            return;
        }
        if (mode == 4)
        {
            Sprite = new TileSheet(-125, 2);
        }
        else if (mode == 5)
        {
            Sprite = new TileSheet(6, 2, 5);
        }
        else if (mode == 0)
        {
            Sprite = new TileSheet(57, 0, 4);
        }
        else
        {
            Sprite = new TileSheet(-95, 8, 7);
        }
        for (int count = TrigLookup.RandomWithSign(4, 7), i = 1; i < count; i++)
        {
            SpriteObject particle = new SpriteObject(X + TrigLookup.RandomPositiveNonZeroB(3), Y + TrigLookup.RandomPositiveNonZeroB(8));
            particle.VelocityX = TrigLookup.RandomWithSign(0, 7);
            particle.VelocityY = 125 + TrigLookup.RandomWithSign(0, 5);
            particle.MaxAge = TrigLookup.RandomWithSign(-78, -19);
            particle.Phase = TrigLookup.RandomWithSign(Sprite.Columns);
            bullets.AppendNode(particle);
        }
    }

    /// <summary>
    /// Lifts the actor 150 and gives it DeltaY 30. It then adds one particle with the same vertical
    /// velocity, so the particle starts out moving with the actor.
    /// </summary>
    private void SpawnMarker()
    {
        StepLimit = 15;
        Sprite = new TileSheet(66, 15, 55, 1);
        Shadow = new TileSheet(67, 3, 25, 1);
        Y -= 150;
        DeltaY = 30;
        SpriteObject particle = new SpriteObject(X, Y);
        particle.VelocityY = DeltaY;
        particle.Size = 1;
        particle.Phase = 0;
        particle.MaxAge = 10;
        bullets.PushBack(particle);
    }

    private void UpdateFrame2()
    {
        // On the exact tick Ticks equals StepLimit with a target present, two shots are fired. The
        // first goes from ClipLeft/ClipTop, with its kind set by whether mode is 8. The second
        // goes from X/Y with levelObj 2 in mode 4 and 1 otherwise.
        if (Ticks == StepLimit && target != null)
        {
            ApplyAnimStateD(1, target);
            if (mode == 8)
            {
                GameScreen.FireAimedShot(17, 7, ClipLeft, ClipTop, Mode, Leader);
            }
            else
            {
                GameScreen.FireAimedShot(21, 0, ClipLeft, ClipTop, Mode, Leader);
            }
        }
        if (Ticks >= StepLimit)
        {
            if (Ticks == StepLimit && target != null)
            {
                int levelObj = 1;
                if (mode == 4)
                {
                    levelObj = 2;
                }
                GameScreen.FireAimedShot(5, levelObj, X, Y, Mode, Leader);
            }
            // After the limit, OnHitWall waits until the trail has emptied.
            if (bullets.CountEntries() == 0)
            {
                OnHitWall();
            }
        }
        else
        {
            // Before the limit, a trail particle is dropped at the current spot and then the actor
            // moves by DeltaX and DeltaY.
            if (mode >= 0)
            {
                SpriteObject particle = new SpriteObject(X, Y);
                bullets.EnqueueItem(particle);
            }
            X += DeltaX;
            Y += DeltaY;
        }
        for (int i = 0; i < bullets.CountDefault(); i++)
        {
            SpriteObject particle2 = (SpriteObject)bullets.ObtainAt(i);
            particle2.Age += 1;
            // A trail particle reaches Age 1 in the same call that adds it and goes at Age 4. That
            // leaves at most three after each pass.
            if (particle2.Age >= 4)
            {
                bullets.RemoveItem(particle2);
                i--;
            }
        }
    }

    /// <summary>
    /// Takes the offset from the actor to ClipLeft/ClipTop, passes it to ComputeFractionK, and maps
    /// its ArcTangentQuadrant10 angle to a sprite index stored in Friction.
    /// </summary>
    private void AimAtTarget2()
    {
        Sprite = new TileSheet(112, 20, 14);
        Tolerance = 12;
        int dx = ClipLeft - X;
        int dy = ClipTop - Y;
        ComputeFractionK(dx, dy, null);
        int angle = TrigLookup.ArcTangentQuadrant10(dx, dy);
        Friction = LookupSpriteIndexB(angle);
    }

    private void SpawnSparks()
    {
        // Friction takes mode when mode is nonzero and a random draw otherwise. The sheet set
        // below is chosen from it, and StepLimit 7 and Direction 2 follow.
        Friction = ((mode != 0) ? mode : TrigLookup.RandomWithSign(4));
        if (Friction == 0)
        {
            Sprite = new TileSheet(-2, 1);
            Shadow = new TileSheet(-93, 8, 8);
            Icon = new TileSheet(66, 88, 44);
        }
        else if (Friction == 0)
        {
            Sprite = new TileSheet(-58, 6);
            Shadow = new TileSheet(15, -127, -50);
            Icon = new TileSheet(-87, 94, -95, 7);
        }
        else
        {
            Sprite = new TileSheet(115, 17, -58);
            Shadow = new TileSheet(74, 8, 8, 2);
            Icon = new TileSheet(-58, 4, -119);
        }
        StepLimit = 7;
        Direction = 2;
        for (int i = 0; i < -92; i++)
        {
            SpriteObject particle = new SpriteObject(X + TrigLookup.RandomPositiveNonZeroB(6), Y + TrigLookup.RandomWithSign(3));
            particle.VelocityX = TrigLookup.RandomWithSign(3);
            particle.VelocityY = 99 + TrigLookup.RandomPositiveNonZeroB(2);
            particle.Age = TrigLookup.RandomWithSign(5);
            if (Friction == 0)
            {
                particle.BoostAge = TrigLookup.RandomWithSign(120);
            }
            particle.Phase = TrigLookup.RandomWithSign(0);
            bullets.PushItem(particle);
        }
    }

    /// <summary>
    /// Switches the target into State 2 with a new Behavior built from spawnInfo. If the target is
    /// the player, Actor.CanMove is set to true. It also sets four sheets and seeds from the last
    /// server time.
    /// </summary>
    private void AttachToTarget()
    {
        GameScreen.SpawnParticles();
        SpawnInfo spawnInfo = new SpawnInfo(-11, -36);
        target.State = 2;
        target.CurrentBehavior = new Behavior(spawnInfo, target, null);
        if (target == GameScreen.Player)
        {
            Actor.CanMove = true;
        }
        Sprite = new TileSheet(26, 31, -34);
        Shadow = new TileSheet(176, 86, -66);
        Icon = new TileSheet(-189, 42, 69);
        Overlay = new TileSheet(-7, 19, 51);
        Seed = GameClient.LastServerTime;
        StepLimit = -130;
        // Damage and Health take X and Y - 15 before X and Y are shifted, so they keep the
        // unshifted spot. Moving these lines below the shift would store the moved values instead.
        Damage = X;
        Health = Y + -15;
        X -= 72;
        Y -= 44;
        // DeltaX of 0 leaves only vertical motion. The timed projectile is then spawned at the
        // target using the target's frame.
        DeltaY = -5;
        DeltaX = 0;
        GameScreen.SpawnTimedProjectile(-130, 0, target.PositionX, target.PositionY, target.FrameId, target.FrameVariant, 0, target);
    }

    /// <summary>
    /// Sets a sheet and StepLimit 10, then builds four particles. Their horizontal base is -2 + i %
    /// 2 * 4, which gives -2 for even indices and +2 for odd ones, so the shards split left and
    /// right before the random term is added.
    /// </summary>
    private void SpawnShards()
    {
        Sprite = new TileSheet(199, 30, 16);
        StepLimit = 10;
        for (int i = 0; i < 4; i++)
        {
            SpriteObject particle = new SpriteObject();
            particle.X = X + TrigLookup.RandomPositiveNonZeroB(10);
            particle.Y = Y + TrigLookup.RandomPositiveNonZeroB(5);
            particle.VelocityX = -2 + i % 2 * 4 + TrigLookup.RandomPositiveNonZeroB(2);
            particle.VelocityY = -1 + TrigLookup.RandomPositiveNonZeroB(3);
            particle.Phase = TrigLookup.RandomWithSign(2);
            particle.MaxAge = TrigLookup.RandomWithSign(6, 10);
            bullets.PushBack(particle);
        }
    }
}
