/// <summary>
/// One X.509 extension's criticality and value; the value is the DER encoding of the extension's
/// own structure, kept in an octet string.
/// </summary>
internal class X509Extension
{
	private readonly bool critical;

	private readonly ByteSource value;

	public X509Extension(bool critical, ByteSource value)
	{
		this.critical = critical;
		this.value = value;
	}

	public bool lnj()
	{
		return critical;
	}

	public ByteSource aifn()
	{
		return value;
	}

	/// <summary>
	/// The extension's structure, parsed from its value.
	/// </summary>
	public static Node2 lnj(X509Extension extension)
	{
		return Node2.FromBytes(extension.aifn().GetOctets());
	}

	public override bool Equals(object obj)
	{
		X509Extension that = obj as X509Extension;
		return that != null && critical == that.critical && value.Equals(that.value);
	}

	public override int GetHashCode()
	{
		return critical ? value.GetHashCode() : ~value.GetHashCode();
	}
}
