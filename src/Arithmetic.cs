using System;

/// <summary>
/// The random source behind TrigLookup and GeometryStringUtilities.
/// </summary>
public class Arithmetic
{
	private Random random = new Random();

	/// <summary>
	/// A value from 0 up to, but not including, bound. A negative bound throws.
	/// </summary>
	public int NextInt(int bound)
	{
		return random.Next(bound);
	}
}
