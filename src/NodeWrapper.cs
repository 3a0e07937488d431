/// <summary>
/// A DER SEQUENCE built from values, written in the order given.
/// </summary>
internal class NodeWrapper : ArgumentList
{
	public NodeWrapper() : base(0)
	{
	}

	public NodeWrapper(Expression value) : base(1)
	{
		AddElement(value);
	}

	public NodeWrapper(params Expression[] values) : base(values.Length)
	{
		foreach (Expression value in values)
		{
			AddElement(value);
		}
	}

	public NodeWrapper(NodeCollection2 values) : base(values.GetCount())
	{
		foreach (Expression value in values)
		{
			AddElement(value);
		}
	}

	/// <summary>
	/// Tag 0x30 (constructed SEQUENCE), the length, then each element's encoding.
	/// </summary>
	internal override void EncodeTo(CipherState output)
	{
		output.WriteBlob(0x30, EncodeElements());
	}
}
