/// <summary>
/// A Diffie-Hellman public key: y = g^x mod p.
/// </summary>
internal sealed class DhPublicKey : OptionedRecord
{
	private readonly BigNumber y;

	public DhPublicKey(BigNumber y, ConfigSource parameters) : base(false, parameters)
	{
		// Rejecting null here lets Equals and GetHashCode call methods on y without checking it.
		if (y == null)
		{
			throw new System.ArgumentNullException("y");
		}
		this.y = y;
	}

	public BigNumber GetY()
	{
		return y;
	}

	public override bool Equals(object obj)
	{
		DhPublicKey other = obj as DhPublicKey;
		// A null or non-DhPublicKey object gives false; otherwise y must match and the base's
		// IsEqualTo must hold.
		return other != null && y.Equals(other.y) && IsEqualTo(other);
	}

	public override int GetHashCode()
	{
		return y.GetHashCode() ^ base.GetHashCode();
	}
}
