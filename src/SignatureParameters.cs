/// <summary>
/// DSA domain parameters: the prime p, the prime q that divides p - 1, and the generator a of the
/// subgroup of order q.
/// </summary>
internal sealed class SignatureParameters
{
	private readonly BigNumber p;

	private readonly BigNumber q;

	private readonly BigNumber a;

	public SignatureParameters(BigNumber p, BigNumber q, BigNumber a)
	{
		this.p = p;
		this.q = q;
		this.a = a;
	}

	public BigNumber GetP()
	{
		return p;
	}

	public BigNumber GetQ()
	{
		return q;
	}

	public BigNumber GetA()
	{
		return a;
	}
}
