/// <summary>
/// The content types of CMS (RFC 5652, RFC 3274) that the generators write.
/// </summary>
internal static class ContentTypes
{
	public static readonly Expression2 Data = new Expression2("1.2.840.113549.1.7.1");

	public static readonly Expression2 CompressedData = new Expression2("1.2.840.113549.1.9.16.1.9");
}
