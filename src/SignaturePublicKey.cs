/// <summary>
/// A DSA public key y = a^x mod p.
/// </summary>
internal sealed class SignaturePublicKey : SignatureKey
{
	private readonly BigNumber y;

	public SignaturePublicKey(BigNumber y, SignatureParameters parameters) : base(false, parameters)
	{
		this.y = y;
	}

	public BigNumber GetY()
	{
		return y;
	}
}
