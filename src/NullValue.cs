/// <summary>
/// An ASN.1 NULL: no contents; all NULLs are equal.
/// </summary>
internal abstract class NullValue : Node2
{
	protected override bool ContentEquals(Node2 other)
	{
		return other is NullValue;
	}

	protected override int ComputeHashCode()
	{
		return -1;
	}

	public override string ToString()
	{
		return "NULL";
	}
}
