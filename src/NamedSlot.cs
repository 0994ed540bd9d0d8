/// <summary>
/// Holds a name, a label and an index, set once by the constructor; nothing here reads them back.
/// </summary>
internal class NamedSlot
{
    private string name;
    private string label;
    private int index;
    public NamedSlot(string name, string label, int index)
    {
        this.name = name;
        this.label = label;
        this.index = index;
    }
}
