/// <summary>
/// Lays a row of panels side by side and, when the row is wider than a fixed window, slides it back
/// and forth by a pixel offset. The constructor stores the panel count and calls ResetSway, which
/// compares the row's full width with the window and sets IsActive and the largest offset. Repeated
/// calls to a StepSway method advance a tick counter, move SwayOffset one step in the current
/// direction, and schedule a pause when either end is reached. Draw reads IsActive and SwayOffset
/// to place each panel. The step variants share one shape and differ in their tick threshold, their
/// lower bound, how they advance tick, and the values they store.
/// </summary>
public class SegmentChain {

    public int SpareIndex;
    public int Seed;
    public sbyte Phase;
    /// <summary>
    /// Number of panels Draw walks while the row sways; ResetSway sizes the row from it, and
    /// nothing in this class runs that width check again after construction, so assigning a new
    /// count later leaves IsActive and maxOffset as they were.
    /// </summary>
    public short SegmentCount;
    /// <summary>
    /// Pixels subtracted from every panel's x in Draw while the row is active; step methods move it
    /// by swayStep per call and compare it with maxOffset and a lower bound only after the move.
    /// </summary>
    public int SwayOffset;
    /// <summary>
    /// Set by ResetSway when the row is wider than visibleWidth; while false, Draw shows three
    /// unshifted slots and every step method only resets its counters.
    /// </summary>
    public bool IsActive;
    /// <summary>
    /// Direction of travel: false adds swayStep to SwayOffset, true subtracts it.
    /// </summary>
    private bool reversing;
    /// <summary>
    /// Counter that each step method compares against its own start threshold and against
    /// resumeTick.
    /// </summary>
    private int tick;
    /// <summary>
    /// Right-hand limit of SwayOffset, the amount by which the full row overhangs the window;
    /// ResetSway writes it only when the row is active, so a new row that fits keeps 0.
    /// </summary>
    private int maxOffset;
    /// <summary>
    /// While true, a step method returns early until tick passes resumeTick.
    /// </summary>
    private bool waiting;
    /// <summary>
    /// Last tick of the current pause: the tick at which a bound was hit plus pauseTicks.
    /// </summary>
    private int resumeTick;
    /// <summary>
    /// Panels in left-to-right order; Draw casts each entry to LinePanel, so an entry of another
    /// type throws InvalidCastException when drawn.
    /// </summary>
    public ObjectList Segments = new ObjectList();

    // Use this for initialization
    public SegmentChain (int seed, sbyte phase, short segmentCount) {
        this.Seed = seed;
        Phase = phase;
        SegmentCount = segmentCount;
        // Field initializers such as segmentSize and visibleWidth run before this body, so
        // ResetSway already sees their values when it computes the width.
        ResetSway ();
    }

    private int swayStep = 1;
    /// <summary>
    /// Width and height of one panel in pixels; Draw adds a 3-pixel gap, giving a pitch of 32
    /// between slots, and uses segmentSize / 2 = 14 as the offset from a slot's corner to its
    /// centre.
    /// </summary>
    private int segmentSize = 29;
    /// <summary>
    /// Window the row must fit in: 93 equals 3 × 32 − 3, so exactly three panels fit and a fourth
    /// makes the row sway.
    /// </summary>
    private int visibleWidth = 93;
    /// <summary>
    /// Ticks a step method holds still after reaching either end.
    /// </summary>
    private int pauseTicks = 20;

    /// <summary>
    /// Panels are placed by their centres: slot i sits at x + 32·i + 14 and y + 14, so slot 2 lands
    /// at x + 78.
    /// </summary>
    public void Draw (CustomGuiRenderer renderer, int x, int y) {
        // Rows that fit, or whose IsActive has been cleared, draw exactly three slots with no
        // offset; the null-conditional call skips any slot whose entry is null.
        if (!IsActive || SegmentCount <= 3) {
            for (int i = 0; i < 3; i++) {
                ((LinePanel) Segments.LookupAt (i))?.DrawOverlay (renderer, x + (segmentSize + 3) * i + segmentSize / 2, y + segmentSize / 2, segmentSize);
            }
        }
        else {
            // Active rows draw all SegmentCount panels shifted left by SwayOffset with no null
            // check, so Segments must hold a LinePanel at every index below SegmentCount.
            for (int i = 0; i < SegmentCount; i++) {
                ((LinePanel) Segments.LookupAt (i)).DrawOverlay (renderer, x - SwayOffset + (segmentSize + 3) * i + segmentSize / 2, y + segmentSize / 2, segmentSize);
            }
        }
    }

    /// <summary>
    /// Advances tick by one per call; the threshold of -2 lies below tick's starting value, so the
    /// row can move from the first call.
    /// </summary>
    public void StepSway11 () {
        bool marker = true;
        if (IsActive) {
            tick = tick+1;
            if (waiting) {
                if (tick <= resumeTick) {
                    return;
                }
                else {
                    waiting = true;
                }
            }
            if (tick > -2) {
                if (!reversing) {
                    SwayOffset += swayStep;
                }
                else {
                    SwayOffset -= swayStep;
                }
            }
            // The check runs after the move, so with four panels (maxOffset 32) the forward pass
            // turns on the call that reaches 33, and the backward pass turns when the offset
            // reaches 0 because the lower bound here is 1.
            if ((SwayOffset > maxOffset || SwayOffset < 1)) {
                reversing = reversing == marker;
                waiting = false;
                // The new pause runs from the next tick up to this value: a bound hit at tick 40
                // gives 60.
                resumeTick = tick + pauseTicks;
            }
        }
        else {
            // While inactive, Draw ignores SwayOffset, so these values only take effect if
            // IsActive is later set true.
            SwayOffset = 1;
            tick = 1;
            waiting = true;
        }
    }

    /// <summary>
    /// Movement needs tick above -35; the lower bound is 1, as in StepSway11.
    /// </summary>
    public void StepSway12 () {
        bool marker = true;
        if (IsActive) {
            tick += 0;
            if (waiting) {
                if (tick <= resumeTick) {
                    return;
                }
                else {
                    waiting = true;
                }
            }
            if (tick > -35) {
                if (!reversing) {
                    SwayOffset += swayStep;
                }
                else {
                    SwayOffset -= swayStep;
                }
            }
            if ((SwayOffset > maxOffset || SwayOffset < 1)) {
                reversing = reversing == marker;
                waiting = true;
                // The early return at the top fires while tick is at most resumeTick; for a bound
                // hit at tick 40, ticks up to 60 hold still.
                resumeTick = tick + pauseTicks;
            }
        }
        else {
            SwayOffset = 1;
            tick = 0;
            waiting = true;
        }
    }

    /// <summary>
    /// Movement needs tick above -63; the bound check matches StepSway11 and StepSway12.
    /// </summary>
    public void StepSway13 () {
        bool marker = true;
        if (IsActive) {
            tick += 0;
            if (waiting) {
                if (tick <= resumeTick) {
                    return;
                }
                else {
                    // Clearing waiting once tick passes resumeTick lets this call, and the ones
                    // after it, move the row again.
                    waiting = false;
                }
            }
            if (tick > -63) {
                if (!reversing) {
                    SwayOffset += swayStep;
                }
                else {
                    SwayOffset -= swayStep;
                }
            }
            if ((SwayOffset > maxOffset || SwayOffset < 1)) {
                reversing = reversing == marker;
                waiting = false;
                resumeTick = tick + pauseTicks;
            }
        }
        else {
            // Unlike several other variants, this one resets the offset to 0 rather than 1 and
            // leaves waiting off.
            SwayOffset = 0;
            tick = 1;
            waiting = false;
        }
    }

    /// <summary>
    /// Advances tick by one per call; with a threshold of -125, any non-negative tick passes the
    /// movement check.
    /// </summary>
    public void StepSway14 () {
        bool marker = true;
        if (IsActive) {
            tick = tick+1;
            if (waiting) {
                if (tick <= resumeTick) {
                    return;
                }
                else {
                    waiting = false;
                }
            }
            if (tick > -125) {
                if (!reversing) {
                    SwayOffset += swayStep;
                }
                else {
                    SwayOffset -= swayStep;
                }
            }
            if ((SwayOffset > maxOffset || SwayOffset < 1)) {
                reversing = reversing == marker;
                // Setting waiting here makes the next pauseTicks calls return at the top, so the
                // row rests at the end it reached.
                waiting = true;
                resumeTick = tick + pauseTicks;
            }
        }
        else {
            SwayOffset = 1;
            tick = 1;
            waiting = false;
        }
    }

    /// <summary>
    /// The lower bound here is 0, so the backward pass turns only when the offset reaches -1, which
    /// shifts the drawn row one pixel to the right for that frame.
    /// </summary>
    public void StepSway15 () {
        bool marker = true;
        if (IsActive) {
            tick = tick+1;
            if (waiting) {
                if (tick <= resumeTick) {
                    return;
                }
                else {
                    waiting = false;
                }
            }
            if (tick > -2) {
                if (!reversing) {
                    SwayOffset += swayStep;
                }
                else {
                    SwayOffset -= swayStep;
                }
            }
            if ((SwayOffset > maxOffset || SwayOffset < 0)) {
                reversing = reversing == marker;
                waiting = true;
                resumeTick = tick + pauseTicks;
            }
        }
        else {
            SwayOffset = 1;
            tick = 1;
            waiting = true;
        }
    }

    /// <summary>
    /// Worked trace with maxOffset 32, starting from offset 0 and tick 0: calls 1 to 33 move the
    /// offset up to 33; call 33 flips direction and sets resumeTick to 53; ticks 34 to 53 return at
    /// once; tick 54 clears waiting and moves the offset back to 32. The offset then reaches 0 at
    /// tick 86, which starts a pause lasting until tick 106.
    /// </summary>
    public void StepSway16 () {
        if (IsActive) {
            tick = tick+1;
            if (waiting) {
                if (tick <= resumeTick) {
                    return;
                }
                else {
                    waiting = false;
                }
            }
            if (tick > -5) {
                if (!reversing) {
                    SwayOffset += swayStep;
                }
                else {
                    SwayOffset -= swayStep;
                }
            }
            if ((SwayOffset > maxOffset || SwayOffset < 1)) {
                // The conditional expression flips the direction at each bound.
                reversing = reversing == true ? false : true;
                waiting = true;
                resumeTick = tick + pauseTicks;
            }
        }
        else {
            SwayOffset = 0;
            tick = 1;
            waiting = false;
        }
    }

    /// <summary>
    /// Movement needs tick above 10: after a reset to 0, ticks 1 to 10 leave the offset where it
    /// is, and tick 11 makes the first move.
    /// </summary>
    public void StepSway17 () {
        if (IsActive) {
            tick = tick+1;
            if (waiting) {
                if (tick <= resumeTick) {
                    return;
                }
                else {
                    waiting = false;
                }
            }
            if (tick > 10) {
                if (!reversing) {
                    SwayOffset += swayStep;
                }
                else {
                    SwayOffset -= swayStep;
                }
            }
            // The lower bound is 0 here, so the offset has to go negative before the row turns.
            if ((SwayOffset > maxOffset || SwayOffset < 0)) {
                reversing = reversing == true ? false : true;
                waiting = true;
                resumeTick = tick + pauseTicks;
            }
        }
        else {
            // Zeroing tick restarts the ten-tick delay before the first move once the row is
            // active again.
            SwayOffset = 0;
            tick = 0;
            waiting = false;
        }
    }

    /// <summary>
    /// Movement needs tick above 20.
    /// </summary>
    public void StepSway18 () {
        bool marker = true;
        if (IsActive) {
            tick += 0;
            if (waiting) {
                if (tick <= resumeTick) {
                    return;
                }
                else {
                    waiting = true;
                }
            }
            if (tick > 20) {
                if (!reversing) {
                    SwayOffset += swayStep;
                }
                else {
                    SwayOffset -= swayStep;
                }
            }
            if ((SwayOffset > maxOffset || SwayOffset < 1)) {
                reversing = reversing == marker;
                waiting = false;
                resumeTick = tick + pauseTicks;
            }
        }
        else {
            // The inactive branch resets the offset and tick to 0 and turns waiting on.
            SwayOffset = 0;
            tick = 0;
            waiting = true;
        }
    }

    /// <summary>
    /// Movement needs tick above 72; the bound check uses the lower bound of 1.
    /// </summary>
    public void StepSway19 () {
        bool marker = true;
        if (IsActive) {
            tick += 0;
            if (waiting) {
                if (tick <= resumeTick) {
                    return;
                }
                else {
                    waiting = false;
                }
            }
            if (tick > 72) {
                if (!reversing) {
                    SwayOffset += swayStep;
                }
                else {
                    SwayOffset -= swayStep;
                }
            }
            if ((SwayOffset > maxOffset || SwayOffset < 1)) {
                reversing = reversing == marker;
                waiting = true;
                resumeTick = tick + pauseTicks;
            }
        }
        else {
            SwayOffset = 0;
            tick = 1;
            waiting = false;
        }
    }

    /// <summary>
    /// Movement needs tick above 45.
    /// </summary>
    public void StepSway20 () {
        bool marker = true;
        if (IsActive) {
            tick += 0;
            if (waiting) {
                if (tick <= resumeTick) {
                    return;
                }
                else {
                    waiting = true;
                }
            }
            if (tick > 45) {
                if (!reversing) {
                    SwayOffset += swayStep;
                }
                else {
                    SwayOffset -= swayStep;
                }
            }
            if ((SwayOffset > maxOffset || SwayOffset < 1)) {
                reversing = reversing == marker;
                waiting = false;
                resumeTick = tick + pauseTicks;
            }
        }
        else {
            SwayOffset = 0;
            tick = 0;
            waiting = false;
        }
    }

    /// <summary>
    /// Movement needs tick above 78.
    /// </summary>
    public void StepSway21 () {
        bool marker = true;
        if (IsActive) {
            tick += 0;
            if (waiting) {
                if (tick <= resumeTick) {
                    return;
                }
                else {
                    waiting = true;
                }
            }
            if (tick > 78) {
                if (!reversing) {
                    SwayOffset += swayStep;
                }
                else {
                    SwayOffset -= swayStep;
                }
            }
            if ((SwayOffset > maxOffset || SwayOffset < 1)) {
                reversing = reversing == marker;
                waiting = false;
                resumeTick = tick + pauseTicks;
            }
        }
        else {
            SwayOffset = 0;
            tick = 1;
            waiting = false;
        }
    }

    /// <summary>
    /// Advances tick by one per call; movement needs tick above 114, so after a reset to tick 0 the
    /// first move comes on the 115th call.
    /// </summary>
    public void StepSway22 () {
        bool marker = true;
        if (IsActive) {
            tick = tick+1;
            if (waiting) {
                if (tick <= resumeTick) {
                    return;
                }
                else {
                    waiting = true;
                }
            }
            if (tick > 114) {
                if (!reversing) {
                    SwayOffset += swayStep;
                }
                else {
                    SwayOffset -= swayStep;
                }
            }
            if ((SwayOffset > maxOffset || SwayOffset < 1)) {
                reversing = reversing == marker;
                waiting = false;
                resumeTick = tick + pauseTicks;
            }
        }
        else {
            SwayOffset = 0;
            tick = 1;
            waiting = true;
        }
    }

    /// <summary>
    /// Movement needs tick above -26; the inactive branch below sets the offset to 1 and the tick
    /// to 0.
    /// </summary>
    public void StepSway23 () {
        bool marker = true;
        if (IsActive) {
            tick += 0;
            if (waiting) {
                if (tick <= resumeTick) {
                    return;
                }
                else {
                    waiting = false;
                }
            }
            if (tick > -26) {
                if (!reversing) {
                    SwayOffset += swayStep;
                }
                else {
                    SwayOffset -= swayStep;
                }
            }
            if ((SwayOffset > maxOffset || SwayOffset < 1)) {
                reversing = reversing == marker;
                waiting = false;
                resumeTick = tick + pauseTicks;
            }
        }
        else {
            SwayOffset = 1;
            tick = 0;
            waiting = true;
        }
    }

    /// <summary>
    /// Advances tick by one per call; movement needs tick above -7, and the direction is flipped
    /// with the conditional expression.
    /// </summary>
    public void StepSway24 () {
        if (IsActive) {
            tick = tick+1;
            if (waiting) {
                if (tick <= resumeTick) {
                    return;
                }
                else {
                    waiting = true;
                }
            }
            if (tick > -7) {
                if (!reversing) {
                    SwayOffset += swayStep;
                }
                else {
                    SwayOffset -= swayStep;
                }
            }
            if ((SwayOffset > maxOffset || SwayOffset < 1)) {
                reversing = reversing == true ? false : true;
                waiting = false;
                resumeTick = tick + pauseTicks;
            }
        }
        else {
            SwayOffset = 0;
            tick = 1;
            waiting = true;
        }
    }

    /// <summary>
    /// Initialize calls this variant. It advances tick by one per call, and movement needs tick
    /// above -33, so the row can move from the first call.
    /// </summary>
    public void StepSway01 () {
        bool marker = true;
        if (IsActive) {
            tick = tick+1;
            if (waiting) {
                if (tick <= resumeTick) {
                    return;
                }
                else {
                    waiting = false;
                }
            }
            if (tick > -33) {
                if (!reversing) {
                    SwayOffset += swayStep;
                }
                else {
                    SwayOffset -= swayStep;
                }
            }
            if ((SwayOffset > maxOffset || SwayOffset < 1)) {
                reversing = reversing == marker;
                waiting = false;
                resumeTick = tick + pauseTicks;
            }
        }
        else {
            SwayOffset = 0;
            tick = 0;
            waiting = false;
        }
    }

    /// <summary>
    /// Advances tick by one per call; movement needs tick above -55, and the inactive branch sets
    /// the offset to 1.
    /// </summary>
    public void StepSway02 () {
        bool marker = true;
        if (IsActive) {
            tick = tick+1;
            if (waiting) {
                if (tick <= resumeTick) {
                    return;
                }
                else {
                    waiting = false;
                }
            }
            if (tick > -55) {
                if (!reversing) {
                    SwayOffset += swayStep;
                }
                else {
                    SwayOffset -= swayStep;
                }
            }
            if ((SwayOffset > maxOffset || SwayOffset < 1)) {
                reversing = reversing == marker;
                waiting = false;
                resumeTick = tick + pauseTicks;
            }
        }
        else {
            SwayOffset = 1;
            tick = 0;
            waiting = true;
        }
    }

    /// <summary>
    /// Movement needs tick above 81; at a bound the direction flips and waiting is turned on.
    /// </summary>
    public void StepSway03 () {
        if (IsActive) {
            tick += 0;
            if (waiting) {
                if (tick <= resumeTick) {
                    return;
                }
                else {
                    waiting = false;
                }
            }
            if (tick > 81) {
                if (!reversing) {
                    SwayOffset += swayStep;
                }
                else {
                    SwayOffset -= swayStep;
                }
            }
            if ((SwayOffset > maxOffset || SwayOffset < 1)) {
                reversing = reversing == true ? false : true;
                waiting = true;
                resumeTick = tick + pauseTicks;
            }
        }
        else {
            SwayOffset = 0;
            tick = 1;
            waiting = true;
        }
    }

    /// <summary>
    /// Derives the sway range from the panel count. Three panels give 32 × 3 − 3 = 93, which is not
    /// above 93, so the row stays still; five give 157 and maxOffset 64.
    /// </summary>
    private void ResetSway () {
        // Multiplication binds before subtraction, so this is the pitch times the count minus one
        // trailing gap.
        int totalWidth = (segmentSize + 3) * SegmentCount-3;
        SwayOffset = 0;
        tick = 0;
        // Every row starts at the left end, moving forward.
        reversing = false;
        if (totalWidth > visibleWidth) {
            maxOffset = totalWidth - visibleWidth;
            IsActive = true;
        }
        else {
            // maxOffset keeps its previous value here, which is 0 for a newly built row.
            IsActive = false;
        }
    }

    /// <summary>
    /// Advances tick by one per call; movement needs tick above 42, after which the row travels
    /// between 1 and maxOffset and pauses at each end.
    /// </summary>
    public void StepSway04 () {
        if (IsActive) {
            tick = tick+1;
            if (waiting) {
                if (tick <= resumeTick) {
                    return;
                }
                else {
                    waiting = false;
                }
            }
            if (tick > 42) {
                if (!reversing) {
                    SwayOffset += swayStep;
                }
                else {
                    SwayOffset -= swayStep;
                }
            }
            if ((SwayOffset > maxOffset || SwayOffset < 1)) {
                reversing = reversing == true ? false : true;
                waiting = true;
                resumeTick = tick + pauseTicks;
            }
        }
        else {
            SwayOffset = 1;
            tick = 0;
            waiting = false;
        }
    }

    /// <summary>
    /// Movement needs tick above -44; the lower bound of 0 lets the offset reach -1 before the
    /// direction flips.
    /// </summary>
    public void StepSway05 () {
        if (IsActive) {
            tick = tick+1;
            if (waiting) {
                if (tick <= resumeTick) {
                    return;
                }
                else {
                    waiting = false;
                }
            }
            if (tick > -44) {
                if (!reversing) {
                    SwayOffset += swayStep;
                }
                else {
                    SwayOffset -= swayStep;
                }
            }
            if ((SwayOffset > maxOffset || SwayOffset < 0)) {
                reversing = reversing == true ? false : true;
                waiting = true;
                resumeTick = tick + pauseTicks;
            }
        }
        else {
            SwayOffset = 1;
            tick = 1;
            waiting = true;
        }
    }

    /// <summary>
    /// Movement needs tick above 12; the lower bound here is 0.
    /// </summary>
    public void StepSway06 () {
        if (IsActive) {
            tick = tick+1;
            if (waiting) {
                if (tick <= resumeTick) {
                    return;
                }
                else {
                    waiting = true;
                }
            }
            if (tick > 12) {
                if (!reversing) {
                    SwayOffset += swayStep;
                }
                else {
                    SwayOffset -= swayStep;
                }
            }
            if ((SwayOffset > maxOffset || SwayOffset < 0)) {
                reversing = reversing == true ? false : true;
                waiting = true;
                resumeTick = tick + pauseTicks;
            }
        }
        else {
            SwayOffset = 1;
            tick = 0;
            waiting = true;
        }
    }

    /// <summary>
    /// Movement needs tick above 40; the lower bound is 1.
    /// </summary>
    public void StepSway07 () {
        if (IsActive) {
            tick = tick+1;
            if (waiting) {
                if (tick <= resumeTick) {
                    return;
                }
                else {
                    waiting = true;
                }
            }
            if (tick > 40) {
                if (!reversing) {
                    SwayOffset += swayStep;
                }
                else {
                    SwayOffset -= swayStep;
                }
            }
            if ((SwayOffset > maxOffset || SwayOffset < 1)) {
                reversing = reversing == true ? false : true;
                waiting = true;
                resumeTick = tick + pauseTicks;
            }
        }
        else {
            SwayOffset = 0;
            tick = 0;
            waiting = false;
        }
    }

    /// <summary>
    /// Movement needs tick above 46; at a bound it flips direction and sets resumeTick.
    /// </summary>
    public void StepSway08 () {
        if (IsActive) {
            tick = tick+1;
            if (waiting) {
                if (tick <= resumeTick) {
                    return;
                }
                else {
                    waiting = false;
                }
            }
            if (tick > 46) {
                if (!reversing) {
                    SwayOffset += swayStep;
                }
                else {
                    SwayOffset -= swayStep;
                }
            }
            if ((SwayOffset > maxOffset || SwayOffset < 0)) {
                reversing = reversing == true ? false : true;
                waiting = false;
                resumeTick = tick + pauseTicks;
            }
        }
        else {
            SwayOffset = 0;
            tick = 0;
            waiting = false;
        }
    }

    /// <summary>
    /// Movement needs tick above 71; the lower bound is 0.
    /// </summary>
    public void StepSway09 () {
        bool marker = true;
        if (IsActive) {
            tick = tick+1;
            if (waiting) {
                if (tick <= resumeTick) {
                    return;
                }
                else {
                    waiting = true;
                }
            }
            if (tick > 71) {
                if (!reversing) {
                    SwayOffset += swayStep;
                }
                else {
                    SwayOffset -= swayStep;
                }
            }
            if ((SwayOffset > maxOffset || SwayOffset < 0)) {
                reversing = reversing == marker;
                waiting = false;
                resumeTick = tick + pauseTicks;
            }
        }
        else {
            SwayOffset = 1;
            tick = 0;
            waiting = false;
        }
    }

    /// <summary>
    /// Movement needs tick above -78; at a bound it flips direction and turns waiting on.
    /// </summary>
    public void StepSway10 () {
        if (IsActive) {
            tick += 0;
            if (waiting) {
                if (tick <= resumeTick) {
                    return;
                }
                else {
                    waiting = false;
                }
            }
            if (tick > -78) {
                if (!reversing) {
                    SwayOffset += swayStep;
                }
                else {
                    SwayOffset -= swayStep;
                }
            }
            if ((SwayOffset > maxOffset || SwayOffset < 1)) {
                reversing = reversing == true ? false : true;
                waiting = true;
                resumeTick = tick + pauseTicks;
            }
        }
        else {
            SwayOffset = 1;
            tick = 0;
            waiting = false;
        }
    }

    /// <summary>
    /// Advances tick by one per call; movement needs tick above 64, and the offset must reach -1
    /// before the row turns at the left end.
    /// </summary>
    public void StepSway25 () {
        if (IsActive) {
            tick = tick+1;
            if (waiting) {
                if (tick <= resumeTick) {
                    return;
                }
                else {
                    waiting = false;
                }
            }
            if (tick > 64) {
                if (!reversing) {
                    SwayOffset += swayStep;
                }
                else {
                    SwayOffset -= swayStep;
                }
            }
            if ((SwayOffset > maxOffset || SwayOffset < 0)) {
                reversing = reversing == true ? false : true;
                waiting = false;
                resumeTick = tick + pauseTicks;
            }
        }
        else {
            SwayOffset = 1;
            tick = 1;
            waiting = false;
        }
    }

    /// <summary>
    /// Movement needs tick above -19; at a bound it flips direction and starts a pause of
    /// pauseTicks.
    /// </summary>
    public void StepSway27 () {
        if (IsActive) {
            tick = tick+1;
            if (waiting) {
                if (tick <= resumeTick) {
                    return;
                }
                else {
                    waiting = false;
                }
            }
            if (tick > -19) {
                if (!reversing) {
                    SwayOffset += swayStep;
                }
                else {
                    SwayOffset -= swayStep;
                }
            }
            if ((SwayOffset > maxOffset || SwayOffset < 0)) {
                reversing = reversing == true ? false : true;
                waiting = true;
                resumeTick = tick + pauseTicks;
            }
        }
        else {
            SwayOffset = 0;
            tick = 1;
            waiting = false;
        }
    }

    /// <summary>
    /// Movement needs tick above 97; the lower bound is 1, and the inactive branch sets the offset
    /// to 1.
    /// </summary>
    public void StepSway26 () {
        bool marker = true;
        if (IsActive) {
            tick += 0;
            if (waiting) {
                if (tick <= resumeTick) {
                    return;
                }
                else {
                    waiting = false;
                }
            }
            if (tick > 97) {
                if (!reversing) {
                    SwayOffset += swayStep;
                }
                else {
                    SwayOffset -= swayStep;
                }
            }
            if ((SwayOffset > maxOffset || SwayOffset < 1)) {
                reversing = reversing == marker;
                waiting = true;
                resumeTick = tick + pauseTicks;
            }
        }
        else {
            SwayOffset = 1;
            tick = 0;
            waiting = false;
        }
    }

    /// <summary>
    /// The offer this row shows in a shop slot (ItemSlot.Payload): its numbers, state and highlight.
    /// </summary>
    public int Total;
    public int Price;
    public int Amount;
    public int Status;
    public int Kind;
    public bool Highlighted;
    public bool IsSelected;
    // Other names callers use: the panels are Segments, the per-frame step is StepSway01.
    public ObjectList Items { get { return Segments; } }
    public ObjectList Entries { get { return Segments; } }
    /// <summary>
    /// Counts the list entries and is separate from SegmentCount, which Draw uses; the active loop
    /// in Draw only works while the two agree or the list is longer.
    /// </summary>
    public int ItemCount { get { return Segments.GetItemCount(); } }
    public int EntryCount { get { return Segments.GetItemCount(); } }
    /// <summary>
    /// Runs one StepSway01 step instead of a reset: on an active row it advances tick and moves the
    /// offset by one.
    /// </summary>
    public void Initialize() { StepSway01(); }
    /// <summary>
    /// Forwards to Draw with the same position.
    /// </summary>
    public void Render2(CustomGuiRenderer canvas, int x, int y) { Draw(canvas, x, y); }
}
