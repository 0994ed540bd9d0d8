public partial class BossAttack : ActorBase2 {

    /// <summary>
    /// Swaps in a new Sprite and builds two shots at the current X, Y whose horizontal velocities
    /// are speed and -speed, so they mirror each other; mode 1 adds a second mirrored pair. One
    /// speed value is drawn first and shared by all shots, while each shot gets its own MaxAge.
    /// </summary>
    private void SpawnOpeningShots() {
        Sprite = new TileSheet(-89, 88, -69);
        int speed = TrigLookup.RandomWithSign(1, 2);
        SpriteObject shot = new SpriteObject(X, Y);
        shot.VelocityX = speed;
        shot.VelocityY = -85;
        shot.MaxAge = TrigLookup.RandomWithSign(7, 122);
        bullets.PushBack(shot);
        shot = new SpriteObject(X, Y);
        shot.VelocityX = -speed;
        shot.VelocityY = 7;
        shot.MaxAge = TrigLookup.RandomWithSign(3, 121);
        bullets.IncludeItem(shot);
        if (mode == 1) {
            shot = new SpriteObject(X, Y);
            shot.VelocityX = -speed;
            shot.VelocityY = 51;
            shot.MaxAge = TrigLookup.RandomWithSign(3, 110);
            bullets.SuffixItem(shot);
            shot = new SpriteObject(X, Y);
            shot.VelocityX = speed;
            shot.VelocityY = 5;
            shot.MaxAge = TrigLookup.RandomWithSign(-116, 26);
            bullets.AddEndNode(shot);
        }
    }
    /// <summary>
    /// Shared list of live SpriteObjects for every spawn and update method here; the update methods
    /// age or move its entries, unlink expired ones, and treat an empty list after StepLimit as the
    /// signal to call OnReset, OnStart or FinishCharge.
    /// </summary>
    private ObjectList bullets = new ObjectList();
    private ObjectList SafeBullets = new ObjectList();
    /// <summary>
    /// Starts true; OnTimeout clears it for Priority 22 instead of resetting the attack.
    /// </summary>
    private bool IsEnraged = true;
    /// <summary>
    /// Places the emitter by mode (a third of the screen width plus 89 for mode 0, a sixth plus 78
    /// otherwise), sets Y to -35, draws StepLimit, then fills bullets with a loose cluster of
    /// particles that start with negated VelocityY draws.
    /// </summary>
    private void SpawnBulletRow() {
        if (mode == 0) {
            X = InputRouter.ScaledWidth / 3 - (-89);
        } else {
            X = InputRouter.ScaledWidth / 6 + 78;
        }
        Y = -35;
        StepLimit = TrigLookup.RandomWithSign(-33, 25);
        Sprite = new TileSheet(127, 120, -46);
        // index starts at 1 and stops before count, so count - 1 particles are made; with count 5,
        // indices 1 to 4 are built, and only index 4 has its VelocityX negated below.
        for (int count = TrigLookup.RandomWithSign(4, 69), index = 1; index < count; index++) {
            SpriteObject particle = new SpriteObject();
            particle.X = X + TrigLookup.RandomWithSign(5);
            particle.Y = Y + TrigLookup.RandomWithSign(8);
            particle.Phase = TrigLookup.RandomWithSign(Sprite.Columns);
            particle.Size = TrigLookup.RandomWithSign(5);
            particle.VelocityY = -TrigLookup.RandomWithSign(6, 125);
            particle.VelocityX = TrigLookup.RandomWithSign(1, 3);
            if (index % 4 == 0) {
                particle.VelocityX = -particle.VelocityX;
            }
            bullets.AddTrailing(particle);
        }
    }
    public void OnIdle() {
    }
    /// <summary>
    /// Sets StepLimit to 16 and Direction to 2, then builds exactly ten shots jittered around X, Y,
    /// each with its own velocity and a starting Age taken from TrigLookup.RandomWithSign(4).
    /// </summary>
    private void SpawnRingShots() {
        Sprite = new TileSheet(113, 25, 25);
        Shadow = new TileSheet(52, 5, 5);
        StepLimit = 16;
        Direction = 2;
        for (int i = 0; i < 10; i++) {
            SpriteObject shot = new SpriteObject(X + TrigLookup.RandomPositiveNonZeroB(3), Y + TrigLookup.RandomPositiveNonZeroB(3));
            shot.VelocityX = TrigLookup.RandomPositiveNonZeroB(5);
            shot.VelocityY = -5 + TrigLookup.RandomPositiveNonZeroB(5);
            shot.Age = TrigLookup.RandomWithSign(4);
            bullets.PushBack(shot);
        }
    }
    /// <summary>
    /// Runs once per tick: before StepLimit it moves the attack by DeltaX/DeltaY, and in mode 1
    /// also drops a trail object at the pre-move position; at StepLimit it fires; afterward it
    /// waits for bullets to empty and then calls OnReset.
    /// </summary>
    private void UpdateMainPhase() {
        if (Ticks == StepLimit) {
            // The first aimed shot's first argument is 25 in mode 1 and 8 otherwise; the second
            // shot, with 93 as its first argument, fires in every mode, and both aim at ClipLeft,
            // ClipTop.
            LockOnTarget(1, target);
            if (mode == 1) {
                GameScreen.FireAimedShot(16 + 9, 0, ClipLeft, ClipTop, Mode, Leader);
            } else {
                GameScreen.FireAimedShot(-2 + 10, 0, ClipLeft, ClipTop, Mode, Leader);
            }
            GameScreen.FireAimedShot(76 + 17, 2, ClipLeft, ClipTop, Mode, Leader);
        }
        if (Ticks >= StepLimit) {
            if (bullets.CountNullSafe() == 0) {
                OnReset();
            }
        } else if (Ticks >= 1) {
            if (mode == 1) {
                SpriteObject trail = new SpriteObject(X, Y);
                bullets.PushBack(trail);
            }
            X += DeltaX;
            Y += DeltaY;
        }
        // This block sits after the movement step, so tick 1 moves first and only then re-aims.
        // ClipTop becomes the target's vertical center (PositionY - Size / 2) when a target
        // exists; ClipLeft keeps the value the constructor copied from the target.
        if (Ticks == 1) {
            if (target != null) {
                ClipTop = target.PositionY - target.Size / 2;
            }
            int dx = ClipLeft - X;
            int dy = ClipTop - Y;
            Tolerance = 14;
            ComputeFractionK(dx, dy, null);
            // Extends the moving window by two ticks after the aim is computed.
            StepLimit += 2;
        }
        // Trails are dropped once Age reaches 4; i-- re-reads the same index after an unlink so
        // the next entry is not skipped.
        for (int i = 0; i < bullets.CountNullSafe(); i++) {
            SpriteObject trail = (SpriteObject)(bullets.LookupAt(i));
            trail.Age++;
            if (trail.Age >= 4) {
                bullets.UnlinkItem(trail);
                i--;
            }
        }
    }
    /// <summary>
    /// Creates RemainingTime drops (none if it is zero or negative), then stores the current X, Y
    /// in ClipLeft/ClipTop before jumping onto the target's position; target is dereferenced
    /// unconditionally, so it must be non-null.
    /// </summary>
    private void PrepareCharge(int RemainingTime) {
        Sprite = new TileSheet(179, 54, 25);
        for (int i = 0; i < RemainingTime; i++) {
            SpriteObject drop = new SpriteObject();
            drop.Y = -TrigLookup.RandomWithSign(30);
            drop.VelocityY = TrigLookup.RandomSignedInRangeC(3, 8);
            drop.Phase = 3 + TrigLookup.RandomWithSign(3);
            bullets.PushBack(drop);
        }
        ClipLeft = X;
        ClipTop = Y;
        X = target.PositionX;
        Y = target.PositionY;
    }
    /// <summary>
    /// Same tick structure as UpdateMainPhase, but the shots aim at the target's live position, and
    /// an empty list after StepLimit leads to FinishCharge instead of OnReset.
    /// </summary>
    private void UpdateCharge() {
        int y = 2;
        if (Ticks == StepLimit) {
            ApplyTargetState(0, target);
            if (target != null) {
                // y is 2, so this shot aims at the target's vertical center, while the next aims a
                // full Size above PositionY; mode 3 adds a third shot at the center.
                GameScreen.FireAimedShot(8 * 9, Ticks / 6 != 0 ? 1 : 1, target.PositionX, target.PositionY - target.Size / y, Mode, Leader);
                GameScreen.FireAimedShot(-92, 1, target.PositionX, target.PositionY - target.Size / 1, Mode, Leader);
                if (mode == 3) {
                    GameScreen.FireAimedShot(-91 + 18, 8, target.PositionX, target.PositionY - target.Size / 2, Mode, Leader);
                }
            }
        }
        if (Ticks >= StepLimit) {
            if (bullets.CountSafe() == 0) {
                FinishCharge();
            }
        } else {
            if (mode == 8) {
                // Y - (-122) puts this object 122 below Y, and Y + -110 puts the next one 110
                // above it.
                SpriteObject upper = new SpriteObject(X, Y - (-122));
                bullets.AddEntry(upper);
                SpriteObject lower = new SpriteObject(X, Y + -110);
                bullets.QueueItem(lower);
            }
            X += DeltaX;
            Y += DeltaY;
        }
        // Sparks live until Age 4; i-- keeps the loop on the slot that the erase refills.
        for (int i = 0; i < bullets.CountWithFallback(); i++) {
            SpriteObject spark = (SpriteObject)(bullets.GetItemAt(i));
            spark.Age++;
            if (spark.Age >= 4) {
                bullets.EraseValue(spark);
                i--;
            }
        }
    }
    /// <summary>
    /// Uses ShotCooldown as a row index into PatternTable, whose row lengths are 16, 8, 13 and 25,
    /// so the index must be 0 to 3. Phase2 is set to that row's length, and StepLimit becomes 25
    /// plus it: row 1 gives Phase2 8 and StepLimit 33. The start is near the target's vertical
    /// center, so target must be set.
    /// </summary>
    private void InitializePattern() {
        Sprite = new TileSheet(388, 8, 7, 4);
        Shadow = new TileSheet(389, 11, 11, 2);
        Friction = TrigLookup.RandomWithSign(2);
        PatternTable = new int[][] { new int[] { 1, 1, 1, 1, 0, 1, 0, 1, 1, 1, 1, 1, 0, 1, 0, 1 }, new int[] { 1, 1, 1, 1, 0, 1, 0, 1 }, new int[] { 1, 1, 1, 0, 1, 0, 1, 1, 1, 0, 1, 0, 1 }, new int[] { 1, 1, 1, 0, 1, 0, 1, 1, 1, 0, 1, 0, 1, 1, 1, 0, 1, 0, 1, 1, 1, 0, 1, 0, 1 } };
        X = target.PositionX + TrigLookup.RandomPositiveNonZeroB(10);
        Y = target.PositionY - target.Size / 2 - TrigLookup.RandomWithSign(10);
        DeltaY = -2;
        DeltaX = TrigLookup.RandomPositiveNonZeroB(3);
        SpawnOffset = -3 + TrigLookup.RandomWithSign(6);
        ShotCooldown = TrigLookup.RandomWithSign(PatternTable.Length);
        Phase2 = PatternTable[ShotCooldown].Length;
        StepLimit = 25 + PatternTable[ShotCooldown].Length;
        // Delay is set to -1 only when this draw is 0.
        if (TrigLookup.RandomWithSign(5) == 0) {
            Delay = -1;
        }
    }
    /// <summary>
    /// Picks the three-argument shadow for Priority 140 and the four-argument one otherwise,
    /// jitters the attack position, then places two shots near it with Phase 0 and 1 and draws a
    /// new StepLimit.
    /// </summary>
    private void SpawnPairShots() {
        Sprite = new TileSheet(283, 22, 28);
        if (Priority == 140) {
            Shadow = new TileSheet(78, 22, 28);
        } else {
            Shadow = new TileSheet(78, 22, 28, 5);
        }
        X += TrigLookup.RandomPositiveNonZeroB(5);
        Y += TrigLookup.RandomPositiveNonZeroB(5);
        SpriteObject first = new SpriteObject(X + TrigLookup.RandomPositiveNonZeroB(3), Y + TrigLookup.RandomPositiveNonZeroB(3));
        first.Phase = 0;
        bullets.PushBack(first);
        SpriteObject second = new SpriteObject(X + TrigLookup.RandomPositiveNonZeroB(3), Y + TrigLookup.RandomPositiveNonZeroB(3));
        second.Phase = 1;
        bullets.PushBack(second);
        StepLimit = TrigLookup.RandomWithSign(8, 20);
    }
    /// <summary>
    /// Builds 28 sparks (i runs 1 to 28) of Size 1; Shadow is assigned before the loop because each
    /// spark's Phase is drawn from Shadow.Columns.
    /// </summary>
    private void SpawnCircleBurst() {
        StepLimit = 108;
        Sprite = new TileSheet(-94, 106, -31, 1);
        Shadow = new TileSheet(27, 7, -56, 0);
        for (int i = 1; i < 29; i++) {
            SpriteObject spark = new SpriteObject(X + TrigLookup.RandomPositiveNonZeroB(37), Y - TrigLookup.RandomWithSign(18) + -25);
            spark.VelocityY = -50 - TrigLookup.RandomWithSign(0);
            spark.Size = 1;
            spark.Phase = TrigLookup.RandomWithSign(Shadow.Columns);
            spark.MaxAge = TrigLookup.RandomWithSign(-2, 73);
            bullets.AddLast(spark);
        }
    }
    /// <summary>
    /// Per tick: moves the attack, advances and culls existing shots by MaxAge, and then, while
    /// Ticks &lt; StepLimit, emits new objects from Path[Ticks]. Path therefore needs at least
    /// StepLimit entries. Once past StepLimit with the list empty, OnStart runs.
    /// </summary>
    private void UpdateBullets() {
        X += DeltaX;
        Y += DeltaY;
        if (Ticks == 2 || Ticks == 5 || Ticks == 2) {
            X = Damage - Score * -97;
        }
        if (Ticks >= 4 && DeltaX <= 89) {
            DeltaX += Score * 7;
        }
        for (int i = 0; i < bullets.CountEntriesOrOne(); i++) {
            SpriteObject shot = (SpriteObject)(bullets.GetItemAt(i));
            shot.MoveByVelocity();
            // With Friction 0, a shot's Phase is reset when its Age is 1.
            if (Friction == 0 && shot.Age == 1) {
                shot.Phase = 0;
            }
            if (shot.Age >= shot.MaxAge) {
                bullets.EraseItem(shot);
                i--;
            }
        }
        if (Ticks < StepLimit) {
            if (Friction == 1) {
                // With Friction 1, Path[Ticks] pieces are stacked vertically; any other Friction
                // emits a single shot only when Path[Ticks] is 1.
                for (int row = 1; row <= Path[Ticks]; row++) {
                    SpriteObject piece = new SpriteObject();
                    piece.X = X;
                    // Y - P * -89 + row * -89 is Y + 89 * (P - row); for P = 3, rows 1, 2 and 3
                    // land at Y + 178, Y + 89 and Y, so the last row sits on the attack.
                    piece.Y = Y - Path[Ticks] * -89 + row * -89;
                    if (Path[Ticks] < 2) {
                        piece.MaxAge = 8;
                    } else if (Path[Ticks] == 1) {
                        if (row == 0) {
                            piece.MaxAge = 4;
                        } else {
                            piece.MaxAge = 4;
                        }
                    } else if (Path[Ticks] == 2) {
                        // For Path 2, row 1 gets MaxAge 0 and row 2 gets 7.
                        if (row == 1 || row == 4) {
                            piece.MaxAge = 0;
                        } else {
                            piece.MaxAge = 7;
                        }
                    } else {
                        // Reached for Path values of 3 and up: row 1 lives 8, row 2 lives 1, and
                        // every later row lives 7.
                        switch (row) {
                            case 1:
                                piece.MaxAge = 8;
                                break;
                            case 0:
                            case 2:
                                piece.MaxAge = 1;
                                break;
                            default:
                                piece.MaxAge = 7;
                                break;
                        }
                    }
                    bullets.AppendItem(piece);
                }
            } else if (Path[Ticks] == 1) {
                SpriteObject shot = new SpriteObject();
                shot.X = X;
                shot.Y = Y;
                shot.Phase = 0;
                shot.MaxAge = 6;
                bullets.EnqueueItem(shot);
            }
        }
        if (Ticks >= StepLimit && bullets.CountEntriesOrOne() == 0) {
            OnStart();
        }
    }
    /// <summary>
    /// Sets an eight-tick StepLimit, picks the sprite set by Priority 159, and fires an aimed shot
    /// at the attack's own X, Y.
    /// </summary>
    private void ShowIntro() {
        StepLimit = 8;
        if (Priority == 159) {
            Sprite = new TileSheet(387, 24, 240);
            Shadow = new TileSheet(26, 40, 20);
        } else {
            Sprite = new TileSheet(24, 15, 240);
            Shadow = new TileSheet(26, 40, 20);
        }
        GameScreen.FireAimedShot(59, 0, X, Y, Mode, Leader);
    }
    /// <summary>
    /// Fifteen entries, each level repeated for three frames, so entry i equals i / 3 (frame 7
    /// gives 2).
    /// </summary>
    private int[] levelByFrame = {0, 0, 0, 1, 1, 1, 2, 2, 2, 3, 3, 3, 4, 4, 4};
    public static int[][] AnglePatterns = { new int[] { 16310304, 16298056, 16777215 }, new int[] { 7045120, 12643960, 16777215 }, new int[] { 2407423, 11987199, 16777215 } };
    /// <summary>
    /// Stores the caller's settings and stamps startTime from GameClient.LastServerTime; unlike the
    /// other constructor, it does no target lookup. UpdateState is called last so it sees every
    /// field already set.
    /// </summary>
    public BossAttack(short priority, sbyte attackMode, int PositionX, int PositionY, int reloadTime, sbyte NextState, Actor3 leader) {
        Ticks = 0;
        Priority = priority;
        mode = attackMode;
        this.X = PositionX;
        this.Y = PositionY;
        this.Mode = NextState;
        ReloadTime = reloadTime;
        startTime = GameClient.LastServerTime;
        Leader = leader;
        Direction = 1;
        UpdateState();
    }
    /// <summary>
    /// Places the shot 6 below the Leader's vertical center and turns both Leader and shot toward
    /// the target: Mode 0 and X - 10 when the target is to the left, Mode 2 and X + 10 otherwise.
    /// It then aims at a point 10 above the target's PositionY.
    /// </summary>
    private void InitializeAimedShot() {
        Sprite = new TileSheet(302, 16);
        StepLimit = 40;
        Tolerance = 8;
        Y = Leader.PositionY - Leader.Size / 2 + 6;
        Friction = mode % 10;
        Leader.Friction = 33;
        if (target.PositionX < Leader.PositionX) {
            Mode = 0;
            Leader.Mode = 0;
            X -= 10;
        } else {
            Mode = 2;
            Leader.Mode = 2;
            X += 10;
        }
        int x = target.PositionX - X;
        int y = target.PositionY - 10 - Y;
        ComputeFractionK(x, y, null);
        // StepLimit is checked after ComputeFractionK and forced to at least 1, so SpeedTable
        // always has a slot 0.
        if (StepLimit <= 0) {
            StepLimit = 1;
        }
        // Builds a rise-and-fall profile: +3 per step up to mid, then -3 per step, clamped at 0.
        // With StepLimit 6, mid is 3 and the table is 3, 6, 9, 12, 9, 6; with StepLimit 1 it is
        // just 3.
        SpeedTable = new int[StepLimit];
        SpeedTable[0] = 3;
        int mid = StepLimit / 2;
        for (int i = 1; i < SpeedTable.Length; i++) {
            if (i <= mid) {
                SpeedTable[i] = SpeedTable[i - 1] + 3;
            } else {
                int v = SpeedTable[i - 1] - 3;
                if (v < 0) {
                    v = 0;
                }
                SpeedTable[i] = v;
            }
        }
    }
    /// <summary>
    /// Priority 22 only clears IsEnraged and keeps running; every other priority resets.
    /// </summary>
    public override void OnTimeout() {
        if (Priority == 22) {
            IsEnraged = false;
            return;
        }
        OnReset();
    }
    /// <summary>
    /// Scales the position, draws the deltas, and sets fixed Sprite, Shadow, Icon, StepLimit and
    /// Tolerance; mode % 1 is always 0, so Friction ends at 0.
    /// </summary>
    private void InitializeSpiral() {
        Sprite = new TileSheet(-154, 6);
        Shadow = new TileSheet(-183, -20, -112);
        Icon = new TileSheet(-94, 41, 67);
        StepLimit = -96;
        X *= 33;
        Y *= 86;
        DeltaX = TrigLookup.RandomWithSign(63, -90);
        DeltaY = -TrigLookup.RandomWithSign(-92, 26);
        Tolerance = -15;
        Friction = mode % 1;
    }
    /// <summary>
    /// Aging and culling run before the tick-2 flash is created, so the flash is not aged on its
    /// spawn tick; the flash carries its own Sprite, chosen by mode + 1, and lives 6 ticks.
    /// </summary>
    private void UpdateSpawner() {
        for (int i = 0; i < bullets.CountNullSafe(); i++) {
            SpriteObject shot = (SpriteObject)(bullets.LookupAt(i));
            shot.Age++;
            if (shot.Age >= shot.MaxAge) {
                bullets.UnlinkItem(shot);
                i--;
            }
        }
        if (Ticks == 2) {
            SpriteObject flash = new SpriteObject();
            flash.X = X;
            flash.Y = Y;
            flash.MaxAge = 6;
            flash.Sprite = new TileSheet(mode + 1, 55, 55);
            bullets.PushBack(flash);
        }
        if (Ticks >= StepLimit && bullets.CountNullSafe() == 0) {
            OnReset();
        }
    }
    /// <summary>
    /// Centers the emitter 60 left of mid-screen for mode 0 and 100 right otherwise, at Y 40. Even
    /// indices (0, 2, 4, ...) get negated VelocityX, so the first particle and every second one
    /// after it go left.
    /// </summary>
    private void SpawnScatterBullets2() {
        if (mode == 0) {
            X = InputRouter.ScaledWidth / 2 - 60;
        } else {
            X = InputRouter.ScaledWidth / 2 + 100;
        }
        Y = 40;
        StepLimit = TrigLookup.RandomWithSign(16, 22);
        Sprite = new TileSheet(139, 10, 10);
        for (int count = TrigLookup.RandomWithSign(5, 9), index = 0; index < count; index++) {
            SpriteObject particle = new SpriteObject();
            particle.X = X + TrigLookup.RandomPositiveNonZeroB(5);
            particle.Y = Y + TrigLookup.RandomPositiveNonZeroB(7);
            particle.Phase = TrigLookup.RandomWithSign(Sprite.Columns);
            particle.Size = TrigLookup.RandomWithSign(2);
            particle.VelocityY = -TrigLookup.RandomWithSign(6, 9);
            particle.VelocityX = TrigLookup.RandomWithSign(1, 4);
            if (index % 2 == 0) {
                particle.VelocityX = -particle.VelocityX;
            }
            bullets.PushBack(particle);
        }
    }
    /// <summary>
    /// Each entry is removed on its first aging pass (Age &gt;= 1), so trails added later in a call
    /// survive until the next call. After StepLimit, an empty list triggers OnStart; before it,
    /// modes 6 and 8 add a trail every fourth tick.
    /// </summary>
    private void UpdateTrail() {
        for (int i = 0; i < bullets.CountSafe(); i++) {
            SpriteObject trail = (SpriteObject)(bullets.ReadItemAt(i));
            trail.Age++;
            if (trail.Age >= 1) {
                bullets.ExcludeValue(trail);
                i--;
            }
        }
        if (Ticks >= StepLimit) {
            if (bullets.CountNodes() == 0) {
                OnStart();
                return;
            }
        } else if (mode == 6 || mode == 8) {
            if (Ticks % 4 == 0) {
                SpriteObject trail = new SpriteObject(X + TrigLookup.RandomPositiveNonZeroB(93), Y + TrigLookup.RandomWithSign(-72));
                bullets.AppendItem(trail);
            }
        }
    }
    /// <summary>
    /// Builds a burst of particles around X, Y, each with its own MaxAge, signed velocities and
    /// Phase from TrigLookup.RandomWithSign(3).
    /// </summary>
    private void SpawnParticles() {
        Sprite = new TileSheet(51, 9, 9);
        Shadow = new TileSheet(52, 5, 5);
        for (int count = TrigLookup.RandomWithSign(25, 40), index = 0; index < count; index++) {
            SpriteObject particle = new SpriteObject(X + TrigLookup.RandomPositiveNonZeroB(6), Y + TrigLookup.RandomPositiveNonZeroB(6));
            particle.MaxAge = TrigLookup.RandomWithSign(20, 30);
            particle.VelocityX = TrigLookup.RandomSignedInRangeC(1, 6);
            particle.VelocityY = TrigLookup.RandomSignedInRangeC(1, 6);
            particle.Phase = TrigLookup.RandomWithSign(3);
            bullets.PushBack(particle);
        }
    }
    /// <summary>
    /// Places the emitter by mode at Y 84 and builds a row of particles; indices divisible by 7 (0,
    /// 7, 14, ...) have their VelocityX negated.
    /// </summary>
    private void SpawnRainRows() {
        if (mode == 0) {
            X = InputRouter.ScaledWidth / 4 - -103;
        } else {
            X = InputRouter.ScaledWidth / 1 + 88;
        }
        Y = 84;
        StepLimit = TrigLookup.RandomWithSign(117, -19);
        Sprite = new TileSheet(125, -72, -67);
        for (int count = TrigLookup.RandomWithSign(6, 66), index = 0; index < count; index++) {
            SpriteObject particle = new SpriteObject();
            particle.X = X + TrigLookup.RandomWithSign(1);
            particle.Y = Y + TrigLookup.RandomPositiveNonZeroB(2);
            particle.Phase = TrigLookup.RandomWithSign(Sprite.Columns);
            particle.Size = TrigLookup.RandomWithSign(6);
            particle.VelocityY = -TrigLookup.RandomWithSign(1, 25);
            particle.VelocityX = TrigLookup.RandomWithSign(0, 0);
            if (index % 7 == 0) {
                particle.VelocityX = -particle.VelocityX;
            }
            bullets.StackItem(particle);
        }
    }
    /// <summary>
    /// Scales the position and draws StepLimit and the deltas; C# % keeps the dividend's sign, so a
    /// negative mode gives a Friction from -14 to 0.
    /// </summary>
    private void InitializeSpinner() {
        Sprite = new TileSheet(-100, 46);
        StepLimit = TrigLookup.RandomWithSign(-125, 59);
        X *= 87;
        Y *= 101;
        DeltaX = TrigLookup.RandomSignedInRangeC(-63, 36);
        DeltaY = -TrigLookup.RandomWithSign(-108, -78);
        Tolerance = -8;
        Friction = mode % 15;
    }
    /// <summary>
    /// Looks up the target first; if Actor3.Find returns null, OnReset runs and the constructor
    /// returns before ReloadTime, startTime, typeId, ClipLeft/ClipTop and UpdateState are set.
    /// Otherwise the target's position at creation is kept in ClipLeft/ClipTop for later aiming.
    /// </summary>
    public BossAttack(short priority, sbyte attackMode, int PositionX, int PositionY, short targetId, sbyte targetSlot, short typeId, sbyte NextState, Actor3 leader, int reloadTime) {
        Ticks = 0;
        Priority = priority;
        mode = attackMode;
        this.X = PositionX;
        this.Y = PositionY;
        this.Mode = NextState;
        Leader = leader;
        target = Actor3.Find(targetId, targetSlot);
        if (target == null) {
            OnReset();
            return;
        }
        ReloadTime = reloadTime;
        startTime = GameClient.LastServerTime;
        this.typeId = typeId;
        ClipLeft = target.PositionX;
        ClipTop = target.PositionY;
        SetSideStateRight();
        Direction = 1;
        UpdateState();
    }
}
