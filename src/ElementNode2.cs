/// <summary>
/// A TLS CertificateRequest message (RFC 4346, 7.4.4): the kinds of client certificate the
/// server accepts (ClientCertificateType values) and the names of the authorities it trusts.
/// </summary>
internal sealed class ElementNode2
{
	internal readonly byte[] CertificateTypes;

	internal readonly NameReference2[] Authorities;

	public ElementNode2(byte[] certificateTypes, NameReference2[] authorities)
	{
		if (certificateTypes == null)
		{
			throw new System.ArgumentNullException("certificateTypes");
		}
		CertificateTypes = certificateTypes;
		Authorities = authorities ?? new NameReference2[0];
	}
}
