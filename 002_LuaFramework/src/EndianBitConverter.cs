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
        return unchecked((short)FromBytes(value, startIndex, 2));
    }

    public ushort ToUInt16(byte[] value, int startIndex)
    {
        return unchecked((ushort)FromBytes(value, startIndex, 2));
    }

    public int ToInt32(byte[] value, int startIndex)
    {
        return unchecked((int)FromBytes(value, startIndex, 4));
    }

    public void CopyBytes(short value, byte[] buffer, int index)
    {
        CopyBytesImpl(value, 2, buffer, index);
    }

    public void CopyBytes(ushort value, byte[] buffer, int index)
    {
        CopyBytesImpl(value, 2, buffer, index);
    }

    public void CopyBytes(int value, byte[] buffer, int index)
    {
        CopyBytesImpl(value, 4, buffer, index);
    }
}
