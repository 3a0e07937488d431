/*
 * Keeps a byte array with a read position and an end mark: Write appends after the end, and
 * ReadByte or TryReadByte consume from the position. When appended bytes don't fit past the end,
 * Write moves the unread bytes to the front, into a larger new array if they still would not fit.
 * SetBuffer moves the window over the current array or swaps in a new one.
 */
using System;
using System.IO;

internal sealed class ByteBuffer2
{
	public ByteBuffer2(byte[] bufferParameter)
	{
		this.buffer = bufferParameter;
		this.end = bufferParameter.Length;
	}

	public ByteBuffer2(byte[] bufferParameter, int startIndex, int count)
	{
		this.buffer = bufferParameter;
		this.position = startIndex;
		this.end = startIndex + count;
	}

	/// <summary>
	/// A null A_1 keeps the current array, and A_3 bytes must fit past the current end. A negative
	/// A_2 then makes the next A_3 bytes after the old end readable, with reading starting at that
	/// old end.
	/// </summary>
	public void SetBuffer(byte[] A_1, int A_2, int A_3)
	{
		if (A_1 == null)
		{
			if (A_3 < 0 || this.end + A_3 > this.buffer.Length)
			{
				throw new ArgumentException();
			}
			if (A_2 < 0)
			{
				this.position = this.end;
				this.end += A_3;
				return;
			}
			this.end = A_2 + A_3;
			this.position = A_2;
			return;
		}
		else
		{
			if (A_2 < 0 || A_3 < 0 || A_2 + A_3 > A_1.Length)
			{
				throw new ArgumentException();
			}
			this.buffer = A_1;
			this.end = A_2 + A_3;
			this.position = A_2;
			return;
		}
	}

	/// <summary>
	/// The lock covers the whole append, so compaction or growth and the copy are not interleaved
	/// with another Write on this instance.
	/// </summary>
	public void Write(byte[] A_1, int A_2, int A_3)
	{
		lock (this)
		{
			if (A_3 < 0 || A_2 < 0 || A_3 + A_2 > A_1.Length)
			{
				throw new ArgumentException();
			}
			if (this.end + A_3 <= this.buffer.Length)
			{
				Array.Copy(A_1, A_2, this.buffer, this.end, A_3);
				this.end += A_3;
			}
			else
			{
				// Example: with an array of 8, position 5 and end 8, writing 3 bytes moves the 3
				// unread bytes to 0..2 and sets end to 3. The new bytes then land at 3..5 and end
				// becomes 6.
				if (this.end - this.position + A_3 <= this.buffer.Length)
				{
					Array.Copy(this.buffer, this.position, this.buffer, 0, this.end - this.position);
				}
				else
				{
					byte[] src = this.buffer;
					this.buffer = new byte[this.end - this.position + A_3];
					Array.Copy(src, this.position, this.buffer, 0, this.end - this.position);
				}
				this.end -= this.position;
				this.position = 0;
				Array.Copy(A_1, A_2, this.buffer, this.end, A_3);
				this.end += A_3;
			}
		}
	}

	public int ReadByte()
	{
		if (this.position < this.end)
		{
			return (int)this.buffer[this.position++] & 255;
		}
		throw new EndOfStreamException();
	}

	/// <summary>
	/// Works like ReadByte but returns -1 at the end instead of throwing EndOfStreamException.
	/// </summary>
	public int TryReadByte()
	{
		int result;
		if (this.position < this.end)
		{
			result = ((int)this.buffer[this.position++] & 255);
		}
		else
		{
			result = -1;
		}
		return result;
	}

	private byte[] buffer;

	private int end;

	private int position;
}
