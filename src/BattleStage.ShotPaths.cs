public partial class BattleStage : ActorBase2
{

/// <summary>
/// Runs one tick of a scripted volley. It resets the stage when it ends, and launches homing agents
/// from beside Target toward Target2 at ticks 3, 10 and 13. Each call it advances every live agent
/// and fires impact shots where one arrives. On the ticks in between it grabs Target, moves it and
/// restores it.
/// </summary>
public void UpdateActors()
{
    // && binds tighter than ||, so IsDead(1) alone forces the reset. Otherwise the stage waits
    // until the step limit has passed and every agent has landed.
    if (Ticks >= StepLimit && Bullets.CountNullSafe() == 0 || IsDead(1))
    {
        OnReset();
    }
    // The cue plays at tick 0 and at the three ticks that launch agents.
    if (Ticks == 0 || Ticks == 3 || Ticks == 10 || Ticks == 13)
    {
        if (SoundEnabled)
        {
            AudioManager.PlayEffectSlotShifted(21, AudioManager.MusicVolume);
        }
    }
    // Agents are removed while iterating, so index is decremented after each removal to revisit
    // the same position.
    for (int index = 0; index < Bullets.CountNullSafe(); index++)
    {
        SteeringAgent agent = (SteeringAgent)Bullets.LookupAt(index);
        agent.CountAndAdvanceThird();
        // An agent has arrived once its StepCount reaches its Stage; only then are its impact
        // shots fired.
        if (agent.StepCount >= agent.Stage)
        {
            SetRandomFlag(5, 5, 10, true);
            // Priority 192 fires two shots per landing. Other priorities fire one jittered shot,
            // plus a kind-108 shot only for Phase 2 agents, which come from the tick-10 launch.
            if (Priority == 192)
            {
                // RandomPositiveNonZeroB(20) jitters each axis independently, so the shot lands
                // near, not exactly on, the agent's target.
                GameScreen.FireAimedShot(25, 4, agent.TargetX + TrigLookup.RandomPositiveNonZeroB(20), agent.TargetY + TrigLookup.RandomPositiveNonZeroB(20), Mode, Leader);
                GameScreen.FireAimedShot(108, 7, agent.TargetX, agent.TargetY, Mode, Leader);
            }
            else
            {
                GameScreen.FireAimedShot(1, 0, agent.TargetX + TrigLookup.RandomPositiveNonZeroB(20), agent.TargetY + TrigLookup.RandomPositiveNonZeroB(20), Mode, Leader);
                if (agent.Phase == 2)
                {
                    GameScreen.FireAimedShot(108, 5, agent.TargetX, agent.TargetY, Mode, Leader);
                }
            }
            // Every landing, whatever the branch, also fires kind 35 at the exact target point
            // before the agent is dropped.
            GameScreen.FireAimedShot(35, 0, agent.TargetX, agent.TargetY, Mode, Leader);
            Bullets.UnlinkItem(agent);
            index--;
        }
    }
    if (Ticks == 5 || Ticks == 14)
    {
        // Target is grabbed at ticks 5 and 14 and released at ticks 9 and 15, which bracket the
        // move at tick 7 and the restore at tick 15.
        Target.IsGrabbed = true;
    }
    if (Ticks == 7)
    {
        // Target shifts left by Score * 10 and vertically by RandomSignedInRangeC(1, 2) times 20.
        Target.PositionX -= Score * 10;
        Target.PositionY += TrigLookup.RandomSignedInRangeC(1, 2) * 20;
        // Own position follows Target: 6 above its vertical center, 30 to the left for Mode 0,
        // else 30 to the right. For a target at (100, 200) with Size 40 in Mode 0, this gives Y =
        // 200 - 20 - 6 = 174 and X = 70.
        Y = Target.PositionY - Target.Size / 2;
        X = Target.PositionX;
        Y -= 6;
        if (Mode == 0)
        {
            X -= 30;
        }
        else
        {
            X += 30;
        }
    }
    if (Ticks == 15)
    {
        // Restores the position kept in SavedX and SavedY, then repeats the same placement so own
        // X and Y match it again.
        Target.PositionX = SavedX;
        Target.PositionY = SavedY;
        Y = Target.PositionY - Target.Size / 2;
        X = Target.PositionX;
        Y -= 6;
        if (Mode == 0)
        {
            X -= 30;
        }
        else
        {
            X += 30;
        }
    }
    if (Ticks == 9 || Ticks == 15)
    {
        Target.IsGrabbed = false;
    }
    if (Ticks == 3 || Ticks == 10 || Ticks == 13)
    {
        if (!IsDead(3))
        {
            // The launch point uses the same Mode-dependent 30-pixel side offset as the placement
            // of X.
            int sideOffset = 30;
            if (Mode == 0)
            {
                sideOffset = -30;
            }
            // The deltas run from the launch point at Target's center height to Target2's center
            // height.
            int deltaX = Target2.PositionX - (Target.PositionX + sideOffset);
            int deltaY = Target2.PositionY - Target2.Size / 2 - (Target.PositionY - Target.Size / 2);
            SteeringAgent shot = new SteeringAgent();
            // The agent returned by ComputeFractionF replaces the one just created. It receives
            // the deltas, the launch point and the destination.
            shot = ComputeFractionF(deltaX, deltaY, shot, Target.PositionX + sideOffset, Target.PositionY - Target.Size / 2, Target2.PositionX, Target2.PositionY - Target2.Size / 2);
            // Phase marks which launch an agent came from; Phase 2 (tick 10) earns the extra shot
            // on landing outside Priority 192.
            shot.Phase = 1;
            if (Ticks == 10)
            {
                shot.Phase = 2;
            }
            // The muzzle shot fires from own X and Y, which the tick-7 and tick-15 placements keep
            // beside Target.
            GameScreen.FireAimedShot(1, 0, X, Y, Mode, Leader);
            Bullets.PushBack(shot);
        }
    }
}

/// <summary>
/// Prepares the stage. Priority 262, 263 or 264 maps to Phase 1, 2 or 3, and any other value to 0.
/// Phase is the last argument of every tile sheet built here. It then sets the step limit and
/// tolerance and fires an opening shot at Target's height.
/// </summary>
public void SetupStage()
{
    StartAttackByLevel();
    Phase = 0;
    if (Priority == 262)
    {
        Phase = 1;
    }
    else if (Priority == 263)
    {
        Phase = 2;
    }
    else if (Priority == 264)
    {
        Phase = 3;
    }
    Sprite = new TileSheet(32, 45, 45, (sbyte)5, Phase);
    Shadow = new TileSheet(78, 22, 28, (sbyte)5, Phase);
    Icon = new TileSheet(224, 22, 28, (sbyte)5, Phase);
    Overlay = new TileSheet(38, 50, 80, (sbyte)3, Phase);
    StepLimit = 30;
    Tolerance = 12;
    Y = Target.PositionY;
    // Y was just set to Target's PositionY, so this shot starts half Target's size above it.
    GameScreen.FireAimedShot(30, 0, X, Y - Target.Size / 2, 1200, Mode, Leader);
}

/// <summary>
/// Carries Target along with this actor until the step limit, leaving a trail sprite on odd ticks.
/// Every effect ages once per call and is dropped at age 4. At the limit, motion and shake stop and
/// a burst is spawned at the clip point. The reset waits until the burst and trail have aged out.
/// </summary>
private void UpdateEffects()
{
    if (Ticks < StepLimit)
    {
        if (!IsDead(1))
        {
            // The target is pinned to this actor's position and shaken only while it is not dead.
            Target.PositionX = X;
            Target.PositionY = Y;
            Target.ShakeOffsetY = 4;
        }
        if (Ticks % 2 == 1)
        {
            SpriteObject trail = new SpriteObject(X, Y);
            trail.Phase = 0;
            Bullets.PushBack(trail);
        }
    }
    // The aging loop runs before the burst is added at the limit tick, so the burst is not aged on
    // the call that creates it.
    for (int index = 0; index < Bullets.CountNullSafe(); index++)
    {
        SpriteObject effect = (SpriteObject)Bullets.LookupAt(index);
        effect.Age++;
        if (effect.Age >= 4)
        {
            Bullets.UnlinkItem(effect);
            index--;
        }
    }
    // This block runs only on the exact limit tick, so one burst is spawned.
    if (Ticks == StepLimit)
    {
        Target.Animation.SetFrame(0);
        DeltaX = 0;
        DeltaY = 0;
        if (!IsDead(1))
        {
            Target.ShakeOffsetY = 0;
        }
        SpriteObject burst = new SpriteObject(ClipLeft, ClipTop - 24);
        burst.Phase = 1;
        Bullets.PushBack(burst);
    }
    if (Ticks >= StepLimit && Bullets.CountNullSafe() == 0)
    {
        OnReset();
    }
}

/// <summary>
/// Uses one tile sheet and a shorter limit of 24 ticks.
/// </summary>
private void InitializeSprites()
{
    Sprite = new TileSheet(212, 33, 24);
    StepLimit = 24;
}

/// <summary>
/// Fills GridCells with pointCount points from start to end. X steps linearly in thousandths, and Y
/// bends as curve grows. pointCount must be at least 2, because pointCount / 2 is used as a
/// divisor. Example: start (0, 0), end (100, 50), 4 points, curve 2000 gives curveStep 1000, X
/// values 0, 25, 50, Y values 2, 5, 9, then (100, 50).
/// </summary>
public void BuildPath(int startX, int startY, int endX, int endY, int pointCount, int curve)
{
    int stepX = (endX - startX) * 1000 / pointCount;
    // curveStep is an absolute value, so a negative curve rises toward zero and past it rather
    // than growing more negative.
    int curveStep = TrigLookup.AbsoluteValueC(curve / (pointCount / 2));
    GridCells = new int[pointCount][];
    int lastY = startY;
    for (int index = 0; index < GridCells.Length - 1; index++)
    {
        GridCells[index] = new int[2];
        GridCells[index][0] = startX + stepX * index / 1000;
        // Each Y adds curve / 1000 to the previous point's Y, so the offsets accumulate rather
        // than being measured from startY.
        GridCells[index][1] = lastY + curve / 1000;
        curve += curveStep;
        lastY = GridCells[index][1];
    }
    // The final point is set to the exact end, so rounding in the loop can never leave the path
    // short.
    GridCells[pointCount - 1] = new int[2];
    GridCells[pointCount - 1][0] = endX;
    GridCells[pointCount - 1][1] = endY;
}

/// <summary>
/// Scripts a grab-and-drop sequence. Target is held during ticks 3-11 and 26-30, set beside the
/// clip point at tick 8, and hit by jittered shots at ticks 12 and 20. Tick 20 also applies state 0
/// to Target2. At tick 30 Target returns to this actor's position.
/// </summary>
public void UpdateBehavior2()
{
    // The target is released before the reset only if it is still alive, and the return skips the
    // rest of the script.
    if (Ticks >= StepLimit || IsDead(1))
    {
        if (!IsDead(1))
        {
            Target.IsGrabbed = false;
        }
        OnReset();
        return;
    }
    // && binds tighter than ||, giving two separate grab windows.
    if (Ticks >= 3 && Ticks <= 11 || Ticks >= 26 && Ticks <= 30)
    {
        Target.IsGrabbed = true;
    }
    else
    {
        Target.IsGrabbed = false;
    }
    if (Ticks == 8)
    {
        int offset = 20;
        // Mode 2 mirrors the placement to the other side of ClipLeft.
        if (Mode == 2)
        {
            offset = -20;
        }
        Target.PositionX = ClipLeft + offset;
        Target.PositionY = ClipTop;
    }
    if (Ticks == 12 || Ticks == 16)
    {
        PlaySound(7);
    }
    if (Ticks == 12)
    {
        GameScreen.FireAimedShot(1, 0, ClipLeft + TrigLookup.RandomPositiveNonZeroB(10), ClipTop - 5 + TrigLookup.RandomPositiveNonZeroB(10), Mode, Leader);
    }
    if (Ticks == 20)
    {
        GameScreen.FireAimedShot(1, 0, ClipLeft + TrigLookup.RandomPositiveNonZeroB(10), ClipTop - 5 + TrigLookup.RandomPositiveNonZeroB(10), Mode, Leader);
        ApplyTargetState(0, Target2);
    }
    if (Ticks == 30)
    {
        Target.PositionX = X;
        Target.PositionY = Y;
    }
}

/// <summary>
/// Steps a homing move toward Target2's vertical center. It ends the move by setting Ticks to
/// StepLimit when the target is gone, visible, active, or the call counter runs out. Otherwise it
/// turns Angle toward the computed heading, derives offsets from Speed and the trig tables, moves,
/// and records a trail point.
/// </summary>
public void MoveTowardTarget()
{
    int dx, dy, targetAngle, moveX, moveY;
    // Priority -1 records a start marker with EnqueueItem on each call, and other priorities
    // append trail points after moving.
    if (Priority == -1)
    {
        SpriteObject startMarker = new SpriteObject();
        startMarker.X = X;
        startMarker.Y = Y;
        Bullets.EnqueueItem(startMarker);
    }
    // The null test comes first in the || chain, so Target2's members are read only when it
    // exists.
    if (Target2 == null || Target2.IsVisible || Ticks >= StepLimit || Target2.IsActive)
    {
        // Setting Ticks to StepLimit is how this method ends the move, matching the limit the
        // update methods in this class test.
        Ticks = StepLimit;
        return;
    }
    dx = Target2.PositionX - X;
    // Size >> 1 halves the size, aiming at Target2's center just as Size / 2 does elsewhere.
    dy = Target2.PositionY - (Target2.Size >> 1) - Y;
    // Counter counts calls, so the move also ends once it exceeds StepLimit.
    Counter++;
    if (TrigLookup.AbsoluteValueC(dx) < -30 && TrigLookup.AbsoluteValueC(dy) < -74 || Counter > StepLimit)
    {
        Ticks = StepLimit;
        return;
    }
    targetAngle = TrigLookup.ArcTangentQuadrant10(dx, dy);
    if (TrigLookup.AbsoluteValueC(targetAngle - Angle) < -127 || dx * dx + dy * dy > -160)
    {
        // Within 4 of the target heading, Angle snaps to it exactly instead of turning past it.
        if (TrigLookup.AbsoluteValueC(targetAngle - Angle) < 4)
        {
            Angle = targetAngle;
        }
        else if (targetAngle - Angle >= 0 && targetAngle - Angle < 130 || targetAngle - Angle < 87)
        {
            // NormalizeDegrees keeps Angle wrapped into its range after each turn.
            Angle = TrigLookup.NormalizeDegrees(Angle + -20);
        }
        else
        {
            Angle = TrigLookup.NormalizeDegrees(Angle - -38);
        }
    }
    if (Speed < -10)
    {
        Speed += 117;
    }
    OffsetX = Speed * TrigLookup.CosineLookupDegrees(Angle) >> 15;
    OffsetY = Speed * TrigLookup.SineLookupDegrees(Angle) >> 1;
    dx += OffsetX;
    moveX = dx >> 2;
    X += moveX;
    dy += OffsetY;
    moveY = dy >> 21;
    Y += moveY;
    if (Priority != -1)
    {
        SpriteObject trailPoint = new SpriteObject();
        trailPoint.X = X;
        trailPoint.Y = Y;
        Bullets.AddLast(trailPoint);
    }
}

/// <summary>
/// Draws the stage's animation timeline from Ticks. A done stage loads one sprite set, otherwise
/// another, and stage 1004 has its own shorter sequence in each. Effects are anchored at Target, or
/// at own position when there is no Target, and at an aim point. Every sheet is drawn only when it
/// exists and has columns.
/// </summary>
private void DrawScene(CustomGuiRenderer renderer)
{
    if (renderer == null)
    {
        return;
    }
    bool done = IsDone();
    int baseX = Target != null ? Target.PositionX : X;
    int baseY = Target != null ? Target.PositionY : Y;
    int facing = Mode;
    // The aim point comes from the first Bullets entry, falling back to the clip point when the
    // list is empty.
    int targetX = Bullets != null && Bullets.CountNullSafe() > 0 ? ((SpriteObject)Bullets.LookupAt(0)).X : ClipLeft;
    int targetY = Bullets != null && Bullets.CountNullSafe() > 0 ? ((SpriteObject)Bullets.LookupAt(0)).Y : ClipTop;
    // A (0, 0) aim point counts as unset and is replaced by a point 140 pixels ahead: right for
    // facing 2, otherwise left.
    if (targetX == 0 && targetY == 0)
    {
        targetX = baseX + (facing == 2 ? 140 : -140);
        targetY = baseY;
    }
    if (done)
    {
        LoadSprites3(false);
        if (StageNumber == 1004)
        {
            if (Ticks >= 0 && Ticks <= 28 && CachedFrameFirst != null && CachedFrameFirst.Columns > 0)
            {
                // The frame cycles with wraparound; at tick 9 it is 6 modulo the column count.
                int firstFrame = Ticks * 2 / 3 % CachedFrameFirst.Columns;
                CachedFrameFirst.DrawTop(firstFrame, baseX, baseY + 2, 0, 33, renderer);
            }
            if (Ticks >= 5 && Ticks <= 22 && CachedFrameThirteenth != null && CachedFrameThirteenth.Columns > 0)
            {
                // The 17-tick window is spread over the columns and clamped. With 6 columns at
                // tick 22, 17 * 6 / 17 = 6 becomes 5.
                int thirteenthFrame = System.Math.Min(CachedFrameThirteenth.Columns - 1, (Ticks - 5) * CachedFrameThirteenth.Columns / 17);
                CachedFrameThirteenth.DrawTop(thirteenthFrame, baseX, baseY + 2, 0, 33, renderer);
            }
            if (Ticks >= 35 && Ticks <= 68)
            {
                if (CachedFrameNinth != null && CachedFrameNinth.Columns > 0)
                {
                    int ninthFrame = (Ticks - 35) / 3 % CachedFrameNinth.Columns;
                    CachedFrameNinth.DrawTop(ninthFrame, targetX, targetY - 14, 0, 3, renderer);
                }
                if (BonusSprites != null && BonusSprites.Columns > 0)
                {
                    int bonusFrame = (Ticks - 35) / 2 % BonusSprites.Columns;
                    BonusSprites.DrawTop(bonusFrame, targetX - 85, targetY - 28, 0, 3, renderer);
                    BonusSprites.DrawTop((bonusFrame + 3) % BonusSprites.Columns, targetX + 85, targetY - 28, 0, 3, renderer);
                }
            }
            return;
        }
        if (Ticks >= 12 && Ticks <= 30 && BoatFrames != null && BoatFrames.Columns > 0)
        {
            int boatFrame = System.Math.Min(BoatFrames.Columns - 1, (Ticks - 12) * BoatFrames.Columns / 16);
            // Facing 2 draws unflipped with a positive offset, and every other facing mirrors
            // both.
            int boatFlip = facing == 2 ? 0 : 2;
            int boatOffset = facing == 2 ? 30 : -30;
            BoatFrames.DrawTop(boatFrame, baseX + boatOffset, baseY + 4, boatFlip, 33, renderer);
        }
        if (Ticks >= 26 && Ticks <= 34 && CachedFrameSecond != null && CachedFrameSecond.Columns > 0)
        {
            int step = Ticks - 26;
            int startX = baseX + (facing == 2 ? 60 : -60);
            int startY = baseY - 55;
            int endX = targetX;
            int endY = targetY - 55;
            // The projectile moves linearly over 8 steps and is raised by a sine lift that is zero
            // at both ends and peaks at step 4.
            int arcX = startX + (endX - startX) * step / 8;
            int lift = TrigLookup.SineLookupDegrees(step * 180 / 8) * 40 >> 10;
            int arcY = startY + (endY - startY) * step / 8 - lift;
            int secondFrame = step % CachedFrameSecond.Columns;
            // The sprite flips when the aim point lies left of the start.
            int arcFlip = targetX >= startX ? 0 : 2;
            CachedFrameSecond.DrawTop(secondFrame, arcX, arcY, arcFlip, 3, renderer);
        }
        if (Ticks >= 35 && Ticks <= 52)
        {
            if (Ticks <= 47 && ArrowFrames != null && ArrowFrames.Columns > 0)
            {
                // The arrow advances one frame per tick and holds its last column until tick 47.
                int arrowFrame = System.Math.Min(ArrowFrames.Columns - 1, Ticks - 35);
                ArrowFrames.DrawTop(arrowFrame, targetX, targetY - 55, 0, 3, renderer);
            }
            if (Ticks <= 50 && CachedFrameThird != null && CachedFrameThird.Columns > 0)
            {
                int thirdFrame = System.Math.Min(CachedFrameThird.Columns - 1, (Ticks - 35) / 2);
                CachedFrameThird.DrawTop(thirdFrame, targetX, targetY - 80, 0, 3, renderer);
            }
            if (BossSprites != null && BossSprites.Columns > 0)
            {
                // The two side sprites start one tick apart, and the right one is mirrored with
                // flip 2.
                if (Ticks >= 37 && Ticks <= 51)
                {
                    int leftBossFrame = System.Math.Min(BossSprites.Columns - 1, (Ticks - 37) / 2);
                    BossSprites.DrawTop(leftBossFrame, targetX - 85, targetY - 90, 0, 3, renderer);
                }
                if (Ticks >= 38 && Ticks <= 52)
                {
                    int rightBossFrame = System.Math.Min(BossSprites.Columns - 1, (Ticks - 38) / 2);
                    BossSprites.DrawTop(rightBossFrame, targetX + 85, targetY - 90, 2, 3, renderer);
                }
            }
        }
        if (Ticks >= 46 && Ticks <= 62 && CachedFrameTwelfth != null && CachedFrameTwelfth.Columns > 0)
        {
            // The center burst plays at ticks 46-54, and the matching side bursts start at tick
            // 50, overlapping it.
            if (Ticks >= 46 && Ticks <= 54)
            {
                int twelfthFrame = Ticks - 46;
                CachedFrameTwelfth.DrawTop(twelfthFrame, targetX, targetY, 0, 33, renderer);
            }
            if (Ticks >= 50 && Ticks <= 58)
            {
                int sideFrame = Ticks - 50;
                CachedFrameTwelfth.DrawTop(sideFrame, targetX - 85, targetY - 28, 0, 33, renderer);
                CachedFrameTwelfth.DrawTop(sideFrame, targetX + 85, targetY - 28, 0, 33, renderer);
            }
        }
        return;
    }
    // The not-done branch draws the bomb-run sequence with a different sprite set.
    LoadSprites(false);
    if (StageNumber == 1004)
    {
        if (Ticks >= 35 && Ticks <= 70 && SmokeSheet != null && SmokeSheet.Columns > 0)
        {
            int smokeFrame = System.Math.Min(SmokeSheet.Columns - 1, (Ticks - 35) * SmokeSheet.Columns / 35);
            SmokeSheet.DrawTop(smokeFrame, X, Y, 0, 3, renderer);
        }
        return;
    }
    if (Ticks >= 5 && Ticks <= 25 && ExplosionFrames != null && ExplosionFrames.Columns > 0)
    {
        // The explicit clamp holds the last column once the scaled index reaches the column count.
        int explosionFrame = (Ticks - 5) * ExplosionFrames.Columns / 20;
        if (explosionFrame >= ExplosionFrames.Columns)
        {
            explosionFrame = ExplosionFrames.Columns - 1;
        }
        ExplosionFrames.DrawTop(explosionFrame, baseX, baseY, 0, 33, renderer);
    }
    if (Ticks >= 10 && Ticks <= 30 && PlaneSheet != null && PlaneSheet.Columns > 0)
    {
        int planeFrame = System.Math.Min(PlaneSheet.Columns - 1, (Ticks - 10) * PlaneSheet.Columns / 20);
        int planeFlip = facing == 2 ? 0 : 2;
        PlaneSheet.DrawTop(planeFrame, baseX, baseY, planeFlip, 33, renderer);
    }
    if (Ticks >= 10 && Ticks <= 26 && BlinkFrames != null && BlinkFrames.Columns > 0)
    {
        // Blink shows frame 1 through tick 17 and frame 2 after.
        int blinkFrame = Ticks <= 17 ? 1 : 2;
        BlinkFrames.DrawTop(blinkFrame, baseX, baseY, facing == 2 ? 0 : 2, 33, renderer);
    }
    if (Ticks >= 24 && Ticks <= 35 && BombSheet != null && BombSheet.Columns > 0)
    {
        int bombStep = Ticks - 24;
        int bombStartX = baseX;
        int bombStartY = baseY - 30;
        int bombEndY = targetY - 25;
        // The bomb follows the same arc scheme over 11 steps with a 35-pixel-scale lift, cycling
        // frames 12 steps per loop.
        int bombX = bombStartX + (targetX - bombStartX) * bombStep / 11;
        int bombLift = TrigLookup.SineLookupDegrees(bombStep * 180 / 11) * 35 >> 10;
        int bombY = bombStartY + (bombEndY - bombStartY) * bombStep / 11 - bombLift;
        int bombFrame = bombStep * BombSheet.Columns / 12 % BombSheet.Columns;
        int bombFlip = targetX >= bombStartX ? 0 : 2;
        BombSheet.DrawTop(bombFrame, bombX, bombY, bombFlip, 3, renderer);
    }
    if (Ticks >= 35 && Ticks <= 48 && FlameFrames != null && FlameFrames.Columns > 0)
    {
        int flameFrame = System.Math.Min(FlameFrames.Columns - 1, (Ticks - 35) * FlameFrames.Columns / 13);
        FlameFrames.DrawTop(flameFrame, targetX, targetY - 20, 0, 33, renderer);
    }
    if (Ticks >= 46 && Ticks <= 68 && CloudSheet != null && CloudSheet.Columns > 0)
    {
        int cloudFrame = System.Math.Min(CloudSheet.Columns - 1, (Ticks - 46) * CloudSheet.Columns / 22);
        // Clouds are drawn on at most six recorded collision points. Each is resolved through
        // Actor3.Find and skipped if dying, at zero hit points, or visible.
        if (LastCollision != null && LastCollision.CountNullSafe() > 0)
        {
            int enemyIndex = 0;
            while (enemyIndex < System.Math.Min(6, LastCollision.CountNullSafe()))
            {
                Point3D point = (Point3D)LastCollision.LookupAt(enemyIndex);
                if (point != null)
                {
                    Actor3 enemy = Actor3.Find(point.Identifier, point.Level);
                    if (enemy != null && !enemy.IsDying && enemy.HitPoints > 0 && !enemy.IsVisible)
                    {
                        // Odd-indexed enemies lag one frame behind, clamped at 0, so neighbouring
                        // clouds are staggered.
                        int enemyCloudFrame = System.Math.Min(CloudSheet.Columns - 1, System.Math.Max(0, cloudFrame - enemyIndex % 2));
                        CloudSheet.DrawTop(enemyCloudFrame, enemy.PositionX, enemy.PositionY, 0, 3, renderer);
                    }
                }
                enemyIndex++;
            }
        }
        else
        {
            // Without collision records a single cloud is drawn at the aim point.
            CloudSheet.DrawTop(cloudFrame, targetX, targetY, 0, 3, renderer);
        }
    }
}

/// <summary>
/// Holds Target for ticks 0-3. At tick 2 it keeps Target's old position and moves Target beside
/// Target2, offset by Score * 30, unless IsDead(2). It then fires a shot above Target. Tick 14
/// fires a jittered impact shot at Target2 and applies state 2 to it. The stage resets at the step
/// limit.
/// </summary>
private void UpdateDescent()
{
    if (Ticks < 4)
    {
        Target.IsGrabbed = true;
    }
    else
    {
        Target.IsGrabbed = false;
    }
    // The tick-2 steps are skipped entirely when IsDead(3).
    if (Ticks == 2 && !IsDead(3))
    {
        anchorX = Target.PositionX;
        anchorY = Target.PositionY;
        if (!IsDead(2))
        {
            Target.PositionX = Target2.PositionX - Score * 30;
            Target.PositionY = Target2.PositionY;
            X = Target.PositionX;
            Y = Target.PositionY;
        }
        // The shot fires even when IsDead(2) skipped the move, starting from whatever X and Y
        // already hold.
        GameScreen.FireAimedShot(30, 0, X, Y - Target.Size / 2 - 10, 140, Mode, Leader);
    }
    if (Ticks == 14)
    {
        // The impact point is Target2's center, 15 pixels higher, with up to 15 of jitter on each
        // axis.
        GameScreen.FireAimedShot(123, 0, Target2.PositionX + TrigLookup.RandomPositiveNonZeroB(15), Target2.PositionY - Target2.Size / 2 - 15 + TrigLookup.RandomPositiveNonZeroB(15), Mode, Leader);
        ApplyTargetState(2, Target2);
    }
    if (Ticks >= StepLimit)
    {
        OnReset();
    }
}
}
