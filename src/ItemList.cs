/// <summary>
/// Holds an array of SampleRecord entries; the constructor leaves it unset.
/// </summary>
public class ItemList {
    public SampleRecord[] Items;
    public ItemList() {
    }
}
