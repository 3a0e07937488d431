/*
 * Base for forward-only readable streams: Read is built from ReadByte, and Length, Position, Seek,
 * SetLength and Write throw NotSupportedException. CanRead turns false once MarkClosed is called.
 */
using System;
using System.IO;

internal abstract class ReadOnlyStream : Stream
{
	protected ReadOnlyStream()
	{
	}

	public sealed override bool CanRead
	{
		get
		{
			return !this.closed;
		}
	}

	public sealed override bool CanSeek
	{
		get
		{
			return false;
		}
	}

	public sealed override bool CanWrite
	{
		get
		{
			return false;
		}
	}

	public void MarkClosed()
	{
		this.closed = true;
	}

	public sealed override void Flush()
	{
	}

	public sealed override long Length
	{
		get
		{
			throw new NotSupportedException();
		}
	}

	public sealed override long Position
	{
		get
		{
			throw new NotSupportedException();
		}
		set
		{
			throw new NotSupportedException();
		}
	}

	/// <summary>
	/// Copies bytes until A_3 have been read or ReadByte returns -1. An IOException after at least
	/// one byte is swallowed and the partial count returned. With nothing read, the exception is
	/// rethrown.
	/// </summary>
	public override int Read(byte[] A_1, int A_2, int A_3)
	{
		int num = A_2;
		try
		{
			int num2 = A_2 + A_3;
			while (num < num2)
			{
				int num3 = this.ReadByte();
				if (num3 == -1)
				{
					break;
				}
				A_1[num++] = (byte)num3;
			}
		}
		catch (IOException)
		{
			if (num == A_2)
			{
				throw;
			}
		}
		return num - A_2;
	}

	public sealed override long Seek(long A_1, SeekOrigin A_2)
	{
		throw new NotSupportedException();
	}

	public sealed override void SetLength(long A_1)
	{
		throw new NotSupportedException();
	}

	public sealed override void Write(byte[] A_1, int A_2, int A_3)
	{
		throw new NotSupportedException();
	}

	private bool closed;
}
