/// <summary>
/// A packet of one of the experimental tags (60 to 63), kept as read.
/// </summary>
internal sealed class PgpExperimental : ItemListBase
{
	private readonly KeyedData packet;

	public PgpExperimental(PictureSettings input)
	{
		packet = (KeyedData)input.ReadPacket();
	}
}
