/*
 * Holds a certificate hash and an optional issuer-serial. It is built from raw hash bytes, or
 * parsed through FromObject from a sequence of one or two elements, and written back as a sequence
 * with the hash first.
 */
using System;

/// <summary>
/// An ESS certificate identifier: the SHA-1 hash of a certificate and, optionally, its issuer and
/// serial number.
/// </summary>
internal class PrimaryItem : Expression
{
	private readonly ByteSource certHash;

	private readonly Handle issuerSerial;

	public PrimaryItem(byte[] hash) : this(hash, null)
	{
	}

	public PrimaryItem(byte[] hash, Handle issuerSerial)
	{
		certHash = new CellRefHandle(hash);
		this.issuerSerial = issuerSerial;
	}

	private PrimaryItem(ArgumentList seq)
	{
		// Only the hash, or the hash then an issuer-serial, is accepted; an empty or three-element
		// sequence throws.
		if (seq.GetCount() < 1 || seq.GetCount() > 2)
		{
			throw new ArgumentException("Bad sequence size: " + seq.GetCount());
		}
		certHash = ByteSource.GetInstance(seq[0]);
		if (seq.GetCount() > 1)
		{
			issuerSerial = Handle.GetInstance(seq[1]);
		}
	}

	public static PrimaryItem FromObject(object obj)
	{
		// Null passes through as null, and an existing instance is returned as it is.
		if (obj == null || obj is PrimaryItem)
		{
			return (PrimaryItem)obj;
		}
		if (obj is ArgumentList)
		{
			return new PrimaryItem((ArgumentList)obj);
		}
		throw new ArgumentException("unknown object in 'EssCertID' factory : " + obj.GetType().Name + ".");
	}

	public byte[] GetCertHash()
	{
		return certHash.GetOctets();
	}

	public Handle GetIssuerSerial()
	{
		return issuerSerial;
	}

	public override Node2 ToAsn1Object()
	{
		// Leaving out a null issuer-serial yields the one-element form that the private
		// constructor reads back.
		return issuerSerial == null ? new NodeWrapper(certHash) : new NodeWrapper(certHash, issuerSerial);
	}
}
