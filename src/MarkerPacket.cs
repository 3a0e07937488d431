/// <summary>
/// The marker packet (RFC 4880, 5.8): the three bytes "PGP", to be ignored.
/// </summary>
internal sealed class MarkerPacket : SerializableElement
{
	private readonly byte[] marker = new byte[3];

	public MarkerPacket(PictureSettings input)
	{
		input.ReadFully(marker);
	}

	public override void WriteTo(DigestWriter writer)
	{
		writer.WriteEntry(HashingConstants.Marker, marker, true);
	}
}
