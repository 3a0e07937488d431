using System;

/// <summary>
/// X.509 name constraints (RFC 5280, 4.2.1.10): the permitted subtrees under an implicit [0] and
/// the excluded subtrees under an implicit [1], each a sequence of GeneralSubtree.
/// </summary>
internal sealed class PairNode : Expression
{
	private readonly ArgumentList seq;

	private readonly ArgumentList permitted;

	private readonly ArgumentList excluded;

	private PairNode(ArgumentList seq)
	{
		this.seq = seq;
		foreach (object element in seq)
		{
			ExternalRef tagged = ExternalRef.GetInstance(element);
			switch (tagged.GetTagNo())
			{
			case 0:
				permitted = ArgumentList.GetInstance(tagged, false);
				break;
			case 1:
				excluded = ArgumentList.GetInstance(tagged, false);
				break;
			}
		}
	}

	public static PairNode Wrap(object obj)
	{
		if (obj == null || obj is PairNode)
		{
			return (PairNode)obj;
		}
		return new PairNode(ArgumentList.GetInstance(obj));
	}

	public override Node2 ToAsn1Object()
	{
		return seq;
	}

	public override string ToString()
	{
		return "permitted: " + permitted + ", excluded: " + excluded;
	}
}
