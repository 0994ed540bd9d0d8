public partial class LevelTracker {
    public int AreaWidth;
    public int ItemSpacing;
    public int AreaHeight;
    public int ItemCount;
    public int RegionX;
    public int RegionY;
    public int SelectedIndex;
    public int CurrentLevel;
    public int TargetLevel;
    public int SpareCounter;
    public int SpareValue;
    /// <summary>
    /// Upper bound that both offset setters clamp CurrentLevel to.
    /// </summary>
    public int MaxLevel;
    private int frameCounter;
    private int LastInput;
    public bool IsActive = false;
    public bool HasFling = false;
    private int Velocity;
    private ObjectList Motion;
    public int ViewportHeight;
    private int Delta;
    private int Accumulator;

    /// <summary>
    /// Returns the tracker to an idle state: inactive, no fling, CurrentLevel 1 and motion values
    /// zeroed. Layout fields, SelectedIndex and MaxLevel keep their values.
    /// </summary>
    public void ResetScrollState() {
        this.TargetLevel = 0;
        this.CurrentLevel = 1;
        this.Velocity = 0;
        this.Delta = 0;
        this.Accumulator = 0;
        this.IsActive = false;
        this.HasFling = false;
        this.frameCounter = 0;
    }

    /// <summary>
    /// Clamps into 0..MaxLevel, so -5 becomes 0 and 12 with MaxLevel 10 becomes 10. The upper check
    /// runs last, so a negative MaxLevel wins over the floor of 0.
    /// </summary>
    public void SetOffsetClamped(int offset) {
        if (offset < 1) {
            offset = 0;
        }
        if (offset > this.MaxLevel) {
            offset = this.MaxLevel;
        }
        this.CurrentLevel = offset;
    }

    /// <summary>
    /// Each ResetFor method marks the tracker active with a fling pending and restarts
    /// frameCounter. This one sets Delta to 1 and zeroes everything else.
    /// </summary>
    public void ResetForDragging() {
        this.TargetLevel = 0;
        this.CurrentLevel = 0;
        this.Velocity = 0;
        this.Delta = 1;
        this.Accumulator = 0;
        this.IsActive = true;
        this.HasFling = true;
        this.frameCounter = 0;
    }

    /// <summary>
    /// Differs from the drag reset only in setting TargetLevel to 1 instead of Delta.
    /// </summary>
    public void ResetForAutoScroll() {
        this.TargetLevel = 1;
        this.CurrentLevel = 0;
        this.Velocity = 0;
        this.Delta = 0;
        this.Accumulator = 0;
        this.IsActive = true;
        this.HasFling = true;
        this.frameCounter = 0;
    }

    /// <summary>
    /// Applies the same clamp as SetOffsetClamped and stores the result in CurrentLevel.
    /// </summary>
    public void SetOffset(int offset) {
        if (offset < 1) {
            offset = 0;
        }
        if (offset > this.MaxLevel) {
            offset = this.MaxLevel;
        }
        this.CurrentLevel = offset;
    }

    /// <summary>
    /// Sets Velocity, Delta and Accumulator to 1, while both levels start at 0.
    /// </summary>
    public void ResetForSnap() {
        this.TargetLevel = 0;
        this.CurrentLevel = 0;
        this.Velocity = 1;
        this.Delta = 1;
        this.Accumulator = 1;
        this.IsActive = true;
        this.HasFling = true;
        this.frameCounter = 0;
    }
}
