/// <summary>
/// Holds an axis-aligned rectangle as four integer edges, plus a per-call offset (StepX, StepY), a
/// visibility flag, a frame counter and three free integer slots. It has two kinds of methods. The
/// setters overwrite all seven of left, top, right, bottom, stepX, stepY and isVisible in the same
/// way. The movement methods add StepX to both horizontal edges and StepY to both vertical edges,
/// which keeps width and height unchanged. The movement methods split into a group that also
/// increments FrameCount and a group that leaves it unchanged. Nothing validates the edges, and no
/// method in this class reads the visibility flag or the three free slots.
/// </summary>
public class MovingRect {
    /// <summary>
    /// Edges are absolute coordinates rather than an origin plus a size. Nothing here checks that
    /// Left is at most Right or that Top is at most Bottom.
    /// </summary>
    public int Left;
    public int Top;
    public int Right;
    public int Bottom;
    /// <summary>
    /// Added to both Left and Right on every movement call. Zero keeps the rectangle still
    /// horizontally, and a negative value moves it toward smaller x.
    /// </summary>
    public int StepX;
    /// <summary>
    /// Added to both Top and Bottom on every movement call. For example, Top 0, Bottom 8 and StepY
    /// -2 become Top -2 and Bottom 6.
    /// </summary>
    public int StepY;
    /// <summary>
    /// Changes only through the incrementing movement methods. No setter resets it, so it keeps
    /// counting across reassignments of position and step.
    /// </summary>
    public int FrameCount;
    /// <summary>
    /// Layer, Priority and Score are never read or written by any method in this class, so their
    /// values come only from outside code.
    /// </summary>
    public int Layer;
    public int Priority;
    public int Score;
    /// <summary>
    /// Every setter stores this flag, but no movement method checks it, so a rectangle with
    /// IsVisible false still moves when stepped.
    /// </summary>
    public bool IsVisible;

    /// <summary>
    /// Replaces position, step and visibility in one call and leaves FrameCount, Layer, Priority
    /// and Score as they were. Arguments are stored as given: passing right smaller than left keeps
    /// an inverted rectangle, which later moves the same way.
    /// </summary>
    public void SetRectangleState(int left, int top, int right, int bottom, int stepX, int stepY, bool isVisible)
    {
        this.Left = left;
        this.Top = top;
        this.Right = right;
        this.Bottom = bottom;
        this.StepX = stepX;
        this.StepY = stepY;
        this.IsVisible = isVisible;
    }

    /// <summary>
    /// Moves one step and counts it. With Left 10, Right 30 and StepX 5 the edges become 15 and 35,
    /// so the width stays 20 because both edges get the same offset.
    /// </summary>
    public void AdvanceRectangle()
    {
        // Both horizontal edges must receive the same StepX. Changing only one would resize the
        // rectangle instead of moving it.
        Left += StepX;
        Right += StepX;
        // These are plain int additions. In C#'s default unchecked context, an edge pushed past
        // int.MaxValue wraps to a large negative number instead of stopping.
        Top += StepY;
        Bottom += StepY;
        FrameCount ++;
    }

    /// <summary>
    /// Applies the same translation as AdvanceRectangle, but the += 0 leaves FrameCount unchanged.
    /// Code that measures elapsed frames through FrameCount will not see moves made this way.
    /// </summary>
    public void MoveRectangle()
    {
        Left += StepX;
        Right += StepX;
        Top += StepY;
        Bottom += StepY;
        FrameCount += 0;
    }

    /// <summary>
    /// Despite the name, this assigns the steps and visibility as well as the four edges, exactly
    /// like SetRectangleState.
    /// </summary>
    public void SetBoundsValues(int left, int top, int right, int bottom, int stepX, int stepY, bool isVisible)
    {
        this.Left = left;
        this.Top = top;
        this.Right = right;
        this.Bottom = bottom;
        this.StepX = stepX;
        this.StepY = stepY;
        this.IsVisible = isVisible;
    }

    /// <summary>
    /// Overwrites the four edges and visibility too, not only the step, so callers must pass the
    /// current edges to keep the position.
    /// </summary>
    public void SetStepValues(int left, int top, int right, int bottom, int stepX, int stepY, bool isVisible)
    {
        this.Left = left;
        this.Top = top;
        this.Right = right;
        this.Bottom = bottom;
        this.StepX = stepX;
        this.StepY = stepY;
        this.IsVisible = isVisible;
    }

    /// <summary>
    /// Moves one step and increments FrameCount. After n calls with StepX 3, Left has risen by 3n
    /// and FrameCount by n.
    /// </summary>
    public void AdvanceFrame()
    {
        Left += StepX;
        Right += StepX;
        Top += StepY;
        Bottom += StepY;
        FrameCount ++;
    }

    public void AssignRectangle(int left, int top, int right, int bottom, int stepX, int stepY, bool isVisible)
    {
        this.Left = left;
        this.Top = top;
        this.Right = right;
        this.Bottom = bottom;
        this.StepX = stepX;
        this.StepY = stepY;
        this.IsVisible = isVisible;
    }

    public void ApplyRectangle(int left, int top, int right, int bottom, int stepX, int stepY, bool isVisible)
    {
        this.Left = left;
        this.Top = top;
        this.Right = right;
        this.Bottom = bottom;
        this.StepX = stepX;
        this.StepY = stepY;
        this.IsVisible = isVisible;
    }

    /// <summary>
    /// Incrementing movement: both edge pairs shift by the step and FrameCount rises by one.
    /// </summary>
    public void AdvanceMotion()
    {
        Left += StepX;
        Right += StepX;
        Top += StepY;
        Bottom += StepY;
        FrameCount ++;
    }

    /// <summary>
    /// Same effect as AdvanceMotion, a translation by (StepX, StepY) followed by a FrameCount
    /// increment.
    /// </summary>
    public void StepRectangle()
    {
        Left += StepX;
        Right += StepX;
        Top += StepY;
        Bottom += StepY;
        FrameCount ++;
    }

    public void StoreRectangle(int left, int top, int right, int bottom, int stepX, int stepY, bool isVisible)
    {
        this.Left = left;
        this.Top = top;
        this.Right = right;
        this.Bottom = bottom;
        this.StepX = stepX;
        this.StepY = stepY;
        this.IsVisible = isVisible;
    }

    public void LoadRectangle(int left, int top, int right, int bottom, int stepX, int stepY, bool isVisible)
    {
        this.Left = left;
        this.Top = top;
        this.Right = right;
        this.Bottom = bottom;
        this.StepX = stepX;
        this.StepY = stepY;
        this.IsVisible = isVisible;
    }

    /// <summary>
    /// Incrementing movement. Calling it k times is equivalent to setting Left += k*StepX (and
    /// likewise for the other edges), apart from any int wraparound, and adding k to FrameCount.
    /// </summary>
    public void StepMotion()
    {
        Left += StepX;
        Right += StepX;
        Top += StepY;
        Bottom += StepY;
        FrameCount ++;
    }

    public void CopyRectangle(int left, int top, int right, int bottom, int stepX, int stepY, bool isVisible)
    {
        this.Left = left;
        this.Top = top;
        this.Right = right;
        this.Bottom = bottom;
        this.StepX = stepX;
        this.StepY = stepY;
        this.IsVisible = isVisible;
    }

    /// <summary>
    /// Translates by one step without touching FrameCount.
    /// </summary>
    public void NudgeRectangle()
    {
        Left += StepX;
        Right += StepX;
        Top += StepY;
        Bottom += StepY;
        FrameCount += 0;
    }

    public void ApplyStepSettings(int left, int top, int right, int bottom, int stepX, int stepY, bool isVisible)
    {
        this.Left = left;
        this.Top = top;
        this.Right = right;
        this.Bottom = bottom;
        this.StepX = stepX;
        this.StepY = stepY;
        this.IsVisible = isVisible;
    }

    public void ApplyMotionSettings(int left, int top, int right, int bottom, int stepX, int stepY, bool isVisible)
    {
        this.Left = left;
        this.Top = top;
        this.Right = right;
        this.Bottom = bottom;
        this.StepX = stepX;
        this.StepY = stepY;
        this.IsVisible = isVisible;
    }

    public void ReplaceRectangle(int left, int top, int right, int bottom, int stepX, int stepY, bool isVisible)
    {
        this.Left = left;
        this.Top = top;
        this.Right = right;
        this.Bottom = bottom;
        this.StepX = stepX;
        this.StepY = stepY;
        this.IsVisible = isVisible;
    }

    /// <summary>
    /// Assigns all seven values. FrameCount is not cleared, so a rectangle reset here keeps its
    /// earlier count.
    /// </summary>
    public void ResetRectangle(int left, int top, int right, int bottom, int stepX, int stepY, bool isVisible)
    {
        this.Left = left;
        this.Top = top;
        this.Right = right;
        this.Bottom = bottom;
        this.StepX = stepX;
        this.StepY = stepY;
        this.IsVisible = isVisible;
    }

    /// <summary>
    /// Non-counting movement: edges move by the step and FrameCount is unchanged.
    /// </summary>
    public void NudgeMotion()
    {
        Left += StepX;
        Right += StepX;
        Top += StepY;
        Bottom += StepY;
        FrameCount += 0;
    }

    /// <summary>
    /// Counting movement, the same as AdvanceRectangle.
    /// </summary>
    public void AdvancePosition()
    {
        Left += StepX;
        Right += StepX;
        Top += StepY;
        Bottom += StepY;
        FrameCount ++;
    }

    /// <summary>
    /// Moves without counting. The result is the same as MoveRectangle.
    /// </summary>
    public void ShiftRectangle()
    {
        Left += StepX;
        Right += StepX;
        Top += StepY;
        Bottom += StepY;
        FrameCount += 0;
    }

    public void PrepareRectangle(int left, int top, int right, int bottom, int stepX, int stepY, bool isVisible)
    {
        this.Left = left;
        this.Top = top;
        this.Right = right;
        this.Bottom = bottom;
        this.StepX = stepX;
        this.StepY = stepY;
        this.IsVisible = isVisible;
    }

    /// <summary>
    /// Leaves every field at its default: all edges and steps 0, FrameCount 0 and IsVisible false.
    /// Movement calls therefore have no effect on position until a setter supplies a nonzero step.
    /// </summary>
    public MovingRect()
    {
        
    }

    /// <summary>
    /// Assigns all seven values in the same order as the other setters. There are no side effects
    /// on the counter or the free slots.
    /// </summary>
    public void SetupRectangle(int left, int top, int right, int bottom, int stepX, int stepY, bool isVisible)
    {
        this.Left = left;
        this.Top = top;
        this.Right = right;
        this.Bottom = bottom;
        this.StepX = stepX;
        this.StepY = stepY;
        this.IsVisible = isVisible;
    }

    /// <summary>
    /// Moves by the step and leaves FrameCount unchanged.
    /// </summary>
    public void ShiftPosition()
    {
        Left += StepX;
        Right += StepX;
        Top += StepY;
        Bottom += StepY;
        FrameCount += 0;
    }

    public void ConfigureRectangle(int left, int top, int right, int bottom, int stepX, int stepY, bool isVisible)
    {
        this.Left = left;
        this.Top = top;
        this.Right = right;
        this.Bottom = bottom;
        this.StepX = stepX;
        this.StepY = stepY;
        this.IsVisible = isVisible;
    }

    /// <summary>
    /// Non-counting translation by (StepX, StepY).
    /// </summary>
    public void ShiftMotion()
    {
        Left += StepX;
        Right += StepX;
        Top += StepY;
        Bottom += StepY;
        FrameCount += 0;
    }

    public void InitializeRectangle(int left, int top, int right, int bottom, int stepX, int stepY, bool isVisible)
    {
        this.Left = left;
        this.Top = top;
        this.Right = right;
        this.Bottom = bottom;
        this.StepX = stepX;
        this.StepY = stepY;
        this.IsVisible = isVisible;
    }

    /// <summary>
    /// Non-counting translation. The rectangle's size is unchanged because each edge pair moves
    /// together.
    /// </summary>
    public void NudgePosition()
    {
        Left += StepX;
        Right += StepX;
        Top += StepY;
        Bottom += StepY;
        FrameCount += 0;
    }

    public void DefineRectangle(int left, int top, int right, int bottom, int stepX, int stepY, bool isVisible)
    {
        this.Left = left;
        this.Top = top;
        this.Right = right;
        this.Bottom = bottom;
        this.StepX = stepX;
        this.StepY = stepY;
        this.IsVisible = isVisible;
    }

    public void DefineMotion(int left, int top, int right, int bottom, int stepX, int stepY, bool isVisible)
    {
        this.Left = left;
        this.Top = top;
        this.Right = right;
        this.Bottom = bottom;
        this.StepX = stepX;
        this.StepY = stepY;
        this.IsVisible = isVisible;
    }

    /// <summary>
    /// Counting movement: translation plus one added to FrameCount.
    /// </summary>
    public void TickRectangle()
    {
        Left += StepX;
        Right += StepX;
        Top += StepY;
        Bottom += StepY;
        FrameCount ++;
    }

    /// <summary>
    /// Same as TickRectangle.
    /// </summary>
    public void TickMotion()
    {
        Left += StepX;
        Right += StepX;
        Top += StepY;
        Bottom += StepY;
        FrameCount ++;
    }

    /// <summary>
    /// Counting movement. FrameCount is unbounded here and can wrap past int.MaxValue in an
    /// unchecked context.
    /// </summary>
    public void TickPosition()
    {
        Left += StepX;
        Right += StepX;
        Top += StepY;
        Bottom += StepY;
        FrameCount ++;
    }

    /// <summary>
    /// This still moves the rectangle by one step, like the Shift and Nudge methods. Only
    /// FrameCount stays the same.
    /// </summary>
    public void HoldRectangle()
    {
        Left += StepX;
        Right += StepX;
        Top += StepY;
        Bottom += StepY;
        FrameCount += 0;
    }

    public void ConfigureMotion(int left, int top, int right, int bottom, int stepX, int stepY, bool isVisible)
    {
        this.Left = left;
        this.Top = top;
        this.Right = right;
        this.Bottom = bottom;
        this.StepX = stepX;
        this.StepY = stepY;
        this.IsVisible = isVisible;
    }

    /// <summary>
    /// Moves by the step without counting, the same as HoldRectangle.
    /// </summary>
    public void HoldMotion()
    {
        Left += StepX;
        Right += StepX;
        Top += StepY;
        Bottom += StepY;
        FrameCount += 0;
    }

    /// <summary>
    /// Sets the edges and visibility as well as the step. Passing new steps with stale edges moves
    /// the rectangle back to those edges.
    /// </summary>
    public void ConfigureStepSize(int left, int top, int right, int bottom, int stepX, int stepY, bool isVisible)
    {
        this.Left = left;
        this.Top = top;
        this.Right = right;
        this.Bottom = bottom;
        this.StepX = stepX;
        this.StepY = stepY;
        this.IsVisible = isVisible;
    }

    /// <summary>
    /// Non-counting translation by one step.
    /// </summary>
    public void HoldPosition()
    {
        Left += StepX;
        Right += StepX;
        Top += StepY;
        Bottom += StepY;
        FrameCount += 0;
    }

    /// <summary>
    /// Does not change StepX or StepY. It translates by them and increments FrameCount.
    /// </summary>
    public void AdvanceSpeed()
    {
        Left += StepX;
        Right += StepX;
        Top += StepY;
        Bottom += StepY;
        FrameCount ++;
    }

    /// <summary>
    /// Translates by the current step and leaves the step values and FrameCount unchanged.
    /// </summary>
    public void ShiftSpeed()
    {
        Left += StepX;
        Right += StepX;
        Top += StepY;
        Bottom += StepY;
        FrameCount += 0;
    }

    /// <summary>
    /// Full assignment of all seven values, the same as ConfigureStepSize.
    /// </summary>
    public void SetStepSize(int left, int top, int right, int bottom, int stepX, int stepY, bool isVisible)
    {
        this.Left = left;
        this.Top = top;
        this.Right = right;
        this.Bottom = bottom;
        this.StepX = stepX;
        this.StepY = stepY;
        this.IsVisible = isVisible;
    }

    /// <summary>
    /// Non-counting movement.
    /// </summary>
    public void NudgeSpeed()
    {
        Left += StepX;
        Right += StepX;
        Top += StepY;
        Bottom += StepY;
        FrameCount += 0;
    }

    /// <summary>
    /// Moves the rectangle but does not advance FrameCount, despite the name.
    /// </summary>
    public void NudgeFrame()
    {
        Left += StepX;
        Right += StepX;
        Top += StepY;
        Bottom += StepY;
        FrameCount += 0;
    }

    /// <summary>
    /// Counting movement: edges move by the step and FrameCount rises by one.
    /// </summary>
    public void AdvanceCounter()
    {
        Left += StepX;
        Right += StepX;
        Top += StepY;
        Bottom += StepY;
        FrameCount ++;
    }

    public void SetMotionState(int left, int top, int right, int bottom, int stepX, int stepY, bool isVisible)
    {
        this.Left = left;
        this.Top = top;
        this.Right = right;
        this.Bottom = bottom;
        this.StepX = stepX;
        this.StepY = stepY;
        this.IsVisible = isVisible;
    }

    public void SetMovementSettings(int left, int top, int right, int bottom, int stepX, int stepY, bool isVisible)
    {
        this.Left = left;
        this.Top = top;
        this.Right = right;
        this.Bottom = bottom;
        this.StepX = stepX;
        this.StepY = stepY;
        this.IsVisible = isVisible;
    }

    /// <summary>
    /// Counting movement, the same as AdvanceCounter.
    /// </summary>
    public void TickCounter()
    {
        Left += StepX;
        Right += StepX;
        Top += StepY;
        Bottom += StepY;
        FrameCount ++;
    }

    /// <summary>
    /// Moves by the step. FrameCount is left unchanged.
    /// </summary>
    public void HoldCounter()
    {
        Left += StepX;
        Right += StepX;
        Top += StepY;
        Bottom += StepY;
        FrameCount += 0;
    }

    /// <summary>
    /// Counting movement.
    /// </summary>
    public void StepCounter()
    {
        Left += StepX;
        Right += StepX;
        Top += StepY;
        Bottom += StepY;
        FrameCount ++;
    }

    /// <summary>
    /// Non-counting movement.
    /// </summary>
    public void ShiftCounter()
    {
        Left += StepX;
        Right += StepX;
        Top += StepY;
        Bottom += StepY;
        FrameCount += 0;
    }

    public void SetFrameSettings(int left, int top, int right, int bottom, int stepX, int stepY, bool isVisible)
    {
        this.Left = left;
        this.Top = top;
        this.Right = right;
        this.Bottom = bottom;
        this.StepX = stepX;
        this.StepY = stepY;
        this.IsVisible = isVisible;
    }

    /// <summary>
    /// Non-counting movement. Only the four edges change.
    /// </summary>
    public void NudgeCounter()
    {
        Left += StepX;
        Right += StepX;
        Top += StepY;
        Bottom += StepY;
        FrameCount += 0;
    }

    /// <summary>
    /// Does not set FrameCount despite the name. It writes the same seven values as every other
    /// setter.
    /// </summary>
    public void SetFrameState(int left, int top, int right, int bottom, int stepX, int stepY, bool isVisible)
    {
        this.Left = left;
        this.Top = top;
        this.Right = right;
        this.Bottom = bottom;
        this.StepX = stepX;
        this.StepY = stepY;
        this.IsVisible = isVisible;
    }

    public void SetPositionState(int left, int top, int right, int bottom, int stepX, int stepY, bool isVisible)
    {
        this.Left = left;
        this.Top = top;
        this.Right = right;
        this.Bottom = bottom;
        this.StepX = stepX;
        this.StepY = stepY;
        this.IsVisible = isVisible;
    }

    /// <summary>
    /// Translates by the step without counting.
    /// </summary>
    public void HoldSpeed()
    {
        Left += StepX;
        Right += StepX;
        Top += StepY;
        Bottom += StepY;
        FrameCount += 0;
    }

    /// <summary>
    /// Counting movement: one step plus one frame.
    /// </summary>
    public void TickSpeed()
    {
        Left += StepX;
        Right += StepX;
        Top += StepY;
        Bottom += StepY;
        FrameCount ++;
    }

    public void SetPositionValues(int left, int top, int right, int bottom, int stepX, int stepY, bool isVisible)
    {
        this.Left = left;
        this.Top = top;
        this.Right = right;
        this.Bottom = bottom;
        this.StepX = stepX;
        this.StepY = stepY;
        this.IsVisible = isVisible;
    }

    /// <summary>
    /// Moves by one step and leaves FrameCount unchanged.
    /// </summary>
    public void HoldFrame()
    {
        Left += StepX;
        Right += StepX;
        Top += StepY;
        Bottom += StepY;
        FrameCount += 0;
    }

    /// <summary>
    /// Stores the arguments as the edges directly. Nothing here clamps the position to them or
    /// treats them as limits for later movement.
    /// </summary>
    public void SetPositionBounds(int left, int top, int right, int bottom, int stepX, int stepY, bool isVisible)
    {
        this.Left = left;
        this.Top = top;
        this.Right = right;
        this.Bottom = bottom;
        this.StepX = stepX;
        this.StepY = stepY;
        this.IsVisible = isVisible;
    }

    /// <summary>
    /// Non-counting movement.
    /// </summary>
    public void ShiftFrame()
    {
        Left += StepX;
        Right += StepX;
        Top += StepY;
        Bottom += StepY;
        FrameCount += 0;
    }

    /// <summary>
    /// Plain assignment of all seven values. No range is enforced on later movement.
    /// </summary>
    public void SetPositionRange(int left, int top, int right, int bottom, int stepX, int stepY, bool isVisible)
    {
        this.Left = left;
        this.Top = top;
        this.Right = right;
        this.Bottom = bottom;
        this.StepX = stepX;
        this.StepY = stepY;
        this.IsVisible = isVisible;
    }

    /// <summary>
    /// Moves one step and adds one to FrameCount, the same as AdvanceFrame.
    /// </summary>
    public void AdvanceFrameCount()
    {
        Left += StepX;
        Right += StepX;
        Top += StepY;
        Bottom += StepY;
        FrameCount ++;
    }

    /// <summary>
    /// Assigns the edges directly. Movement methods do not consult these values as limits.
    /// </summary>
    public void SetPositionLimits(int left, int top, int right, int bottom, int stepX, int stepY, bool isVisible)
    {
        this.Left = left;
        this.Top = top;
        this.Right = right;
        this.Bottom = bottom;
        this.StepX = stepX;
        this.StepY = stepY;
        this.IsVisible = isVisible;
    }

    /// <summary>
    /// The arguments are absolute edges, not offsets added to the current ones.
    /// </summary>
    public void SetPositionOffsets(int left, int top, int right, int bottom, int stepX, int stepY, bool isVisible)
    {
        this.Left = left;
        this.Top = top;
        this.Right = right;
        this.Bottom = bottom;
        this.StepX = stepX;
        this.StepY = stepY;
        this.IsVisible = isVisible;
    }

    /// <summary>
    /// Replaces position and visibility together with the step values.
    /// </summary>
    public void SetSpeedValues(int left, int top, int right, int bottom, int stepX, int stepY, bool isVisible)
    {
        this.Left = left;
        this.Top = top;
        this.Right = right;
        this.Bottom = bottom;
        this.StepX = stepX;
        this.StepY = stepY;
        this.IsVisible = isVisible;
    }

    /// <summary>
    /// Full assignment of all seven values, leaving FrameCount untouched.
    /// </summary>
    public void SetSpeedState(int left, int top, int right, int bottom, int stepX, int stepY, bool isVisible)
    {
        this.Left = left;
        this.Top = top;
        this.Right = right;
        this.Bottom = bottom;
        this.StepX = stepX;
        this.StepY = stepY;
        this.IsVisible = isVisible;
    }

    /// <summary>
    /// Same full assignment as SetSpeedState and the other setters.
    /// </summary>
    public void SetSpeedSettings(int left, int top, int right, int bottom, int stepX, int stepY, bool isVisible)
    {
        this.Left = left;
        this.Top = top;
        this.Right = right;
        this.Bottom = bottom;
        this.StepX = stepX;
        this.StepY = stepY;
        this.IsVisible = isVisible;
    }
}
