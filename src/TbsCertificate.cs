using System;

/// <summary>
/// The signed part of an X.509 certificate (RFC 5280, 4.1): the version under an explicit [0]
/// (1 when left out), the serial number, the signature algorithm, the issuer, the validity, the
/// subject, the subject's public key, the optional unique identifiers [1] and [2] and the
/// extensions under an explicit [3].
/// </summary>
internal sealed class TbsCertificate : Expression
{
	private readonly ArgumentList seq;

	private readonly CountValue version;

	private readonly CountValue serialNumber;

	private readonly AlgorithmParameters signature;

	private readonly NameReference2 issuer;

	private readonly AttributeSet notBefore;

	private readonly AttributeSet notAfter;

	private readonly NameReference2 subject;

	private readonly ArgumentList subjectPublicKeyInfo;

	private readonly ExtensionData extensions;

	private TbsCertificate(ArgumentList seq)
	{
		this.seq = seq;
		int i = 0;
		if (seq[0] is ExternalRef)
		{
			version = CountValue.GetInstance((ExternalRef)seq[i++], true);
		}
		else
		{
			version = new CountValue(0);
		}
		serialNumber = CountValue.GetInstance(seq[i++]);
		signature = AlgorithmParameters.GetInstance(seq[i++]);
		issuer = NameReference2.GetInstance(seq[i++]);
		ArgumentList validity = ArgumentList.GetInstance(seq[i++]);
		notBefore = AttributeSet.tpv(validity[0]);
		notAfter = AttributeSet.tpv(validity[1]);
		subject = NameReference2.GetInstance(seq[i++]);
		subjectPublicKeyInfo = ArgumentList.GetInstance(seq[i++]);
		for (; i < seq.GetCount(); i++)
		{
			ExternalRef tagged = ExternalRef.GetInstance(seq[i]);
			if (tagged.GetTagNo() == 3)
			{
				extensions = ExtensionData.Wrap(tagged, true);
			}
		}
	}

	public static TbsCertificate wtv(object obj)
	{
		if (obj == null || obj is TbsCertificate)
		{
			return (TbsCertificate)obj;
		}
		return new TbsCertificate(ArgumentList.GetInstance(obj));
	}

	/// <summary>
	/// The version: 0 for v1, 2 for v3.
	/// </summary>
	public CountValue GetVersion()
	{
		return version;
	}

	/// <summary>
	/// The extensions, or null.
	/// </summary>
	public ExtensionData GetExtensions()
	{
		return extensions;
	}

	public CountValue GetSerialNumber()
	{
		return serialNumber;
	}

	/// <summary>
	/// The issuer.
	/// </summary>
	public NameReference2 aklh()
	{
		return issuer;
	}

	/// <summary>
	/// The subject.
	/// </summary>
	public NameReference2 akln()
	{
		return subject;
	}

	/// <summary>
	/// The SubjectPublicKeyInfo: the key's algorithm and the key as a bit string.
	/// </summary>
	public ArgumentList GetSubjectPublicKeyInfo()
	{
		return subjectPublicKeyInfo;
	}

	public override Node2 ToAsn1Object()
	{
		return seq;
	}
}
