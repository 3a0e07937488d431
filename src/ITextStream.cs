/// <summary>
/// A block padding: ReadBytes pads a block from an offset on and returns the count of pad bytes,
/// ReadBuffer reads that count back from a padded block.
/// </summary>
internal interface ITextStream
{
    void SetSource(EncryptionContext context);
    string ReadText { get; }
    int ReadBytes(byte[] buffer, int count);
    int ReadBuffer(byte[] buffer);
}
