using System;

/// <summary>
/// Equivalent of System.BitConverter, but with either endianness.
/// </summary>
public sealed class BigEndianBitConverter : EndianBitConverter {
    public BigEndianBitConverter() {
    }

    public sealed override bool IsLittleEndian() {
        return false;
    }

    /// <summary>
    /// Indicates the byte order ("endianess") in which data is converted using this class.
    /// </summary>
    /// <remarks>
    /// Different computer architectures store data using different byte orders. "Big-endian"
    /// means the most significant byte is on the left end of a word. "Little-endian" means the 
    /// most significant byte is on the right end of a word.
    /// </remarks>
    public sealed override Endianness Endianness {
        get {
            return Endianness.BigEndian;
        }
    }

    /// <summary>
    /// Copies the specified number of bytes from value to the given buffer,
    /// starting at index.
    /// </summary>
    /// <param name="value">The data to put into the buffer.</param>
    /// <param name="bytes">The number of bytes to write.</param>
    /// <param name="buffer">The buffer to write the bytes into.</param>
    /// <param name="index">The index to write at.</param>
    protected override void CopyBytesImpl(long value, int bytes, byte[] buffer, int index) {
        // The last byte written is at index + bytes - 1, so the caller must ensure buffer holds
        // that many bytes past index.
        int endOffset = index + bytes - 1;
        for (int i=0; i < bytes; i++) {
            // Writing from the end backwards puts the least significant byte last, which is
            // big-endian order; e.g. 0x0102 with 2 bytes gives {0x01, 0x02}.
            buffer[endOffset-i] = unchecked((byte)(value&0xff));
            // Arithmetic shift keeps the sign bits, so negative values fill the high bytes with
            // 0xFF when bytes is more than the value needs.
            value >>= 8;
        }
    }

    /// <summary>
    /// Returns a value built from the specified number of bytes from the given buffer,
    /// starting at index.
    /// </summary>
    /// <remarks>
    /// This is the core method which will be used by all architecture-dependent subclasses,
    /// other than for those which may provide greater efficiency.
    /// All other "read" methods delgate to this one.
    /// </remarks>
    /// <param name="buffer">The data in byte array format</param>
    /// <param name="startIndex">First index to read from</param>
    /// <param name="bytesToConvert">Number of bytes to read</param>
    protected override long FromBytes(byte[] buffer, int startIndex, int bytesToConvert) {
        long ret=0;
        // Each byte shifts the earlier ones up by 8 bits, so the first byte read ends up most
        // significant; {0x01, 0x02} reads as 0x0102.
        for (int i=0; i<bytesToConvert; i++) {
            // Fewer than 8 bytes are not sign-extended here, so reading {0xFF, 0xFF} gives 65535,
            // not -1.
            ret = unchecked((ret << 8) | buffer[startIndex+i]);
        }
        return ret;
    }
}
