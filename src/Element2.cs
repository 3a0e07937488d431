/// <summary>
/// Base of the OpenPGP packets (RFC 4880, section 4).
/// </summary>
internal abstract class Element2
{
}
