/// <summary>
/// The OIW identifier of SHA-1 (1.3.14.3.2.26), the digest OID that the other tables lack.
/// </summary>
internal static class DigestOids
{
	public static readonly Expression2 Identifier = new Expression2("1.3.14.3.2.26");
}
