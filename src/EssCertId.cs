/// <summary>
/// An ESSCertID (RFC 2634, 5.4.1): the SHA-1 hash of a certificate (the issuer and serial that
/// may follow are left out).
/// </summary>
internal sealed class EssCertId : Expression
{
	private readonly byte[] certHash;

	public EssCertId(byte[] certHash)
	{
		this.certHash = (byte[])certHash.Clone();
	}

	public override Node2 ToAsn1Object()
	{
		return new NodeWrapper(new CellRefHandle(certHash));
	}
}
