/// <summary>
/// The byte sink behind SyncedValueWriter: it holds a copy of everything written so far.
/// </summary>
public class DataHolder
{
	public sbyte[] Data;

	public sbyte[] GetData()
	{
		return Data;
	}
	
	// Callers read the bytes under these further names.
	public sbyte[] GetFragment() { return Data; }
	public sbyte[] GetSection() { return Data; }
	public sbyte[] GetBuffer() { return Data; }
	public sbyte[] GetSignal() { return Data; }
	public sbyte[] GetBatch() { return Data; }
	public sbyte[] GetBlock() { return Data; }
	public sbyte[] GetChunk() { return Data; }
	public sbyte[] GetPayload() { return Data; }
	public sbyte[] GetRawBytes() { return Data; }
	public sbyte[] GetSamples() { return Data; }
	public sbyte[] GetRecord() { return Data; }
	public sbyte[] GetSegment() { return Data; }
	public sbyte[] GetSlice() { return Data; }
	public sbyte[] GetWindow() { return Data; }
	public sbyte[] GetFrame() { return Data; }
	public sbyte[] GetStream() { return Data; }
	public sbyte[] GetContent() { return Data; }
}
