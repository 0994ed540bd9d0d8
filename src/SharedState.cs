/// <summary>
/// Commands shared by all screens. Static fields start null until assigned; every caller shares
/// each slot.
/// </summary>
public class SharedState {
    public static Unit PrimarySlot;
    public static Unit SecondarySlot;
    public static Unit TertiarySlot;
    public static Unit QuaternarySlot;
    public static Unit QuinarySlot;
}
