using System;

/// <summary>
/// Helpers of Diffie-Hellman parameter generation: safe primes and a generator (RFC 2631,
/// 2.2.1.2), with the Miller-Rabin test for primality.
/// </summary>
internal static class DhParametersHelper
{
	/// <summary>
	/// A safe prime p of size bits and q = (p - 1) / 2, both prime with certainty (the chance of
	/// a composite being at most 2^-certainty), as { p, q }.
	/// </summary>
	public static BigNumber[] adsa(int size, int certainty, EncryptionContext random)
	{
		for (;;)
		{
			BigNumber q = RandomPrime(size - 1, random);
			BigNumber p = q.ShiftLeft(1).Add(BigNumber.One);
			if (IsProbablePrime(p, certainty, random) && (certainty <= 2 || IsProbablePrime(q, certainty, random)))
			{
				return new BigNumber[] { p, q };
			}
		}
	}

	/// <summary>
	/// A generator of the subgroup of order q: h^2 mod p for a random h in [2, p - 2], other than 1.
	/// </summary>
	public static BigNumber adsa(BigNumber p, BigNumber q, EncryptionContext random)
	{
		BigNumber pMinusTwo = p.Subtract(BigNumber.Two);
		for (;;)
		{
			BigNumber h = RandomInRange(BigNumber.Two, pMinusTwo, random);
			BigNumber g = h.ModPow(BigNumber.Two, p);
			if (!g.Equals(BigNumber.One))
			{
				return g;
			}
		}
	}

	private static BigNumber RandomInRange(BigNumber min, BigNumber max, EncryptionContext random)
	{
		BigNumber value;
		do
		{
			value = new BigNumber(max.BitLength(), random);
		}
		while (value.CompareTo(min) < 0 || value.CompareTo(max) > 0);
		return value;
	}

	/// <summary>
	/// A random odd number of exactly bits bits that passes two rounds of Miller-Rabin.
	/// </summary>
	private static BigNumber RandomPrime(int bits, EncryptionContext random)
	{
		for (;;)
		{
			BigNumber candidate = new BigNumber(bits, random).SetBit(bits - 1).SetBit(0);
			if (IsProbablePrime(candidate, 2, random))
			{
				return candidate;
			}
		}
	}

	/// <summary>
	/// Miller-Rabin with (certainty + 1) / 2 random bases: n - 1 = d·2^s, and each base a must give
	/// a^d = 1 or a^(d·2^r) = n - 1 for some r &lt; s.
	/// </summary>
	private static bool IsProbablePrime(BigNumber n, int certainty, EncryptionContext random)
	{
		if (n.CompareTo(BigNumber.Three) <= 0)
		{
			return n.CompareTo(BigNumber.One) > 0;
		}
		if (!n.TestBit(0))
		{
			return false;
		}
		BigNumber nMinusOne = n.Subtract(BigNumber.One);
		int s = 0;
		while (!nMinusOne.TestBit(s))
		{
			s++;
		}
		BigNumber d = nMinusOne.ShiftRight(s);
		for (int round = 0; round < Math.Max(1, (certainty + 1) / 2); round++)
		{
			BigNumber x = RandomInRange(BigNumber.Two, nMinusOne.Subtract(BigNumber.One), random).ModPow(d, n);
			if (x.Equals(BigNumber.One) || x.Equals(nMinusOne))
			{
				continue;
			}
			bool witness = true;
			for (int r = 1; r < s && witness; r++)
			{
				x = x.ModPow(BigNumber.Two, n);
				if (x.Equals(nMinusOne))
				{
					witness = false;
				}
			}
			if (witness)
			{
				return false;
			}
		}
		return true;
	}
}
