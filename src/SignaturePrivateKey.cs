/// <summary>
/// A DSA private key x.
/// </summary>
internal sealed class SignaturePrivateKey : SignatureKey
{
	private readonly BigNumber x;

	public SignaturePrivateKey(BigNumber x, SignatureParameters parameters) : base(true, parameters)
	{
		this.x = x;
	}

	public BigNumber GetX()
	{
		return x;
	}
}
