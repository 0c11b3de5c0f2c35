/*
 * Serializes and parses packet bodies in one growable buffer. Writes go in at Position and push
 * Length out when they pass it; reads take bytes from Position and throw once they would pass
 * Length. Capacity and Length are kept apart, so the array can be larger than the data, and
 * ToArray copies just the data. Every multibyte value goes through the shared big-endian
 * converter.
 */
using System;
using System.Text;

/// <summary>
/// A growable packet buffer with a read/write position, in network (big-endian) byte order.
/// Strings are UTF-8 with a 2-byte length first.
/// </summary>
public class ByteArray
{
    private static readonly EndianBitConverter converter = new BigEndianBitConverter();

    /// <summary>
    /// Capacity; only the first m_length bytes hold data.
    /// </summary>
    private byte[] m_buffer;
    private int m_length;
    /// <summary>
    /// Next byte to read or write, kept within 0..m_length.
    /// </summary>
    private int m_position;

    public ByteArray()
    {
        // A new buffer is empty (Length 0) with 64 bytes of room, and Reserve grows it on demand.
        m_buffer = new byte[64];
    }

    /// <summary>
    /// A copy of the bytes, positioned at the start for reading.
    /// </summary>
    public ByteArray(byte[] bytes)
    {
        // Cloned, so later changes to the caller's array don't reach this buffer; Position starts
        // at 0.
        m_buffer = (byte[])bytes.Clone();
        m_length = bytes.Length;
    }

    public int Length
    {
        get { return m_length; }
    }

    public int Position
    {
        get { return m_position; }
        set
        {
            // m_length itself is allowed: reads from there throw, while writes append.
            if (value < 0 || value > m_length)
            {
                throw new ArgumentOutOfRangeException("value");
            }
            m_position = value;
        }
    }

    public int BytesAvailable
    {
        get { return m_length - m_position; }
    }

    public byte[] ToArray()
    {
        byte[] result = new byte[m_length];
        Buffer.BlockCopy(m_buffer, 0, result, 0, m_length);
        return result;
    }

    public void WriteByte(byte value)
    {
        Reserve(1);
        m_buffer[m_position] = value;
        Advance(1);
    }

    public byte ReadByte()
    {
        Need(1);
        return m_buffer[m_position++];
    }

    public void WriteShort(short value)
    {
        Reserve(2);
        converter.CopyBytes(value, m_buffer, m_position);
        Advance(2);
    }

    public short ReadShort()
    {
        Need(2);
        short value = converter.ToInt16(m_buffer, m_position);
        m_position += 2;
        return value;
    }

    public void WriteInt(int value)
    {
        Reserve(4);
        converter.CopyBytes(value, m_buffer, m_position);
        Advance(4);
    }

    public int ReadInt()
    {
        Need(4);
        int value = converter.ToInt32(m_buffer, m_position);
        m_position += 4;
        return value;
    }

    public void WriteString(string value)
    {
        byte[] bytes = Encoding.UTF8.GetBytes(value ?? string.Empty);
        if (bytes.Length > ushort.MaxValue)
        {
            throw new ArgumentException("string too long for a 2-byte length", "value");
        }
        Reserve(2);
        converter.CopyBytes((ushort)bytes.Length, m_buffer, m_position);
        Advance(2);
        WriteBytes(bytes);
    }

    public string ReadString()
    {
        Need(2);
        // Read as unsigned, so a prefix of FF FF means 65535 rather than -1, the same limit
        // WriteString enforces.
        int count = converter.ToUInt16(m_buffer, m_position);
        m_position += 2;
        // Checked after the prefix is consumed, so a truncated string throws with Position already
        // 2 bytes past where the string began.
        Need(count);
        string value = Encoding.UTF8.GetString(m_buffer, m_position, count);
        m_position += count;
        return value;
    }

    public void WriteBytes(byte[] bytes)
    {
        Reserve(bytes.Length);
        Buffer.BlockCopy(bytes, 0, m_buffer, m_position, bytes.Length);
        Advance(bytes.Length);
    }

    public byte[] ReadBytes(int count)
    {
        Need(count);
        byte[] result = new byte[count];
        Buffer.BlockCopy(m_buffer, m_position, result, 0, count);
        m_position += count;
        return result;
    }

    private void Reserve(int count)
    {
        // Growth at least doubles: with 64 bytes and Position 62, a 4-byte write needs 66, so the
        // array becomes 128.
        int required = m_position + count;
        if (required > m_buffer.Length)
        {
            Array.Resize(ref m_buffer, Math.Max(required, m_buffer.Length * 2));
        }
    }

    private void Advance(int count)
    {
        m_position += count;
        // A write after Position was moved back overwrites in place and leaves Length alone; only
        // a write past the end extends it.
        if (m_position > m_length)
        {
            m_length = m_position;
        }
    }

    private void Need(int count)
    {
        // count < 0 catches ReadBytes with a negative count, which the end test alone would let
        // through.
        if (count < 0 || m_position + count > m_length)
        {
            throw new IndexOutOfRangeException("ByteArray: reading past the end");
        }
    }
}
