/// <summary>
/// One slot of a SlotTable: a short followed by two signed bytes, as read from the data table.
/// </summary>
public class NumericRecord
{
	public short ShortValue;
	public sbyte FirstSbyteValue;
	public sbyte SecondSbyteValue;
}
