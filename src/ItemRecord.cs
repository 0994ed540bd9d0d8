/// <summary>
/// Holds one item's category, id, amount and quantity as given to the constructor, plus an equipped
/// flag that starts false.
/// </summary>
public class ItemRecord
{
    public sbyte Category;
    public short ItemId;
    public short Amount;
    public short Quantity;
    public bool IsEquipped;

    public ItemRecord(sbyte category, short itemId, short amount, short quantity)
    {
        this.Category = category;
        this.ItemId = itemId;
        this.Amount = amount;
        this.Quantity = quantity;
    }
}
