/*
 * Holds a signed-byte key together with either a ByteBufferWriter for output or a ByteStreamReader
 * over input, depending on which constructor ran. The many Get methods hand out that same writer
 * or reader instance. The Export methods return writer.ToArray(), and the ComputeChecksum methods
 * pull three values from the reader and fold them into one int. Only the (SByte, SByte[])
 * constructor sets the reader, and it leaves the writer null, while the other constructors do the
 * reverse. A caller must therefore pick the constructor that matches the methods it will use.
 */
using System;

using UnityEngine;

public class CipherContext
{
	public SByte Key;

	/// <summary>
	/// Set only by the data constructor; every Get*Schedule* method and every ComputeChecksum
	/// method depends on it.
	/// </summary>
	private ByteStreamReader reader;

	/// <summary>
	/// Created by the three constructors that take no data; the data constructor leaves it null, so
	/// Export and GetBuffer calls on such an instance have no writer to use.
	/// </summary>
	private ByteBufferWriter writer;

	public byte Flags;

	/// <summary>
	/// The two locals are read first and the third read happens inside the expression, since C#
	/// evaluates left to right; the first value becomes the final added term and the third the
	/// outer factor. With three reads of 0: ((0-23)*78 + 0 + 114)*184 + (0-100) = -1680*184 - 100 =
	/// -309220.
	/// </summary>
	public int ComputeChecksumA()
	{
		int num = reader.ReadSByteAlias();
		int num2 = reader.ReadSByteFromStream();
		return ((reader.ReadSByteAlias() - 23) * 78 + num2 + 114) * 184 + (num - 100);
	}

	/// <summary>
	/// Returns writer.ToArray(), exactly as every other Export method in this class does.
	/// </summary>
	public sbyte[] ExportBufferBytes()
	{
		return writer.ToArray();
	}

	/// <summary>
	/// Returns the shared writer itself, so bytes written through any GetBuffer method land in the
	/// one buffer that the Export methods read.
	/// </summary>
	public ByteBufferWriter GetBuffer()
	{
		return writer;
	}

	public ByteStreamReader GetKeySchedule()
	{
		return reader;
	}

	public ByteStreamReader GetActiveSchedule()
	{
		return reader;
	}

	/// <summary>
	/// Same three-read pattern as ComputeChecksumA with other constants; here the inner factor is
	/// negative and the outer one positive, so a larger third value lowers the result.
	/// </summary>
	public int ComputeChecksumB()
	{
		int num = reader.ReadSByteAlias();
		int num2 = reader.ReadSByteAlias();
		return ((reader.ReadSByteAlias() - 30) * -10 + num2 + 122) * 108 + (num + 196);
	}

	public ByteBufferWriter GetBufferView()
	{
		return writer;
	}

	public ByteStreamReader GetScheduleView()
	{
		return reader;
	}

	public ByteBufferWriter GetBufferRef()
	{
		return writer;
	}

	public sbyte[] ExportBufferSnapshot()
	{
		return writer.ToArray();
	}

	public ByteStreamReader GetSchedulePrimary()
	{
		return reader;
	}

	public void ResetState()
	{
	}

	public ByteBufferWriter GetBufferSlot()
	{
		return writer;
	}

	public ByteBufferWriter GetBufferHandle()
	{
		return writer;
	}

	public ByteStreamReader GetScheduleHandle()
	{
		return reader;
	}

	public void ClearPending()
	{
	}

	public ByteStreamReader GetScheduleReserve()
	{
		return reader;
	}

	public ByteBufferWriter GetBufferReserve()
	{
		return writer;
	}

	public ByteBufferWriter GetBufferPending()
	{
		return writer;
	}

	public int ComputeChecksumC()
	{
		int num = reader.ReadSByteFromStream();
		int num2 = reader.ReadSByteAlias();
		return ((reader.ReadSByteSimple() - 182) * 43 + num2 + 192) * 160 + (num + 73);
	}

	public ByteBufferWriter GetBufferAlias()
	{
		return writer;
	}

	public int ComputeChecksumD()
	{
		int num = reader.ReadSByteSimple();
		int num2 = reader.ReadSByteFromStream();
		return ((reader.ReadSByteSimple() + 95) * 68 + num2 - 129) * -150 + (num - 131);
	}

	public sbyte[] ExportBufferCopy()
	{
		return writer.ToArray();
	}

	/// <summary>
	/// Output-side constructor: no reader is created, so the checksum and schedule methods can't be
	/// used on this instance.
	/// </summary>
	public CipherContext(sbyte key)
	{
		this.Key = key;
		writer = new ByteBufferWriter();
	}

	public ByteBufferWriter GetBufferCurrent()
	{
		return writer;
	}

	public void FlushState()
	{
	}

	/// <summary>
	/// Leaves Key at its default value of 0.
	/// </summary>
	public CipherContext()
	{
		writer = new ByteBufferWriter();
	}

	public int ComputeChecksumE()
	{
		int num = reader.ReadSByteFromStream();
		int num2 = reader.ReadSByteFromStream();
		return ((reader.ReadSByteFromStream() - 136) * 22 + num2 - 170) * 71 + (num + 162);
	}

	public void ReleaseState()
	{
	}

	public ByteBufferWriter GetBufferLegacy()
	{
		return writer;
	}

	public void ClosePending()
	{
	}

	public sbyte[] ExportBufferFrame()
	{
		return writer.ToArray();
	}

	public sbyte[] ExportBufferWindow()
	{
		return writer.ToArray();
	}

	public sbyte[] ExportBufferTail()
	{
		return writer.ToArray();
	}

	public ByteBufferWriter GetBufferBase()
	{
		return writer;
	}

	public ByteStreamReader GetScheduleBase()
	{
		return reader;
	}

	public ByteBufferWriter GetBufferMirror()
	{
		return writer;
	}

	public int ComputeChecksumF()
	{
		int num = reader.ReadSByteFromStream();
		int num2 = reader.ReadSByteAlias();
		return ((reader.ReadSByteAlias() + 111) * -29 + num2 + 40) * -196 + (num + 156);
	}

	public ByteStreamReader GetScheduleMirror()
	{
		return reader;
	}

	public int ComputeChecksumG()
	{
		int num = reader.ReadSByteAlias();
		int num2 = reader.ReadSByteSimple();
		return ((reader.ReadSByteSimple() - 7) * 190 + num2 - 105) * -131 + (num + 124);
	}

	public int ComputeChecksumH()
	{
		int num = reader.ReadSByteFromStream();
		int num2 = reader.ReadSByteAlias();
		return ((reader.ReadSByteFromStream() - 44) * 111 + num2 + 37) * -114 + (num - 103);
	}

	public ByteBufferWriter GetBufferOrigin()
	{
		return writer;
	}

	public ByteBufferWriter GetBufferSource()
	{
		return writer;
	}

	public void ResetPending()
	{
	}

	public sbyte[] ExportBufferPrimary()
	{
		return writer.ToArray();
	}

	public void ResetCounters()
	{
	}

	public sbyte[] ExportBuffer()
	{
		return writer.ToArray();
	}

	public sbyte[] ExportBufferBackup()
	{
		return writer.ToArray();
	}

	public ByteBufferWriter GetBufferSecondary()
	{
		return writer;
	}

	public sbyte[] ExportBufferStaged()
	{
		return writer.ToArray();
	}

	/// <summary>
	/// The cast runs unchecked by default and keeps only the low 8 bits, so 200 becomes -56 and 300
	/// becomes 44.
	/// </summary>
	public CipherContext(int key)
	{
		this.Key = (SByte)key;
		writer = new ByteBufferWriter();
	}

	public sbyte[] ExportBufferChunk()
	{
		return writer.ToArray();
	}

	public ByteStreamReader GetScheduleStaged()
	{
		return reader;
	}

	public void ClearCounters()
	{
	}

	public ByteBufferWriter GetBufferStaged()
	{
		return writer;
	}

	public int ComputeChecksumI()
	{
		int num = reader.ReadSByteFromStream();
		int num2 = reader.ReadSByteFromStream();
		return ((reader.ReadSByteSimple() - 133) * 27 + num2 - 115) * -51 + (num + 81);
	}

	public void ResetBuffers()
	{
	}

	public ByteStreamReader GetScheduleSecondary()
	{
		return reader;
	}

	public ByteBufferWriter GetBufferTertiary()
	{
		return writer;
	}

	public ByteBufferWriter GetBufferQuaternary()
	{
		return writer;
	}

	public sbyte[] ExportBufferOffset()
	{
		return writer.ToArray();
	}

	public sbyte[] ExportBufferLength()
	{
		return writer.ToArray();
	}

	public void ResetOffsets()
	{
	}

	public ByteBufferWriter GetBufferQueued()
	{
		return writer;
	}

	public sbyte[] ExportBufferQueued()
	{
		return writer.ToArray();
	}

	public sbyte[] ExportBufferRing()
	{
		return writer.ToArray();
	}

	public ByteBufferWriter GetBufferRing()
	{
		return writer;
	}

	public sbyte[] ExportBufferSlice()
	{
		return writer.ToArray();
	}

	public ByteBufferWriter GetBufferSlice()
	{
		return writer;
	}

	public int ComputeChecksumJ()
	{
		int num = reader.ReadSByteFromStream();
		int num2 = reader.ReadSByteAlias();
		return ((reader.ReadSByteAlias() + 143) * -108 + num2 + 136) * -102 + (num - 140);
	}

	public void ResetSlices()
	{
	}

	public sbyte[] ExportBufferMain()
	{
		return writer.ToArray();
	}

	public void ResetMain()
	{
	}

	public sbyte[] ExportBufferAlt()
	{
		return writer.ToArray();
	}

	public int ComputeChecksumK()
	{
		int num = reader.ReadSByteFromStream();
		int num2 = reader.ReadSByteFromStream();
		return ((reader.ReadSByteFromStream() - 195) * -25 + num2 + 189) * 7 + (num - 156);
	}

	public ByteStreamReader GetScheduleAlt()
	{
		return reader;
	}

	public ByteBufferWriter GetBufferAlt()
	{
		return writer;
	}

	public ByteStreamReader GetScheduleTail()
	{
		return reader;
	}

	public ByteStreamReader GetScheduleSpare()
	{
		return reader;
	}

	/// <summary>
	/// Input-side constructor: wraps data in a ByteStreamReader and creates no writer.
	/// </summary>
	public CipherContext(SByte key, SByte[] data)
	{
		this.Key = key;
		reader = new ByteStreamReader(data);
	}

	public ByteStreamReader GetScheduleAux()
	{
		return reader;
	}

	/// <summary>
	/// With first read z, second y and third x, this is ((x-4)*176 + y - 71)*-2 + (z-7); reads 1,
	/// 2, 3 give (-176 + 2 - 71)*-2 + (1-7) = 490 - 6 = 484.
	/// </summary>
	public int ComputeChecksumL()
	{
		int num = reader.ReadSByteFromStream();
		int num2 = reader.ReadSByteSimple();
		return ((reader.ReadSByteFromStream() - 4) * 176 + num2 - 71) * -2 + (num - 7);
	}

	public int ComputeChecksumM()
	{
		int num = reader.ReadSByteSimple();
		int num2 = reader.ReadSByteAlias();
		return ((reader.ReadSByteAlias() + 72) * 9 + num2 - 183) * -118 + (num + 14);
	}

	/// <summary>
	/// For inputs in -128..127, adding 128 maps each value into 0..255, and the two multiplications
	/// by 256 make them base-256 digits with the first read lowest. Reads 1, 2, 3 give (131*256 +
	/// 130)*256 + 129 = 8618625; all -128 gives 0 and all 127 gives 16777215.
	/// </summary>
	public int ComputeChecksumN()
	{
		int num = reader.ReadSByteAlias();
		int num2 = reader.ReadSByteAlias();
		return ((reader.ReadSByteAlias() + 128) * 256 + num2 + 128) * 256 + (num + 128);
	}

	public ByteBufferWriter GetBufferFinal()
	{
		return writer;
	}
}
