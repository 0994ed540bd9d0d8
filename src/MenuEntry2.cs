/// <summary>
/// Holds an index, label, rank and level, all set by its constructor.
/// </summary>
public class MenuEntry2
{
	public int Rank;

	public int Level;

	public int Index;

	public string Label;

	public MenuEntry2(int index, string label, int rank, int level)
	{
		this.Index = index;
		this.Label = label;
		this.Rank = rank;
		this.Level = level;
	}
}
