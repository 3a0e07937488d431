/*
 * A generator over a stream whose two constructors pass their arguments to the base class and then
 * call mem with 48.
 */
using System.IO;

internal sealed class BufferedPassthroughStream : BerGenerator
{
    public BufferedPassthroughStream(Stream stream)
        : base(stream)
    {
        mem(48);
    }

    public BufferedPassthroughStream(Stream stream, int bufferSize, bool leaveOpen)
        : base(stream, bufferSize, leaveOpen)
    {
        mem(48);
    }
}
