using System;

/// <summary>
/// The parameters of RSASSA-PSS (RFC 4055, 3.1): the digest under [0] (SHA-1 when left out), then
/// the mask generation function [1], the salt length [2] and the trailer field [3].
/// </summary>
internal sealed class KeyWrapper : Expression
{
	private readonly ArgumentList seq;

	private readonly AlgorithmParameters hashAlgorithm = new AlgorithmParameters(DigestOids.Identifier, DescriptorDefaults.Empty2);

	private KeyWrapper(ArgumentList seq)
	{
		this.seq = seq;
		foreach (object element in seq)
		{
			ExternalRef tagged = ExternalRef.GetInstance(element);
			if (tagged.GetTagNo() == 0)
			{
				hashAlgorithm = AlgorithmParameters.GetInstance(tagged, true);
			}
		}
	}

	public static KeyWrapper olm(object obj)
	{
		if (obj == null || obj is KeyWrapper)
		{
			return (KeyWrapper)obj;
		}
		return new KeyWrapper(ArgumentList.GetInstance(obj));
	}

	/// <summary>
	/// The digest algorithm.
	/// </summary>
	public AlgorithmParameters olm()
	{
		return hashAlgorithm;
	}

	public override Node2 ToAsn1Object()
	{
		return seq;
	}
}
