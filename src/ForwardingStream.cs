/*
 * Passes every bit read and the length query straight through to the wrapped reader, while
 * clearing the cache and disposing do nothing.
 */
using System;

internal sealed class ForwardingStream : IBitReader, IDisposable
{
	private readonly IBitReader inner;

	public ForwardingStream(IBitReader source)
	{
		inner = source;
	}

	public int ReadBits(long position)
	{
		return inner.ReadBits(position);
	}

	public int ReadBitsInto(long position, byte[] buffer, int offset, int count)
	{
		return inner.ReadBitsInto(position, buffer, offset, count);
	}

	public long Length
	{
		get
		{
			return inner.Length;
		}
	}

	public void ClearCache()
	{
	}

	public void Dispose()
	{
		ClearCache();
	}
}
