using System;

/// <summary>
/// HMAC (RFC 2104) over any message digest: H((K ^ opad) || H((K ^ ipad) || message)), with the key
/// hashed first where it is longer than the digest's block.
/// </summary>
internal sealed class RecordCipher
{
	private readonly IByteSink digest;

	private readonly int blockLength;

	private byte[] innerPad;

	private byte[] outerPad;

	public RecordCipher(IByteSink digest)
	{
		this.digest = digest;
		blockLength = digest.GetByteLength();
	}

	public void Init(KeyMaterial key)
	{
		byte[] bytes = key.rss();
		if (bytes.Length > blockLength)
		{
			digest.WriteRange(bytes, 0, bytes.Length);
			bytes = new byte[digest.Capacity()];
			digest.Read(bytes, 0);
		}
		innerPad = new byte[blockLength];
		outerPad = new byte[blockLength];
		Array.Copy(bytes, innerPad, bytes.Length);
		Array.Copy(bytes, outerPad, bytes.Length);
		for (int i = 0; i < blockLength; i++)
		{
			innerPad[i] ^= 0x36;
			outerPad[i] ^= 0x5C;
		}
		Reset();
	}

	/// <summary>
	/// The length of the code, the digest's size.
	/// </summary>
	public int GetSize()
	{
		return digest.Capacity();
	}

	public void Update(byte[] input, int offset, int length)
	{
		digest.WriteRange(input, offset, length);
	}

	/// <summary>
	/// Writes the code at output[offset] and starts a new message under the same key.
	/// </summary>
	public int Finish(byte[] output, int offset)
	{
		byte[] inner = new byte[digest.Capacity()];
		digest.Read(inner, 0);
		digest.WriteRange(outerPad, 0, outerPad.Length);
		digest.WriteRange(inner, 0, inner.Length);
		int length = digest.Read(output, offset);
		Reset();
		return length;
	}

	public void Reset()
	{
		digest.Reset();
		digest.WriteRange(innerPad, 0, innerPad.Length);
	}
}
