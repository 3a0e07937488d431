/// <summary>
/// The public-subkey packet (RFC 4880, 5.5.1.2): a public-key packet under its own tag.
/// </summary>
internal sealed class PublicSubkeyPacket : PublicKeyPacket
{
	public PublicSubkeyPacket(PictureSettings input) : base(input)
	{
	}

	protected override HashingConstants GetTag()
	{
		return HashingConstants.PublicSubkey;
	}
}
