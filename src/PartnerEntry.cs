/// <summary>
/// A quick-slot entry: the id of an item the player pinned for quick use.
/// </summary>
public class PartnerEntry
{
	public short ItemId;

	public PartnerEntry(short itemId)
	{
		ItemId = itemId;
	}
}
