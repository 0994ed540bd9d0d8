/*
 * Drives a BattleStage actor's tick-based attack sequences. The Configure, Initialize and Spawn
 * methods set sprite sheets, StepLimit, Tolerance and start positions, and the Run and Update
 * methods then read these values. Each Run or Update method checks the shared Ticks counter
 * against exact values to play sounds, move Target and Target2, fire effects through
 * GameScreen.FireAimedShot and call ApplyTargetState. They call OnReset once StepLimit, a
 * server-time limit or an IsDead check ends the sequence. Bullets holds SpriteObject or
 * SteeringAgent entries, depending on the sequence, and LastCollision is consumed one entry at a
 * time through SpawnIndex.
 */
using System;
using UnityEngine;

public partial class BattleStage : ActorBase2 {
    /// <summary>
    /// Adds two sprites at the clip point: one at tick 15, and one at tick 17 with Phase 2. On
    /// ticks 19 and 21 it steps Phase 2 to 4 and then 4 to 6. From tick 26 it ages every sprite
    /// once per tick, and DrawSprites turns that age into a frame.
    /// </summary>
    public void RunPhaseTransitions() {
        if (Ticks == 15) {
            SpriteObject spark = new SpriteObject(ClipLeft, ClipTop);
            Bullets.PushBack(spark);
        }
        // The server-time limit calls OnReset but does not return, so the rest of this tick's
        // steps still run.
        if (GameClient.LastServerTime - Seed >= Index) {
            OnReset();
        }
        if (Ticks == 17) {
            SpriteObject flash = new SpriteObject(ClipLeft, ClipTop);
            flash.Phase = 2;
            Bullets.PushBack(flash);
        }
        // Lets only ticks 19, 21 and those after 25 through. Tick 25 itself returns here, so aging
        // starts at tick 26.
        if (Ticks != 19 && Ticks != 21 && Ticks <= 25) {
            return;
        }
        for (int i = 0; i < Bullets.CountNullSafe(); i++) {
            SpriteObject sprite = (SpriteObject)Bullets.LookupAt(i);
            if (Ticks >= 25) {
                sprite.Age++;
            } else if (sprite.Phase == 2 || sprite.Phase == 4) {
                sprite.Phase += 2;
            }
        }
    }
    /// <summary>
    /// Lifts Target in an arc, pins it at the clip point and strikes at tick 13. If IsDead(1) ends
    /// the sequence early, Target.ClipLeft is left unchanged.
    /// </summary>
    public void RunEntrySequence() {
        if (Ticks >= StepLimit || IsDead(1)) {
            if (!IsDead(1)) {
                Target.ClipLeft = X;
            }
            OnReset();
            return;
        }
        if (Ticks == 1) {
            PlaySound(3);
        }
        // Elevation climbs by 70 per tick to 280 at tick 4, holds at 330 for ticks 5 to 10, then
        // drops by 110 per tick: 220, 110, 0 at ticks 11 to 13.
        if (Ticks < 5) {
            Target.Elevation = 70 * Ticks;
        } else if (Ticks >= 5 && Ticks <= 10) {
            Target.Elevation = 330;
        } else if (Ticks <= 13) {
            Target.Elevation = (13 - Ticks) * 110;
        }
        if (Ticks == 10) {
            Target.PositionX = ClipLeft;
            Target.PositionY = ClipTop;
        }
        if (Ticks == 13) {
            PlaySound(15);
            SetRandomFlag(3, 5, 10, false);
            Target.Elevation = 0;
            // The hit on Target2 uses a random jitter of up to 5 on both axes. It is skipped when
            // IsDead(2) is true, while the impact at the clip point still fires.
            if (!IsDead(2)) {
                GameScreen.FireAimedShot(1, 0, ClipLeft + TrigLookup.RandomPositiveNonZeroB(5), Target2.PositionY - Target2.Size / 2 + TrigLookup.RandomPositiveNonZeroB(5), Mode, Leader);
            }
            GameScreen.FireAimedShot(9, 0, ClipLeft, ClipTop, Mode, Leader);
            ApplyTargetState(2, Target2);
            // Priority 22 adds a third effect 20 units below the clip point.
            if (Priority == 22) {
                GameScreen.FireAimedShot(45, 0, ClipLeft, ClipTop + 20, Mode, Leader);
            }
        }
    }
    /// <summary>
    /// Moves the start 5 units left for Mode 0 and 5 right for any other mode, and 7 units down,
    /// then sets a 25-tick limit.
    /// </summary>
    private void ConfigureSideRush() {
        Sprite = new TileSheet(20, 10, 10);
        if (Mode == 0) {
            X -= 5;
        } else {
            X += 5;
        }
        Y += 7;
        StepLimit = 25;
        Tolerance = 14;
    }
    /// <summary>
    /// Widens the orbit radius Scale3 by 5 on every call but fires only on every second call, one
    /// shot per entry in OrbitAngles. The cosine term is doubled, so for the same radius the
    /// horizontal spread is twice the vertical. Both lookups are divided by 1024.
    /// </summary>
    private void SpinOrbitShots() {
        Scale3 += 5;
        FrameCounter++;
        if (FrameCounter % 2 == 0) {
            for (int i = 0; i < OrbitAngles.Length; i++) {
                GameScreen.FireAimedShot(166, 0, 2 * (TrigLookup.CosineLookupDegrees(OrbitAngles[i]) * Scale3) / 1024 + X, TrigLookup.SineLookupDegrees(OrbitAngles[i]) * Scale3 / 1024 + Y, Mode, Leader);
                OrbitAngles[i] += 15;
                // Only angles above 360 wrap, so an angle of exactly 360 stays as it is and
                // becomes 15 on the next step.
                if (OrbitAngles[i] > 360) {
                    OrbitAngles[i] -= 360;
                }
            }
        }
        VolleyCounter++;
        // VolleyCounter is not cleared here, so OnReset fires on every fifth call counted from its
        // current value.
        if (VolleyCounter % 5 == 0) {
            OnReset();
        }
    }
    /// <summary>
    /// Fires a shot at the anchor at tick 18. At tick 28 it launches one SteeringAgent 260 units to
    /// one side, to the right only in Mode 2. After tick 28 it hits one stored collision victim
    /// every second tick.
    /// </summary>
    public void UpdateAttackPhase2() {
        if (Ticks == 18) {
            GameScreen.FireAimedShot(30, 0, anchorX, anchorY, 300, Mode, Leader);
        }
        Point3D point;
        if (Ticks == 28) {
            PlaySound(15);
            SetRandomFlag(2, 6, 10, false);
            SteeringAgent agent = new SteeringAgent();
            int offsetX = -260;
            if (Mode == 2) {
                offsetX = 260;
            }
            // ComputeFractionK sets up the agent from the offset, and PosY is then forced back to
            // anchorY so the agent keeps the anchor's height.
            agent = ComputeFractionK(offsetX, 0, agent);
            agent.PosY = anchorY;
            Bullets.PushBack(agent);
        }
        // Ending needs both the tick limit and an empty Bullets list, so agents still in flight
        // hold the sequence open. This call does not return either.
        if (Ticks >= StepLimit && Bullets.CountNullSafe() == 0) {
            OnReset();
        }
        for (int i = 0; i < Bullets.CountNullSafe(); i++) {
            SteeringAgent item = (SteeringAgent)Bullets.LookupAt(i);
            item.CountAndAdvanceThird();
            if (item.StepCount >= item.Stage) {
                // Removing an item shifts the later entries down, so i is stepped back to avoid
                // skipping the next agent.
                Bullets.UnlinkItem(item);
                i--;
            }
        }
        if (Ticks <= 28) {
            return;
        }
        PlaySound(19);
        // Only even ticks with entries left in LastCollision go on. SpawnIndex advances even when
        // the entry or its actor is null, so each entry is used at most once.
        if (Ticks % 2 != 0 || SpawnIndex >= LastCollision.CountNullSafe()) {
            return;
        }
        point = (Point3D)LastCollision.LookupAt(SpawnIndex);
        SpawnIndex++;
        if (point != null) {
            Actor3 victim = Actor3.Find(point.Identifier, point.Level);
            if (victim != null) {
                ApplyTargetState(1, victim);
                GameScreen.FireAimedShot(48, 1, victim.PositionX, victim.PositionY - victim.Size / 2, Mode, Leader);
            }
        }
    }
    /// <summary>
    /// Plans a jump from Target's mid-body to the clip point under a gravity step of 4 per tick.
    /// Rising at 24, it covers 4+8+...+24 = 84 over six ticks, giving fallDistance −84.
    /// </summary>
    public void InitializeArcMovement() {
        Rotation = 4;
        Scale = 6;
        int fallDistance = 0;
        int remaining, steps;
        for (int i = 1; i <= Scale; i++) {
            fallDistance -= i * Rotation;
        }
        Sprite = new TileSheet(83, 14, 14);
        Shadow = new TileSheet(51, 9, 9);
        Icon = new TileSheet(52, 5, 5);
        X = Target.PositionX;
        Y = Target.PositionY - Target.Size / 2;
        anchorX = X * 1000;
        anchorY = Y;
        // remaining is the fall left after the rise, counting the height gap to ClipTop. Example:
        // with ClipTop equal to Y it is −84. The loop then adds 4, 8, 12, 16, 20 and 24, reaching
        // 0 at step 6, so steps is 5 + 6 = 11.
        remaining = fallDistance - (ClipTop - Y);
        steps = Scale - 1;
        // If the gap is too large to close within 59 steps, steps stays 5. Because steps is never
        // below 5, the division below cannot be by zero.
        if (remaining < 0) {
            for (int step = 1; step < 60; step++) {
                remaining += step * Rotation;
                if (remaining >= 0) {
                    steps += step;
                    break;
                }
            }
        }
        VelocityY = -(Rotation * Scale);
        // The horizontal speed is kept ×1000, like anchorX, so the sub-unit part is not lost over
        // the steps.
        VelocityX = (ClipLeft - X) * 1000 / steps;
        StepLimit = steps;
    }
    /// <summary>
    /// Places two pods 18 units to each side of the actor and 10 units above it, each with a random
    /// Phase from TrigLookup.RandomWithSign(3).
    /// </summary>
    public void SpawnTwinPods() {
        StepLimit = 34;
        Tolerance = 12;
        Sprite = new TileSheet(78, 22, 28);
        Shadow = new TileSheet(20, 10, 10);
        int lift = 10;
        SpriteObject leftPod = new SpriteObject(X - 18, Y - lift);
        leftPod.Phase = TrigLookup.RandomWithSign(3);
        Bullets.PushBack(leftPod);
        SpriteObject rightPod = new SpriteObject(X + 18, Y - lift);
        rightPod.Phase = TrigLookup.RandomWithSign(3);
        Bullets.PushBack(rightPod);
    }
    /// <summary>
    /// Launches agents from tick 10 until StepLimit, on every fourth tick. On ticks that are
    /// multiples of 8 with collisions left, one agent homes on the next victim. Otherwise two
    /// agents go to random points beside the actor. Each agent explodes on arrival.
    /// </summary>
    public void UpdateBurstAttacks() {
        if (Ticks >= 10 && Ticks < StepLimit && Ticks % 4 == 0) {
            // Once LastCollision is used up, multiples of 8 fall through to the two-agent branch
            // too. For example, ticks 12 and 16 then both launch decoys.
            if (Ticks % 8 == 0 && SpawnIndex < LastCollision.CountNullSafe()) {
                PlaySound(21);
                Point3D point = (Point3D)LastCollision.LookupAt(SpawnIndex);
                SpawnIndex++;
                if (point != null) {
                    Actor3 victim = Actor3.Find(point.Identifier, point.Level);
                    if (victim != null) {
                        SteeringAgent agent = new SteeringAgent();
                        int dx = victim.PositionX - X;
                        int dy = victim.PositionY - victim.Size / 2 - Y;
                        // Behavior keeps the victim so the arrival step can apply state 0 to it.
                        // Agents from the decoy branch leave it null.
                        agent.Behavior = victim;
                        agent = ComputeFractionK(dx, dy, agent);
                        Bullets.PushBack(agent);
                    }
                }
                SetRandomFlag(3, 5, 10, false);
            } else {
                for (int shot = 0; shot < 2; shot++) {
                    SteeringAgent agent = new SteeringAgent();
                    // Decoys go 121 to 150 units to the side and up to 50 units vertically,
                    // whatever RandomPositiveNonZeroB returns. The offset is mirrored to the left
                    // for Mode 0.
                    int offsetX = 120 + TrigLookup.RandomPositiveNonZeroB(30);
                    int offsetY = TrigLookup.RandomPositiveNonZeroB(50);
                    if (Mode == 0) {
                        offsetX = -offsetX;
                    }
                    agent = ComputeFractionK(offsetX, offsetY, agent);
                    Bullets.PushBack(agent);
                }
            }
        }
        for (int i = 0; i < Bullets.CountNullSafe(); i++) {
            SteeringAgent item = (SteeringAgent)Bullets.LookupAt(i);
            item.CountAndAdvanceThird();
            if (item.StepCount >= item.Stage) {
                GameScreen.FireAimedShot(61, 0, item.PosX, item.PosY, Mode, Leader);
                if (item.Behavior != null) {
                    ApplyTargetState(0, item.Behavior);
                }
                Bullets.UnlinkItem(item);
                i--;
            }
        }
        if (Ticks >= StepLimit && Bullets.CountNullSafe() == 0) {
            OnReset();
        }
    }
    /// <summary>
    /// Sets three aim points relative to the actor. The first and third shift with
    /// Target.HeightOffset, and the second is fixed. The method also snaps Y to Target and fires an
    /// opening effect at Target's mid-body with the value 1200.
    /// </summary>
    public void InitializeBossStage() {
        StartAttackByLevel();
        Sprite = new TileSheet(5, 80, 50);
        Overlay = new TileSheet(41, 40, 40);
        Shadow = new TileSheet(43, 84, 110);
        AimOffsets = new int[3][];
        AimOffsets[0] = new int[2];
        AimOffsets[1] = new int[2];
        AimOffsets[2] = new int[2];
        AimOffsets[0][0] = -40;
        AimOffsets[0][1] = -35 + Target.HeightOffset;
        AimOffsets[1][0] = 20;
        AimOffsets[1][1] = -67;
        AimOffsets[2][0] = 47;
        AimOffsets[2][1] = -50 + Target.HeightOffset;
        StepLimit = 30;
        Tolerance = 10;
        Y = Target.PositionY;
        GameScreen.FireAimedShot(30, 0, X, Y - Target.Size / 2, 1200, Mode, Leader);
    }
    /// <summary>
    /// Ends only once Ticks passes StepLimit, not when it reaches it. Target2's state is reset with
    /// ApplyTargetState(0) even if IsDead(1) is what ended it.
    /// </summary>
    public void RunApproachSequence() {
        if (Ticks > StepLimit || IsDead(1)) {
            if (!IsDead(1)) {
                Target.ClipLeft = X;
                Target.IsHeld = false;
                Target.Elevation = 0;
            }
            ApplyTargetState(0, Target2);
            OnReset();
            return;
        }
        if (Ticks == 1) {
            PlaySound(3);
        }
        // Target rises 40 per tick to 160 at tick 4 while copying this actor's DeltaX so they move
        // together. Ticks 5 to 7, including tick 5, set IsHeld.
        if (Ticks < 5) {
            Target.Elevation = 40 * Ticks;
            Target.DeltaX = DeltaX;
        } else if (Ticks < 8) {
            Target.IsHeld = true;
        }
        // Tick 5 snaps Target to ClipLeft, stops its drift and fixes its elevation at 100 for the
        // tick before the tick-6 impact.
        if (Ticks == 5) {
            Target.PositionX = ClipLeft;
            Target.DeltaX = 0;
            Target.Elevation = 100;
        }
        if (Ticks == 6) {
            PlaySound(14);
            SetRandomFlag(2, 5, 10, false);
            Target.Elevation = 0;
            ApplyTargetState(1, Target2);
            GameScreen.FireAimedShot(1, 0, ClipLeft + TrigLookup.RandomPositiveNonZeroB(5), Target2.PositionY - Target2.Size / 2 + TrigLookup.RandomPositiveNonZeroB(5), Mode, Leader);
            GameScreen.FireAimedShot(90, 0, ClipLeft, Target2.PositionY + 10, Mode, Leader);
        }
    }
    /// <summary>
    /// From tick 11 on every third tick, it drops a pickup on the next collision victim. Variant 1
    /// is used when Priority is 240.
    /// </summary>
    private void UpdateBonusPickups() {
        if (Ticks > 10 && Ticks % 3 == 0) {
            sbyte variant = 0;
            if (Priority == 240) {
                variant = 1;
            }
            if (SpawnIndex < LastCollision.CountNullSafe()) {
                Point3D point = (Point3D)LastCollision.LookupAt(SpawnIndex);
                SpawnIndex++;
                if (point != null) {
                    Actor3 victim = Actor3.Find(point.Identifier, point.Level);
                    if (victim != null) {
                        GameScreen.FireAimedShot(113, variant, victim.PositionX, victim.PositionY, Mode, Leader);
                        ApplyTargetState(2, victim);
                    }
                }
            } else if (TrigLookup.RandomWithSign(2) == 0) {
                // With no victims left, it places one at a random spot near Target2 when
                // RandomWithSign(2) returns 0.
                GameScreen.FireAimedShot(113, variant, Target2.PositionX + TrigLookup.RandomPositiveNonZeroB(160), Target2.PositionY + TrigLookup.RandomPositiveNonZeroB(80), Mode, Leader);
            }
            if (Ticks % 6 == 0) {
                PlaySound(15);
            }
            SetRandomFlag(3, 5, 10, false);
        }
        if (Ticks >= StepLimit) {
            OnReset();
        }
    }
    /// <summary>
    /// Moves Target beside Target2, hits twice, lifts Target2, flips sides at tick 23, slams at
    /// tick 40 and pushes Target2 away. Score gives the side as −1 or 1.
    /// </summary>
    private void RunFinalSequence() {
        if (Ticks >= StepLimit || IsDead(3)) {
            if (!IsDead(3)) {
                Target.IsHeld = false;
                Target2.DeltaX = 0;
            }
            OnReset();
            return;
        }
        if (Ticks == 10) {
            Target.PositionX = Target2.PositionX - Score * 30;
            Target.PositionY = Target2.PositionY;
        }
        if (Ticks == 12 || Ticks == 17) {
            if (SoundEnabled) {
                AudioManager.PlayEffectSlotShifted(2, AudioManager.MusicVolume);
            }
            if (Priority == 177) {
                // The effect's height is taken above Target's raised body: Size/3 is an integer
                // division that is then doubled, and 10 is added back.
                GameScreen.FireAimedShot(19, 0, Target.PositionX + Score * 25, Target.PositionY - Target.Elevation - Target.Size / 3 * 2 + 10, Mode, Leader);
                GameScreen.FireAimedShot(108, 1, Target.PositionX + Score * 25, Target.PositionY - Target.Elevation - Target.Size / 3 * 2 + 10, Mode, Leader);
            } else {
                GameScreen.FireAimedShot(36, 0, Target.PositionX + Score * 25, Target.PositionY - Target.Elevation - Target.Size / 3 * 2 + 10, Mode, Leader);
            }
            GameScreen.FireAimedShot(25, 0, Target2.PositionX - Score * 5, Target2.PositionY - Target2.Size / 2 + TrigLookup.RandomPositiveNonZeroB(10), Mode, Leader);
        }
        if (Ticks == 20) {
            VelocityY = 35;
            Target.IsHeld = true;
        }
        // Elevation takes Scale before it grows, and VelocityY falls from 35 to 0 in steps of 5,
        // so Scale gains 35+30+...+5+0 = 140 over ticks 20 to 27.
        if (Ticks >= 20 && Ticks <= 27) {
            Target2.Elevation = Scale;
            Scale += VelocityY;
            if (VelocityY > 0) {
                VelocityY -= 5;
            }
            ApplyTargetState(-1, Target2);
        }
        if (Ticks == 25) {
            Target.IsHeld = false;
        }
        // Score becomes −1, or 1 in Mode 2, and Target takes the same mode. Target is then placed
        // 30 units from Target2 on that side.
        if (Ticks == 23) {
            Target.Elevation = 105;
            ToggleDirection();
            Score = -1;
            if (Mode == 2) {
                Score = 1;
            }
            Target.Mode = Mode;
            Target.PositionX = Target2.PositionX - Score * 30;
            GameScreen.FireAimedShot(30, 0, Target.PositionX - Score * 5, Target.PositionY - Target.Size / 2 - Target.Elevation, 400, Mode, Leader);
        }
        if (Ticks >= 23 && Ticks <= 40) {
            Target.Elevation = 105;
            if (Ticks >= 27) {
                // This block runs after the lift block, so at tick 27 the value 105 replaces the
                // lift value.
                Target2.Elevation = 105;
            }
            ApplyTargetState(-1, Target2);
        }
        if (Ticks == 40) {
            if (SoundEnabled) {
                AudioManager.PlayEffectSlotShifted(15, AudioManager.MusicVolume);
            }
            SetRandomFlag(5, 5, 10, true);
            if (Priority == 177) {
                GameScreen.FireAimedShot(19, 0, Target.PositionX + Score * 25, Target.PositionY - Target.Elevation - Target.Size / 3 * 2 + 10, Mode, Leader);
                GameScreen.FireAimedShot(108, 1, Target.PositionX + Score * 25, Target.PositionY - Target.Elevation - Target.Size / 3 * 2 + 10, Mode, Leader);
            } else {
                GameScreen.FireAimedShot(36, 0, Target.PositionX + Score * 25, Target.PositionY - Target.Elevation - Target.Size / 3 * 2 + 10, Mode, Leader);
                GameScreen.FireAimedShot(35, 0, Target2.PositionX - Score * 5, Target2.PositionY - Target2.Elevation - Target2.Size / 2, Mode, Leader);
            }
            VelocityY = 10;
            Scale = 120;
        }
        // Starting from Scale 120 with speeds of 10, 15, ..., 35, Scale goes 110, 95, 75, 50, 20,
        // −15. The clamp holds tick 46 at 0.
        if (Ticks >= 41 && Ticks <= 46) {
            Scale -= VelocityY;
            Target2.Elevation = Scale;
            VelocityY += 5;
            if (Target2.Elevation < 0) {
                Target2.Elevation = 0;
            }
            Target2.DeltaX = Score * 15;
            Target.ApplyVelocity();
        }
        if (Ticks > 47) {
            Target2.DeltaX = 0;
        }
    }
    /// <summary>
    /// Sets five aim points, drawn facing left, and mirrors their x offsets for Mode 2. It then
    /// fires the opening effect at aim point 2 with 350.
    /// </summary>
    public void InitializeSerpentBoss() {
        Sprite = new TileSheet(148, 104, 85);
        Shadow = new TileSheet(149, 73, 73);
        Icon = new TileSheet(150, 66, 70, 42, 45);
        Target.IsHeld = false;
        AimOffsets = new int[5][];
        AimOffsets[0] = new int[2];
        AimOffsets[1] = new int[2];
        AimOffsets[2] = new int[2];
        AimOffsets[3] = new int[2];
        AimOffsets[4] = new int[2];
        AimOffsets[0][0] = -15;
        AimOffsets[0][1] = -30;
        AimOffsets[1][0] = -30;
        AimOffsets[1][1] = 10;
        AimOffsets[2][0] = 38;
        AimOffsets[2][1] = -30;
        AimOffsets[3][0] = -30;
        AimOffsets[3][1] = -20;
        AimOffsets[4][0] = -20;
        AimOffsets[4][1] = 20;
        if (Mode == 2) {
            for (int i = 0; i < AimOffsets.Length; i++) {
                AimOffsets[i][0] = -AimOffsets[i][0];
            }
        }
        GameScreen.FireAimedShot(30, 0, X + AimOffsets[2][0], Y + AimOffsets[2][1], 350, Mode, Leader);
        StepLimit = 20;
    }
    /// <summary>
    /// Draws by tick: a shadow at tick 1, a flash beside Target on ticks 9 to 11 and 26 to 32, and
    /// two-frame shadow and icon bursts. For example, ticks 12 to 15 give frames 0, 0, 1, 1.
    /// </summary>
    public void DrawSprites(CustomGuiRenderer canvas) {
        if (Target != null) {
            if (Ticks == 1) {
                Shadow.DrawTop(0, X, Y + Target.Size / 2, Mode, 33, canvas);
            }
            if (Ticks >= 9 && Ticks <= 11 || Ticks > 25 && Ticks < 33) {
                int offsetX = 16;
                if (Mode == 0) {
                    offsetX = -16;
                }
                Sprite.DrawTop(2, Target.PositionX + offsetX, Target.PositionY - Target.Size / 2 + 2, Mode, 3, canvas);
            }
        }
        if (Ticks >= 12 && Ticks <= 15) {
            Shadow.DrawTop((Ticks - 12) / 2, X, Y, Mode, 3, canvas);
        }
        if (Ticks >= 17 && Ticks <= 20) {
            Icon.DrawTop((Ticks - 17) / 2, X, Y, Mode, 3, canvas);
        }
        // The cast expects every Bullets entry to be a SpriteObject, as pushed by
        // RunPhaseTransitions and SpawnTwinPods. Each one shows frame Age/2.
        for (int i = 0; i < Bullets.CountNullSafe(); i++) {
            SpriteObject sprite = (SpriteObject)Bullets.LookupAt(i);
            Shadow.DrawTop(sprite.Age / 2, sprite.X, sprite.Y, Mode, 33, canvas);
        }
    }
    /// <summary>
    /// On stage 1009 it only follows Target until StepLimit. On other stages, tick 6 sets the light
    /// level by IsUnlocked and applies status 108 to Target with Index.
    /// </summary>
    private void UpdateFrame6() {
        if (StageNumber == 1009) {
            if (Target != null) {
                X = Target.PositionX;
                Y = Target.PositionY;
            }
            if (Ticks >= StepLimit) {
                OnReset();
            }
            return;
        }
        bool unlocked = IsUnlocked();
        if (Ticks == 6) {
            PlaySound(14);
            PlaySound(51);
            TileMap.LightLevel = unlocked ? 14 : 8;
            if (Target != null) {
                Target.ApplyStatus(108, Index, 0, 0);
            }
        }
        // An Index of zero or less turns the server-time limit off here.
        if (Index > 0 && GameClient.LastServerTime - Seed >= Index) {
            OnReset();
            return;
        }
        if (Target != null) {
            // Any one of defeat, no hit points or IsVisible on Target ends the effect at once.
            if (Target.IsDefeated || Target.HitPoints <= 0 || Target.IsVisible) {
                OnReset();
                return;
            }
        }
    }
}
