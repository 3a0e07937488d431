/// <summary>
/// A cipher that buffers its input: ProcessBytes returns what is ready so far, FinishBytes the
/// rest. The methods are those of ByteTransform, which implements it.
/// </summary>
internal interface BufferBase
{
    string ReadText();
    int GetBlockSize();
    void Initialize(bool forEncryption, Element element);
    int GetOutputSize(int length);
    int GetInputSize(int length);
    byte[] ProcessByte(byte value);
    int ProcessByte(byte value, byte[] output, int outputOffset);
    byte[] ProcessBytes(byte[] input);
    byte[] ProcessBytes(byte[] input, int offset, int count);
    int ProcessBytes(byte[] input, byte[] output, int outputOffset);
    int ProcessBytes(byte[] input, int offset, int count, byte[] output, int outputOffset);
    byte[] FinishBytes();
    byte[] FinishBytes(byte[] input);
    byte[] FinishBytes(byte[] input, int offset, int count);
    int ProcessFinalBlock(byte[] output, int outputOffset);
    int FinishBytes(byte[] input, byte[] output, int outputOffset);
    int FinishBytes(byte[] input, int offset, int count, byte[] output, int outputOffset);
    void Reset();
}
