/// <summary>
/// The target information extension of an attribute certificate (RFC 5755, 4.3.2): a sequence
/// of Targets.
/// </summary>
internal sealed class DataParser : Expression
{
	private readonly ArgumentList seq;

	private DataParser(ArgumentList seq)
	{
		this.seq = seq;
	}

	public static DataParser hur(object obj)
	{
		if (obj == null || obj is DataParser)
		{
			return (DataParser)obj;
		}
		return new DataParser(ArgumentList.GetInstance(obj));
	}

	/// <summary>
	/// The Targets, in order.
	/// </summary>
	public RuleEntry[] __nd8fc6afe5424ade41f78f68c()
	{
		RuleEntry[] entries = new RuleEntry[seq.GetCount()];
		for (int i = 0; i < entries.Length; i++)
		{
			entries[i] = RuleEntry.GetInstance(seq[i]);
		}
		return entries;
	}

	public override Node2 ToAsn1Object()
	{
		return seq;
	}
}
