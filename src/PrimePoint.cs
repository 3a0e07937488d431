using System;

/// <summary>
/// A point of a curve over a prime field, in affine coordinates (null for the point at infinity),
/// with the chord-and-tangent group law.
/// </summary>
internal sealed class PrimePoint : LayoutResult
{
	public PrimePoint(KeySource curve, KeyValue x, KeyValue y) : this(curve, x, y, false)
	{
	}

	public PrimePoint(KeySource curve, KeyValue x, KeyValue y, bool withCompression) : base(curve, x, y, withCompression)
	{
		if ((x == null) != (y == null))
		{
			throw new ArgumentException("Exactly one of the field elements is null");
		}
	}

	/// <summary>
	/// The SEC 1 encoding: 00 for infinity; 02 or 03 (the parity of y) then x when compressed;
	/// 04, x, y otherwise, each coordinate in (field size + 7) / 8 bytes.
	/// </summary>
	public override byte[] ToBytes()
	{
		if (IsEmpty())
		{
			return new byte[1];
		}
		int length = (Source.GetFieldSize() + 7) / 8;
		byte[] x = Pad(FirstKey.__ndca2b2123f1f54afe0c7bf99().GetMagnitude(), length);
		if (IsInverted)
		{
			byte[] encoded = new byte[1 + length];
			encoded[0] = (byte)(SecondKey.__ndca2b2123f1f54afe0c7bf99().TestBit(0) ? 3 : 2);
			Array.Copy(x, 0, encoded, 1, length);
			return encoded;
		}
		byte[] y = Pad(SecondKey.__ndca2b2123f1f54afe0c7bf99().GetMagnitude(), length);
		byte[] result = new byte[1 + 2 * length];
		result[0] = 4;
		Array.Copy(x, 0, result, 1, length);
		Array.Copy(y, 0, result, 1 + length, length);
		return result;
	}

	private static byte[] Pad(byte[] bytes, int length)
	{
		byte[] padded = new byte[length];
		Array.Copy(bytes, 0, padded, length - bytes.Length, bytes.Length);
		return padded;
	}

	/// <summary>
	/// This + b: the third intersection of the chord through both, mirrored in the x axis.
	/// </summary>
	public override LayoutResult UnionWith(LayoutResult b)
	{
		if (IsEmpty())
		{
			return b;
		}
		if (b.IsEmpty())
		{
			return this;
		}
		if (FirstKey.Equals(b.FirstKey))
		{
			// The same x: the same point doubles, a point and its negation sum to infinity.
			return SecondKey.Equals(b.SecondKey) ? Reverse() : Source.GetInfinity();
		}
		KeyValue gamma = b.SecondKey.Subtract(SecondKey).Divide(b.FirstKey.Subtract(FirstKey));
		KeyValue x3 = gamma.Square().Subtract(FirstKey).Subtract(b.FirstKey);
		KeyValue y3 = gamma.Multiply(FirstKey.Subtract(x3)).Subtract(SecondKey);
		return new PrimePoint(Source, x3, y3, IsInverted);
	}

	public override LayoutResult IntersectWith(LayoutResult b)
	{
		return b.IsEmpty() ? this : UnionWith(b.Complement());
	}

	public override LayoutResult Complement()
	{
		return IsEmpty() ? this : new PrimePoint(Source, FirstKey, SecondKey.Negate(), IsInverted);
	}

	/// <summary>
	/// 2 · this: the tangent's slope is (3x^2 + a) / 2y; a point with y = 0 doubles to infinity.
	/// </summary>
	public override LayoutResult Reverse()
	{
		if (IsEmpty())
		{
			return this;
		}
		if (SecondKey.__ndca2b2123f1f54afe0c7bf99().GetSign() == 0)
		{
			return Source.GetInfinity();
		}
		KeyValue two = Source.FromBigInteger(BigNumber.Two);
		KeyValue three = Source.FromBigInteger(BigNumber.Three);
		KeyValue gamma = FirstKey.Square().Multiply(three).Add(Source.GetA()).Divide(SecondKey.Multiply(two));
		KeyValue x3 = gamma.Square().Subtract(FirstKey.Multiply(two));
		KeyValue y3 = gamma.Multiply(FirstKey.Subtract(x3)).Subtract(SecondKey);
		return new PrimePoint(Source, x3, y3, IsInverted);
	}

	/// <summary>
	/// k · this, by the point's multiplier; k must not be negative.
	/// </summary>
	public override LayoutResult ApplyTo(BigNumber k)
	{
		if (k.GetSign() < 0)
		{
			throw new ArgumentException("The multiplicator cannot be negative", "k");
		}
		if (IsEmpty())
		{
			return this;
		}
		if (k.GetSign() == 0)
		{
			return Source.GetInfinity();
		}
		EnsureInitialized();
		return Cache.ApplyFormat(this, k, Tag);
	}
}
