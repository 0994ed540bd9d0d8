/// <summary>
/// Holds one signed byte array and keeps the reference it is given.
/// </summary>
public class BytePayload
{
	public sbyte[] Bytes;

	public BytePayload(sbyte[] bytes)
	{
		this.Bytes = bytes;
	}
}
