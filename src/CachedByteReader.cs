/*
 * Serves single-byte reads from an IBitReader through one refillable window, while bulk reads,
 * Length and ClearCache pass straight to the wrapped reader. ReadBits refills the window from the
 * requested position whenever that position lies outside it, and Dispose only clears the window
 * and the source's cache.
 */
using System;

internal sealed class CachedByteReader : IBitReader, IDisposable
{
    public CachedByteReader(IBitReader source)
    {
        this.bufferStart = -1L;
        this.bufferEnd = -1L;
        this.source = source;
        // The window is a quarter of the source length, clamped to 1..4096: a length of 1000 gives
        // 250, 100000 gives 4096 and 0 gives 1.
        this.buffer = new byte[(int)Math.Min(Math.Max(source.Length / 4L, 1L), 4096L)];
        this.bufferStart = -1L;
        this.bufferEnd = -1L;
    }
    public int ReadBits(long position)
    {
        // The window spans bufferStart..bufferEnd inclusive; with both at -1, as after
        // construction or ClearCache, every non-negative position misses and triggers a refill.
        bool flag = position < this.bufferStart || position > this.bufferEnd;
        if (flag)
        {
            int num = this.source.ReadBitsInto(position, this.buffer, 0, this.buffer.Length);
            bool flag2 = num == -1;
            if (flag2)
            {
                return -1;
            }
            this.bufferStart = position;
            this.bufferEnd = position + (long)num - 1L;
        }
        int num2 = (int)(position - this.bufferStart);
        return 255 & (int)this.buffer[num2];
    }
    public int ReadBitsInto(long position, byte[] target, int offset, int count)
    {
        int result = this.source.ReadBitsInto(position, target, offset, count);
        return result;
    }
    public long Length
    {
        get
        {
            long result = this.source.Length;
            return result;
        }
    }
    public void ClearCache()
    {
        this.source.ClearCache();
        this.bufferStart = -1L;
        this.bufferEnd = -1L;
    }
    public void Dispose()
    {
        this.ClearCache();
    }
    private readonly IBitReader source;
    private readonly byte[] buffer;
    private long bufferStart;
    private long bufferEnd;
}
