/// <summary>
/// A DSA-style signer: Split signs a message digest, giving the pair (r, s); TryGetRange checks a
/// digest against such a pair.
/// </summary>
internal interface IBufferTransform
{
    string Name();
    void Configure(bool enabled, Element element);
    BigNumber[] Split(byte[] data);
    bool TryGetRange(byte[] data, BigNumber start, BigNumber end);
}
