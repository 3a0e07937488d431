/// <summary>
/// Extends ISigner with Encode, which turns a HashAlgorithm into bytes.
/// </summary>
internal interface SignerBase : ISigner
{
    byte[] Encode(HashAlgorithm algorithm);
}
