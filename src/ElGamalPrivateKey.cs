/// <summary>
/// An ElGamal private key: the secret exponent x with its domain parameters.
/// </summary>
internal sealed class ElGamalPrivateKey : HashAlgorithm
{
	private readonly BigNumber x;

	private readonly ElGamalParameters parameters;

	public ElGamalPrivateKey(BigNumber x, ElGamalParameters parameters) : base(true)
	{
		this.x = x;
		this.parameters = parameters;
	}

	public BigNumber GetX()
	{
		return x;
	}

	public ElGamalParameters GetParameters()
	{
		return parameters;
	}
}
