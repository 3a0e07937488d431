using System;

/// <summary>
/// An RFC 3161 time-stamp request (TimeStampReq, 2.4.1): version 1, the message imprint, then
/// optionally the policy asked for, a nonce, whether the TSA's certificate is wanted (false when
/// left out) and extensions under an implicit [0].
/// </summary>
internal sealed class TimeStampRequest
{
	private readonly SignedBlob messageImprint;

	private readonly Expression2 reqPolicy;

	private readonly CountValue nonce;

	private readonly bool certReq;

	private readonly ExtensionData extensions;

	public TimeStampRequest(byte[] encoded)
	{
		ArgumentList seq = ArgumentList.GetInstance(Node2.FromBytes(encoded));
		messageImprint = SignedBlob.FromObject(seq[1]);
		for (int i = 2; i < seq.GetCount(); i++)
		{
			Expression item = seq[i];
			if (item is Expression2)
			{
				reqPolicy = (Expression2)item;
			}
			else if (item is CountValue)
			{
				nonce = (CountValue)item;
			}
			else if (item is BooleanValue)
			{
				certReq = ((BooleanValue)item).IsTrue();
			}
			else if (item is ExternalRef && ((ExternalRef)item).GetTagNo() == 0)
			{
				extensions = ExtensionData.Wrap((ExternalRef)item, false);
			}
			else
			{
				throw new ArgumentException("unknown field in TimeStampReq");
			}
		}
	}

	/// <summary>
	/// The object identifier of the digest of the message imprint.
	/// </summary>
	public string ahfk()
	{
		return messageImprint.GetHeader().__n5cc03a4a7e5cb668b35e20a2().GetId();
	}

	/// <summary>
	/// The digest of the message imprint.
	/// </summary>
	public byte[] ahfl()
	{
		return messageImprint.GetPayload();
	}

	/// <summary>
	/// The nonce, or null.
	/// </summary>
	public BigNumber ahfm()
	{
		return nonce == null ? null : nonce.GetValue();
	}

	/// <summary>
	/// Whether the TSA's certificate is asked for.
	/// </summary>
	public bool ahfn()
	{
		return certReq;
	}

	/// <summary>
	/// The extensions, or null.
	/// </summary>
	public ExtensionData ahfo()
	{
		return extensions;
	}

	/// <summary>
	/// The object identifier of the policy asked for, or null.
	/// </summary>
	public string feq()
	{
		return reqPolicy == null ? null : reqPolicy.GetId();
	}
}
