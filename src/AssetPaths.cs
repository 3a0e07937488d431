/// <summary>
/// Builds a fixed tree of asset path expressions when the type loads: a root, three folders formed
/// by appending table strings to the root's text, and one deeper level under each folder.
/// </summary>
internal sealed class AssetPaths
{
	private AssetPaths()
	{
	}

	/// <summary>
	/// Static fields initialize in declaration order, so each later path can read the text of the
	/// path above it; moving Root below its users would leave them with a null parent.
	/// </summary>
	public static readonly Expression2 Root = new Expression2(StringTable.GetString2(1267925993));
	public static readonly Expression2 Images = new Expression2(Root?.ToString() + StringTable.GetString2(1267937808));
	public static readonly Expression2 Styles = new Expression2(Root?.ToString() + StringTable.GetString2(1267937869));
	public static readonly Expression2 Scripts = new Expression2(Root?.ToString() + StringTable.GetString2(1267929475));
	public static readonly Expression2 ImageAssets = new Expression2(Images?.ToString() + StringTable.GetString2(1267937869));
	public static readonly Expression2 ScriptAssets = new Expression2(Scripts?.ToString() + StringTable.GetString2(1267937869));
	public static readonly Expression2 StyleAssets = new Expression2(Styles?.ToString() + StringTable.GetString2(1267937869));
}
