/*
 * Builds a PNG file on a stream: the constructor writes the 8-byte PNG signature, and each public
 * method appends one chunk of length, type, data and CRC-32. Calls must follow PNG order. The
 * header overload of gue comes first because it stores the row count that the pixel overload
 * relies on. Then come the optional guf and palette, then the pixels, then the parameterless gue,
 * which ends the file and rewinds the stream to position 0.
 */
using System;
using System.IO;
using System.IO.Compression;
using System.Text;

/// <summary>
/// Writes a PNG image to a stream, chunk by chunk: the header, an ICC profile, a palette, the
/// pixel rows and the end.
/// </summary>
internal sealed class BitWriter
{
    /// <summary>
    /// The standard CRC-32 table for the reflected polynomial 0xEDB88320, built once for all
    /// writers.
    /// </summary>
    private static readonly uint[] CrcTable = MakeCrcTable();
    private readonly Stream stream;
    private int rowCount;

    public BitWriter(Stream stream)
    {
        this.stream = stream;
        stream.Write(new byte[] { 137, 80, 78, 71, 13, 10, 26, 10 }, 0, 8);
    }

    private static uint[] MakeCrcTable()
    {
        uint[] table = new uint[256];
        for (uint n = 0; n < 256; n++)
        {
            uint c = n;
            for (int k = 0; k < 8; k++) c = (c & 1) != 0 ? 0xEDB88320u ^ (c >> 1) : c >> 1;
            table[n] = c;
        }
        return table;
    }

    private void WriteChunk(string type, byte[] data)
    {
        byte[] typeBytes = Encoding.ASCII.GetBytes(type);
        // The big-endian length counts only the data, not the type or CRC.
        WriteUInt((uint)data.Length);
        stream.Write(typeBytes, 0, 4);
        stream.Write(data, 0, data.Length);
        // The CRC covers type and data but not the length. It starts at all ones and is inverted
        // at the end.
        uint crc = 0xFFFFFFFFu;
        foreach (byte b in typeBytes) crc = CrcTable[(crc ^ b) & 0xFF] ^ (crc >> 8);
        foreach (byte b in data) crc = CrcTable[(crc ^ b) & 0xFF] ^ (crc >> 8);
        WriteUInt(crc ^ 0xFFFFFFFFu);
    }

    private void WriteUInt(uint value)
    {
        stream.Write(new[] { (byte)(value >> 24), (byte)(value >> 16), (byte)(value >> 8), (byte)value }, 0, 4);
    }

    /// <summary>Data compressed with zlib: a header, deflate, and the Adler-32 sum.</summary>
    private static byte[] Compress(byte[] data)
    {
        MemoryStream output = new MemoryStream();
        // DeflateStream writes raw deflate, so the zlib header 78 9C goes first and the Adler-32
        // of the uncompressed bytes goes last, big-endian.
        output.WriteByte(0x78);
        output.WriteByte(0x9C);
        // leaveOpen keeps output usable after disposing the deflate stream, which flushes it.
        using (DeflateStream deflate = new DeflateStream(output, CompressionMode.Compress, true))
        {
            deflate.Write(data, 0, data.Length);
        }
        uint a = 1, b = 0;
        foreach (byte value in data)
        {
            a = (a + value) % 65521;
            b = (b + a) % 65521;
        }
        uint adler = (b << 16) | a;
        output.Write(new[] { (byte)(adler >> 24), (byte)(adler >> 16), (byte)(adler >> 8), (byte)adler }, 0, 4);
        return output.ToArray();
    }

    /// <summary>The header: size, bits per sample and PNG colour type.</summary>
    public void gue(int width, int height, int bitsPerSample, int colorType)
    {
        rowCount = height;
        byte[] header = new byte[13];
        header[0] = (byte)(width >> 24); header[1] = (byte)(width >> 16); header[2] = (byte)(width >> 8); header[3] = (byte)width;
        header[4] = (byte)(height >> 24); header[5] = (byte)(height >> 16); header[6] = (byte)(height >> 8); header[7] = (byte)height;
        // Bytes 10 to 12 stay zero: deflate compression, standard filtering, no interlace.
        header[8] = (byte)bitsPerSample;
        header[9] = (byte)colorType;
        WriteChunk("IHDR", header);
    }

    /// <summary>The ICC profile.</summary>
    public void guf(byte[] profile)
    {
        byte[] compressed = Compress(profile);
        byte[] data = new byte[5 + compressed.Length];
        // The profile name "ICC", then bytes 3 and 4 left zero as its null terminator and
        // compression method 0.
        data[0] = (byte)'I'; data[1] = (byte)'C'; data[2] = (byte)'C';
        Array.Copy(compressed, 0, data, 5, compressed.Length);
        WriteChunk("iCCP", data);
    }

    /// <summary>The palette: three bytes (red, green, blue) an entry.</summary>
    public void gue(byte[] palette)
    {
        // Only whole RGB triples are written, at most 256: 770 bytes give 768, and 100 bytes give
        // 99.
        int length = Math.Min(palette.Length / 3, 256) * 3;
        byte[] data = new byte[length];
        Array.Copy(palette, data, length);
        WriteChunk("PLTE", data);
    }

    /// <summary>The pixels, rowLength bytes a row, each row unfiltered.</summary>
    public void gue(byte[] pixels, int rowLength)
    {
        // Rows are capped by the header height and by the full rows present. A rowLength of 0
        // writes an empty IDAT.
        int rows = rowLength == 0 ? 0 : Math.Min(rowCount, pixels.Length / rowLength);
        byte[] filtered = new byte[rows * (rowLength + 1)];
        for (int y = 0; y < rows; y++)
        {
            // Each row moves one byte right; the leading zero byte is filter type None.
            Array.Copy(pixels, y * rowLength, filtered, y * (rowLength + 1) + 1, rowLength);
        }
        WriteChunk("IDAT", Compress(filtered));
    }

    /// <summary>The end of the image.</summary>
    public void gue()
    {
        WriteChunk("IEND", new byte[0]);
        // Rewinds so the finished image can be read from the start.
        stream.Position = 0;
    }
}
