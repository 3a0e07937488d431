/// <summary>
/// A block transform (a block cipher's shape): Activate takes the direction and the key,
/// CopyBytes turns one block of input into one block of output and returns the block size.
/// </summary>
internal interface IByteTransform
{
    void Activate(bool enabled, Element element);

    string DisplayName { get; }

    bool CanReuse { get; }

    int GetBlockSize();

    int CopyBytes(byte[] input, int inputOffset, byte[] output, int outputOffset);

    void Reset();
}
