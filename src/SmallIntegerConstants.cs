/// <summary>
/// Exposes the integers zero through seven as named public compile-time constants, declared out of
/// numeric order.
/// </summary>
public class SmallIntegerConstants {
	public const int Two = 2;
	public const int One = 1;
	public const int Four = 4;
	public const int Seven = 7;
	public const int Zero = 0;
	public const int Three = 3;
	public const int Six = 6;
	public const int Five = 5;
}
