/// <summary>
/// The computations of SRP-6 (RFC 5054, 2.5 and 2.6) over the group of a prime N and a
/// generator g: the multiplier k = H(N | PAD(g)), the scrambler u = H(PAD(A) | PAD(B)), a private
/// value, and the check of a public value. PAD writes a value in as many bytes as N takes.
/// </summary>
internal static class ProofMath
{
	public static BigNumber CalculateMultiplier(IByteSink digest, BigNumber n, BigNumber g)
	{
		return HashPaddedPair(digest, n, n, g);
	}

	public static BigNumber CalculateScalar(IByteSink digest, BigNumber n, BigNumber a, BigNumber b)
	{
		return HashPaddedPair(digest, n, a, b);
	}

	/// <summary>
	/// A random value in [2^(m-1), N - 1], m the smaller of 256 and half the bits of N.
	/// </summary>
	public static BigNumber GeneratePrivateValue(IByteSink digest, BigNumber n, BigNumber g, EncryptionContext random)
	{
		int minBits = System.Math.Min(256, n.BitLength() / 2);
		BigNumber min = BigNumber.One.ShiftLeft(minBits - 1);
		BigNumber max = n.Subtract(BigNumber.One);
		BigNumber value;
		do
		{
			value = new BigNumber(max.BitLength(), random);
		}
		while (value.CompareTo(min) < 0 || value.CompareTo(max) > 0);
		return value;
	}

	/// <summary>
	/// The value mod N, which must not be 0.
	/// </summary>
	public static BigNumber ValidatePublicValue(BigNumber n, BigNumber value)
	{
		value = value.Mod(n);
		if (value.GetSign() == 0)
		{
			throw new OperationFailedException("Invalid public value: 0");
		}
		return value;
	}

	private static BigNumber HashPaddedPair(IByteSink digest, BigNumber n, BigNumber first, BigNumber second)
	{
		int length = (n.BitLength() + 7) / 8;
		byte[] a = Pad(first, length);
		byte[] b = Pad(second, length);
		digest.WriteRange(a, 0, a.Length);
		digest.WriteRange(b, 0, b.Length);
		return new BigNumber(1, DigestUtilities.prl(digest));
	}

	private static byte[] Pad(BigNumber value, int length)
	{
		byte[] magnitude = value.GetMagnitude();
		byte[] padded = new byte[length];
		System.Array.Copy(magnitude, 0, padded, length - magnitude.Length, magnitude.Length);
		return padded;
	}
}
