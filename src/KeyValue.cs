/// <summary>
/// An element of the field an elliptic curve is defined over; the arithmetic is the field's.
/// </summary>
internal abstract class KeyValue
{
	/// <summary>
	/// The element as an integer (for a prime field, its residue in [0, q)).
	/// </summary>
	public abstract BigNumber __ndca2b2123f1f54afe0c7bf99();

	public abstract int GetFieldSize();

	public abstract KeyValue Add(KeyValue b);

	public abstract KeyValue Subtract(KeyValue b);

	public abstract KeyValue Multiply(KeyValue b);

	public abstract KeyValue Divide(KeyValue b);

	public abstract KeyValue Negate();

	public abstract KeyValue Square();

	public abstract KeyValue Invert();

	public override bool Equals(object obj)
	{
		KeyValue other = obj as KeyValue;
		return other != null && GetType() == other.GetType() && __ndca2b2123f1f54afe0c7bf99().Equals(other.__ndca2b2123f1f54afe0c7bf99());
	}

	public override int GetHashCode()
	{
		return __ndca2b2123f1f54afe0c7bf99().GetHashCode();
	}

	public override string ToString()
	{
		return __ndca2b2123f1f54afe0c7bf99().ToString();
	}
}
