public class PayloadReader {
	public sbyte[] Key;
	public LoadedImage Segment;
	/// <summary>
	/// -1 means no position has been set yet.
	/// </summary>
	public long CurrentIndex = -1L;
	public PayloadReader(sbyte[] key, sbyte[] data) {
		this.Key = key;
		// Null data throws; the whole array is decoded.
		this.Segment = LoadedImage.FromEncodedBytes2(data, 0, data.Length);
	}

	public PayloadReader() {
	}
}
