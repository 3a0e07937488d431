/// <summary>
/// Reads an extension's value: the ASN.1 object that its octet string holds.
/// </summary>
internal static class ByteConverter3
{
	public static Node2 urm(ByteSource extensionValue)
	{
		return Node2.FromBytes(extensionValue.GetOctets());
	}
}
