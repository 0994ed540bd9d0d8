public partial class LevelTracker
{
    public void SetCursor(int level)
    {
        // Clamps to 0..MaxLevel; SetCursorFloor uses 1 as the floor.
        if (level<0)level=0;
        if (level>MaxLevel)level=MaxLevel;
        CurrentLevel=level;
    }

    public void ReinitializeAll()
    {
        GlideTowardTarget();
        HandleHorizontalInput();
    }

    public void SetCursorFloor(int level)
    {
        if (level<1) level=1;
        // The upper clamp runs last, so if MaxLevel is below 1 the level becomes MaxLevel, not 1.
        if (level>MaxLevel)level=MaxLevel;
        CurrentLevel=level;
    }

    public void ResetSignals()
    {
        GlideTowardTarget();
        HandleDirectionInput();
    }

    public void Reset()
    {
        TargetLevel=1;
        CurrentLevel=0;
        Velocity=1;
        Delta=0;
        Accumulator=0;
        IsActive=false;
        HasFling=false;
        frameCounter=1;
    }

    // Other names callers use for the members of this class.
    public long Target { get { return TargetLevel; } set { TargetLevel = (int)value; } }
    public int MaxScroll { get { return MaxLevel; } }
    public int OffsetY { get { return CurrentLevel; } }
    /// <summary>
    /// An empty tracker; the owner sets its region, spacing and MaxLevel afterwards.
    /// </summary>
    public LevelTracker() { }
}
