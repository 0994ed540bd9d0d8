public partial class EnhanceDialog : MessageWindow
{
    private sbyte displayMode;

    /// <summary>
    /// Jagged array, so each row can hold a different number of entries.
    /// </summary>
    private short[][] materialTable;

    private sbyte[] allocatedAmounts;

    private Unit rightButton;

    private Unit leftButton;

    private bool isComplete;
}
