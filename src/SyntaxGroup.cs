/// <summary>
/// A sequence read from or meant for BER with an indefinite length. It writes the same definite
/// DER encoding as any sequence, which BER readers accept too.
/// </summary>
internal class SyntaxGroup : NodeWrapper
{
	public SyntaxGroup(NodeCollection2 values) : base(values)
	{
	}

	public SyntaxGroup(params Expression[] values) : base(values)
	{
	}
}
