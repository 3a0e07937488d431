/// <summary>
/// An element x of the prime field GF(q): every result is reduced mod q.
/// </summary>
internal sealed class PrimeFieldElement : KeyValue
{
	private readonly BigNumber q;

	private readonly BigNumber x;

	public PrimeFieldElement(BigNumber q, BigNumber x)
	{
		// Only canonical values in [0, q) are allowed; arithmetic results reach here through Make,
		// which reduces them first.
		if (x.GetSign() < 0 || x.CompareTo(q) >= 0)
		{
			throw new System.ArgumentException("value invalid in Fp field element", "x");
		}
		this.q = q;
		this.x = x;
	}

	public BigNumber GetQ()
	{
		return q;
	}

	public override BigNumber __ndca2b2123f1f54afe0c7bf99()
	{
		return x;
	}

	public override int GetFieldSize()
	{
		return q.BitLength();
	}

	private PrimeFieldElement Make(BigNumber value)
	{
		// With q = 7, 3 - 5 gives -2, which must reduce to 5 before the range check.
		return new PrimeFieldElement(q, value.Mod(q));
	}

	public override KeyValue Add(KeyValue b)
	{
		return Make(x.Add(b.__ndca2b2123f1f54afe0c7bf99()));
	}

	public override KeyValue Subtract(KeyValue b)
	{
		return Make(x.Subtract(b.__ndca2b2123f1f54afe0c7bf99()));
	}

	public override KeyValue Multiply(KeyValue b)
	{
		return Make(x.Multiply(b.__ndca2b2123f1f54afe0c7bf99()));
	}

	/// <summary>
	/// x · b^-1 mod q; b must not be zero.
	/// </summary>
	public override KeyValue Divide(KeyValue b)
	{
		// With q = 7, 3 / 2 uses the inverse 4 of 2, and 3 · 4 = 12 reduces to 5.
		return Make(x.Multiply(b.__ndca2b2123f1f54afe0c7bf99().ModInverse(q)));
	}

	public override KeyValue Negate()
	{
		// For x = 0, q - 0 = q, which Mod brings back to 0.
		return Make(q.Subtract(x));
	}

	public override KeyValue Square()
	{
		return Make(x.Multiply(x));
	}

	public override KeyValue Invert()
	{
		// The inverse already lies in [0, q), so Make is skipped; zero has no inverse.
		return new PrimeFieldElement(q, x.ModInverse(q));
	}

	public override bool Equals(object obj)
	{
		PrimeFieldElement other = obj as PrimeFieldElement;
		return other != null && q.Equals(other.q) && x.Equals(other.x);
	}

	public override int GetHashCode()
	{
		// Combines the same two values that Equals compares.
		return q.GetHashCode() ^ x.GetHashCode();
	}
}
