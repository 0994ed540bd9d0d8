/// <summary>
/// A ship part entry from data message -7 type 31: a part id with its image id, or with its text.
/// </summary>
public class ShipPartInfo
{
	public int Id;
	public int ImageId;
	public string Text;
}
