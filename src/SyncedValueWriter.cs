/// <summary>
/// Appends values to one ByteBufferWriter, and after each Set call it stores writer.ToArray() in
/// holder.Data, which covers everything written since the last clear. Writes build up:
/// SetIntValue(1) followed by SetShortValue(2) leaves both values in holder.Data, in that order.
/// Clear, ClearPending and Flush only empty the buffer and leave holder.Data as it was until the
/// next Set call. The Set methods need the holder constructor, because the parameterless one leaves
/// holder null.
/// </summary>
public class SyncedValueWriter
{
	private DataHolder holder;

	private ByteBufferWriter writer = new ByteBufferWriter();

	public SyncedValueWriter()
	{
	}

	public SyncedValueWriter(DataHolder holder)
	{
		this.holder = holder;
	}

	public void SetBytes(sbyte[] bytes)
	{
		writer.WriteSByteArray(bytes);
		holder.Data = writer.ToArray();
	}

	public void SetShortValue(short value)
	{
		writer.WriteInt16(value);
		holder.Data = writer.ToArray();
	}

	public void SetShortSnapshot(short value)
	{
		writer.WriteInt16(value);
		holder.Data = writer.ToArray();
	}

	public void SetIntValue(int value)
	{
		writer.WriteInt32(value);
		holder.Data = writer.ToArray();
	}

	public void SetIntSnapshot(int value)
	{
		writer.WriteInt32(value);
		holder.Data = writer.ToArray();
	}

	public void SetText(string text)
	{
		writer.WriteUtf8String(text);
		holder.Data = writer.ToArray();
	}

	public void SetIntRelay(int value)
	{
		writer.WriteInt32(value);
		holder.Data = writer.ToArray();
	}

	/// <summary>
	/// Returns the buffered bytes without touching holder.
	/// </summary>
	public sbyte[] GetBytes()
	{
		return writer.ToArray();
	}

	public void SetShortRaw(short value)
	{
		writer.WriteInt16(value);
		holder.Data = writer.ToArray();
	}

	public void SetShortDirect(short value)
	{
		writer.WriteInt16(value);
		holder.Data = writer.ToArray();
	}

	public void SetBool(bool value)
	{
		writer.WriteFlagByte(value);
		holder.Data = writer.ToArray();
	}

	public void SetSByteValue(sbyte value)
	{
		writer.WriteSByteChecked(value);
		holder.Data = writer.ToArray();
	}

	public void SetSByteRelay(sbyte value)
	{
		writer.WriteSByteChecked(value);
		holder.Data = writer.ToArray();
	}

	/// <summary>
	/// Empties the buffer, so the next Set call starts holder.Data afresh.
	/// </summary>
	public void Clear()
	{
		writer.ClearBuffer();
	}

	public void ClearPending()
	{
		writer.ClearBuffer();
	}

	public void SetIntDirect(int value)
	{
		writer.WriteInt32(value);
		holder.Data = writer.ToArray();
	}

	public void Flush()
	{
		writer.ClearBuffer();
	}

	public void SetSByteDirect(sbyte value)
	{
		writer.WriteSByteChecked(value);
		holder.Data = writer.ToArray();
	}
}
