/// <summary>
/// Stores a type id, lookup index, cell grid, layer and X/Y offset; the full constructor marks the
/// probe loaded, while the type-id constructor builds an unloaded one with -1 index and layer and
/// zero offsets. Render only forwards to OnAttach, which is empty here.
/// </summary>
public class BoundsProbe : Actor3 {
    public sbyte ChannelKind;
    public sbyte Layer;
    public const sbyte ModeNone = 0;
    public const sbyte ModePrimary = 1;
    public const sbyte ModeSecondary = 2;
    public short TypeId;
    public short LookupIndex;
    public int[][] Cells;
    public LoadedImage Target;
    public bool IsLoaded = true;
    public BoundsProbe(short TypeId, short LookupIndex, int OffsetX, int OffsetY, int[][] Cells, sbyte Layer) {
        this.TypeId = TypeId;
        this.LookupIndex = LookupIndex;
        this.OffsetX = OffsetX;
        this.OffsetY = OffsetY;
        this.Cells = Cells;
        this.Layer = Layer;
        IsLoaded = true;
    }
    public override void ResetState() {
    }
    public override void OnAttach(CustomGuiRenderer renderer) {
    }
    public override void Render(CustomGuiRenderer canvas) {
        OnAttach(canvas);
    }
    public BoundsProbe() {
    }
    public BoundsProbe(short typeId) {
        TypeId = typeId;
        Cells = RuntimeUtils.CreateJaggedInt(0, 2);
        // Both -1 values are set with IsLoaded false, unlike the full constructor.
        LookupIndex = -1;
        Layer = -1;
        OffsetX = 0;
        OffsetY = 0;
        IsLoaded = false;
    }
}
