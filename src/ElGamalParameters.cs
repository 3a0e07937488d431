/// <summary>
/// ElGamal domain parameters: the prime p and the generator g.
/// </summary>
internal sealed class ElGamalParameters
{
	private readonly BigNumber p;

	private readonly BigNumber g;

	public ElGamalParameters(BigNumber p, BigNumber g)
	{
		this.p = p;
		this.g = g;
	}

	public BigNumber GetP()
	{
		return p;
	}
}
