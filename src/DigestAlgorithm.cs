/// <summary>
/// The hash algorithms of OpenPGP (RFC 4880, 9.4).
/// </summary>
internal enum DigestAlgorithm : int
{
    /// <summary>
    /// Numbering starts at 1, so default(DigestAlgorithm) matches no member.
    /// </summary>
    MD5 = 1,
    Sha1 = 2,
    RipeMD160 = 3,
    DoubleSha = 4,
    MD2 = 5,
    Tiger192 = 6,
    Haval5pass160 = 7,
    Sha256 = 8,
    Sha384 = 9,
    Sha512 = 10,
    Sha224 = 11,
}
