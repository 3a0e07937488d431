/// <summary>
/// The secret-subkey packet (RFC 4880, 5.5.1.4): a secret-key packet under its own tag.
/// </summary>
internal sealed class SecretSubkeyPacket : SecretKeyPacket
{
	public SecretSubkeyPacket(PictureSettings input) : base(input)
	{
	}

	public SecretSubkeyPacket(PublicKeyPacket pubKeyPacket, CipherAlgorithm encAlgorithm, int s2kUsage, S2kSpecifier s2k, byte[] iv, byte[] secKeyData)
		: base(pubKeyPacket, encAlgorithm, s2kUsage, s2k, iv, secKeyData)
	{
	}

	protected override HashingConstants GetTag()
	{
		return HashingConstants.SecretSubkey;
	}
}
