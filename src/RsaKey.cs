/// <summary>
/// An RSA key: the modulus and the public or private exponent.
/// </summary>
internal sealed class RsaKey : HashAlgorithm
{
	private readonly BigNumber modulus;

	private readonly BigNumber exponent;

	public RsaKey(bool isPrivate, BigNumber modulus, BigNumber exponent) : base(isPrivate)
	{
		this.modulus = modulus;
		this.exponent = exponent;
	}

	public BigNumber GetModulus()
	{
		return modulus;
	}

	public BigNumber GetExponent()
	{
		return exponent;
	}
}
