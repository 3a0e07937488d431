/// <summary>
/// Byte sink that appends data or writes it at a given long position.
/// </summary>
internal interface IStreamSink {
    void WriteBytes(byte[] data);
    void WriteBytesAt(long position, byte[] data);
}
