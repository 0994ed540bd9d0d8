/// <summary>
/// One animation frame: its parts split into the front layer (FirstList, level 0) and the back
/// layer (SecondList, other levels).
/// </summary>
public class ListMerger
{
	public ObjectList FirstList;
	public ObjectList SecondList;

	public ListMerger(ObjectList firstList, ObjectList secondList)
	{
		FirstList = firstList;
		SecondList = secondList;
	}

	/// <summary>
	/// All parts of the frame: the front layer first, then the back layer.
	/// </summary>
	public ObjectList CollectAllIndexedPairs()
	{
		ObjectList all = new ObjectList();
		for (int i = 0; i < FirstList.CountNullSafe(); i++)
		{
			all.PushBack(FirstList.LookupAt(i));
		}
		for (int i = 0; i < SecondList.CountNullSafe(); i++)
		{
			all.PushBack(SecondList.LookupAt(i));
		}
		return all;
	}
}
