/// <summary>
/// A DSA key: its domain parameters, and whether it is the private x or the public y = a^x mod p.
/// </summary>
internal abstract class SignatureKey : HashAlgorithm
{
	private readonly SignatureParameters parameters;

	protected SignatureKey(bool isPrivate, SignatureParameters parameters) : base(isPrivate)
	{
		this.parameters = parameters;
	}

	public SignatureParameters GetParameters()
	{
		return parameters;
	}
}
