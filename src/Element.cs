/// <summary>
/// Parameters that initialise a cipher, digest or signer: a key, a key with its IV, a key with a
/// random source, a public or private key.
/// </summary>
internal interface Element
{
}
