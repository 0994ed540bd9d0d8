/// <summary>
/// A list screen of ItemSlot rows sent by the server. Each row's Payload holds its id (Seed) and
/// its value (SpareIndex); UpdateEntry changes one row in place.
/// </summary>
public class ItemListPanel2 : MenuPanel2
{
	public static ItemListPanel2 Instance;

	public ItemListPanel2(ObjectList entries)
		: base(0, entries, "", 200, 180)
	{
	}

	public void UpdateEntry(short entryId, int value)
	{
		for (int i = 0; i < Entries.CountNullSafe(); i++)
		{
			ItemSlot slot = (ItemSlot)Entries.LookupAt(i);
			if (slot.Payload != null && slot.Payload.Seed == entryId)
			{
				slot.Payload.SpareIndex = value;
			}
		}
	}
}
