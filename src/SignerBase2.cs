/// <summary>
/// An X.509 object that carries extensions: a certificate, a revocation list or one of its
/// entries, or an OCSP message. The extensions may be absent.
/// </summary>
internal abstract class SignerBase2
{
	protected abstract ExtensionData GetSettingsCore();

	/// <summary>
	/// The octet string that holds the value of the extension with that identifier, or null.
	/// </summary>
	public virtual ByteSource __nac78a6e34e46d002ebd92d2e(Expression2 oid)
	{
		ExtensionData extensions = GetSettingsCore();
		if (extensions != null)
		{
			X509Extension extension = extensions.pin(oid);
			if (extension != null)
			{
				return extension.aifn();
			}
		}
		return null;
	}
}
