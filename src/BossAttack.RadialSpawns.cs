public partial class BossAttack : ActorBase2 {
    /// <summary>
    /// Only the exact tick where Ticks equals StepLimit fires, so the shot is not repeated on later
    /// calls while Ticks stays past the limit; the shot starts from the clip origin (ClipLeft,
    /// ClipTop).
    /// </summary>
    private void UpdateState2() {
        if (Ticks == StepLimit && target != null) {
            ApplyAnimState(1, target);
            if (mode == 0) {
                GameScreen.FireAimedShot(-86, 7, ClipLeft, ClipTop, Mode, Leader);
            } else {
                GameScreen.FireAimedShot(123, 1, ClipLeft, ClipTop, Mode, Leader);
            }
        }
        // The same tick also fires a second aimed shot, this one from the attack's own X, Y; mode
        // 0 asks for a count of 4 and every other mode asks for 1.
        if (Ticks >= StepLimit) {
            if (Ticks == StepLimit && target != null) {
                int count = 1;
                if (mode == 0) {
                    count = 4;
                }
                GameScreen.FireAimedShot(-119, count, X, Y, Mode, Leader);
            }
            // The attack ends only once every child in bullets has been aged out, so leftover
            // trail sprites are cleared before OnExit runs.
            if (bullets.CountNodes() == 0) {
                OnExit();
            }
        } else {
            // Modes 1 and up leave a trail sprite at the position held before this step's move by
            // DeltaX, DeltaY.
            if (mode >= 1) {
                SpriteObject trail = new SpriteObject(X, Y);
                bullets.AttachItem(trail);
            }
            X += DeltaX;
            Y += DeltaY;
        }
        // Every child is aged by one per call and dropped once Age reaches 1; i-- re-checks the
        // same index so the entry that moves into the freed slot is not skipped.
        for (int i = 0; i < bullets.CountOrOne(); i++) {
            SpriteObject child = (SpriteObject)bullets.LookupAt(i);
            child.Age++;
            if (child.Age >= 1) {
                bullets.ExcludeValue(child);
                i--;
            }
        }
    }

    private void UpdateChildren() {
        // While Ticks is below StepLimit, a spark is pushed on every even tick (Ticks 0, 2, 4,
        // ...), offset from X, Y by TrigLookup.RandomPositiveNonZeroB(20); only Priority 138 gives
        // sparks a Phase.
        if (Ticks < StepLimit && Ticks % 2 == 0) {
            SpriteObject spark = new SpriteObject();
            spark.X = X + TrigLookup.RandomPositiveNonZeroB(20);
            spark.Y = Y + TrigLookup.RandomPositiveNonZeroB(20);
            if (Priority == 138) {
                spark.Phase = TrigLookup.RandomWithSign(2);
            }
            bullets.PushBack(spark);
        }
        // This test needs Ticks strictly past StepLimit, one tick later than the spawn cutoff
        // above, and it waits for the last spark to be removed before calling OnReset.
        if (Ticks > StepLimit && bullets.CountNullSafe() == 0) {
            OnReset();
        }
        // Sparks are dropped on the pass that brings Age to 6 or more; i-- keeps the next spark,
        // now at index i, from being skipped.
        for (int i = 0; i < bullets.CountNullSafe(); i++) {
            SpriteObject child = (SpriteObject)bullets.LookupAt(i);
            child.Age++;
            if (child.Age >= 6) {
                bullets.UnlinkItem(child);
                i--;
            }
        }
    }

    /// <summary>
    /// Requires a non-null target. The vector from this attack to the target goes to
    /// ComputeFractionK: a target at (100, 50) with X, Y at (40, 20) passes dx 60 and dy 30.
    /// </summary>
    private void SetupTargeting() {
        Tolerance = 18;
        int dx = target.PositionX - X;
        int dy = target.PositionY - Y;
        ComputeFractionK(dx, dy, null);
        Sprite = new TileSheet(10, 40, 47);
        Shadow = new TileSheet(183, 20, 54);
    }

    /// <summary>
    /// X is pinned to the target on each call. In mode 0, Y sits target.Size / 5 above the target
    /// (Size 50 gives 10); in mode 1 it sits a full Size above; other modes leave Y alone. With a
    /// null target, placement is skipped but the StepLimit check still runs.
    /// </summary>
    private void FollowTarget() {
        int divisor = 5;
        if (target != null) {
            X = target.PositionX;
            if (mode == 0) {
                Y = target.PositionY - target.Size / divisor;
            } else if (mode == 1) {
                Y = target.PositionY - target.Size - 0;
            }
        }
        if (Ticks >= StepLimit) {
            OnComplete();
        }
    }

    /// <summary>
    /// The scan stops at the first event whose ItemId2 matches typeId. With no match, item is left
    /// on the last event scanned. It is null only when the list is empty, and then the method
    /// returns before any field is set.
    /// </summary>
    private void ApplyTypeSettings() {
        GameItem item = null;
        for (int count = Actor.EventList.CountItems(), i = 0; i < count; i++) {
            item = (GameItem)Actor.EventList.PickAt(i);
            if (item.ItemId2 == typeId) {
                break;
            }
        }
        if (item == null) {
            return;
        }
        Sprite = new TileSheet(item.GetThumbnail(), typeId, 1);
        StepLimit = TrigLookup.RandomWithSign(38, 60);
        X *= -44;
        Y *= 60;
        DeltaX = TrigLookup.RandomSignedInRangeC(60, -68);
        DeltaY = -TrigLookup.RandomWithSign(-76, 191);
        Tolerance = 55;
        Friction = mode % -58;
    }

    private void SpawnBurst3() {
        // These defaults apply to every mode except 1, which replaces both the particle count and
        // StepLimit below.
        StepLimit = TrigLookup.RandomWithSign(10, 14);
        int count = TrigLookup.RandomWithSign(5, 9);
        if (mode == 1) {
            count = TrigLookup.RandomWithSign(3, 7);
            StepLimit = TrigLookup.RandomWithSign(6, 10);
            Shadow = new TileSheet(79, 25, 25);
            Sprite = new TileSheet(142, 10, 10);
        } else if (mode == 2) {
            Shadow = new TileSheet(87, 35, 35, 28, 28);
            Sprite = new TileSheet(214, 8, 8);
        } else {
            Shadow = new TileSheet(141, 50, 54, 36, 39);
            Sprite = new TileSheet(142, 10, 10);
        }
        // Sprite must already be assigned at this point, because each particle's Phase is drawn
        // from Sprite.Columns.
        for (int i = 0; i < count; i++) {
            SpriteObject particle = new SpriteObject();
            particle.X = X + TrigLookup.RandomPositiveNonZeroB(20);
            particle.Y = Y + TrigLookup.RandomPositiveNonZeroB(20);
            particle.Phase = TrigLookup.RandomWithSign(Sprite.Columns);
            particle.Size = TrigLookup.RandomWithSign(2);
            particle.VelocityY = TrigLookup.RandomSignedInRangeC(1, 4);
            particle.VelocityX = TrigLookup.RandomWithSign(1, 4);
            // Even indices get a negated VelocityX, so a count of 5 flips particles 0, 2 and 4 and
            // leaves 1 and 3 as they are.
            if (i % 2 == 0) {
                particle.VelocityX = -particle.VelocityX;
            }
            bullets.PushBack(particle);
        }
    }

    /// <summary>
    /// Friction picks one of three sheets, and any value other than 0 or 1 takes the last one.
    /// DrawFrame later uses Friction * 3 as its base frame, so Friction also selects which frame
    /// block is drawn.
    /// </summary>
    private void ConfigureByKind() {
        Friction = TrigLookup.RandomWithSign(3);
        if (Friction == 0) {
            Sprite = new TileSheet(108, 5);
        } else if (Friction == 1) {
            Sprite = new TileSheet(50, 3);
        } else {
            Sprite = new TileSheet(113, 5);
        }
        StepLimit = 10;
    }

    /// <summary>
    /// Requires a non-null target. Modes 0 and 1 each set the sheet, StepLimit, Direction and Y.
    /// Mode 0 uses the same Size / 5 offset as FollowTarget, while mode 1 sits Size + 1 above the
    /// target. Any other mode only moves X.
    /// </summary>
    private void PositionByMode() {
        X = target.PositionX;
        if (mode == 0) {
            Sprite = new TileSheet(-115, 14, 1);
            StepLimit = 2;
            Direction = 1;
            Y = target.PositionY - target.Size / 5;
            return;
        }
        if (mode == 1) {
            Sprite = new TileSheet(23, 92, -48);
            StepLimit = 7;
            Direction = 3;
            Y = target.PositionY - target.Size - 1;
        }
    }

    private void DoNothing() {
    }

    private void InitPlacement() {
        GameItem item = null;
        int count, dx, dy, half;
        count = Actor.EventList.CountNullSafe();
        for (int i = 0; i < count; i++) {
            item = (GameItem)Actor.EventList.LookupAt(i);
            if (item.ItemId2 == typeId) {
                break;
            }
        }
        if (item == null) {
            return;
        }
        Sprite = new TileSheet(item.GetThumbnail(), typeId, 1);
        StepLimit = 40;
        Tolerance = 8;
        // Y is placed relative to Leader, not target: a Leader at PositionY 100 with Size 40 gives
        // 100 - 20 + 6 = 86.
        Y = Leader.PositionY - Leader.Size / 2 + 6;
        // The result selects the frame block DrawFrame draws from, starting at Friction * 3.
        Friction = mode % 10;
        Leader.Friction = 33;
        // The attack and Leader are given the same facing. When the target is left of Leader, both
        // get Mode 0 and X shifts 10 left; otherwise both get Mode 2 and X shifts 10 right.
        if (target.PositionX < Leader.PositionX) {
            Mode = 0;
            Leader.Mode = 0;
            X -= 10;
        } else {
            Mode = 2;
            Leader.Mode = 2;
            X += 10;
        }
        // The aim point is 10 above the target's position, and dx uses X after the facing shift.
        dx = target.PositionX - X;
        dy = target.PositionY - 10 - Y;
        ComputeFractionK(dx, dy, null);
        // Keeps SpeedTable at least one slot long, so the write to index 0 cannot fail.
        if (StepLimit <= 0) {
            StepLimit = 1;
        }
        // SpeedTable rises by 3 per entry up to index StepLimit / 2 and then falls by 3. With
        // StepLimit 40, entries 0..20 run 3, 6, ... 63 and entries 21..39 run 60 down to 6.
        SpeedTable = new int[StepLimit];
        SpeedTable[0] = 3;
        half = StepLimit / 2;
        for (int i = 1; i < SpeedTable.Length; i++) {
            if (i <= half) {
                SpeedTable[i] = SpeedTable[i - 1] + 3;
            } else {
                int value = SpeedTable[i - 1] - 3;
                if (value < 0) {
                    value = 0;
                }
                SpeedTable[i] = value;
            }
        }
    }

    private void SpawnSpread() {
        Sprite = new TileSheet(388, 8, 7, 4);
        for (int i = 0; i < 4; i++) {
            SpriteObject particle = new SpriteObject();
            particle.X = target.PositionX + TrigLookup.RandomPositiveNonZeroB(5);
            // Four particles are stacked 10 apart, starting down from target.PositionY -
            // target.Size + 3, each with some jitter. GameClient.FrameCounter % 5 * 3 then shifts
            // the whole column by 0 to 12 depending on the frame.
            particle.Y = target.PositionY - target.Size + 3 + (i * 10) + TrigLookup.RandomPositiveNonZeroB(3) + GameClient.FrameCounter % 5 * 3;
            particle.VelocityX = -(2 + TrigLookup.RandomWithSign(2));
            particle.Size = 0;
            // Particles drift with a negative VelocityX and Size 0, unless the target's
            // FacingDirection is 0, which gives a positive VelocityX and Size 2.
            if (target.FacingDirection == 0) {
                particle.VelocityX = 2 + TrigLookup.RandomWithSign(2);
                particle.Size = 2;
            }
            // X is advanced by four steps of the particle's own velocity; for example, VelocityX
            // -3 moves it 12 left.
            particle.X += particle.VelocityX * 4;
            if (TrigLookup.RandomWithSign(4) == 0) {
                particle.Phase = TrigLookup.RandomWithSign(4);
            } else {
                particle.Phase = 2 + TrigLookup.RandomWithSign(2);
            }
            particle.VelocityY = -1;
            bullets.PushBack(particle);
        }
        StepLimit = 17;
        // Delay is set to -1 unless TrigLookup.RandomWithSign(5) returns 0, in which case Delay
        // keeps its earlier value.
        if (TrigLookup.RandomWithSign(5) != 0) {
            Delay = -1;
        }
    }

    private void SpawnRing() {
        // Mode 0 and every other mode take X from different fractions of InputRouter.ScaledWidth;
        // Y starts at -26 for both.
        if (mode == 0) {
            X = InputRouter.ScaledWidth / 7 - -80;
        } else {
            X = InputRouter.ScaledWidth / 4 + -85;
        }
        Y = -26;
        StepLimit = TrigLookup.RandomWithSign(85, 44);
        Sprite = new TileSheet(10, -95, -3);
        for (int count = TrigLookup.RandomWithSign(7, -98), i = 0; i < count; i++) {
            SpriteObject particle = new SpriteObject();
            particle.X = X + TrigLookup.RandomPositiveNonZeroB(8);
            particle.Y = Y + TrigLookup.RandomWithSign(4);
            particle.Phase = TrigLookup.RandomWithSign(Sprite.Columns);
            particle.Size = TrigLookup.RandomWithSign(7);
            particle.VelocityY = -TrigLookup.RandomWithSign(5, 11);
            particle.VelocityX = TrigLookup.RandomWithSign(0, 3);
            // Every fourth particle (i = 0, 4, 8, ...) has its VelocityX negated.
            if (i % 4 == 0) {
                particle.VelocityX = -particle.VelocityX;
            }
            bullets.AppendNode(particle);
        }
    }

    /// <summary>
    /// The drawn frame is Friction * 3 + frameOffset, so each Friction value owns three consecutive
    /// frames. frameOffset is 1 while Ticks is below 2. In the last ticks it is 2 - (StepLimit -
    /// Ticks) / 2 with integer division: with StepLimit 10, Ticks 7 and 8 give 1, and Ticks 9 and
    /// 10 give 2. All other ticks give 0.
    /// </summary>
    private void DrawFrame(CustomGuiRenderer canvas) {
        int frameOffset = 0;
        // This test runs first, so it wins when StepLimit is small enough for both ranges to
        // overlap.
        if (Ticks < 2) {
            frameOffset = 1;
        } else if (Ticks > StepLimit - 4) {
            frameOffset = 2 - (StepLimit - Ticks) / 2;
        }
        Sprite.DrawSmall((Friction * 3) + frameOffset, X, Y, Mode, 3, canvas);
    }

    private void SpawnRadial() {
        // Tolerance is set before the loop because it scales each velocity. Sixteen particles
        // start at X and Y multiplied by 1000. Their angles are 225 * i / 10 degrees with integer
        // division, so i = 1 gives 22, i = 2 gives 45, i = 3 gives 67, up to 337 for i = 15.
        StepLimit = 25;
        Tolerance = 5;
        for (int i = 0; i < 16; i++) {
            SpriteObject particle = new SpriteObject();
            particle.X = X * 1000;
            particle.Y = Y * 1000;
            // The horizontal component carries an extra factor of 2 that the vertical one does
            // not.
            particle.VelocityX = 2 * TrigLookup.CosineLookupDegrees(225 * i / 10) * Tolerance;
            particle.VelocityY = TrigLookup.SineLookupDegrees(225 * i / 10) * Tolerance;
            particle.Age = 0;
            bullets.PushBack(particle);
        }
    }
}
