/// <summary>
/// Object identifiers of ANSI X9.62 that the other tables lack.
/// </summary>
internal static class Encryptions
{
	/// <summary>
	/// ecdsa-with-SHA2 (1.2.840.10045.4.3): ECDSA with a SHA-2 digest that its parameters name.
	/// </summary>
	public static readonly Expression2 afxj = new Expression2("1.2.840.10045.4.3");
}
