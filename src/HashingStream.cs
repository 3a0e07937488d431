using System.IO;

/// <summary>
/// Passes a stream on and feeds every byte read to a digest.
/// </summary>
internal sealed class HashingStream : ReadOnlyStream
{
	private readonly Stream input;

	private readonly IByteSink digest;

	public HashingStream(Stream input, IByteSink digest)
	{
		this.input = input;
		this.digest = digest;
	}

	public IByteSink ReadDigest()
	{
		return digest;
	}

	public override int Read(byte[] buffer, int offset, int count)
	{
		int read = input.Read(buffer, offset, count);
		if (read > 0)
		{
			digest.WriteRange(buffer, offset, read);
		}
		return read;
	}

	public override int ReadByte()
	{
		int b = input.ReadByte();
		if (b >= 0)
		{
			digest.Write((byte)b);
		}
		return b;
	}
}
