/// <summary>
/// The trust packet (RFC 4880, 5.10): trust data private to the implementation that wrote it,
/// kept as read and written back.
/// </summary>
internal sealed class TrustRecord : SerializableElement
{
	private readonly byte[] levelAndTrustAmount;

	public TrustRecord(PictureSettings input)
	{
		levelAndTrustAmount = input.GetBytes();
	}

	public override void WriteTo(DigestWriter writer)
	{
		writer.WriteEntry(HashingConstants.Trust, levelAndTrustAmount, true);
	}
}
