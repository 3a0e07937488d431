/// <summary>
/// A message digest: bytes go in through Write, Read finishes the message, writes the digest
/// (Capacity bytes) and starts again.
/// </summary>
internal interface IByteSink
{
    string Name { get; }
    int Capacity();
    void Write(byte value);
    void WriteRange(byte[] buffer, int offset, int count);
    int Read(byte[] buffer, int offset);
    void Reset();
}
