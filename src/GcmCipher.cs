using System;

/// <summary>
/// Galois/Counter Mode (NIST SP 800-38D) over a 16-byte block cipher, decrypting with
/// authentication: the tag is checked over the additional data and the ciphertext before any
/// plaintext is given out.
/// </summary>
internal sealed class GcmCipher
{
	private readonly IDigestCalculator engine;

	public GcmCipher(IDigestCalculator engine)
	{
		this.engine = engine;
	}

	/// <summary>
	/// The plaintext of input (the ciphertext followed by a tag of tagLength bytes) under key and
	/// nonce; throws PaddingException where the tag does not match.
	/// </summary>
	public byte[] Decrypt(byte[] key, byte[] nonce, byte[] aad, byte[] input, int tagLength)
	{
		if (tagLength < 4 || tagLength > 16 || input.Length < tagLength || nonce.Length == 0)
		{
			throw new ArgumentException("invalid GCM nonce, tag or input length");
		}
		engine.Begin(true, new KeyMaterial(key));
		byte[] h = new byte[16];
		engine.Compute(h, 0, h, 0);
		// J0: a 96-bit nonce followed by the counter 1, or else GHASH of the padded nonce and its length.
		byte[] counter = new byte[16];
		if (nonce.Length == 12)
		{
			Array.Copy(nonce, counter, 12);
			counter[15] = 1;
		}
		else
		{
			byte[] lengths = new byte[16];
			PutBitLength(lengths, 8, nonce.Length);
			GHash(h, counter, nonce, nonce.Length);
			GHash(h, counter, lengths, 16);
		}
		int length = input.Length - tagLength;
		byte[] s = new byte[16];
		byte[] lengthBlock = new byte[16];
		PutBitLength(lengthBlock, 0, aad.Length);
		PutBitLength(lengthBlock, 8, length);
		GHash(h, s, aad, aad.Length);
		GHash(h, s, input, length);
		GHash(h, s, lengthBlock, 16);
		// The tag is S XOR E(J0).
		byte[] pad = new byte[16];
		engine.Compute(counter, 0, pad, 0);
		int diff = 0;
		for (int i = 0; i < tagLength; i++)
		{
			diff |= s[i] ^ pad[i] ^ input[length + i];
		}
		if (diff != 0)
		{
			throw new PaddingException("mac check in GCM failed");
		}
		byte[] output = new byte[length];
		for (int offset = 0; offset < length; offset += 16)
		{
			for (int i = 15; i >= 12 && ++counter[i] == 0; i--)
			{
			}
			engine.Compute(counter, 0, pad, 0);
			for (int i = 0; i < 16 && offset + i < length; i++)
			{
				output[offset + i] = (byte)(input[offset + i] ^ pad[i]);
			}
		}
		return output;
	}

	/// <summary>
	/// GHASH: each 16-byte block of data (the last one padded with zeros) is XORed into y, and y
	/// is multiplied by h.
	/// </summary>
	private static void GHash(byte[] h, byte[] y, byte[] data, int length)
	{
		for (int offset = 0; offset < length; offset += 16)
		{
			for (int i = 0; i < 16 && offset + i < length; i++)
			{
				y[i] ^= data[offset + i];
			}
			Multiply(y, h);
		}
	}

	/// <summary>
	/// x = x * h in GF(2^128), in the bit order of SP 800-38D (6.3): the first bit of the block is
	/// the coefficient of x^0, and a shift past x^127 reduces by R = 11100001 || 0^120.
	/// </summary>
	private static void Multiply(byte[] x, byte[] h)
	{
		byte[] z = new byte[16];
		byte[] v = (byte[])h.Clone();
		for (int i = 0; i < 128; i++)
		{
			if ((x[i >> 3] & (0x80 >> (i & 7))) != 0)
			{
				for (int k = 0; k < 16; k++)
				{
					z[k] ^= v[k];
				}
			}
			bool carry = (v[15] & 1) != 0;
			for (int k = 15; k > 0; k--)
			{
				v[k] = (byte)((v[k] >> 1) | (v[k - 1] << 7));
			}
			v[0] = (byte)(v[0] >> 1);
			if (carry)
			{
				v[0] ^= 0xe1;
			}
		}
		Array.Copy(z, x, 16);
	}

	/// <summary>
	/// The bit length of byteCount, big-endian in the eight bytes at offset.
	/// </summary>
	private static void PutBitLength(byte[] block, int offset, long byteCount)
	{
		ulong bits = (ulong)byteCount * 8;
		for (int i = 7; i >= 0; i--)
		{
			block[offset + i] = (byte)bits;
			bits >>= 8;
		}
	}
}
