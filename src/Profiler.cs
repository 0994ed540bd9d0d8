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
	public static void ODCLGPHHHCF() { Sample(); }
	public static void BCDCOKNGNKB() { Sample(); }
	public static void DIIHHCJGCAM() { Sample(); }
	public static void CEBHDDILGFH() { Sample(); }
	public static void CAMECODLKIN() { Sample(); }
	public static void BEBMPLLHAJI() { Sample(); }
}
