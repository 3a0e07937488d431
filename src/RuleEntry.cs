/// <summary>
/// Targets (RFC 5755, 4.3.2): a sequence of Target.
/// </summary>
internal sealed class RuleEntry : Expression
{
	private readonly ArgumentList seq;

	private RuleEntry(ArgumentList seq)
	{
		this.seq = seq;
	}

	public static RuleEntry GetInstance(object obj)
	{
		if (obj == null || obj is RuleEntry)
		{
			return (RuleEntry)obj;
		}
		return new RuleEntry(ArgumentList.GetInstance(obj));
	}

	/// <summary>
	/// The targets, in order.
	/// </summary>
	public TargetRule[] __ndfe3ef5be0c7e13792b95527()
	{
		TargetRule[] targets = new TargetRule[seq.GetCount()];
		for (int i = 0; i < targets.Length; i++)
		{
			targets[i] = TargetRule.GetInstance(seq[i]);
		}
		return targets;
	}

	public override Node2 ToAsn1Object()
	{
		return seq;
	}
}
