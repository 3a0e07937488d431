/// <summary>
/// Defines eleven named keys as a closed set, since the private constructor leaves these static
/// instances as the only ones the shown code creates. Kind00 alone is derived from another
/// identifier, by appending a string-table suffix to the extended key usage identifier; the other
/// ten take their whole name from a single string-table entry.
/// </summary>
internal sealed class ResourceKey : Expression2
{
	private ResourceKey(string name) : base(name)
	{
	}
	public static readonly ResourceKey Kind00 = new ResourceKey(ExtensionData.ExtendedKeyUsage.GetId() + StringTable.GetString2(1267968192));
	public static readonly ResourceKey Kind01 = new ResourceKey(StringTable.GetString2(1267968191));
	public static readonly ResourceKey Kind02 = new ResourceKey(StringTable.GetString2(1267968167));
	public static readonly ResourceKey Kind03 = new ResourceKey(StringTable.GetString2(1267968143));
	public static readonly ResourceKey Kind04 = new ResourceKey(StringTable.GetString2(1267968119));
	public static readonly ResourceKey Kind05 = new ResourceKey(StringTable.GetString2(1267968095));
	public static readonly ResourceKey Kind06 = new ResourceKey(StringTable.GetString2(1267968071));
	public static readonly ResourceKey Kind07 = new ResourceKey(StringTable.GetString2(1267968047));
	public static readonly ResourceKey Kind08 = new ResourceKey(StringTable.GetString2(1267968023));
	public static readonly ResourceKey Kind09 = new ResourceKey(StringTable.GetString2(1267968511));
	public static readonly ResourceKey Kind10 = new ResourceKey(StringTable.GetString2(1267968487));
}
