/*
 * Holds the two optional sets of an OriginatorInfo and converts it from and to its ASN.1 sequence.
 * The private constructor reads each sequence element as a tagged object, sending tag 0 to the
 * certificates and tag 1 to the revocation lists. icz and FromTagged lead to that constructor.
 * ToAsn1Object writes back only the sets that are present, in tag order.
 */
using System;

/// <summary>
/// A CMS OriginatorInfo: the originator's certificates under [0] and revocation lists under [1],
/// each an implicitly tagged set and each optional.
/// </summary>
internal class HeaderSignature : Expression
{
	private readonly Annotation certs;

	private readonly Annotation crls;

	public HeaderSignature(Annotation certs, Annotation crls)
	{
		this.certs = certs;
		this.crls = crls;
	}

	private HeaderSignature(ArgumentList seq)
	{
		foreach (Expression item in seq)
		{
			ExternalRef tagged = (ExternalRef)item;
			switch (tagged.GetTagNo())
			{
				case 0:
					// false means implicit tagging: the context tag stands in place of the SET
					// tag.
					certs = Annotation.CreateSet(tagged, false);
					break;
				case 1:
					crls = Annotation.CreateSet(tagged, false);
					break;
				default:
					throw new ArgumentException("Bad tag in OriginatorInfo: " + tagged.GetTagNo());
			}
		}
	}

	public static HeaderSignature FromTagged(ExternalRef obj, bool explicitly)
	{
		return icz(ArgumentList.GetInstance(obj, explicitly));
	}

	public static HeaderSignature icz(object obj)
	{
		if (obj == null || obj is HeaderSignature)
		{
			return (HeaderSignature)obj;
		}
		return new HeaderSignature(ArgumentList.GetInstance(obj));
	}

	public Annotation GetCertificates()
	{
		return certs;
	}

	public Annotation GetCrls()
	{
		return crls;
	}

	public override Node2 ToAsn1Object()
	{
		NodeCollection2 items = new NodeCollection2();
		if (certs != null)
		{
			items.Add(new Descriptor(false, 0, certs));
		}
		if (crls != null)
		{
			items.Add(new Descriptor(false, 1, crls));
		}
		return new NodeWrapper(items);
	}
}
