using System;

/// <summary>
/// One certificate of an OCSP request (RFC 6960, 4.1.1): its CertID and, under an explicit [0],
/// the extensions for this certificate.
/// </summary>
internal sealed class SourceHandle2 : Expression
{
	private readonly CertIdentifier reqCert;

	private readonly ExtensionData singleRequestExtensions;

	public SourceHandle2(CertIdentifier reqCert, ExtensionData singleRequestExtensions)
	{
		this.reqCert = reqCert;
		this.singleRequestExtensions = singleRequestExtensions;
	}

	public static SourceHandle2 GetInstance(object obj)
	{
		if (obj == null || obj is SourceHandle2)
		{
			return (SourceHandle2)obj;
		}
		ArgumentList seq = ArgumentList.GetInstance(obj);
		ExtensionData extensions = seq.GetCount() > 1 ? ExtensionData.Wrap(ExternalRef.GetInstance(seq[1]), true) : null;
		return new SourceHandle2(CertIdentifier.GetInstance(seq[0]), extensions);
	}

	/// <summary>
	/// The certificate's CertID.
	/// </summary>
	public CertIdentifier jqk()
	{
		return reqCert;
	}

	/// <summary>
	/// The extensions for this certificate, or null.
	/// </summary>
	public ExtensionData ahxx()
	{
		return singleRequestExtensions;
	}

	public override Node2 ToAsn1Object()
	{
		NodeCollection2 v = new NodeCollection2(reqCert);
		if (singleRequestExtensions != null)
		{
			v.Add(new Descriptor(true, 0, singleRequestExtensions));
		}
		return new NodeWrapper(v);
	}
}
