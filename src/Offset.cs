/// <summary>
/// An elliptic-curve public key: the point Q = d·G.
/// </summary>
internal sealed class Offset : ValueKey2
{
	private readonly LayoutResult q;

	public Offset(LayoutResult q, Section2 parameters) : base(false, parameters)
	{
		if (q == null)
		{
			throw new System.ArgumentNullException("q");
		}
		this.q = q;
	}

	/// <summary>
	/// The point Q.
	/// </summary>
	public LayoutResult vwv()
	{
		return q;
	}

	public override bool Equals(object obj)
	{
		Offset other = obj as Offset;
		return other != null && q.Equals(other.q) && KeyEquals(other);
	}

	public override int GetHashCode()
	{
		return q.GetHashCode() ^ base.GetHashCode();
	}
}
