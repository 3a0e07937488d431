/// <summary>
/// An elliptic-curve private key: the secret scalar d.
/// </summary>
internal sealed class Position : ValueKey2
{
	private readonly BigNumber d;

	public Position(BigNumber d, Section2 parameters) : base(true, parameters)
	{
		if (d == null)
		{
			throw new System.ArgumentNullException("d");
		}
		this.d = d;
	}

	/// <summary>
	/// The scalar d.
	/// </summary>
	public BigNumber nnu()
	{
		return d;
	}

	public override bool Equals(object obj)
	{
		Position other = obj as Position;
		return other != null && d.Equals(other.d) && KeyEquals(other);
	}

	public override int GetHashCode()
	{
		return d.GetHashCode() ^ base.GetHashCode();
	}
}
