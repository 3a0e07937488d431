using System;
using System.Numerics;

/// <summary>
/// An immutable signed integer of any size. The arithmetic is System.Numerics.BigInteger's; this
/// class gives it the sign-and-magnitude constructors, bit access, big-endian byte forms and
/// modular operations that the cryptography and layout code call.
/// </summary>
internal sealed class BigNumber : IComparable
{
	public static readonly BigNumber Zero = new BigNumber(BigInteger.Zero);

	public static readonly BigNumber One = new BigNumber(BigInteger.One);

	public static readonly BigNumber Two = new BigNumber(new BigInteger(2));

	public static readonly BigNumber Three = new BigNumber(new BigInteger(3));

	private readonly BigInteger value;

	private BigNumber(BigInteger value)
	{
		this.value = value;
	}

	/// <summary>
	/// Reads a big-endian two's complement form, the inverse of ToBytes: FF 7F gives -129.
	/// </summary>
	public BigNumber(byte[] twosComplement)
	{
		if (twosComplement.Length == 0)
		{
			throw new FormatException("Zero length BigInteger");
		}
		byte[] little = (byte[])twosComplement.Clone();
		Array.Reverse(little);
		value = new BigInteger(little);
	}

	/// <summary>
	/// Builds the value from a sign (-1, 0 or 1) and a big-endian magnitude. Sign 0 needs a zero
	/// magnitude.
	/// </summary>
	public BigNumber(int sign, byte[] magnitude) : this(sign, magnitude, 0, magnitude.Length)
	{
	}

	public BigNumber(int sign, byte[] magnitude, int offset, int length)
	{
		if (sign < -1 || sign > 1)
		{
			throw new FormatException("Invalid sign value");
		}
		// BigInteger reads little-endian two's complement: reverse, and add a zero top byte so that
		// the magnitude stays positive.
		byte[] little = new byte[length + 1];
		for (int i = 0; i < length; i++)
		{
			little[i] = magnitude[offset + length - 1 - i];
		}
		BigInteger m = new BigInteger(little);
		if (sign == 0 && !m.IsZero)
		{
			throw new FormatException("Zero sign with a nonzero magnitude");
		}
		value = sign < 0 ? -m : m;
	}

	/// <summary>
	/// A uniformly random value in [0, 2^bitLength).
	/// </summary>
	public BigNumber(int bitLength, Random random)
	{
		if (bitLength < 0)
		{
			throw new ArgumentException("bitLength must be non-negative");
		}
		int length = (bitLength + 7) / 8;
		byte[] little = new byte[length + 1];
		if (length > 0)
		{
			byte[] random8 = new byte[length];
			random.NextBytes(random8);
			Array.Copy(random8, little, length);
			little[length - 1] &= (byte)(0xFF >> (length * 8 - bitLength));
		}
		value = new BigInteger(little);
	}

	public static BigNumber ValueOf(long value)
	{
		return new BigNumber(new BigInteger(value));
	}

	public int GetSign()
	{
		return value.Sign;
	}

	/// <summary>
	/// The number of bits of the two's complement form without its sign bit: 255 has 8, 256 has 9,
	/// -1 has 0 and -129 has 8.
	/// </summary>
	public int BitLength()
	{
		BigInteger v = value.Sign < 0 ? -value - 1 : value;
		int bits = 0;
		if (!v.IsZero)
		{
			byte[] little = v.ToByteArray();
			int top = little.Length - 1;
			if (little[top] == 0)
			{
				top--;
			}
			bits = top * 8;
			for (int b = little[top]; b != 0; b >>= 1)
			{
				bits++;
			}
		}
		return bits;
	}

	/// <summary>
	/// Bit n of the two's complement form, so negative values read their sign bits as set.
	/// </summary>
	public bool TestBit(int n)
	{
		if (n < 0)
		{
			throw new ArithmeticException("Bit position must not be negative");
		}
		return !(value >> n).IsEven;
	}

	public BigNumber SetBit(int n)
	{
		if (n < 0)
		{
			throw new ArithmeticException("Bit address less than zero");
		}
		return new BigNumber(value | BigInteger.One << n);
	}

	public BigNumber ShiftLeft(int n)
	{
		return new BigNumber(value << n);
	}

	public BigNumber ShiftRight(int n)
	{
		return new BigNumber(value >> n);
	}

	public BigNumber Add(BigNumber other)
	{
		return new BigNumber(value + other.value);
	}

	public BigNumber Subtract(BigNumber other)
	{
		return new BigNumber(value - other.value);
	}

	public BigNumber Multiply(BigNumber other)
	{
		return new BigNumber(value * other.value);
	}

	/// <summary>
	/// The remainder in [0, m) for a positive modulus m, also for a negative value.
	/// </summary>
	public BigNumber Mod(BigNumber m)
	{
		if (m.value.Sign <= 0)
		{
			throw new ArithmeticException("Modulus must be positive");
		}
		BigInteger r = BigInteger.Remainder(value, m.value);
		return new BigNumber(r.Sign < 0 ? r + m.value : r);
	}

	/// <summary>
	/// x with value·x ≡ 1 (mod m), by the extended Euclidean algorithm. Throws ArithmeticException
	/// where value and m share a factor.
	/// </summary>
	public BigNumber ModInverse(BigNumber m)
	{
		BigInteger a = Mod(m).value;
		BigInteger b = m.value;
		BigInteger x0 = BigInteger.One;
		BigInteger x1 = BigInteger.Zero;
		while (!b.IsZero)
		{
			BigInteger q = BigInteger.DivRem(a, b, out BigInteger r);
			a = b;
			b = r;
			BigInteger t = x0 - q * x1;
			x0 = x1;
			x1 = t;
		}
		if (!a.IsOne)
		{
			throw new ArithmeticException("Not invertible");
		}
		return new BigNumber(x0).Mod(m);
	}

	/// <summary>
	/// value^exponent mod m, in [0, m). A negative exponent raises the inverse.
	/// </summary>
	public BigNumber ModPow(BigNumber exponent, BigNumber m)
	{
		if (m.value.Sign <= 0)
		{
			throw new ArithmeticException("Modulus must be positive");
		}
		BigInteger b = Mod(m).value;
		BigInteger e = exponent.value;
		if (e.Sign < 0)
		{
			b = ModInverse(m).value;
			e = -e;
		}
		return new BigNumber(BigInteger.ModPow(b, e, m.value));
	}

	public int CompareTo(BigNumber other)
	{
		return value.CompareTo(other.value);
	}

	int IComparable.CompareTo(object obj)
	{
		return CompareTo((BigNumber)obj);
	}

	public override bool Equals(object obj)
	{
		BigNumber other = obj as BigNumber;
		return other != null && value.Equals(other.value);
	}

	public override int GetHashCode()
	{
		return value.GetHashCode();
	}

	/// <summary>
	/// The low 32 bits of the two's complement form, as an int.
	/// </summary>
	public int xkv()
	{
		return (int)(uint)(value & uint.MaxValue);
	}

	/// <summary>
	/// The shortest big-endian two's complement form, with a sign bit: 128 gives 00 80.
	/// </summary>
	public byte[] ToBytes()
	{
		byte[] bytes = value.ToByteArray();
		Array.Reverse(bytes);
		return bytes;
	}

	/// <summary>
	/// The big-endian magnitude without a sign byte: 128 gives 80, zero gives no bytes.
	/// </summary>
	public byte[] GetMagnitude()
	{
		byte[] bytes = BigInteger.Abs(value).ToByteArray();
		int length = bytes.Length;
		while (length > 0 && bytes[length - 1] == 0)
		{
			length--;
		}
		byte[] result = new byte[length];
		for (int i = 0; i < length; i++)
		{
			result[i] = bytes[length - 1 - i];
		}
		return result;
	}

	public override string ToString()
	{
		return value.ToString();
	}
}
