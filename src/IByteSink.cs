/// <summary>
/// A message digest: bytes go in through Write, Read finishes the message, writes the digest
/// (Capacity bytes) and starts again. GetByteLength is the length of the blocks it compresses.
/// </summary>
internal interface IByteSink
{
    string Name { get; }
    int Capacity();
    int GetByteLength();
    void Write(byte value);
    void WriteRange(byte[] buffer, int offset, int count);
    int Read(byte[] buffer, int offset);
    void Reset();
}
