using System;

/// <summary>
/// An X.509 certificate revocation list (RFC 5280, 5.1): its signed part (a Relation), the
/// signature algorithm and the signature.
/// </summary>
internal sealed class X509Crl
{
	private readonly ArgumentList crl;

	private readonly Relation tbsCertList;

	public X509Crl(ArgumentList crl)
	{
		if (crl.GetCount() != 3)
		{
			throw new ArgumentException("sequence wrong size for CertificateList");
		}
		this.crl = crl;
		tbsCertList = Relation.FromObject(crl[0]);
		AlgorithmParameters.GetInstance(crl[1]);
		ByteBlock.GetInstance(crl[2]);
	}

	/// <summary>
	/// The DER encoding of the signed part.
	/// </summary>
	public byte[] __n5bf5d1aafe1891513ab0cb35()
	{
		return tbsCertList.GetEncoded();
	}

	/// <summary>
	/// The DER encoding of the whole list.
	/// </summary>
	public byte[] GetEncoded()
	{
		return crl.GetEncoded();
	}
}
