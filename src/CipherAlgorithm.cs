/// <summary>
/// The symmetric algorithms of OpenPGP (RFC 4880, 9.2).
/// </summary>
internal enum CipherAlgorithm : int
{
    Null = 0,
    Idea = 1,
    TripleDes = 2,
    Cast5 = 3,
    Blowfish = 4,
    Safer = 5,
    Des = 6,
    Aes128 = 7,
    Aes192 = 8,
    Aes256 = 9,
    Twofish = 10,
}
