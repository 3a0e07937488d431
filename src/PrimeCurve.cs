/// <summary>
/// An elliptic curve y^2 = x^3 + ax + b over the prime field GF(q).
/// </summary>
internal sealed class PrimeCurve : KeySource
{
	private readonly BigNumber q;

	private readonly KeyValue a;

	private readonly KeyValue b;

	/// <summary>
	/// Made once in the constructor and returned by every GetInfinity call, so all callers share
	/// this instance.
	/// </summary>
	private readonly LayoutResult infinity;

	public PrimeCurve(BigNumber q, BigNumber a, BigNumber b)
	{
		this.q = q;
		this.a = FromBigInteger(a);
		this.b = FromBigInteger(b);
		// Both coordinates are null, which PrimePoint accepts only when both are.
		infinity = new PrimePoint(this, null, null);
	}

	public BigNumber GetQ()
	{
		return q;
	}

	public override int GetFieldSize()
	{
		// For a 256-bit prime this is 256, and PrimePoint then encodes each coordinate in (256 +
		// 7) / 8 = 32 bytes.
		return q.BitLength();
	}

	public override KeyValue FromBigInteger(BigNumber x)
	{
		// x is not reduced, so a value outside [0, q) throws instead of wrapping.
		return new PrimeFieldElement(q, x);
	}

	public override LayoutResult CreatePoint(BigNumber x, BigNumber y, bool withCompression)
	{
		return new PrimePoint(this, FromBigInteger(x), FromBigInteger(y), withCompression);
	}

	public override LayoutResult GetInfinity()
	{
		return infinity;
	}

	public override KeyValue GetA()
	{
		return a;
	}

	public override KeyValue GetB()
	{
		return b;
	}

	public override bool Equals(object obj)
	{
		PrimeCurve other = obj as PrimeCurve;
		return other != null && q.Equals(other.q) && base.Equals(other);
	}

	public override int GetHashCode()
	{
		return q.GetHashCode() ^ base.GetHashCode();
	}
}
