/// <summary>
/// The compressed data packet (RFC 4880, 5.6): the algorithm (0 none, 1 ZIP, 2 ZLIB, 3 BZip2)
/// and the compressed packets.
/// </summary>
internal sealed class CompressedDataPacket : PictureBase
{
	private readonly int algorithm;

	public CompressedDataPacket(PictureSettings input) : base(input)
	{
		algorithm = input.ReadByte();
	}

	public int GetAlgorithm()
	{
		return algorithm;
	}
}
