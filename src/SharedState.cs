/// <summary>
/// Static fields start null until assigned; every caller shares each slot.
/// </summary>
public class SharedState {
    public static SharedHandle PrimarySlot;
    public static SharedHandle SecondarySlot;
    public static SharedHandle TertiarySlot;
    public static SharedHandle QuaternarySlot;
    public static SharedHandle QuinarySlot;
}
