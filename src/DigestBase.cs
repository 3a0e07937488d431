using System;

/// <summary>
/// Base of the digests that take 64-byte blocks of 32-bit words (MD4 style). It gathers bytes into
/// words, hands each word to the digest and pads the message at the end: the byte 0x80, zeros,
/// then the bit length in the last two words of the final block.
/// </summary>
internal abstract class DigestBase : IByteSink
{
	private readonly byte[] partialWord = new byte[4];

	private int partialLength;

	private long byteCount;

	protected DigestBase()
	{
	}

	/// <summary>
	/// Copies the bytes written so far, for the copy constructors of the digests.
	/// </summary>
	protected DigestBase(DigestBase other)
	{
		Array.Copy(other.partialWord, 0, partialWord, 0, partialWord.Length);
		partialLength = other.partialLength;
		byteCount = other.byteCount;
	}

	public abstract string AlgorithmName { get; }

	public abstract int GetDigestSize();

	/// <summary>
	/// Finishes the message, writes the digest at output[offset] and resets the digest.
	/// </summary>
	public abstract int WriteDigest(byte[] output, int offset);

	internal abstract void ProcessWord(byte[] input, int offset);

	internal abstract void ProcessLength(long bitLength);

	internal abstract void CompressBlock();

	public void Write(byte value)
	{
		partialWord[partialLength++] = value;
		if (partialLength == partialWord.Length)
		{
			ProcessWord(partialWord, 0);
			partialLength = 0;
		}
		byteCount++;
	}

	public void WriteRange(byte[] buffer, int offset, int count)
	{
		// Whole words go straight from the buffer; only the ragged ends pass through Write.
		while (partialLength != 0 && count > 0)
		{
			Write(buffer[offset++]);
			count--;
		}
		while (count >= partialWord.Length)
		{
			ProcessWord(buffer, offset);
			offset += partialWord.Length;
			count -= partialWord.Length;
			byteCount += partialWord.Length;
		}
		while (count > 0)
		{
			Write(buffer[offset++]);
			count--;
		}
	}

	/// <summary>
	/// Pads the message and compresses the last block; the digest then holds the result.
	/// </summary>
	internal void adxd()
	{
		long bitLength = byteCount << 3;
		Write(128);
		while (partialLength != 0)
		{
			Write(0);
		}
		ProcessLength(bitLength);
		CompressBlock();
	}

	public virtual void Reset()
	{
		byteCount = 0;
		partialLength = 0;
		Array.Clear(partialWord, 0, partialWord.Length);
	}

	public int GetByteLength()
	{
		return 64;
	}

	string IByteSink.Name
	{
		get { return AlgorithmName; }
	}

	int IByteSink.Capacity()
	{
		return GetDigestSize();
	}

	int IByteSink.Read(byte[] buffer, int offset)
	{
		return WriteDigest(buffer, offset);
	}
}
