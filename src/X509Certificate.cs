using System;

/// <summary>
/// An X.509 certificate (RFC 5280, 4.1): its signed part, the signature algorithm and the
/// signature, read from the DER encoding.
/// </summary>
internal sealed class X509Certificate
{
	private readonly ArgumentList certificate;

	private readonly TbsCertificate tbsCertificate;

	public X509Certificate(ArgumentList certificate)
	{
		if (certificate.GetCount() != 3)
		{
			throw new ArgumentException("sequence wrong size for a certificate");
		}
		this.certificate = certificate;
		tbsCertificate = TbsCertificate.wtv(certificate[0]);
		AlgorithmParameters.GetInstance(certificate[1]);
		ByteBlock.GetInstance(certificate[2]);
	}

	public X509Certificate(byte[] encoded) : this(ArgumentList.GetInstance(Node2.FromBytes(encoded)))
	{
	}

	public TbsCertificate GetTbsCertificate()
	{
		return tbsCertificate;
	}

	/// <summary>
	/// The serial number.
	/// </summary>
	public BigNumber __n834b139c8c889c3ebc007639()
	{
		return tbsCertificate.GetSerialNumber().GetValue();
	}

	/// <summary>
	/// The subject's public key, as the SubjectPublicKeyInfo that carries it.
	/// </summary>
	public ArgumentList __n3728358e7f5a1ff096da86cf()
	{
		return tbsCertificate.GetSubjectPublicKeyInfo();
	}

	/// <summary>
	/// The DER encoding of the signed part.
	/// </summary>
	public byte[] __nb8307d91194a38fb54331a00()
	{
		return tbsCertificate.GetEncoded();
	}

	/// <summary>
	/// The DER encoding of the whole certificate.
	/// </summary>
	public byte[] __nb350063410ec169665f944ff()
	{
		return certificate.GetEncoded();
	}

	public override bool Equals(object obj)
	{
		X509Certificate other = obj as X509Certificate;
		return other != null && certificate.Equals(other.certificate);
	}

	public override int GetHashCode()
	{
		return certificate.GetHashCode();
	}
}
