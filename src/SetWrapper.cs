/// <summary>
/// A DER SET. DER orders the elements by their encodings, so the constructors sort unless told
/// that the order is already set (as when a set is read back).
/// </summary>
internal class SetWrapper : Annotation
{
	public SetWrapper() : base(0)
	{
	}

	public SetWrapper(Expression value) : base(1)
	{
		AddElement(value);
	}

	public SetWrapper(params Expression[] values) : base(values.Length)
	{
		foreach (Expression value in values)
		{
			AddElement(value);
		}
		SortElements();
	}

	public SetWrapper(NodeCollection2 values) : this(values, true)
	{
	}

	internal SetWrapper(NodeCollection2 values, bool sort) : base(values.GetCount())
	{
		foreach (Expression value in values)
		{
			AddElement(value);
		}
		if (sort)
		{
			SortElements();
		}
	}

	/// <summary>
	/// Tag 0x31 (constructed SET), the length, then each element's encoding.
	/// </summary>
	internal override void EncodeTo(CipherState output)
	{
		System.IO.MemoryStream stream = new System.IO.MemoryStream();
		CipherState inner = new CipherState(stream);
		foreach (object item in this)
		{
			inner.WriteObject(item);
		}
		output.WriteBlob(0x31, stream.ToArray());
	}
}
