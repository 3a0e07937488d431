/*
 * Holds a TSTInfo, either built from its parts or read from a sequence, and writes it back as a
 * sequence. Parsing takes the five required fields by position, then sorts the optional ones by
 * type. Tagged items go by tag number, a nested sequence is the accuracy, a boolean is the
 * ordering, and anything else is the nonce. ToAsn1Object writes them in the same order and skips
 * the null ones.
 */
using System;

/// <summary>
/// A TSTInfo (RFC 3161, 2.4.2), the content of a time-stamp token: version 1, the policy, the
/// message imprint, the serial number, the time, then optionally the accuracy, ordering (written
/// only when true), the nonce, the TSA's name under an explicit [0] and extensions under an
/// implicit [1].
/// </summary>
internal sealed class TstInfo : Expression
{
	private readonly CountValue version;

	private readonly Expression2 policy;

	private readonly SignedBlob messageImprint;

	private readonly CountValue serialNumber;

	private readonly GeneralizedTimeValue genTime;

	private readonly TimeStampAccuracy accuracy;

	private readonly BooleanValue ordering;

	private readonly CountValue nonce;

	private readonly Element3 tsa;

	private readonly ExtensionData extensions;

	public TstInfo(Expression2 policy, SignedBlob messageImprint, CountValue serialNumber, GeneralizedTimeValue genTime, TimeStampAccuracy accuracy, BooleanValue ordering, CountValue nonce, Element3 tsa, ExtensionData extensions)
	{
		// The built form always carries version 1; only the parsed form takes its version from the
		// input.
		version = new CountValue(1);
		this.policy = policy;
		this.messageImprint = messageImprint;
		this.serialNumber = serialNumber;
		this.genTime = genTime;
		this.accuracy = accuracy;
		this.ordering = ordering;
		this.nonce = nonce;
		this.tsa = tsa;
		this.extensions = extensions;
	}

	private TstInfo(ArgumentList seq)
	{
		version = CountValue.GetInstance(seq[0]);
		policy = Expression2.GetInstance(seq[1]);
		messageImprint = SignedBlob.FromObject(seq[2]);
		serialNumber = CountValue.GetInstance(seq[3]);
		genTime = GeneralizedTimeValue.GetInstance(seq[4]);
		for (int i = 5; i < seq.GetCount(); i++)
		{
			Expression item = seq[i];
			if (item is ExternalRef)
			{
				ExternalRef tagged = (ExternalRef)item;
				if (tagged.GetTagNo() == 0)
				{
					// Tag 0 is read as explicit and tag 1 as implicit, matching how ToAsn1Object
					// wraps them.
					tsa = Element3.fgw(tagged, true);
				}
				else if (tagged.GetTagNo() == 1)
				{
					extensions = ExtensionData.Wrap(tagged, false);
				}
				else
				{
					throw new ArgumentException("Unknown tag value " + tagged.GetTagNo());
				}
			}
			else if (item is ArgumentList)
			{
				accuracy = TimeStampAccuracy.GetInstance(item);
			}
			else if (item is BooleanValue)
			{
				ordering = (BooleanValue)item;
			}
			else
			{
				// Any remaining item that is not tagged, a sequence or a boolean is read as the
				// nonce.
				nonce = CountValue.GetInstance(item);
			}
		}
	}

	/// <summary>
	/// Returns null for null and the same instance for a TstInfo; anything else is read as a
	/// sequence.
	/// </summary>
	public static TstInfo GetInstance(object obj)
	{
		if (obj == null || obj is TstInfo)
		{
			return (TstInfo)obj;
		}
		return new TstInfo(ArgumentList.GetInstance(obj));
	}

	/// <summary>
	/// The DER encoding.
	/// </summary>
	public byte[] ttx()
	{
		return GetEncoded();
	}

	public override Node2 ToAsn1Object()
	{
		NodeCollection2 items = new NodeCollection2(version, policy, messageImprint, serialNumber, genTime);
		if (accuracy != null)
		{
			items.Add(accuracy);
		}
		// A false ordering is left out, so reading that encoding back gives a null ordering rather
		// than false.
		if (ordering != null && ordering.IsTrue())
		{
			items.Add(ordering);
		}
		if (nonce != null)
		{
			items.Add(nonce);
		}
		if (tsa != null)
		{
			items.Add(new Descriptor(true, 0, tsa));
		}
		if (extensions != null)
		{
			items.Add(new Descriptor(false, 1, extensions));
		}
		return new NodeWrapper(items);
	}
}
