/// <summary>
/// Transforms single bytes or buffer ranges into an output buffer, and takes a flag with an
/// element.
/// </summary>
internal interface IByteCodec {
    void ApplyFlag(bool flag, Element element);
    byte TransformByte(byte value);
    void TransformBlock(byte[] input, int inputOffset, int count, byte[] output, int outputOffset);
}
