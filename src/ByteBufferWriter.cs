/*
 * Writes big-endian integers, single bytes, flags and length-prefixed strings into a growable
 * signed-byte buffer, with position marking the next free slot. Multi-byte writers call
 * EnsureCapacity for their whole size first and then store through StoreSByte or StoreByte, which
 * check nothing themselves. Single-byte writers go through WriteSByteValue, which grows the buffer
 * byte by byte. ToArray copies out only the written prefix.
 */
using System.Text;

public class ByteBufferWriter
{
    private int position;

    public void WriteByteArrayPrefixed(byte[] value)
    {
        // Room is reserved before the loop because StoreByte writes without a bounds check.
        EnsureCapacity(value.Length);
        for (var a = 0; a < value.Length; a++)
            StoreByte((sbyte)value[a]);
    }

    public sbyte[] ToArray()
    {
        // An empty writer yields null, not a zero-length array, so callers must handle null.
        if (position <= 0)
            return null;
        var a = new sbyte[position];
        for (var b = 0; b < position; b++)
            a[b] = buffer[b];
        return a;
    }

    public void WriteInt16(int value)
    {
        EnsureCapacity(2);
        // The value is truncated to 16 bits first, and the shifts of 8 then 0 store 0x1234 as 0x12
        // then 0x34.
        var a = (short)value;
        for (var b = 1; b >= 0; b--)
            StoreSByte((sbyte)(a >> b * 8));
    }

    public void Write(sbyte value)
    {
        WriteSByteValue(value);
    }

    public void WriteByte(byte value)
    {
        WriteSByteValue((sbyte)value);
    }

    public void WriteSByteArray(sbyte[] value)
    {
        EnsureCapacity(value.Length);
        for (var a = 0; a < value.Length; a++)
            StoreSByte(value[a]);
    }

    public void WriteSByte(sbyte value)
    {
        WriteSByteValue(value);
    }

    public byte[] ToByteArray(sbyte[] source)
    {
        var a = new byte[source.Length];
        for (var b = 0; b < source.Length; b++)
            if (source[b] > 0)
                a[b] = (byte)source[b];
            else
                a[b] = (byte)(source[b] + 256);
        return a;
    }

    public void WriteUShortBigEndian(ushort value)
    {
        EnsureCapacity(2);
        for (var a = 1; a >= 0; a--)
            StoreSByte((sbyte)(value >> a * 8));
    }

    public void WriteByteArrayStored(byte[] value)
    {
        EnsureCapacity(value.Length);
        for (var a = 0; a < value.Length; a++)
            StoreByte((sbyte)value[a]);
    }

    /// <summary>
    /// The caller must already have reserved room with EnsureCapacity.
    /// </summary>
    public void StoreByte(sbyte value)
    {
        buffer[position++] = value;
    }

    public void WriteIntAsSByte(int value)
    {
        WriteSByteValue((sbyte)value);
    }

    public void WriteSByteArrayBlock(sbyte[] value)
    {
        WriteSByteArray(value);
    }

    public void WriteSByteValue(sbyte value)
    {
        EnsureCapacity(1);
        buffer[position++] = value;
    }

    public void WriteLatinString(string value)
    {
        var a = value.ToCharArray();
        // The prefix counts characters, and each character keeps only its low 8 bits.
        WriteInt16((short)a.Length);
        EnsureCapacity(a.Length);

        for (var b = 0; b < a.Length; b++)
            StoreSByte((sbyte)a[b]);
    }

    public void ReleaseBuffer()
    {
        // Only the reference is cleared, while position and capacity keep their values.
        buffer = null;
    }

    public sbyte[] buffer = new sbyte[2048];
    private int capacity = 2048;

    public void WriteInt32(int value)
    {
        EnsureCapacity(4);
        // Shifts of 24, 16, 8 and 0 put the most significant byte first, so 0x01020304 is written
        // as 01 02 03 04.
        for (var a = 3; a >= 0; a--)
            StoreSByte((sbyte)(value >> a * 8));
    }

    public void ClearBuffer()
    {
        buffer = null;
    }

    public void Write(sbyte[] value)
    {
        WriteSByteArray(value);
    }

    public void WriteChar(char value)
    {
        // This always writes two bytes, a zero and then the char's low 8 bits, so 'A' becomes 00
        // 41.
        WriteSByteValue(0);
        WriteSByteValue((sbyte)value);
    }

    public void WriteInt16(short value)
    {
        EnsureCapacity(2);
        for (var a = 1; a >= 0; a--)
            StoreSByte((sbyte)(value >> a * 8));
    }

    public void WriteInt64(long value)
    {
        EnsureCapacity(8);
        for (var a = 7; a >= 0; a--)
            StoreSByte((sbyte)(value >> a * 8));
    }

    public void DropBuffer()
    {
        buffer = null;
    }

    public void WriteUtf8String(string value)
    {
        var a = Encoding.Unicode;
        // Code page 65001 is UTF-8, and the prefix counts the converted bytes, not characters, so
        // "é" gets a prefix of 2.
        var b = Encoding.GetEncoding(65001);
        var f = a.GetBytes(value);
        var g = Encoding.Convert(a, b, f);
        WriteInt16((short)g.Length);
        EnsureCapacity(g.Length);
        for (var h = 0; h < g.Length; h++)
        {
            sbyte i = (sbyte)g[h];
            StoreSByte(i);
        }
    }

    public void WriteBool(bool value)
    {
        WriteSByteValue((sbyte)(value ? 1 : 0));
    }

    public void WriteSByteChecked(sbyte value)
    {
        WriteSByteValue(value);
    }

    public void EnsureCapacity(int needed)
    {
        if (position + needed > capacity)
        {
            // The buffer grows to the old capacity plus 1024 plus the request. With capacity 2048,
            // position 2040 and needed 16, the new size is 3088.
            var a = new sbyte[capacity + 1024 + needed];
            for (var b = 0; b < capacity; b++)
                a[b] = buffer[b];
            buffer = null;
            buffer = a;
            capacity = capacity + 1024 + needed;
        }
    }

    public void WriteByteFromInt(int value)
    {
        WriteSByteValue((sbyte)value);
    }

    public void WriteFlag(bool value)
    {
        WriteSByteValue((sbyte)(value ? 1 : 0));
    }

    public void StoreSByte(sbyte value)
    {
        buffer[position++] = value;
    }

    public void WriteInvertedBool(bool value)
    {
        // Stores 0 for true and 1 for false, the reverse of WriteBool.
        WriteSByteValue((sbyte)(value ? 0 : 1));
    }

    public byte ToUnsignedByte(sbyte source)
    {
        // Zero and negative inputs get 256 added before the cast, as in ToByteArray.
        if (source > 0)
            return (byte)source;
        return (byte)(source + 256);
    }

    public void FreeBuffer()
    {
        buffer = null;
    }

    public void WriteFlagByte(bool value)
    {
        WriteSByteValue((sbyte)(value ? 1 : 0));
    }

    public void Write(ref sbyte[] data, int offset, int count)
    {
        if (data == null)
            return;
        // Reads count bytes starting at offset, and each one goes through WriteSByteValue, which
        // grows the buffer as needed.
        for (var a = 0; a < count; a++)
        {
            WriteSByteValue(data[a + offset]);
            if (position > buffer.Length)
                break;
        }
    }

    public void WriteSByteItem(sbyte value)
    {
        WriteSByteValue(value);
    }

    public void WriteByteArray(byte[] value)
    {
        EnsureCapacity(value.Length);
        for (var a = 0; a < value.Length; a++)
            StoreSByte((sbyte)value[a]);
    }
}
