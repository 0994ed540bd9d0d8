/// <summary>
/// The byte sink behind SyncedValueWriter: it holds a copy of everything written so far.
/// </summary>
public class DataHolder
{
	public sbyte[] Data;

	public sbyte[] GetData()
	{
		return Data;
	}
}
