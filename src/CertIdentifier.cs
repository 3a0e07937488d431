using System;

/// <summary>
/// An OCSP CertID (RFC 6960, 4.1.1): the digest algorithm, the digests of the issuer's name and
/// of its public key, and the certificate's serial number.
/// </summary>
internal sealed class CertIdentifier : Expression
{
	private readonly AlgorithmParameters hashAlgorithm;

	private readonly ByteSource issuerNameHash;

	private readonly ByteSource issuerKeyHash;

	private readonly CountValue serialNumber;

	public CertIdentifier(AlgorithmParameters hashAlgorithm, ByteSource issuerNameHash, ByteSource issuerKeyHash, CountValue serialNumber)
	{
		this.hashAlgorithm = hashAlgorithm;
		this.issuerNameHash = issuerNameHash;
		this.issuerKeyHash = issuerKeyHash;
		this.serialNumber = serialNumber;
	}

	public static CertIdentifier GetInstance(object obj)
	{
		if (obj == null || obj is CertIdentifier)
		{
			return (CertIdentifier)obj;
		}
		ArgumentList seq = ArgumentList.GetInstance(obj);
		if (seq.GetCount() != 4)
		{
			throw new ArgumentException("Bad sequence size: " + seq.GetCount());
		}
		return new CertIdentifier(AlgorithmParameters.GetInstance(seq[0]), ByteSource.GetInstance(seq[1]), ByteSource.GetInstance(seq[2]), CountValue.GetInstance(seq[3]));
	}

	public override Node2 ToAsn1Object()
	{
		return new NodeWrapper(hashAlgorithm, issuerNameHash, issuerKeyHash, serialNumber);
	}
}
