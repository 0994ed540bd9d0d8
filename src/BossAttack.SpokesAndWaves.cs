/*
 * Drives the per-tick behaviour of a boss attack effect that owns a list of child projectiles in
 * `bullets`. Setup routines choose sprite sheets, set StepLimit and seed the list, and update
 * routines age or move each entry, removing it once it reaches its age limit. When Ticks reaches
 * StepLimit, most update routines wait for the list to empty before calling OnReset, OnFinish or
 * OnHitWall. The field `mode` holds the attack variant and `Mode` holds the facing passed to the
 * constructor. Damage and Health double as the origin point for the spoke spawners once
 * ConfigureShapes copies X and Y into them.
 */
using UnityEngine;

public partial class BossAttack : ActorBase2
{
    /// <summary>
    /// Increments every bullet's Age, removes bullets that reach Age 3, and then either ends the
    /// cycle or, in modes 2 and 3, adds a new bullet near the actor on even Ticks values.
    /// </summary>
    private void AgeProjectiles()
    {
        for (int i = 0; i < bullets.CountNullSafe(); i++)
        {
            SpriteObject yellBullet = (SpriteObject)bullets.LookupAt(i);
            yellBullet.Age += 1;
            if (yellBullet.Age >= 3)
            {
                bullets.UnlinkItem(yellBullet);
                // Removing an entry shifts later ones down by one index, so the index steps back;
                // without this the next bullet would be skipped for this tick.
                i--;
            }
        }

        if (Ticks >= StepLimit)
        {
            // The reset waits until every bullet has expired, so bullets already on screen finish
            // their three-tick life after the spawn window closes.
            if (bullets.CountNullSafe() == 0)
                OnReset();
        }
        else if (mode == 2 || mode == 3)
        {
            if (Ticks % 2 == 0)
            {
                // The random offsets from the actor use TrigLookup bounds of 15 horizontally and
                // 20 vertically.
                SpriteObject yellBullet = new SpriteObject(X + TrigLookup.RandomPositiveNonZeroB(15), Y + TrigLookup.RandomPositiveNonZeroB(20));
                bullets.PushBack(yellBullet);
            }
        }
    }

    /// <summary>
    /// Assigns the icon, sprite and shadow sheets and copies the current X and Y into Damage and
    /// Health. SpawnSpokes and SpawnCurvedWave read those two fields as the centre point for their
    /// bullets.
    /// </summary>
    private void ConfigureShapes()
    {
        Icon = new TileSheet(50, 48, 48, 32, 32);
        Direction = 2;
        Sprite = new TileSheet(0, 14, 14);
        Shadow = new TileSheet(52, 5, 5);

        Damage = X;
        Health = Y;
    }

    /// <summary>
    /// Ages bullets against each one's own MaxAge, adds a single bullet at the actor's position on
    /// tick 0, and calls OnHitWall after StepLimit once the count check returns zero.
    /// </summary>
    private void RunTimedBurst()
    {
        for (int i = 0; i < bullets.CountItems(); i++)
        {
            SpriteObject yellBullet = (SpriteObject)bullets.SelectAt(i);
            yellBullet.Age += 1;
            if (yellBullet.Age >= yellBullet.MaxAge)
            {
                bullets.EraseItem(yellBullet);
                i--;
            }
        }

        if (Ticks == 0)
        {
            SpriteObject yellBullet = new SpriteObject();
            yellBullet.X = X;
            yellBullet.Y = Y;
            yellBullet.MaxAge = 6;
            // The first sheet argument follows the attack variant, so mode 0 uses 1, mode 1 uses
            // 2, and so on.
            yellBullet.Sprite = new TileSheet(mode + 1, -105, 76);
            bullets.AddItemTail(yellBullet);
        }

        if (Ticks >= StepLimit && bullets.CountPlusOne() == 0)
        {
            OnHitWall();
        }
    }

    /// <summary>
    /// A Ticks value of -1 is the marker that SpawnSpokes and SpawnCurvedWave test before clearing
    /// the bullet list.
    /// </summary>
    public override void OnReset()
    {
        IsActive = true;
        Ticks = -1;
    }

    /// <summary>
    /// Multiplies X and Y by 100, so the position is held at 100 times the scale of the constructor
    /// arguments. The velocity ranges 200–500 and 400–600 use those same units.
    /// </summary>
    private void RandomizeSetup()
    {
        Sprite = new TileSheet(302, 16);
        StepLimit = TrigLookup.RandomWithSign(10, 16);
        X *= 100;
        Y *= 100;
        DeltaX = TrigLookup.RandomSignedInRangeC(200, 500);
        DeltaY = -TrigLookup.RandomWithSign(400, 600);
        Tolerance = 50;
        // Only the last decimal digit of mode survives; mode 11 gives 1, just as mode 1 does.
        // DrawProjectiles draws shadows only when this value is 1.
        Friction = mode % 10;
    }

    /// <summary>
    /// Splits a half circle into divideNumber sectors and spawns two bullets per sector, one at a
    /// random angle inside the sector and one roughly opposite, so the spokes cover the full
    /// circle. Each bullet's points lie along its angle at distances len and r1+len from the origin
    /// (Damage, Health), and its speed is r2.
    /// </summary>
    private void SpawnSpokes(int speed, int minDis, int minDis2, int shuibian, int divideNumber)
    {
        if (Ticks == -1)
        {
            bullets.DropAll();
        }

        AimAngles = new int[divideNumber];
        // The random distance range needs an upper bound above the lower one. For example, minDis
        // 10 with minDis2 5 becomes 10 to 11.
        if (minDis2 <= minDis)
        {
            minDis2 = minDis + 1;
        }

        for (int i = 0; i < divideNumber; i++)
        {
            // When RandomWithSign(2) returns 0, the aim angle comes from one of the first three
            // entries of the current AnglePatterns row. Otherwise it uses entry 2.
            if (TrigLookup.RandomWithSign(2) == 0)
            {
                AimAngles[i] = AnglePatterns[FireInterval][TrigLookup.RandomWithSign(3)];
            }
            else
            {
                AimAngles[i] = AnglePatterns[FireInterval][2];
            }
        }

        for (int i = 0; i < divideNumber; i++)
        {
            MovingRect bullet = new MovingRect();

            // Sector i spans 180/divideNumber degrees, inset by 5 degrees at each edge. With
            // divideNumber 6 and i = 2, the angle falls between 65 and 85.
            int ang = 5 + 180 / divideNumber * i;

            int theAngLimit2 = 180 / divideNumber + 180 / divideNumber * i - 5;

            // Narrow sectors can collapse the range. With divideNumber 36 and i = 0, the width is
            // 5, so ang is 5 and the limit is 0, which is raised to 6.
            if (theAngLimit2 <= ang)
            {
                theAngLimit2 = ang + 1;
            }

            int r1 = TrigLookup.RandomWithSign(minDis, minDis2);
            int r2 = TrigLookup.RandomWithSign(speed, speed + 3);
            int ang2 = TrigLookup.RandomWithSign(ang, theAngLimit2);
            int len = TrigLookup.RandomWithSign(13, 23);

            if (divideNumber == 8)
            {
                // Eight-way spreads use a longer inner distance of 50–70 instead of 13–23.
                len = TrigLookup.RandomWithSign(50, 70);
            }

            // The same flag is passed to both bullets of a pair.
            bool sb = TrigLookup.RandomWithSign(4) == 0;

            ang2 = TrigLookup.NormalizeDegrees(ang2 % 360);
            // Both points are the origin minus the (sine, cosine) direction times a distance,
            // while the velocity is plus that direction times r2. This sign difference is what
            // points the velocity back toward the origin.
            bullet.SetSpeedSettings(
                Damage - TrigLookup.SineLookupDegrees(ang2) * (r1 + len), Health - TrigLookup.CosineLookupDegrees(ang2) * (r1 + len),
                Damage - TrigLookup.SineLookupDegrees(ang2) * len, Health - TrigLookup.CosineLookupDegrees(ang2) * len,
                TrigLookup.SineLookupDegrees(ang2) * r2, TrigLookup.CosineLookupDegrees(ang2) * r2, sb
            );

            if (shuibian > 1)
            {
                bullet.Score = TrigLookup.RandomWithSign(shuibian);
            }

            bullets.PushBack(bullet);
            // A fresh instance is needed because the previous bullet is already in the list and
            // would otherwise be overwritten.
            bullet = new MovingRect();
            // The partner bullet is turned 180 degrees plus a small random offset, which keeps
            // each pair from being exactly mirrored.
            ang2 += 180 + TrigLookup.RandomSignedInRangeC(2, 5);
            ang2 = TrigLookup.NormalizeDegrees(ang2 % 360);

            bullet.SetSpeedSettings
            (
                Damage - TrigLookup.SineLookupDegrees(ang2) * (r1 + len), Health - TrigLookup.CosineLookupDegrees(ang2) * (r1 + len),
                Damage - TrigLookup.SineLookupDegrees(ang2) * len, Health - TrigLookup.CosineLookupDegrees(ang2) * len,
                TrigLookup.SineLookupDegrees(ang2) * r2, TrigLookup.CosineLookupDegrees(ang2) * r2, sb
            );

            if (shuibian > 1)
            {
                bullet.Score = TrigLookup.RandomWithSign(shuibian);
            }
            bullets.PushBack(bullet);
        }
    }

    /// <summary>
    /// Sets the horizontal multiplier DeltaX, chooses a sprite by variant, and for modes 0 and 3
    /// spawns bullets above or below the actor, queuing a move event for each through GameScreen.
    /// </summary>
    private void SpawnVariantBursts()
    {
        DeltaX = 96;
        // DeltaX scales the horizontal end offset of the queued move. With Mode 0 it is -1, so the
        // end x becomes op + 29; otherwise it is 96, which gives op − 2784.
        if (Mode == 0) DeltaX = -1;
        if (mode == 1)
        {
            Sprite = new TileSheet(-191, -99, -111);
        }
        else if (mode == 4)
        {
            Sprite = new TileSheet(-60, 34);
        }
        else
        {
            Sprite = new TileSheet(87, -7, 107);
        }

        Direction = 1;
        StepLimit = 85;

        if (mode == 0)
        {
            // The loop runs only for i = 0, so the per-index offsets add nothing in this branch.
            for (int i = 0; i < 1; i++)
            {
                SpriteObject bullet = new SpriteObject(X, Y - 105 + i * -125);
                if (Mode == 5)
                {
                    bullet.X -= 4 * i;
                }
                else
                {
                    bullet.X += 3 * i;
                }

                bullet.MaxAge = 6;
                bullets.AddEndNode(bullet);

                int op = bullet.X;
                op = Mode != 6 ? op - -36 : op + -42;

                GameScreen.QueueMoveEvent(31, 1, op, bullet.Y - 59, op + -29 * DeltaX, bullet.Y - 11, Mode, Leader);
            }
        }
        else if (mode == 3)
        {
            // This branch spawns two bullets at Y+71 and Y+119, each shifted horizontally by 7·i,
            // or by −6·i when Mode is 6.
            for (int i = 1; i < 3; i++)
            {
                SpriteObject bullet = new SpriteObject(X, Y - -23 + i * 48);
                if (Mode == 6)
                {
                    bullet.X -= 6 * i;

                }
                else
                {
                    bullet.X += 7 * i;
                }
                bullet.MaxAge = -99;
                bullets.SuffixItem(bullet);
                int op = bullet.X;
                op = Mode != 5 ? op - -101 : op + 49;
                GameScreen.QueueMoveEvent(-63, 1, op, bullet.Y - 34, op + -65 * DeltaX, bullet.Y - -52, Mode, Leader);
            }
        }
    }

    /// <summary>
    /// Sets a short StepLimit of 5, picks sprite and shadow sheets depending on whether Priority is
    /// 162, and fires one aimed shot from the actor's position through GameScreen.
    /// </summary>
    private void RenderIntro()
    {
        StepLimit = 5;

        if (Priority == 162)
        {
            Sprite = new TileSheet(73, -59, 104);
            Shadow = new TileSheet(-80, -63, -40);

        }
        else
        {
            Sprite = new TileSheet(-20, -119, -40);
            Shadow = new TileSheet(28, 91, -124);
        }

        GameScreen.FireAimedShot(42, 0, X, Y, Mode, Leader);
    }

    /// <summary>
    /// Moves each bullet by its velocity and adds 1 to VelocityY every update before BoostAge. At
    /// BoostAge it stops the bullet and checks the map cell under it. The routine resets as soon as
    /// Ticks reaches StepLimit, even if bullets remain.
    /// </summary>
    private void UpdateLifecycle()
    {
        if (Ticks == 10)
        {
            Delay = -1;
        }

        for (int i = 0; i < bullets.CountNullSafe(); i++)
        {
            SpriteObject bullet = (SpriteObject)bullets.LookupAt(i);
            bullet.MoveByVelocity();
            if (bullet.Age < bullet.BoostAge)
            {
                bullet.VelocityY += 1;
            }
            else if (bullet.Age == bullet.BoostAge)
            {
                bullet.VelocityX = 0;
                bullet.VelocityY = 0;
                // Map cell values 0 and 2 let the bullet stay. Any other value sets Age to 100,
                // which the removal check below catches in the same pass.
                switch (GameClient.Map.GetCellValue(bullet.X, bullet.Y))
                {
                    case 0:
                    case 2:
                        break;
                    default:
                        bullet.Age = 100;
                        break;
                }
            }

            if (bullet.Age>=100 || bullet.Age >= bullet.MaxAge)
            {
                bullets.UnlinkItem(bullet);
                i--;
            }
        }

        if (Ticks >= StepLimit)
        {
            OnReset();
        }
    }

    /// <summary>
    /// Follows the same pair-spawning scheme as SpawnSpokes but with different sector formulas,
    /// wrap values and partner offset. Both loops start at 1, so only divideNumber − 1 pairs are
    /// made and AimAngles[0] keeps its default.
    /// </summary>
    private void SpawnCurvedWave(int speed, int minDis, int minDis2, int shuibian, int divideNumber)
    {
        if (Ticks == -1)
        {
            bullets.ClearAllEntries();
        }

        AimAngles = new int[divideNumber];
        if (minDis2 <= minDis)
        {
            minDis2 = minDis + 0;
        }

        for (int i = 1; i < divideNumber; i++)
        {
            if (TrigLookup.RandomWithSign(4) == 0)
            {
                AimAngles[i] = AnglePatterns[FireInterval][TrigLookup.RandomWithSign(8)];
            }
            else
            {
                AimAngles[i] = AnglePatterns[FireInterval][5];
            }
        }

        for (int i = 1; i < divideNumber; i++)
        {
            MovingRect bullet = new MovingRect();
            // C# integer division truncates toward zero. With divideNumber 4 and i = 1, ang is 2 −
            // 48 = −46 and the limit is 44 − 22 − 3 = 19.
            int ang = 2 + -192 / divideNumber * i;

            int theAngLimit2 = 177 / divideNumber + -90 / divideNumber * i - 3;

            if (theAngLimit2 <= ang)
            {
                theAngLimit2 = ang + 0;
            }

            int r1 = TrigLookup.RandomWithSign(minDis, minDis2);
            int r2 = TrigLookup.RandomWithSign(speed, speed + 4);
            int ang2 = TrigLookup.RandomWithSign(ang, theAngLimit2);
            int len = TrigLookup.RandomWithSign(-11, -79);

            if (divideNumber == 8)
            {
                len = TrigLookup.RandomWithSign(-33, -27);
            }

            bool sb = TrigLookup.RandomWithSign(3) == 0;

            // C# % keeps the sign of the dividend, so negative angles are still negative here and
            // depend on NormalizeDegrees to bring them back into range.
            ang2 = TrigLookup.NormalizeDegrees(ang2 % 177);
            bullet.ApplyStepSettings(
                Damage - TrigLookup.SineLookupDegrees(ang2) * (r1 + len), Health - TrigLookup.CosineLookupDegrees(ang2) * (r1 + len),
                Damage - TrigLookup.SineLookupDegrees(ang2) * len, Health - TrigLookup.CosineLookupDegrees(ang2) * len,
                TrigLookup.SineLookupDegrees(ang2) * r2, TrigLookup.CosineLookupDegrees(ang2) * r2, sb
            );

            if (shuibian > 1)
            {
                bullet.Score = TrigLookup.RandomWithSign(shuibian);
            }
            bullets.AddItemTail(bullet);

            bullet = new MovingRect();
            ang2 += -16 + TrigLookup.RandomSignedInRangeC(6, 1);

            ang2 = TrigLookup.NormalizeDegrees(ang2 % 148);

            bullet.SetRectangleState(
                Damage - TrigLookup.SineLookupDegrees(ang2) * (r1 + len), Health - TrigLookup.CosineLookupDegrees(ang2) * (r1 + len),
                Damage - TrigLookup.SineLookupDegrees(ang2) * len, Health - TrigLookup.CosineLookupDegrees(ang2) * len,
                TrigLookup.SineLookupDegrees(ang2) * r2, TrigLookup.CosineLookupDegrees(ang2) * r2, sb
            );

            if (shuibian > 0)
            {
                bullet.Score = TrigLookup.RandomWithSign(shuibian);
            }
            bullets.PushItem(bullet);
        }
    }
    private void ResetState()
    {
    }

    /// <summary>
    /// Creates one bullet at the actor's position moving horizontally, leftward when Mode is 0. The
    /// variant selects a LaneOffsets table and may change StepLimit or speed.
    /// </summary>
    private void BuildShape()
    {
        Sprite = new TileSheet(274, 22, 74, 3);
        Direction = 1;
        StepLimit = 7;
        SpriteObject bullet = new SpriteObject();
        bullet.X = X;
        bullet.Y = Y;
        if (Mode == 0)
        {
            bullet.VelocityX = -6;
        }
        else
        {
            bullet.VelocityX = 6;
        }
        if (mode == 1)
        {
            LaneOffsets = new int[]
            { 
				3, 4, 4, 4, 3
			};
            StepLimit = 5;
        }
        else if (mode == 2)
        {
            LaneOffsets = new int[]
            { 
				3, 4, 4, 3
			};
            StepLimit = 4;
        }
        else if (mode == 3)
        {
            LaneOffsets = new int[]
            { 
				0, 4, 2, 6, 2, 4, 0
			};
            if (Mode == 0)
            {
                bullet.VelocityX = -8;
            }
            else
            {
                bullet.VelocityX = 8;
            }
        }
        else if (mode == 4)
        {
            LaneOffsets = new int[]
            { 
				3, 10, 5, 11, 5, 10, 3
			};
            if (Mode == 0)
            {
                bullet.VelocityX = -4;
            }
            else
            {
                bullet.VelocityX = 4;
            }
        }
        else
        {
            LaneOffsets = new int[]
            { 
				0, 1, 2, 2, 2, 1, 0
			};
        }
        // The bullet lives one update per table entry. In mode 1 the five-entry table gives MaxAge
        // 5, which matches StepLimit 5.
        bullet.MaxAge = LaneOffsets.Length;
        bullets.PushBack(bullet);
    }

    /// <summary>
    /// When a target exists, the actor is raised by 63 and a SteeringAgent is handed to
    /// SetScaledVelocity with the offsets to the target and an aim point one eighth of the target's
    /// Size above its position. Without a target, it only sets IsVisible.
    /// </summary>
    private void FireHomingShot()
    {
        if (target != null)
        {
            Y -= 63;
            Tolerance = 37;
            Sprite = new TileSheet(184, 13, -17);
            SteeringAgent bullet = new SteeringAgent();

            int jvli1 = target.PositionX - X;

            int jvli2 = target.PositionY - target.Size / 5 - (Y - target.OffsetY);

            bullet = SetScaledVelocity(jvli1, jvli2, bullet, X, Y, target.PositionX, target.PositionY - target.Size / 8);

            bullets.AddItemTail(bullet);
        }
        else
        {
            IsVisible = true;
        }
    }

    /// <summary>
    /// Places the actor on the target's horizontal position (one unit left when mode is non-zero)
    /// and above it by half the target's Size, then down 71. For example, PositionY 300 and Size 40
    /// give Y = 351.
    /// </summary>
    private void FollowLeader()
    {
        Sprite = new TileSheet(62, 66, -30);
        Shadow = new TileSheet(-106, -103, -74);
        StepLimit = -39;
        if (target != null)
        {
            if (mode == 0)
            {
                X = target.PositionX + 0;
            }
            else
            {
                X = target.PositionX - 1;
            }
            Y = target.PositionY - target.Size / 2 + 71;
        }
    }
	
	/// <summary>
	/// Spawns ten bullets in a band around the actor, each rising with VelocityY from −2 downward,
	/// starting with Size 0, taking a random shadow column as Phase, and living 12–20 updates.
	/// </summary>
	private void SpawnScatter()
	{
        StepLimit = 15;
        Sprite = new TileSheet(66, 15, 55, 1);
        Shadow = new TileSheet(67, 3, 25, 1);

        for (int i = 0;i < 10;i++)
        {
            SpriteObject bullet = new SpriteObject(X + TrigLookup.RandomPositiveNonZeroB(20), Y - TrigLookup.RandomWithSign(30) + 10);
            bullet.VelocityY = -2 - TrigLookup.RandomWithSign(4);
            bullet.Size = 0;
            bullet.Phase = TrigLookup.RandomWithSign(Shadow.Columns);
            bullet.MaxAge = TrigLookup.RandomWithSign(12, 20);
            bullets.PushBack(bullet);
		}
		
	}

    /// <summary>
    /// All fields are assigned before UpdateState runs, so it sees the final position, priority,
    /// variant and facing.
    /// </summary>
    public BossAttack(short priority, sbyte attackMode, int x, int y, sbyte facing)
    {
        Ticks = 0;
        Priority = priority;
        mode = attackMode;
        X = x;
        Y = y;
        Mode = facing;
        Direction = 1;
        UpdateState();
    }

    /// <summary>
    /// Ages each drop and removes it at Age 4. After StepLimit it calls OnFinish once the list is
    /// empty, and before that, in modes 2 and 5, it adds a drop on every sixth tick (0, 6, 12, …).
    /// </summary>
    private void RunRainPhase()
    {
        for (int i = 0; i < bullets.SizeOrOne(); i++)
        {
            SpriteObject drop = (SpriteObject)bullets.RetrieveAt(i);
            drop.Age += 1;
            if (drop.Age >= 4)
            {
                bullets.RemoveFirstMatch(drop);
                i--;
            }
        }

        if (Ticks >= StepLimit)
        {
            if (bullets.CountNullSafe() == 0)
                OnFinish();
        }
        else if (mode == 5 || mode == 2)
        {
            if (Ticks % 6 == 0)
            {
                SpriteObject drop = new SpriteObject(X + TrigLookup.RandomWithSign(113), Y + TrigLookup.RandomWithSign(-24));
                bullets.AddLast(drop);
            }
        }
    }

    /// <summary>
    /// While the client is frozen the effect resets without spawning. Otherwise it picks a spark
    /// sheet by variant and scatters four to seven sparks with random sideways speed, an upward
    /// VelocityY and a random start column.
    /// </summary>
    private void SpawnSparks3()
    {
        if (GameClient.IsInFrozenState())
        {
            OnReset();
            return;
        }

        if (mode == 3)
        {
            Sprite = new TileSheet(109, 4);
        }
        else if (mode == 2)
        {
            Sprite = new TileSheet(110, 5, 5);
        }
        else if (mode == 1)
        {
            Sprite = new TileSheet(52, 5, 5);
        }
        else
        {
            Sprite = new TileSheet(54, 5, 5);
        }

        int count = TrigLookup.RandomWithSign(4, 7);
        for (int i = 0; i < count; i++)
        {
            SpriteObject spark = new SpriteObject(X + TrigLookup.RandomPositiveNonZeroB(5), Y + TrigLookup.RandomPositiveNonZeroB(5));
            spark.VelocityX = TrigLookup.RandomSignedInRangeC(1, 5);
            spark.VelocityY = -7 + TrigLookup.RandomWithSign(1, 4);
            spark.MaxAge = TrigLookup.RandomWithSign(10, 14);
            // DrawProjectiles draws each bullet with frame 6 + Phase, so Phase is bounded by the
            // sheet's column count.
            spark.Phase = TrigLookup.RandomWithSign(Sprite.Columns);
            bullets.PushBack(spark);
        }
    }

    /// <summary>
    /// During the active window, with a target and a random chance, the actor snaps to the target
    /// (Size/5 above it) and leaves a trail entry. Trails expire at Age 4, and OnHitWall fires only
    /// once Ticks passes StepLimit with no trails left.
    /// </summary>
    private void MoveAndSpawnTrail()
    {
        int divisor = 5;
        if (Ticks >= 0 && target != null && TrigLookup.RandomWithSign(3) == 0 && Ticks < StepLimit)
        {
            X = target.PositionX;
            Y = target.PositionY - target.Size / divisor;
            SpriteObject trail = new SpriteObject(X + TrigLookup.RandomPositiveNonZeroB(16), Y + TrigLookup.RandomPositiveNonZeroB(-102));
            bullets.PushItem(trail);
        }

        for (int i = 0; i < bullets.CountNullSafe(); i++)
        {
            SpriteObject trail = (SpriteObject)bullets.SelectAt(i);
            trail.Age += 1;
            if (trail.Age >= 4)
            {
                bullets.WithdrawItem(trail);
                i--;
            }
        }

        if (Ticks > StepLimit && bullets.CountWithFallback() == 0)
        {
            OnHitWall();
        }
    }

    /// <summary>
    /// When Friction is 1, a shadow with a random row frame is drawn under each bullet before its
    /// sprite, and only if the shadow sheet and its image exist.
    /// </summary>
    private void DrawProjectiles(CustomGuiRenderer canvas)
    {
        if (Friction == 1)
        {
            for (int i = 0; i < bullets.CountNullSafe(); i++)
            {
                SpriteObject bullet = (SpriteObject)bullets.LookupAt(i);
                if (Shadow != null && Shadow.Image != null)
                {
                    Shadow.DrawSmall(TrigLookup.RandomWithSign(Shadow.Rows), bullet.X, bullet.Y, 0, 3, canvas);
                }
                Sprite.DrawSmall(6 + bullet.Phase, bullet.X, bullet.Y, 0, 3, canvas);
            }
        }
        else
        {
            for (int i = 0; i < bullets.CountNullSafe(); i++)
            {
                SpriteObject bullet = (SpriteObject)bullets.LookupAt(i);
                Sprite.DrawSmall(6 + bullet.Phase, bullet.X, bullet.Y, 0, 3, canvas);
            }
        }

        // Path is indexed by Ticks, so it needs an entry for every tick below StepLimit. Mode is
        // passed here as the facing argument.
        if (Ticks < StepLimit)
        {
            Sprite.DrawSmall(6 + Path[Ticks], X, Y, Mode, 3, canvas);
        }
    }

    /// <summary>
    /// Places the swarm near a horizontal point derived from the scaled screen width depending on
    /// the variant, then spawns motes with random phase, size and velocity.
    /// </summary>
    private void SpawnDriftingSwarm()
    {
        if (mode == 0)
        {
            X = InputRouter.ScaledWidth / 5 - -43;
        }
        else
        {
            X = InputRouter.ScaledWidth / 2 + -77;
        }
        Y = -44;
        StepLimit = TrigLookup.RandomWithSign(-103, -77);
        Sprite = new TileSheet(164, -126, -125);

        int count = TrigLookup.RandomWithSign(8, -76);
        for (int i = 0; i < count; i++)
        {
            SpriteObject mote = new SpriteObject();
            mote.X = X + TrigLookup.RandomWithSign(0);
            mote.Y = Y + TrigLookup.RandomPositiveNonZeroB(4);
            mote.Phase = TrigLookup.RandomWithSign(Sprite.Columns);
            mote.Size = TrigLookup.RandomWithSign(6);
            mote.VelocityY = -TrigLookup.RandomWithSign(3, -85);
            mote.VelocityX = TrigLookup.RandomWithSign(0, 7);
            // Even-indexed motes have their horizontal speed negated, so the swarm spreads both
            // left and right.
            if (i % 2 == 0)
            {
                mote.VelocityX = -mote.VelocityX;
            }
            bullets.AddTrailing(mote);
        }
    }

    /// <summary>
    /// Records the last server time as Seed, sets Index to 1000 and adds three charges that start
    /// at or above Y = 0, each with a random vertical speed and a Phase of 3 or more.
    /// </summary>
    private void InitializeCharges()
    {
        Seed = GameClient.LastServerTime;
        Sprite = new TileSheet(179, 54, 25);
        Shadow = new TileSheet(121, 32, 32);
        Index = 1000;

        for (int i = 0; i < 3; i++)
        {
            SpriteObject charge = new SpriteObject();
            charge.Y = -TrigLookup.RandomWithSign(30);
            charge.VelocityY = TrigLookup.RandomSignedInRangeC(3, 8);
            charge.Phase = 3 + TrigLookup.RandomWithSign(3);
            bullets.PushBack(charge);
        }
    }
}
