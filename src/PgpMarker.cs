/// <summary>
/// A marker packet in a message, to be ignored.
/// </summary>
internal sealed class PgpMarker : ItemListBase
{
	private readonly MarkerPacket marker;

	public PgpMarker(PictureSettings input)
	{
		marker = (MarkerPacket)input.ReadPacket();
	}
}
