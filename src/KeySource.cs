/// <summary>
/// An elliptic curve y^2 = x^3 + ax + b over a field: it makes the field's elements and the
/// curve's points, and holds the point at infinity.
/// </summary>
internal abstract class KeySource
{
	public abstract int GetFieldSize();

	public abstract KeyValue FromBigInteger(BigNumber x);

	/// <summary>
	/// The point (x, y); withCompression chooses the encoding that ToBytes writes.
	/// </summary>
	public abstract LayoutResult CreatePoint(BigNumber x, BigNumber y, bool withCompression);

	public abstract LayoutResult GetInfinity();

	public abstract KeyValue GetA();

	public abstract KeyValue GetB();

	public override bool Equals(object obj)
	{
		KeySource other = obj as KeySource;
		return other != null && GetType() == other.GetType() && GetA().Equals(other.GetA()) && GetB().Equals(other.GetB());
	}

	public override int GetHashCode()
	{
		return GetA().GetHashCode() ^ GetB().GetHashCode();
	}
}
