/// <summary>
/// Reads the structure that an extension's value holds.
/// </summary>
internal static class X509ExtensionUtilities
{
	public static Node2 urm(ByteSource extensionValue)
	{
		return Node2.FromBytes(extensionValue.GetOctets());
	}
}
