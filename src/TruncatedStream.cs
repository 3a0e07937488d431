/*
 * Passes the inner stream's bytes on while holding the last 22 in its 512-byte buffer past end, so
 * Read and ReadByte never return them. Bytes from start to end can be read, and Fill refills the
 * buffer once they run out.
 */
using System;
using System.IO;

/// <summary>
/// Passes a stream on but keeps its last 22 bytes back (the modification detection code packet
/// at the end of integrity-protected data), for GetLookAhead.
/// </summary>
internal sealed class TruncatedStream : ReadOnlyStream
{
	private const int LookAheadSize = 22;

	private const int BufferSize = 512;

	private const int BufferLimit = BufferSize - LookAheadSize;

	private readonly Stream input;

	private readonly byte[] lookAhead = new byte[BufferSize];

	private int start;

	private int end;

	public TruncatedStream(Stream input)
	{
		this.input = input;
		int read = StreamUtil.ReadFully(input, lookAhead, 0, lookAhead.Length);
		if (read < LookAheadSize)
		{
			throw new EndOfStreamException();
		}
		end = read - LookAheadSize;
	}

	private int Fill()
	{
		// An end below 490 means the last read came up short, so the input is spent.
		if (end < BufferLimit)
		{
			return 0;
		}
		// The kept-back bytes move to the front and the new ones follow them. With 100 new bytes,
		// end becomes 100 and bytes 100 to 121 stay back.
		Array.Copy(lookAhead, BufferLimit, lookAhead, 0, LookAheadSize);
		end = StreamUtil.ReadFully(input, lookAhead, LookAheadSize, BufferLimit);
		start = 0;
		return end;
	}

	public override int Read(byte[] buffer, int offset, int count)
	{
		int available = end - start;
		int position = offset;
		while (count > available)
		{
			Array.Copy(lookAhead, start, buffer, position, available);
			start += available;
			position += available;
			count -= available;
			// Read returns fewer bytes than asked only when Fill finds the input spent.
			if ((available = Fill()) < 1)
			{
				return position - offset;
			}
		}
		Array.Copy(lookAhead, start, buffer, position, count);
		start += count;
		return position + count - offset;
	}

	public override int ReadByte()
	{
		if (start < end || Fill() > 0)
		{
			return lookAhead[start++];
		}
		return -1;
	}

	/// <summary>
	/// The 22 bytes kept back.
	/// </summary>
	public byte[] GetLookAhead()
	{
		byte[] kept = new byte[LookAheadSize];
		// This copies from start, so it gives the kept-back bytes once every readable byte has
		// been read.
		Array.Copy(lookAhead, start, kept, 0, LookAheadSize);
		return kept;
	}
}
