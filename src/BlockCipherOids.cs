/// <summary>
/// The Camellia key-wrap identifiers of RFC 3657 for 128, 192 and 256-bit keys.
/// </summary>
internal static class BlockCipherOids
{
	public static readonly Expression2 abpt = new Expression2("1.2.392.200011.61.1.1.3.2");

	public static readonly Expression2 abpu = new Expression2("1.2.392.200011.61.1.1.3.3");

	public static readonly Expression2 abpv = new Expression2("1.2.392.200011.61.1.1.3.4");
}
