/// <summary>
/// A Diffie-Hellman private key: the secret exponent x.
/// </summary>
internal sealed class AsymmetricKey : OptionedRecord
{
	private readonly BigNumber x;

	public AsymmetricKey(BigNumber x, ConfigSource parameters) : base(true, parameters)
	{
		// Rejecting null here lets Equals and GetHashCode use x without checks.
		if (x == null)
		{
			throw new System.ArgumentNullException("x");
		}
		this.x = x;
	}

	public BigNumber GetX()
	{
		return x;
	}

	public override bool Equals(object obj)
	{
		AsymmetricKey other = obj as AsymmetricKey;
		// Keys are equal only when both x and the base's IsEqualTo agree.
		return other != null && x.Equals(other.x) && IsEqualTo(other);
	}

	public override int GetHashCode()
	{
		// Mixes the same two parts that Equals compares, so equal keys hash alike.
		return x.GetHashCode() ^ base.GetHashCode();
	}
}
