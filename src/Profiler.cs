/// <summary>
/// Counts how often a marked section (the item description writers) has run.
/// </summary>
public class Profiler
{
	public static int SampleCount;

	public static void Sample()
	{
		SampleCount++;
	}
}
