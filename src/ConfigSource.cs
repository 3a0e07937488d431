using System;

/// <summary>
/// Diffie-Hellman domain parameters: the prime p, the generator g, the optional order q of the
/// subgroup that g generates, the minimum length m of a private value and its
/// fixed length l (0 when free).
/// </summary>
internal sealed class ConfigSource
{
	private const int DefaultMinimumLength = 160;

	private readonly BigNumber prime;

	private readonly BigNumber generator;

	private readonly BigNumber subgroupOrder;

	private readonly int minimumLength;

	private readonly int privateValueLength;

	/// <summary>
	/// The cofactor j and the validation parameters (seed and counter of the prime's generation) are
	/// not kept: no caller reads them.
	/// </summary>
	public ConfigSource(BigNumber p, BigNumber g, BigNumber q, BigNumber j, object validation)
	{
		if (p == null || g == null)
		{
			throw new ArgumentNullException(p == null ? "p" : "g");
		}
		if (!p.TestBit(0))
		{
			throw new ArgumentException("field must be an odd prime", "p");
		}
		if (g.CompareTo(BigNumber.Two) < 0 || g.CompareTo(p.Subtract(BigNumber.Two)) > 0)
		{
			throw new ArgumentException("generator must in the range [2, p - 2]", "g");
		}
		prime = p;
		generator = g;
		subgroupOrder = q;
		minimumLength = Math.Min(DefaultMinimumLength, p.BitLength() - 1);
		privateValueLength = 0;
	}

	public BigNumber GetPrime()
	{
		return prime;
	}

	public BigNumber GetGenerator()
	{
		return generator;
	}

	public BigNumber GetSubgroupOrder()
	{
		return subgroupOrder;
	}

	public int GetMinimumLength()
	{
		return minimumLength;
	}

	public int GetPrivateValueLength()
	{
		return privateValueLength;
	}

	public override bool Equals(object obj)
	{
		ConfigSource other = obj as ConfigSource;
		return other != null && prime.Equals(other.prime) && generator.Equals(other.generator) && Equals(subgroupOrder, other.subgroupOrder);
	}

	public override int GetHashCode()
	{
		return prime.GetHashCode() ^ generator.GetHashCode() ^ (subgroupOrder == null ? 0 : subgroupOrder.GetHashCode());
	}
}
