/*
 * Gathers the input of one asymmetric block in a buffer and hands it to the reader's ReadBytes
 * only when finished. Initialize must come first, since it creates the buffer and sets the
 * position; the feeding methods only append and return null, and FinishBytes gives the result and
 * then clears everything through Reset.
 */
using System;

/// <summary>
/// An asymmetric block cipher (RSA, ElGamal) fed like a buffered cipher: the input is gathered up
/// to one block and processed when finished.
/// </summary>
internal sealed class BufferWriter : ByteTransform
{
	private readonly IByteStreamReader reader;

	private byte[] buffer;

	private int position;

	public BufferWriter(IByteStreamReader A_0)
	{
		reader = A_0;
	}

	internal int Position()
	{
		return position;
	}

	public override string ReadText()
	{
		return reader.GetName();
	}

	public override int GetBlockSize()
	{
		return reader.GetSize();
	}

	public override int GetOutputSize(int A_0)
	{
		return reader.GetPosition();
	}

	public override int GetInputSize(int A_0)
	{
		return 0;
	}

	public override void Initialize(bool A_0, Element A_1)
	{
		Reset();
		reader.Initialize(A_0, A_1);
		// The buffer holds one block, plus one more byte when A_0 is true.
		buffer = new byte[reader.GetSize() + (A_0 ? 1 : 0)];
		position = 0;
	}

	public override byte[] ProcessByte(byte A_0)
	{
		if (position >= buffer.Length)
		{
			throw new BufferOverflowException(StringTable.GetString2(1267746278));
		}
		buffer[position++] = A_0;
		return null;
	}

	public override byte[] ProcessBytes(byte[] A_0, int A_1, int A_2)
	{
		// A count below one returns null before the array is even checked for null.
		if (A_2 < 1)
		{
			return null;
		}
		if (A_0 == null)
		{
			throw new ArgumentNullException(StringTable.GetString2(1267746218));
		}
		// With a block size of 128 and A_0 false, 128 bytes fit, and a 129th throws instead of
		// being dropped.
		if (position + A_2 > buffer.Length)
		{
			throw new BufferOverflowException(StringTable.GetString2(1267746278));
		}
		Array.Copy(A_0, A_1, buffer, position, A_2);
		position += A_2;
		return null;
	}

	public override byte[] FinishBytes()
	{
		// With nothing gathered, the reader is not called and the empty buffer is returned.
		byte[] result = ((position <= 0) ? ByteTransform.EmptyBuffer : reader.ReadBytes(buffer, 0, position));
		Reset();
		return result;
	}

	public override byte[] FinishBytes(byte[] A_0, int A_1, int A_2)
	{
		ProcessBytes(A_0, A_1, A_2);
		byte[] result = FinishBytes();
		return result;
	}

	public override void Reset()
	{
		// Before Initialize there is no buffer and nothing is reset; after it, the gathered bytes
		// are zeroed.
		if (buffer != null)
		{
			Array.Clear(buffer, 0, buffer.Length);
			position = 0;
		}
	}
}
