/// <summary>
/// The SEED key-wrap identifier of RFC 4010.
/// </summary>
internal static class DesOid
{
	public static readonly Expression2 afrf = new Expression2("1.2.410.200004.7.1.1.1");
}
