/// <summary>
/// Byte stream reader built from nothing, a signed byte array, or text.
/// </summary>
public class ByteText : ByteStreamReader
{
	public ByteText()
	{
	}

	public ByteText(sbyte[] data)
	{
		Data = data;
	}

	public ByteText(string text)
		: base(text)
	{
	}
}
