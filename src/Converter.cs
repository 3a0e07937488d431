using System;

/// <summary>
/// One certificate's status in an OCSP response (RFC 6960, 4.2.1): its CertID, the status (good
/// [0], revoked [1] or unknown [2]), this update, the next update under an explicit [0] and the
/// extensions under an explicit [1].
/// </summary>
internal sealed class Converter : Expression
{
	private readonly ArgumentList seq;

	private readonly CertIdentifier certID;

	private readonly ExternalRef certStatus;

	private readonly GeneralizedTimeValue thisUpdate;

	private readonly GeneralizedTimeValue nextUpdate;

	private readonly ExtensionData singleExtensions;

	private Converter(ArgumentList seq)
	{
		this.seq = seq;
		certID = CertIdentifier.GetInstance(seq[0]);
		certStatus = ExternalRef.GetInstance(seq[1]);
		thisUpdate = GeneralizedTimeValue.GetInstance(seq[2]);
		for (int i = 3; i < seq.GetCount(); i++)
		{
			ExternalRef tagged = ExternalRef.GetInstance(seq[i]);
			if (tagged.GetTagNo() == 0)
			{
				nextUpdate = GeneralizedTimeValue.GetInstance(tagged.GetObject());
			}
			else if (tagged.GetTagNo() == 1)
			{
				singleExtensions = ExtensionData.Wrap(tagged, true);
			}
		}
	}

	public static Converter jwz(object obj)
	{
		if (obj == null || obj is Converter)
		{
			return (Converter)obj;
		}
		return new Converter(ArgumentList.GetInstance(obj));
	}

	public override Node2 ToAsn1Object()
	{
		return seq;
	}
}
