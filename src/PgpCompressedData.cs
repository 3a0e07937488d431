using System.IO;
using System.IO.Compression;

/// <summary>
/// Compressed OpenPGP data: the packets inside, uncompressed as the algorithm says (0 stored,
/// 1 raw deflate, 2 deflate inside a zlib header; BZip2 has no decoder here).
/// </summary>
internal sealed class PgpCompressedData : ItemListBase
{
	private readonly CompressedDataPacket data;

	public PgpCompressedData(PictureSettings input)
	{
		data = (CompressedDataPacket)input.ReadPacket();
	}

	public int GetAlgorithm()
	{
		return data.GetAlgorithm();
	}

	public Stream GetDataStream()
	{
		Stream input = data.GetInputStream();
		switch (GetAlgorithm())
		{
		case 0:
			return input;
		case 1:
			return new DeflateStream(input, CompressionMode.Decompress);
		case 2:
			// The two bytes of the zlib header; the Adler-32 after the data is not read.
			input.ReadByte();
			input.ReadByte();
			return new DeflateStream(input, CompressionMode.Decompress);
		}
		throw new MissingPropertyException("can't recognise compression algorithm: " + GetAlgorithm());
	}
}
