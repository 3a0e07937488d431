/// <summary>
/// The other party's two public keys in an MQV agreement: its static key and its ephemeral key.
/// </summary>
internal sealed class Bounds : Element
{
	private readonly Offset staticPublicKey;

	private readonly Offset ephemeralPublicKey;

	public Bounds(Offset staticPublicKey, Offset ephemeralPublicKey)
	{
		this.staticPublicKey = staticPublicKey;
		this.ephemeralPublicKey = ephemeralPublicKey;
	}

	/// <summary>
	/// The static public key.
	/// </summary>
	public Offset hpm()
	{
		return staticPublicKey;
	}

	/// <summary>
	/// The ephemeral public key.
	/// </summary>
	public Offset hpn()
	{
		return ephemeralPublicKey;
	}
}
