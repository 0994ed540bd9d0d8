/// <summary>
/// One part of a GameDataLoader section: two shorts and then a signed byte.
/// </summary>
public class SampleRecord
{
	public short FirstShortValue;
	public short SecondShortValue;
	public sbyte SignedByteValue;
}
