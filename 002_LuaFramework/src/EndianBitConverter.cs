using System;

/// <summary>
/// Base of the endian converters: subclasses supply the byte order (CopyBytesImpl, FromBytes);
/// the typed reads and writes here are built on those two.
/// </summary>
public abstract class EndianBitConverter
{
    public abstract bool IsLittleEndian();

    public abstract Endianness Endianness { get; }

    protected abstract void CopyBytesImpl(long value, int bytes, byte[] buffer, int index);

    protected abstract long FromBytes(byte[] buffer, int startIndex, int bytesToConvert);

    public short ToInt16(byte[] value, int startIndex)
    {
        return unchecked((short)CheckedFromBytes(value, startIndex, 2));
    }

    public ushort ToUInt16(byte[] value, int startIndex)
    {
        return unchecked((ushort)CheckedFromBytes(value, startIndex, 2));
    }

    public int ToInt32(byte[] value, int startIndex)
    {
        return unchecked((int)CheckedFromBytes(value, startIndex, 4));
    }

    public void CopyBytes(short value, byte[] buffer, int index)
    {
        CheckedCopyBytes(value, 2, buffer, index);
    }

    public void CopyBytes(ushort value, byte[] buffer, int index)
    {
        CheckedCopyBytes(value, 2, buffer, index);
    }

    public void CopyBytes(int value, byte[] buffer, int index)
    {
        CheckedCopyBytes(value, 4, buffer, index);
    }

    public byte[] GetBytes(int value)
    {
        byte[] buffer = new byte[4];
        CopyBytesImpl(value, 4, buffer, 0);
        return buffer;
    }

    private long CheckedFromBytes(byte[] value, int startIndex, int bytesToConvert)
    {
        CheckRange(value, startIndex, bytesToConvert);
        return FromBytes(value, startIndex, bytesToConvert);
    }

    private void CheckedCopyBytes(long value, int bytes, byte[] buffer, int index)
    {
        CheckRange(buffer, index, bytes);
        CopyBytesImpl(value, bytes, buffer, index);
    }

    private static void CheckRange(byte[] buffer, int index, int bytes)
    {
        if (buffer == null)
        {
            throw new ArgumentNullException("buffer");
        }
        if (index < 0 || index > buffer.Length - bytes)
        {
            throw new ArgumentOutOfRangeException("index");
        }
    }
}
