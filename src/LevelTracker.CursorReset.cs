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
        ApplyMomentumDamped();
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
        DecaySmoothLevel();
        HandleMirrorButtons();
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
    public void ApplyVelocityDecay() { GlideTowardTarget(); }
    public void ApplyMomentum() { GlideTowardTarget(); }
    public void DecaySmoothLevel() { GlideTowardTarget(); }
    public void ApplyMomentumDamped() { GlideTowardTarget(); }
    public void HandleDownUpButtons() { HandleDirectionInput(); }
    public void HandleUpDownButtons() { HandleDirectionInput(); }
    public void HandleDirectionalInput() { HandleDirectionInput(); }
    public void ApplyKeyInput() { HandleDirectionInput(); }
    public void UpdateLatchTrack() { UpdateSlowTracking(); }
    public void UpdateMidTrack() { UpdateSlowTracking(); }
    public void Advance() { TickPrimary(); }
    public void Tick() { TickPrimary(); }
    public void Refresh() { TickPrimary(); }
    public void HandleDrag() { TickPrimary(); }
    public void MoveTo(int level) { SetCurrentLevel(level); }
    public void ScrollTo(int level) { SetCurrentLevel(level); }
    public void ScrollToSmooth(int level) { SetCurrentLevel(level); }
    public void SetCurrentLevelFloor(int level) { SetCurrentLevel(level); }
    public void SetCurrentLevelMin(int level) { SetCurrentLevel(level); }
    public void SetTargetOffset(int level) { SetCurrentLevel(level); }
    public void SetTargetOffsetFromIndex(int level) { SetCurrentLevel(level); }
    public void ScrollToLevel(int level) { SetCurrentLevel(level); }
    public void SnapToLevel(int level) { SetCurrentLevel(level); }
    public void JumpToLevel(int level) { SetCurrentLevel(level); }
    public int Position { get { return CurrentLevel; } set { CurrentLevel = value; } }
    public long Target { get { return TargetLevel; } set { TargetLevel = (int)value; } }
    public int Limit { get { return MaxLevel; } set { MaxLevel = value; } }
    public int MaxScroll { get { return MaxLevel; } }
    public int OffsetY { get { return CurrentLevel; } }
    public void ApplyMomentumSpring() { GlideTowardTarget(); }
    public void HandleReverseButtons() { HandleDirectionInput(); }
    public void HandleMirrorButtons() { HandleDirectionInput(); }
    public void TrackSwipeFive() { ProcessSampleFive(); }
    /// <summary>
    /// An empty tracker; the owner sets its region, spacing and MaxLevel afterwards.
    /// </summary>
    public LevelTracker() { }
}
