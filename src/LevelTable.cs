/// <summary>
/// Holds fifteen short thresholds, filled in by the constructor.
/// </summary>
public class LevelTable
{
	public short[] Thresholds;

	public LevelTable()
	{
		this.Thresholds = new short[]
		{
			8,
			8,
			8,
			9,
			9,
			9,
			10,
			10,
			10,
			13,
			13,
			17,
			18,
			17,
			17
		};
	}
}
