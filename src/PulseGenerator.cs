/// <summary>
/// Bobs an icon up and down: Animate steps OffsetY through 0, 1, 2, 1 and back, one step every
/// four frames.
/// </summary>
public class PulseGenerator
{
	public int OffsetY;
	private int tick;

	public void Animate()
	{
		tick = (tick + 1) % 16;
		OffsetY = tick < 8 ? tick / 4 : 2 - (tick - 8) / 4;
	}
}
