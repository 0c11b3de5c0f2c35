/// <summary>
/// Byte order of the data an EndianBitConverter reads and writes.
/// </summary>
public enum Endianness
{
    LittleEndian,
    BigEndian
}
