/// <summary>
/// Byte source with two methods that fill a caller-supplied buffer.
/// </summary>
internal interface IStreamSource2 {
    void ReadBytes(byte[] buffer);
    void ReadBlock(byte[] buffer);
}
