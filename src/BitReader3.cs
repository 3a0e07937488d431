/*
 * Reads bits least significant first from a byte window given to SetInput, refilling a 32-bit
 * buffer two bytes at a time, and copies whole bytes out once aligned. ReadBits is PeekBits then
 * SkipBits, and ReadBytes drains whole buffered bytes before copying from the window. Each refill
 * takes a byte pair, so SetInput and ReadBytes move any odd byte into the buffer to keep the
 * window length even.
 */
using System;

internal sealed class BitReader3
{
    private byte[] window;
    private int windowStart;
    private int windowEnd;
    private uint bitBuffer;
    private int bitCount;
    public BitReader3()
    {
    }

    /// <summary>
    /// Refills at most once per call. With 3 bits held and count 12, one pair raises the count to
    /// 19 bits and the low 12 are returned. Returns -1 if bits are still short and the window is
    /// empty.
    /// </summary>
    public int PeekBits(int count)
    {
        if (bitCount < count)
        {
            if (windowStart == windowEnd)
            {
                return -1;
            }

            bitBuffer |= ((uint)(window[windowStart++] & 255) | (uint)((window[windowStart++] & 255) << 8)) << bitCount;
            bitCount += 16;
        }

        return (int)((long)((ulong)bitBuffer) & (1 << count) - 1);
    }

    /// <summary>
    /// Unchecked: count must not exceed AvailableBits. ReadBits ensures this by skipping only after
    /// a successful peek.
    /// </summary>
    public void SkipBits(int count)
    {
        bitBuffer >>= count;
        bitCount -= count;
    }

    public int ReadBits(int count)
    {
        int bits = PeekBits(count);
        if (bits >= 0)
        {
            SkipBits(count);
        }

        return bits;
    }

    public int AvailableBits()
    {
        return bitCount;
    }

    public int BytesRemaining()
    {
        return windowEnd - windowStart + (bitCount >> 3);
    }

    public void AlignToByte()
    {
        // Drops the partial byte, so 13 buffered bits become 8.
        bitBuffer >>= (bitCount & 7);
        bitCount &= -8;
    }

    public bool IsAtEnd()
    {
        return windowStart == windowEnd;
    }

    public int ReadBytes(byte[] output, int offset, int length)
    {
        if (length < 0)
        {
            throw new ArgumentOutOfRangeException(StringTable.GetString2(1268178370));
        }

        // Buffered bits must be byte aligned, so call AlignToByte first.
        if ((bitCount & 7) != 0)
        {
            throw new InvalidOperationException(StringTable.GetString2(1268178367));
        }

        int count = 0;
        while (bitCount > 0 && length > 0)
        {
            output[offset++] = (byte)bitBuffer;
            bitBuffer >>= 8;
            bitCount -= 8;
            length--;
            count++;
        }

        if (length == 0)
        {
            return count;
        }

        // The copy is clamped to the window, so fewer than length bytes may be returned.
        int available = windowEnd - windowStart;
        if (length > available)
        {
            length = available;
        }

        Array.Copy(window, windowStart, output, offset, length);
        windowStart += length;
        if ((windowStart - windowEnd & 1) != 0)
        {
            bitBuffer = window[windowStart++] & 255u;
            bitCount = 8;
        }

        return count + length;
    }

    public void Reset()
    {
        bitBuffer = 0u;
        windowStart = (windowEnd = (bitCount = 0));
    }

    public void SetInput(byte[] input, int offset, int count)
    {
        if (input == null)
        {
            throw new ArgumentNullException(StringTable.GetString2(1268178321));
        }

        if (offset < 0)
        {
            throw new ArgumentOutOfRangeException(StringTable.GetString2(1268178318), StringTable.GetString2(1268178299));
        }

        if (count < 0)
        {
            throw new ArgumentOutOfRangeException(StringTable.GetString2(1268178274), StringTable.GetString2(1268178299));
        }

        // Unread window bytes block new input. Buffered bits are kept, and an odd first byte is
        // stacked above them.
        if (windowStart < windowEnd)
        {
            throw new InvalidOperationException(StringTable.GetString2(1268181784));
        }

        int end = offset + count;
        if (offset > end || end > input.Length)
        {
            throw new ArgumentOutOfRangeException(StringTable.GetString2(1268178271));
        }

        if ((count & 1) != 0)
        {
            bitBuffer |= (input[offset++] & 255u) << bitCount;
            bitCount += 8;
        }

        window = input;
        windowStart = offset;
        windowEnd = end;
    }
}
