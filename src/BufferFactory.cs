/// <summary>
/// Allocates the working buffers of JPEG compression.
/// </summary>
internal static class BufferFactory
{
    /// <summary>A sample buffer of rows rows of width samples each.</summary>
    internal static byte[][] ajpz(int width, int rows)
    {
        byte[][] buffer = new byte[rows][];
        for (int i = 0; i < rows; i++)
        {
            buffer[i] = new byte[width];
        }
        return buffer;
    }

    /// <summary>A whole-image coefficient array of height rows of width blocks.</summary>
    internal static WholeImageArray<Coefficient> ajpy(int width, int height)
    {
        return new WholeImageArray<Coefficient>(width, height);
    }
}
