/*
 * Builds and runs the sprite effects of one attacking actor, with each effect made of a setup
 * method and, for some, a per-tick update method. Setup methods choose a TileSheet, set StepLimit
 * and often Direction, and fill the inherited bullets list with SpriteObject instances placed
 * around X/Y or the target. Update methods compare Ticks with StepLimit and fixed tick numbers to
 * spawn more sprites, move the actor by DeltaX/DeltaY, age sprites and drop them past an age
 * limit. They also call GameScreen to queue moves or fire shots. The private mode field and the
 * inherited Mode and Priority pick between variants.
 */
using UnityEngine;

public partial class BossAttack : ActorBase2
{
    /// <summary>
    /// Codes 0 to 127 are sbyte, the largest values that type can hold; from Code128 on the
    /// constants switch to short.
    /// </summary>
    public const sbyte Code0 = 0;
    public const sbyte Code1 = 1;
    public const sbyte Code2 = 2;
    public const sbyte Code3 = 3;
    public const sbyte Code4 = 4;
    public const sbyte Code5 = 5;
    public const sbyte Code6 = 6;
    public const sbyte Code7 = 7;
    public const sbyte Code8 = 8;
    public const sbyte Code9 = 9;
    public const sbyte Code10 = 10;
    public const sbyte Code11 = 11;
    public const sbyte Code12 = 12;
    public const sbyte Code13 = 13;
    public const sbyte Code14 = 14;
    public const sbyte Code15 = 15;
    public const sbyte Code16 = 16;
    public const sbyte Code17 = 17;
    public const sbyte Code18 = 18;
    public const sbyte Code19 = 19;
    public const sbyte Code20 = 20;
    public const sbyte Code21 = 21;
    public const sbyte Code22 = 22;
    public const sbyte Code23 = 23;
    public const sbyte Code24 = 24;
    public const sbyte Code25 = 25;
    public const sbyte Code26 = 26;
    public const sbyte Code27 = 27;
    public const sbyte Code28 = 28;
    public const sbyte Code29 = 29;
    public const sbyte Code30 = 30;
    public const sbyte Code31 = 31;
    public const sbyte Code32 = 32;
    public const sbyte Code33 = 33;
    public const sbyte Code34 = 34;
    public const sbyte Code35 = 35;
    public const sbyte Code36 = 36;
    public const sbyte Code37 = 37;
    public const sbyte Code38 = 38;
    public const sbyte Code39 = 39;
    public const sbyte Code40 = 40;
    public const sbyte Code41 = 41;
    public const sbyte Code42 = 42;
    public const sbyte Code44 = 44;
    public const sbyte Code45 = 45;
    public const sbyte Code46 = 46;
    public const sbyte Code47 = 47;
    public const sbyte Code48 = 48;
    public const sbyte Code49 = 49;
    public const sbyte Code50 = 50;
    public const sbyte Code51 = 51;
    public const sbyte Code52 = 52;
    public const sbyte Code53 = 53;
    public const sbyte Code54 = 54;
    public const sbyte Code55 = 55;
    public const sbyte Code56 = 56;
    public const sbyte Code57 = 57;
    public const sbyte Code58 = 58;
    public const sbyte Code59 = 59;
    public const sbyte Code60 = 60;
    public const sbyte Code61 = 61;
    public const sbyte Code62 = 62;
    public const sbyte Code63 = 63;
    public const sbyte Code64 = 64;
    public const sbyte Code65 = 65;
    public const sbyte Code66 = 66;
    public const sbyte Code68 = 68;
    public const sbyte Code69 = 69;
    public const sbyte Code70 = 70;
    public const sbyte Code71 = 71;
    public const sbyte Code72 = 72;
    public const sbyte Code73 = 73;
    public const sbyte Code74 = 74;
    public const sbyte Code75 = 75;
    public const sbyte Code76 = 76;
    public const sbyte Code77 = 77;
    public const sbyte Code78 = 78;
    public const sbyte Code79 = 79;
    public const sbyte Code80 = 80;
    public const sbyte Code81 = 81;
    public const sbyte Code82 = 82;
    public const sbyte Code83 = 83;
    public const sbyte Code84 = 84;
    public const sbyte Code85 = 85;
    public const sbyte Code86 = 86;
    public const sbyte Code87 = 87;
    public const sbyte Code88 = 88;
    public const sbyte Code89 = 89;
    public const sbyte Code90 = 90;
    public const sbyte Code91 = 91;
    public const sbyte Code92 = 92;
    public const sbyte Code93 = 93;
    public const sbyte Code94 = 94;
    public const sbyte Code95 = 95;
    public const sbyte Code96 = 96;
    public const sbyte Code97 = 97;
    public const sbyte Code98 = 98;
    public const sbyte Code99 = 99;
    public const sbyte Code100 = 100;
    public const sbyte Code101 = 101;
    public const sbyte Code102 = 102;
    public const sbyte Code103 = 103;
    public const sbyte Code104 = 104;
    public const sbyte Code105 = 105;
    public const sbyte Code106 = 106;
    public const sbyte Code107 = 107;
    public const sbyte Code108 = 108;
    public const sbyte Code109 = 109;
    public const sbyte Code110 = 110;
    public const sbyte Code111 = 111;
    public const sbyte Code112 = 112;
    public const sbyte Code113 = 113;
    public const sbyte Code114 = 114;
    public const sbyte Code115 = 115;
    public const sbyte Code116 = 116;
    public const sbyte Code117 = 117;
    public const sbyte Code118 = 118;
    public const sbyte Code119 = 119;
    public const sbyte Code120 = 120;
    public const sbyte Code121 = 121;
    public const sbyte Code122 = 122;
    public const sbyte Code123 = 123;
    public const sbyte Code124 = 124;
    public const sbyte Code125 = 125;
    public const sbyte Code126 = 126;
    public const sbyte Code127 = 127;
    public const short Code128 = 128;
    public const short Code129 = 129;
    public const short Code130 = 130;
    public const short Code131 = 131;
    public const short Code132 = 132;
    public const short Code133 = 133;
    public const short Code134 = 134;
    public const short Code135 = 135;
    public const short Code136 = 136;
    public const short Code137 = 137;
    public const short Code138 = 138;
    public const short Code139 = 139;
    public const short Code140 = 140;
    public const short Code141 = 141;
    public const short Code142 = 142;
    public const short Code143 = 143;
    public const short Code144 = 144;
    public const short Code145 = 145;
    public const short Code146 = 146;
    public const short Code147 = 147;
    public const short Code148 = 148;
    public const short Code149 = 149;
    public const short Code150 = 150;
    public const short Code151 = 151;
    public const short Code152 = 152;
    public const short Code153 = 153;
    public const short Code154 = 154;
    public const short Code155 = 155;
    public const short Code156 = 156;
    public const short Code157 = 157;
    public const short Code158 = 158;
    public const short Code159 = 159;
    public const short Code160 = 160;
    public const short Code161 = 161;
    public const short Code162 = 162;
    public const short Code163 = 163;
    public const short Code164 = 164;
    public const short Code165 = 165;
    public const short Code166 = 166;
    public const short Code167 = 167;
    public const short Code168 = 168;
    public const short Code169 = 169;
    public const short Code170 = 170;
    public const short Code171 = 171;
    public const short Code172 = 172;
    public const short Code173 = 173;
    public const short Code174 = 174;
    public const short Code175 = 175;
    public const short Code176 = 176;
    public const short Code177 = 177;
    public const short Code178 = 178;
    public const short Code179 = 179;
    public const short Code180 = 180;
    public const short Code181 = 181;
    public const short Code182 = 182;
    public const short Code183 = 183;
    public const short Code184 = 184;
    public const short Code185 = 185;
    /// <summary>
    /// Variant selector read by SpawnStagePattern, UpdateBulletWaves and ResetVelocity; it is
    /// separate from the inherited Mode, which is also tested.
    /// </summary>
    private sbyte mode;
    private int SpawnOffset;
    private int ShotCooldown;
    private int Phase2;
    /// <summary>
    /// Read without a null check by SpawnSideBullets and BeginWarp, and passed to TrackTargetE, so
    /// it must be assigned before those run.
    /// </summary>
    private Actor3 target;
    private int[] LaneOffsets;
    private int[][] PatternTable;
    private long startTime;
    private int ReloadTime;
    private int[] SpeedTable;
    private int BulletLimit;
    private short typeId;
    private int[][] WaveTable;
    private int WaveCount;
    private int[] AimAngles;
    private int FireInterval;
    private int ReadyDelay;
    private int Lifetime;

    /// <summary>
    /// Sets the move step and sheet, then for mode 0 or 6 adds one sprite and queues a move event
    /// from near it. For mode 0 with Mode neither 1 nor 2: DeltaX is 2, the sprite sits at (X,
    /// Y+92), and the event runs from (X-17, Y-2) to (X-249, Y+167).
    /// </summary>
    private void SpawnStagePattern()
    {
        this.DeltaX = 2;
        if (Mode == 1)
            this.DeltaX = 103;
        if (mode == 0)
            this.Sprite = new TileSheet(195, -4, 6);
        else if (mode == 7)
            this.Sprite = new TileSheet(-134, -41);
        else
            this.Sprite = new TileSheet(197, -79, 31);
        this.Direction = 1;
        this.StepLimit = 105;
        if (mode == 0)
        {
            // The bound of 1 makes this run once with index 0, so the index-scaled Y offset and X
            // shifts add nothing.
            for (int index = 0; index < 1; ++index)
            {
                SpriteObject sprite = new SpriteObject(this.X, this.Y - -92 + index * -89);
                if (Mode == 5)
                    sprite.X -= 3 * index;
                else
                    sprite.X += 7 * index;
                sprite.MaxAge = 26;
                this.bullets.SuffixItem(sprite);
                int spriteX = sprite.X;
                // Mode 2 starts the move to the right of the sprite; every other Mode starts it to
                // the left.
                int moveX = this.Mode != 2 ? spriteX - 17 : spriteX + 94;
                GameScreen.QueueMoveEvent(108, 0, moveX, sprite.Y - 94, moveX + -116 * this.DeltaX, sprite.Y - -75, this.Mode, this.Leader);
            }
        }
        else if (mode == 6)
        {
            // Runs once with index 1, so the sprite sits at Y+232 and is shifted by 5 when Mode is
            // 6, otherwise by 8.
            for (int index = 1; index < 2; ++index)
            {
                SpriteObject sprite = new SpriteObject(this.X, this.Y - -106 + index * 126);
                if (Mode == 6)
                    sprite.X -= 5 * index;
                else
                    sprite.X += 8 * index;
                sprite.MaxAge = 25;
                this.bullets.AddLast(sprite);
                int spriteX = sprite.X;
                int moveX = this.Mode != 2 ? spriteX - 6 : spriteX + 66;
                GameScreen.QueueMoveEvent(-80, 1, moveX, sprite.Y - -78, moveX + -5 * this.DeltaX, sprite.Y - 82, this.Mode, this.Leader);
            }
        }
    }

    /// <summary>
    /// Adds a single sprite moving 6 per step, to the left when Mode is 0 and to the right
    /// otherwise.
    /// </summary>
    private void SetupRingPattern()
    {
        this.Sprite = new TileSheet(447, 6);
        this.Direction = 2;
        this.StepLimit = 12;
        SpriteObject sprite = new SpriteObject();
        sprite.X = this.X;
        sprite.Y = this.Y;
        sprite.VelocityX = !(Mode == 0) ? 6 : -6;
        // Twelve entries, each value from 0 to 5 repeated twice; the sprite's MaxAge is taken from
        // this length, so resizing the table changes its lifetime.
        this.LaneOffsets = new int[12]{ 0, 0, 1, 1, 2, 2, 3, 3, 4, 4, 5, 5 };
        sprite.MaxAge = this.LaneOffsets.Length;
        this.bullets.PushBack(sprite);
    }

    /// <summary>
    /// Per-tick update: until Ticks passes StepLimit it adds one jittered sprite and steps the
    /// actor by DeltaX/DeltaY. It fires a shot at ClipLeft/ClipTop exactly at StepLimit and calls
    /// OnHitWall once the limit is reached and the list is empty.
    /// </summary>
    private void UpdateBulletSpawns()
    {
        if (this.Ticks <= this.StepLimit)
        {
            for (int index = 0; index < 1; ++index)
            {
                SpriteObject sprite = new SpriteObject(this.X + TrigLookup.RandomWithSign(2), this.Y + TrigLookup.RandomPositiveNonZeroB(4));
                sprite.Age = TrigLookup.RandomWithSign(5);
                this.bullets.AppendNode(sprite);
            }
            this.X += this.DeltaX;
            this.Y += this.DeltaY;
        }
        if (this.Ticks == this.StepLimit)
            GameScreen.FireAimedShot(1, 0, this.ClipLeft, this.ClipTop, this.Mode, this.Leader);
        if (this.Ticks >= this.StepLimit && this.bullets.CountSafe() == 0)
            this.OnHitWall();
        for (int index = 0; index < this.bullets.CountDefault(); ++index)
        {
            SpriteObject sprite = (SpriteObject) this.bullets.SelectAt(index);
            sprite.Y += 0;
            ++sprite.Age;
            // Starting Age comes from RandomWithSign(5), so each sprite's time before removal
            // varies.
            if (sprite.Age >= 7)
            {
                this.bullets.RemoveFirstMatch(sprite);
                // Removal moves the next sprite into this index; stepping back keeps it from being
                // skipped.
                --index;
            }
        }
    }

    /// <summary>
    /// Adds four sprites near X/Y with MaxAge from RandomWithSign(8, 11) and a negated VelocityY
    /// value.
    /// </summary>
    public void SpawnBurst()
    {
        this.Sprite = new TileSheet(204, 7, 7);
        this.StepLimit = 12;
        for (int index = 0; index < 4; ++index)
        {
            SpriteObject sprite = new SpriteObject(this.X + TrigLookup.RandomPositiveNonZeroB(20), this.Y + TrigLookup.RandomPositiveNonZeroB(10));
            sprite.MaxAge = TrigLookup.RandomWithSign(8, 11);
            sprite.VelocityY = -TrigLookup.RandomWithSign(5, 7);
            this.bullets.PushBack(sprite);
        }
    }

    /// <summary>
    /// In the frozen state this only calls OnReset and spawns nothing.
    /// </summary>
    private void SpawnRandomBullets()
    {
        if (GameClient.IsInFrozenState())
        {
            this.OnReset();
        }
        else
        {
            this.Direction = 2;
            this.Sprite = new TileSheet(48, 12, 11);
            this.Shadow = new TileSheet(30, 38, 38);
            this.StepLimit = TrigLookup.RandomWithSign(12, 16);
            // The spawn count comes from RandomWithSign(3, 7).
            int count = TrigLookup.RandomWithSign(3, 7);
            for (int index = 0; index < count; ++index)
            {
                SpriteObject sprite = new SpriteObject();
                sprite.X = this.X + TrigLookup.RandomPositiveNonZeroB(5);
                sprite.Y = this.Y + TrigLookup.RandomPositiveNonZeroB(7);
                // Reads Sprite.Columns, so the Sprite assignment above must come first.
                sprite.Phase = TrigLookup.RandomWithSign(this.Sprite.Columns);
                sprite.Size = TrigLookup.RandomWithSign(2);
                sprite.VelocityY = -TrigLookup.RandomWithSign(6, 9);
                sprite.VelocityX = TrigLookup.RandomWithSign(1, 4);
                // Even indices flip VelocityX, so the sprites alternate between the two horizontal
                // directions.
                if (index % 2 == 0)
                    sprite.VelocityX = -sprite.VelocityX;
                this.bullets.PushBack(sprite);
            }
        }
    }

    /// <summary>
    /// Places five sprites on a circle of radius Tolerance (40) around X/Y. Angles start at 270 and
    /// step by 72, giving raw values 270, 342, 414, 486 and 558, each passed through
    /// NormalizeDegrees before the lookup.
    /// </summary>
    private void SpawnRadialBurst()
    {
        this.AimAngles = new int[7]{ 15340368, 14454331, 16314661, 3863335, 2600435, 1339473, 13181375 };
        this.Tolerance = 40;
        this.StepLimit = 20;
        this.Delay = -1;
        int angle = 270;
        for (int index = 0; index < 5; ++index)
        {
            SpriteObject sprite = new SpriteObject();
            sprite.Size = angle;
            // Multiplying by the radius before dividing by 1000 keeps the integer result from
            // losing precision.
            int offsetX = TrigLookup.CosineLookupDegrees(TrigLookup.NormalizeDegrees(sprite.Size)) * this.Tolerance / 1000;
            sprite.X = offsetX + this.X;
            int offsetY = this.Tolerance * TrigLookup.SineLookupDegrees(TrigLookup.NormalizeDegrees(sprite.Size)) / 1000;
            sprite.Y = offsetY + this.Y;
            this.bullets.PushBack(sprite);
            angle += 72;
        }
        // Sprite is replaced only when Priority is 155; otherwise this method keeps the existing
        // sheet.
        if (Priority == 155)
            this.Sprite = new TileSheet(220, 9, 9, 4);
    }

    /// <summary>
    /// Per-tick update with two paths. While enraged, the actor adds sprites, moves, stops, and
    /// later tracks the target. When not enraged and the list is empty, it calls OnKilled and fires
    /// a final shot. Either way, every sprite then falls and ages.
    /// </summary>
    public void UpdateAttack()
    {
        if (this.IsEnraged)
        {
            // Adds four sprites every fourth tick, not every tick.
            if (this.Ticks % 4 == 0)
            {
                for (int index = 0; index < 4; ++index)
                {
                    SpriteObject sprite = new SpriteObject(this.X + TrigLookup.RandomWithSign(6), this.Y + TrigLookup.RandomPositiveNonZeroB(5));
                    sprite.Age = TrigLookup.RandomWithSign(3);
                    this.bullets.AppendValue(sprite);
                }
            }
            // The actor moves only while Ticks is at most 1; at tick 4 its deltas are zeroed.
            if (this.Ticks <= 1)
            {
                this.X += this.DeltaX;
                this.Y += this.DeltaY;
            }
            if (this.Ticks == 4)
            {
                this.DeltaX = 0;
                this.DeltaY = 0;
            }
            if (this.Ticks == -34)
            {
                this.StepLimit = 83;
                this.Tolerance = -128;
                this.Direction = 2;
                this.InitializeVelocity();
            }
            // From tick 80 the actor follows target through TrackTargetE.
            if (this.Ticks >= 80)
                this.TrackTargetE(this.target, 0);
        }
        else if (this.bullets.CountItems() == 0)
        {
            this.OnKilled();
            GameScreen.FireAimedShot(28, 1, this.X, this.Y, this.Mode, this.Leader);
        }
        for (int index = 0; index < this.bullets.CountSize(); ++index)
        {
            SpriteObject sprite = (SpriteObject) this.bullets.ReadItemAt(index);
            // Sprites fall 6 per tick and are removed at Age 8.
            sprite.Y += 6;
            ++sprite.Age;
            if (sprite.Age >= 8)
            {
                this.bullets.UnlinkItem(sprite);
                --index;
            }
        }
    }

    /// <summary>
    /// StepLimit 3 keeps this effect short; Priority 146 selects the first sheet and shadow pair.
    /// It fires one shot from X/Y as soon as it is set up.
    /// </summary>
    private void SetupBossAttack()
    {
        this.StepLimit = 3;
        if (Priority == 146)
        {
            this.Sprite = new TileSheet(-20, -61, -40);
            this.Shadow = new TileSheet(15, 115, 97);
        }
        else
        {
            this.Sprite = new TileSheet(-20, 82, 157);
            this.Shadow = new TileSheet(-35, -54, 17);
        }
        GameScreen.FireAimedShot(-108, 0, this.X, this.Y, this.Mode, this.Leader);
    }

    /// <summary>
    /// Timeline of elliptical rings around X/Y: 8 points at tick 0 (radii 45 by 35), 12 at tick 3
    /// (75 by 45), and 24 at tick 6 (85 by 55) except in mode 12. Mode 11 alone adds 32 at tick 10
    /// (115 by 80). In some modes, ring points whose map cell value is 0 or 2 also go into
    /// SafeBullets and may fire a shot.
    /// </summary>
    private void UpdateBulletWaves()
    {
        // OnReset is called once StepLimit is reached, but the rest of the method still runs on
        // that tick.
        if (this.Ticks >= this.StepLimit)
            this.OnReset();
        if (this.Ticks == 0)
        {
            int angle = 0;
            for (int index = 0; index < 8; ++index)
            {
                int spawnX = this.X + TrigLookup.CosineLookupDegrees(angle) * 45 / 1000;
                int spawnY = this.Y + TrigLookup.SineLookupDegrees(angle) * 35 / 1000;
                SpriteObject sprite = new SpriteObject(spawnX, spawnY);
                this.bullets.PushBack(sprite);
                angle += 45;
            }
        }
        // Reset to 0 on every call, and the counted rings fall on different ticks, so each ring
        // numbers its bullets from 1.
        int spawnCount = 0;
        if (this.Ticks == 3)
        {
            int angle = 0;
            for (int index = 0; index < 12; ++index)
            {
                int spawnX = this.X + TrigLookup.CosineLookupDegrees(angle) * 75 / 1000;
                int spawnY = this.Y + TrigLookup.SineLookupDegrees(angle) * 45 / 1000;
                SpriteObject sprite = new SpriteObject(spawnX, spawnY);
                this.bullets.PushBack(sprite);
                // Only modes 11 and 12 test tick-3 ring points against the map, and each matching
                // point fires a shot.
                if (mode == 11 || mode == 12)
                {
                    int cellType = GameClient.Map.GetCellValue(sprite.X, sprite.Y);
                    if (cellType == 0 || cellType == 2)
                    {
                        this.SafeBullets.PushBack(sprite);
                        GameScreen.FireAimedShot(110, 0, sprite.X, sprite.Y, this.Mode, this.Leader);
                    }
                }
                angle += 30;
            }
        }
        if (this.Ticks == 6 && mode != 12)
        {
            int angle = 0;
            for (int index = 0; index < 24; ++index)
            {
                // Counts every ring bullet, matching or not, so whether a matching point fires
                // depends on its position in the ring.
                ++spawnCount;
                int spawnX = this.X + TrigLookup.CosineLookupDegrees(angle) * 85 / 1000;
                int spawnY = this.Y + TrigLookup.SineLookupDegrees(angle) * 55 / 1000;
                SpriteObject sprite = new SpriteObject(spawnX, spawnY);
                this.bullets.PushBack(sprite);
                if (mode == 1)
                {
                    int cellType = GameClient.Map.GetCellValue(sprite.X, sprite.Y);
                    if (cellType == 0 || cellType == 2)
                    {
                        this.SafeBullets.PushBack(sprite);
                        // Matching points fire only on even counts, so at most the 2nd, 4th, 6th
                        // and so on of the ring.
                        if (spawnCount % 2 == 0)
                            GameScreen.FireAimedShot(110, 0, sprite.X, sprite.Y, this.Mode, this.Leader);
                    }
                }
                angle += 15;
            }
        }
        if (this.Ticks == 10 && mode == 11)
        {
            int angle = 0;
            // With 32 steps of 11 degrees, the angles run from 0 to 341.
            for (int index = 0; index < 32; ++index)
            {
                ++spawnCount;
                int spawnX = this.X + TrigLookup.CosineLookupDegrees(angle) * 115 / 1000;
                int spawnY = this.Y + TrigLookup.SineLookupDegrees(angle) * 80 / 1000;
                SpriteObject sprite = new SpriteObject(spawnX, spawnY);
                this.bullets.PushBack(sprite);
                if (mode == 11)
                {
                    int cellType = GameClient.Map.GetCellValue(sprite.X, sprite.Y);
                    if (cellType == 0 || cellType == 2)
                    {
                        this.SafeBullets.PushBack(sprite);
                        if (spawnCount % 2 == 0)
                            GameScreen.FireAimedShot(110, 0, sprite.X, sprite.Y, this.Mode, this.Leader);
                    }
                }
                angle += 11;
            }
        }
        for (int index = 0; index < this.bullets.CountNullSafe(); ++index)
        {
            SpriteObject sprite = (SpriteObject) this.bullets.LookupAt(index);
            ++sprite.Age;
            // Ring sprites leave the main list at Age 3.
            if (sprite.Age >= 3)
            {
                this.bullets.UnlinkItem(sprite);
                --index;
            }
        }
        int expiredCount = 0;
        // SafeBullets entries are removed at Age 8; among those expiring on the same tick, the
        // 1st, 3rd, 5th and so on fire a shot.
        for (int index = 0; index < this.SafeBullets.CountNullSafe(); ++index)
        {
            SpriteObject sprite = (SpriteObject) this.SafeBullets.LookupAt(index);
            ++sprite.Age;
            if (sprite.Age >= 8)
            {
                if (expiredCount % 2 == 0)
                    GameScreen.FireAimedShot(63, 0, sprite.X, sprite.Y, this.Mode, this.Leader);
                ++expiredCount;
                this.SafeBullets.UnlinkItem(sprite);
                --index;
            }
        }
    }

    /// <summary>
    /// Adds six sprites (index 1 to 6) stacked 58 apart starting at target.PositionY - target.Size
    /// + 66. Each gets a jitter value and 0 or 1 from FrameCounter parity. Facing 0 gives a
    /// positive VelocityX and Size 4; otherwise VelocityX is negative and Size is 1.
    /// </summary>
    private void SpawnSideBullets()
    {
        this.Sprite = new TileSheet(-178, 7, 0, 1);
        for (int index = 1; index < 7; ++index)
        {
            SpriteObject sprite = new SpriteObject();
            sprite.X = this.target.PositionX + TrigLookup.RandomPositiveNonZeroB(1);
            int targetY = this.target.PositionY;
            int targetSize = this.target.Size;
            int baseY = targetY - targetSize + 8 + index * 58;
            int jitter = TrigLookup.RandomPositiveNonZeroB(8);
            int spawnY = baseY + jitter + GameClient.FrameCounter % 2 * 1;
            sprite.Y = spawnY;
            sprite.VelocityX = -(8 + TrigLookup.RandomWithSign(0));
            sprite.Size = 1;
            if (target.FacingDirection == 0)
            {
                sprite.VelocityX = 5 + TrigLookup.RandomWithSign(8);
                sprite.Size = 4;
            }
            // Moves the sprite ahead by four steps of its own velocity, so it starts four steps
            // along its path.
            sprite.X += sprite.VelocityX * 4;
            if (TrigLookup.RandomWithSign(0) == 0)
                sprite.Phase = TrigLookup.RandomWithSign(7);
            else
                sprite.Phase = 7 + TrigLookup.RandomWithSign(4);
            sprite.VelocityY = -1;
            this.bullets.AddTrailing(sprite);
        }
        this.StepLimit = 31;
        // Delay becomes -1 unless RandomWithSign(7) returns 0, in which case the method returns
        // first.
        if (TrigLookup.RandomWithSign(7) == 0)
            return;
        this.Delay = -1;
    }

    /// <summary>
    /// Adds RemainingTime - 1 sprites, since the loop starts at 1; none are added when
    /// RemainingTime is 1 or less.
    /// </summary>
    private void BeginWarp(int RemainingTime)
    {
        this.Sprite = new TileSheet(-99, -98, -62);
        for (int index = 1; index < RemainingTime; ++index)
        {
            SpriteObject sprite = new SpriteObject();
            sprite.Y = -TrigLookup.RandomWithSign(-110);
            sprite.VelocityY = TrigLookup.RandomWithSign(2, 5);
            sprite.Phase = 0 + TrigLookup.RandomWithSign(3);
            this.bullets.AttachItem(sprite);
        }
        // Stores the position before the jump, because X/Y are overwritten with the target
        // position right after.
        this.ClipLeft = this.X;
        this.ClipTop = this.Y;
        this.X = this.target.PositionX;
        this.Y = this.target.PositionY;
    }

    /// <summary>
    /// Sets DeltaX from RandomSignedInRangeC and DeltaY from a negated RandomWithSign. In mode 1,
    /// adjust -39 turns the arguments (140, -181) into (101, -493) and (48, -120) into (9, -237).
    /// </summary>
    public void ResetVelocity()
    {
        int adjust = 0;
        if (mode == 1)
            adjust = -39;
        this.DeltaX = TrigLookup.RandomSignedInRangeC(140 + adjust, -181 + adjust * 8);
        this.DeltaY = -TrigLookup.RandomWithSign(48 + adjust, -120 + adjust * 3);
    }

    /// <summary>
    /// Adds 20 falling sprites, or 10 in the frozen state, and records that count in BulletLimit.
    /// </summary>
    private void SpawnRainBullets()
    {
        this.Sprite = new TileSheet(307, 4, 5, 6);
        int count = 20;
        if (GameClient.IsInFrozenState())
            count = 10;
        this.BulletLimit = count;
        for (int index = 0; index < count; ++index)
        {
            SpriteObject sprite = new SpriteObject();
            sprite.X = TrigLookup.RandomPositiveNonZeroB(15);
            // Starting Y is 10 minus a RandomWithSign(40) value, and VelocityY is fixed at -4.
            sprite.Y = 10 - TrigLookup.RandomWithSign(40);
            sprite.Size = 1 + TrigLookup.RandomWithSign(3);
            sprite.VelocityY = -4;
            sprite.Phase = TrigLookup.RandomWithSign(12);
            this.bullets.PushBack(sprite);
        }
    }
}
