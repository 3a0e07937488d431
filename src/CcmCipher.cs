using System;

/// <summary>
/// Counter with CBC-MAC (NIST SP 800-38C) over a 16-byte block cipher, decrypting with
/// authentication: the payload is deciphered in counter mode from counter 1, and the CBC-MAC of
/// B0, the additional data and the payload, XORed with the enciphered counter 0, must be the tag.
/// </summary>
internal sealed class CcmCipher
{
	private readonly IDigestCalculator engine;

	public CcmCipher(IDigestCalculator engine)
	{
		this.engine = engine;
	}

	/// <summary>
	/// The plaintext of input (the ciphertext followed by a tag of tagLength bytes) under key and a
	/// nonce of 7 to 13 bytes; throws PaddingException where the tag does not match.
	/// </summary>
	public byte[] Decrypt(byte[] key, byte[] nonce, byte[] aad, byte[] input, int tagLength)
	{
		int q = 15 - nonce.Length;
		int length = input.Length - tagLength;
		if (nonce.Length < 7 || nonce.Length > 13 || tagLength < 4 || tagLength > 16 || (tagLength & 1) != 0 || length < 0 || (q < 4 && length >= 1 << (8 * q)))
		{
			throw new ArgumentException("invalid CCM nonce, tag or input length");
		}
		engine.Begin(true, new KeyMaterial(key));
		// Counter block i: the flags q - 1, the nonce, then i in the last q bytes.
		byte[] counter = new byte[16];
		counter[0] = (byte)(q - 1);
		Array.Copy(nonce, 0, counter, 1, nonce.Length);
		byte[] s0 = new byte[16];
		engine.Compute(counter, 0, s0, 0);
		byte[] pad = new byte[16];
		byte[] output = new byte[length];
		for (int offset = 0; offset < length; offset += 16)
		{
			for (int i = 15; i > nonce.Length && ++counter[i] == 0; i--)
			{
			}
			engine.Compute(counter, 0, pad, 0);
			for (int i = 0; i < 16 && offset + i < length; i++)
			{
				output[offset + i] = (byte)(input[offset + i] ^ pad[i]);
			}
		}
		// B0: the flags (additional data present, (t - 2) / 2, q - 1), the nonce, the payload length.
		byte[] y = new byte[16];
		y[0] = (byte)((aad.Length > 0 ? 0x40 : 0) | ((tagLength - 2) / 2) << 3 | (q - 1));
		Array.Copy(nonce, 0, y, 1, nonce.Length);
		for (int i = 0, rest = length; i < q; i++, rest >>= 8)
		{
			y[15 - i] = (byte)rest;
		}
		engine.Compute(y, 0, y, 0);
		if (aad.Length > 0)
		{
			// The additional data's length comes first: two bytes below 2^16 - 2^8, else FF FE and four.
			byte[] header = aad.Length < 0xff00 ? new byte[] { (byte)(aad.Length >> 8), (byte)aad.Length } : new byte[] { 0xff, 0xfe, (byte)(aad.Length >> 24), (byte)(aad.Length >> 16), (byte)(aad.Length >> 8), (byte)aad.Length };
			byte[] data = new byte[header.Length + aad.Length];
			Array.Copy(header, data, header.Length);
			Array.Copy(aad, 0, data, header.Length, aad.Length);
			Absorb(y, data);
		}
		Absorb(y, output);
		int diff = 0;
		for (int i = 0; i < tagLength; i++)
		{
			diff |= y[i] ^ s0[i] ^ input[length + i];
		}
		if (diff != 0)
		{
			Array.Clear(output, 0, length);
			throw new PaddingException("mac check in CCM failed");
		}
		return output;
	}

	/// <summary>
	/// CBC-MAC steps over data, its last block padded with zeros.
	/// </summary>
	private void Absorb(byte[] y, byte[] data)
	{
		for (int offset = 0; offset < data.Length; offset += 16)
		{
			for (int i = 0; i < 16 && offset + i < data.Length; i++)
			{
				y[i] ^= data[offset + i];
			}
			engine.Compute(y, 0, y, 0);
		}
	}
}
