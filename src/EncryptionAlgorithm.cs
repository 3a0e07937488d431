/// <summary>
/// The cipher a PDF file is encrypted with: RC4 with 128-bit keys, or AES-128.
/// </summary>
internal enum EncryptionAlgorithm
{
    Rc4 = 0,
    Aes = 1,
}
