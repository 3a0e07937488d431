using System;
using System.Collections;

/// <summary>
/// The signed part of an X.509 revocation list: an optional version, the signature algorithm,
/// the issuer, this and (optionally) the next update, the revoked certificates' entries, and the
/// list's extensions under [0].
/// </summary>
internal class Relation : Expression
{
	private readonly ArgumentList seq;

	private readonly CountValue version;

	private readonly AlgorithmParameters signature;

	private readonly NameReference2 issuer;

	private readonly AttributeSet thisUpdate;

	private readonly AttributeSet nextUpdate;

	private readonly ArgumentList revokedCertificates;

	private readonly ExtensionData crlExtensions;

	private Relation(ArgumentList seq)
	{
		if (seq.GetCount() < 3 || seq.GetCount() > 7)
		{
			throw new ArgumentException("Bad sequence size: " + seq.GetCount());
		}
		this.seq = seq;
		int i = 0;
		version = seq[0] is CountValue ? (CountValue)seq[i++] : new CountValue(0);
		signature = AlgorithmParameters.GetInstance(seq[i++]);
		issuer = NameReference2.GetInstance(seq[i++]);
		thisUpdate = AttributeSet.tpv(seq[i++]);
		if (i < seq.GetCount() && (seq[i] is UtcTimeValue || seq[i] is GeneralizedTimeValue || seq[i] is AttributeSet))
		{
			nextUpdate = AttributeSet.tpv(seq[i++]);
		}
		if (i < seq.GetCount() && !(seq[i] is ExternalRef))
		{
			revokedCertificates = ArgumentList.GetInstance(seq[i++]);
		}
		if (i < seq.GetCount() && seq[i] is ExternalRef)
		{
			crlExtensions = ExtensionData.Wrap((ExternalRef)seq[i], true);
		}
	}

	public static Relation FromObject(object obj)
	{
		if (obj == null || obj is Relation)
		{
			return (Relation)obj;
		}
		return new Relation(ArgumentList.GetInstance(obj));
	}

	/// <summary>
	/// The version number: 1 when the version is left out, 2 for version value 1.
	/// </summary>
	public int GetCount()
	{
		return version.GetValue().xkv() + 1;
	}

	public AlgorithmParameters GetSignature()
	{
		return signature;
	}

	public NameReference2 GetHeader()
	{
		return issuer;
	}

	public AttributeSet GetFooter()
	{
		return thisUpdate;
	}

	public AttributeSet GetSummary()
	{
		return nextUpdate;
	}

	/// <summary>
	/// The entries of the revoked certificates; none when the list is empty.
	/// </summary>
	public SourceHandle[] GetColumns()
	{
		if (revokedCertificates == null)
		{
			return new SourceHandle[0];
		}
		SourceHandle[] entries = new SourceHandle[revokedCertificates.GetCount()];
		for (int i = 0; i < entries.Length; i++)
		{
			entries[i] = new SourceHandle(ArgumentList.GetInstance(revokedCertificates[i]));
		}
		return entries;
	}

	public IEnumerable GetRows()
	{
		return GetColumns();
	}

	public ExtensionData GetExtensions()
	{
		return crlExtensions;
	}

	public override Node2 ToAsn1Object()
	{
		return seq;
	}
}
