/// <summary>
/// The bit buffer of BitOutputBuffer under the names DeflateEncoder writes with: xno(value,
/// count) writes bits (low bit first, as DEFLATE packs them), xno() pads the pending bits to a
/// byte, xnq a 16-bit little-endian value, akoo raw bytes.
/// </summary>
internal class BoundedBuffer : BitOutputBuffer
{
    public BoundedBuffer(int bufferSize)
        : base(bufferSize)
    {
    }

    public void xno(int value, int count)
    {
        WriteBits(value, count);
    }

    public void xno()
    {
        FlushBits();
    }

    public void xnq(int value)
    {
        WriteInt16LittleEndian(value);
    }

    public void akoo(byte[] block, int offset, int length)
    {
        WriteBytes(block, offset, length);
    }
}
