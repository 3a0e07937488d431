/// <summary>
/// The symmetrically encrypted, integrity protected data packet (RFC 4880, 5.13): a version byte,
/// then the encrypted data, which ends with a modification detection code.
/// </summary>
internal sealed class IntegrityPacket : PictureBase
{
	private readonly int version;

	public IntegrityPacket(PictureSettings input) : base(input)
	{
		version = input.ReadByte();
	}
}
