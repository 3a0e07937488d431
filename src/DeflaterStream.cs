using System.IO;
using System.IO.Compression;

/// <summary>
/// Compresses what is written to it into the zlib format (RFC 1950): a two-byte header, the
/// deflate data of System.IO.Compression, and the Adler-32 of the uncompressed bytes. Closing it
/// finishes the data and closes the stream under it.
/// </summary>
internal sealed class DeflaterStream : BaseOutputStream
{
	private readonly Stream output;

	private readonly DeflateStream deflater;

	private uint adlerLow = 1;

	private uint adlerHigh;

	private bool closed;

	/// <summary>
	/// Level -1 is the default compression, 0 stores without compressing; other levels compress.
	/// </summary>
	public DeflaterStream(Stream output, int level)
	{
		this.output = output;
		output.WriteByte(0x78);
		output.WriteByte(level == 0 ? (byte)0x01 : (byte)0x9C);
		deflater = new DeflateStream(output, level == 0 ? CompressionLevel.NoCompression : CompressionLevel.Optimal, true);
	}

	public override void Write(byte[] buffer, int offset, int count)
	{
		for (int i = offset; i < offset + count; i++)
		{
			adlerLow = (adlerLow + buffer[i]) % 65521;
			adlerHigh = (adlerHigh + adlerLow) % 65521;
		}
		deflater.Write(buffer, offset, count);
	}

	public override void WriteByte(byte value)
	{
		Write(new byte[] { value }, 0, 1);
	}

	protected override void Dispose(bool disposing)
	{
		if (disposing && !closed)
		{
			closed = true;
			deflater.Dispose();
			uint adler = adlerHigh << 16 | adlerLow;
			output.Write(new byte[] { (byte)(adler >> 24), (byte)(adler >> 16), (byte)(adler >> 8), (byte)adler }, 0, 4);
			output.Dispose();
		}
		base.Dispose(disposing);
	}
}
