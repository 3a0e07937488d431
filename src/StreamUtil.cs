using System.IO;

/// <summary>
/// Stream helpers: copying a whole stream and reading until a buffer is full.
/// </summary>
internal static class StreamUtil
{
    private const int BufferSize = 4096;

    /// <summary>
    /// Copies everything from input to output, up to the end of input.
    /// </summary>
    public static void PipeAll(Stream input, Stream output)
    {
        byte[] buffer = new byte[BufferSize];
        int count;
        while ((count = input.Read(buffer, 0, buffer.Length)) > 0)
        {
            output.Write(buffer, 0, count);
        }
    }

    /// <summary>
    /// Reads until len bytes are read or input ends; returns the number read.
    /// </summary>
    public static int ReadFully(Stream input, byte[] buffer, int offset, int length)
    {
        int total = 0;
        while (total < length)
        {
            int count = input.Read(buffer, offset + total, length - total);
            if (count < 1)
            {
                break;
            }
            total += count;
        }
        return total;
    }
}
