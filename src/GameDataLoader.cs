/*
 * Parses a binary stream from an AssetReader into five-byte records keyed by their first byte,
 * sections of sample records, and an array of shorts, then decodes a separate image buffer. The
 * constructor parses before decoding the image, and any exception raised while parsing is
 * swallowed, so the fields may be left partly filled.
 */
using System;

public class GameDataLoader
{
	public ItemList[] Sections;

	public short[] Values;

	public LoadedImage RawData;

	public NamedTable Records = new NamedTable();
	public GameDataLoader(AssetReader reader, sbyte[] imageBytes)
	{
		LoadTable15(reader);
		RawData = LoadedImage.FromEncodedBytes2(imageBytes, 0, imageBytes.Length);
	}

	public GameDataLoader()
	{
	}

	public static NamedTable SharedRecords = new NamedTable();

	public void LoadTable15(AssetReader reader)
	{
		try
		{
			// The leading signed byte is the record count, so a negative count reads no records.
			sbyte a = reader.ReadRawSByte();
			int i = 0;
			while (i < a)
			{
				SbyteQuintet record = new SbyteQuintet(reader.ReadRawSByte(), reader.ReadRawSByte(), reader.ReadRawSByte(), reader.ReadRawSByte(), reader.ReadRawSByte());
				// Records with equal first bytes produce the same key string.
				Records.SetValue((record.Primary.ToString() ?? ""), record);
				int j = i;
				i = j + 1;
			}
			short num = reader.ReadInt16BigEndian();
			// A negative count makes this allocation throw, which the catch below absorbs.
			this.Sections = new ItemList[num];
			for (int k = 0; k < num; k++)
			{
				sbyte b = reader.ReadRawSByte();
				this.Sections[k] = new ItemList();
				this.Sections[k].Items = new SampleRecord[b];
				for (int l = 0; l < b; l++)
				{
					this.Sections[k].Items[l] = new SampleRecord();
					this.Sections[k].Items[l].FirstShortValue = reader.ReadInt16BigEndian();
					this.Sections[k].Items[l].SecondShortValue = reader.ReadInt16BigEndian();
					// Each item takes five bytes: two big-endian shorts, then one signed byte.
					this.Sections[k].Items[l].SignedByteValue = reader.ReadRawSByte();
				}
			}
			short num2 = reader.ReadInt16BigEndian();
			this.Values = new short[num2];
			for (int l = 0; l < num2; l++)
			{
				this.Values[l] = reader.ReadInt16BigEndian();
			}
			int num3 = reader.ReadRawSByte();
			long num4 = (long)((ulong)reader.ReadRawSByte());
		}
		catch (Exception)
		{
		}
	}
}
