/// <summary>
/// Reads big-endian numbers from a byte array, as ICC profile tags and JPEG 2000 boxes store them.
/// </summary>
internal static class ByteReader
{
    /// <summary>The signed 32-bit value at offset.</summary>
    public static int aixk(byte[] data, int offset)
    {
        return data[offset] << 24 | data[offset + 1] << 16 | data[offset + 2] << 8 | data[offset + 3];
    }

    public static long ReadInt64(byte[] data, int offset)
    {
        return (long)(uint)aixk(data, offset) << 32 | (uint)aixk(data, offset + 4);
    }

    /// <summary>The offset and size pair at offset.</summary>
    public static ChunkReference oot(byte[] data, int offset)
    {
        return new ChunkReference(aixk(data, offset), aixk(data, offset + 4));
    }
}
