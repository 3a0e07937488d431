/*
 * Computes the Adler-32 checksum. The state packs two sums into one uint: the sum of the bytes in
 * the low 16 bits, and the sum of those running sums in the high 16 bits, both kept modulo 65521.
 * Reset returns the state to 1, the Write overloads fold in one byte or a range, and Value reads
 * the packed result. adfh loads an outside value into the same state before writing, so it
 * replaces any sum already built up on the instance.
 */
using System;

internal sealed class Adler32 : IBufferWriter2
{
    private uint checksum;

    public Adler32()
    {
        Reset();
    }

    private static readonly uint Modulus = 65521u;

    public void Reset()
    {
        checksum = 1u;
    }

    public void Write(int value)
    {
        uint low = checksum & 65535u;
        uint high = checksum >> 16;
        // Only the low 8 bits of value count. From a fresh state, writing 97 gives low 98 and high
        // 98, so the checksum becomes 0x00620062.
        low = (uint)(((long)(ulong)low + (value & 255)) % (long)(ulong)Modulus);
        high = (low + high) % Modulus;
        checksum = (high << 16) + low;
    }

    public void Write(byte[] buffer)
    {
        Write(buffer, 0, buffer.Length);
    }

    public void Write(byte[] buffer, int offset, int count)
    {
        uint low, high;
        int chunk;
        bool noBuffer = buffer == null;
        if (noBuffer) {
            throw new ArgumentNullException(StringTable.GetString2(1268171518));
        }

        bool outOfRange = offset < 0 || count < 0 || offset + count > buffer.Length;
        if (outOfRange) {
            throw new ArgumentOutOfRangeException();
        }

        low = checksum & 65535u;
        high = checksum >> 16;
        while (count > 0) {
            // The sums are reduced only once every 3800 bytes. This keeps high inside a uint: low
            // stays under about 1.04 million and high under about 3.93 billion before the modulo
            // runs.
            chunk = 3800;
            bool limitChunk = chunk > count;
            if (limitChunk) {
                chunk = count;
            }

            count -= chunk;
            while (--chunk >= 0) {
                low += buffer[offset++] & 255u;
                high += low;
            }

            low %= Modulus;
            high %= Modulus;
        }

        checksum = (high << 16) | low;
    }

    /// <summary>
    /// Continues the Adler-32 value adler over length bytes of buffer from index and returns the
    /// new value; a null buffer gives the starting value 1.
    /// </summary>
    internal long adfh(long adler, byte[] buffer, int index, int length)
    {
        if (buffer == null)
        {
            return 1L;
        }
        checksum = (uint)adler;
        Write(buffer, index, length);
        return Value;
    }

    public long Value
    {
        get
        {
            long value = checksum;
            return value;
        }
    }
}
