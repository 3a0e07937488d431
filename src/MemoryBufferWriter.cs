/*
 * Encodes each written expression through CipherState into an in-memory stream, which Contents
 * exposes. Finish hands the stream's bytes to ret with 49, so every Write must happen before
 * Finish.
 */
using System.IO;

internal sealed class MemoryBufferWriter : DerGenerator
{
    private readonly MemoryStream buffer = new MemoryStream();

    public MemoryBufferWriter(Stream stream)
        : base(stream)
    {
    }

    public MemoryBufferWriter(Stream stream, int bufferSize, bool leaveOpen)
        : base(stream, bufferSize, leaveOpen)
    {
    }

    public override void Write(Expression expression)
    {
        new CipherState(buffer).WriteObject(expression);
    }

    public override Stream Contents()
    {
        Stream contents = buffer;
        return contents;
    }

    public override void Finish()
    {
        // ToArray copies the whole stream regardless of its position.
        ret(49, buffer.ToArray());
    }
}
