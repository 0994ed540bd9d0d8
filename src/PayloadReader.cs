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

	/// <summary>
	/// Binds a received animation package to this waiting entry, as the two-argument constructor does.
	/// </summary>
	public void BindSegmentVariant30(sbyte[] key, sbyte[] data) {
		this.Key = key;
		this.Segment = LoadedImage.FromEncodedBytes2(data, 0, data.Length);
	}

	public void BindSegmentVariant27(sbyte[] key, sbyte[] data) {
		BindSegmentVariant30(key, data);
	}

	// The picture bytes come first here.
	public void BindSegmentVariant22(sbyte[] data, sbyte[] key) {
		BindSegmentVariant30(key, data);
	}
}
