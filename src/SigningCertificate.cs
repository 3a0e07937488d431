/// <summary>
/// A SigningCertificate attribute value (RFC 2634, 5.4): the ESSCertIDs of the signer's
/// certificate, here one, without policies.
/// </summary>
internal sealed class SigningCertificate : Expression
{
	private readonly EssCertId certId;

	public SigningCertificate(EssCertId certId)
	{
		this.certId = certId;
	}

	public override Node2 ToAsn1Object()
	{
		return new NodeWrapper(new NodeWrapper(certId));
	}
}
