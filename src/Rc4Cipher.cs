/*
 * Implements the RC4 stream cipher. `KeySchedule` or `DeriveKey` must run first, and then
 * `XorKeystream` XORs keystream bytes into a buffer in place, so the same call both encrypts and
 * decrypts.
 */
using System;

internal sealed class Rc4Cipher
{
	private byte[] state;

	private byte x;

	private byte y;

	public Rc4Cipher()
	{
		state = new byte[256];
	}

	private void Swap(ref byte first, ref byte second)
	{
		byte temp = first;
		first = second;
		second = temp;
	}

	/// <summary>
	/// Resets the permutation and both indexes. `key_len` must be at least 1, since the key is
	/// reused cyclically through `% key_len`.
	/// </summary>
	public void KeySchedule(byte[] key, int key_len)
	{
		for (int i = 0; i < 256; i++)
		{
			state[i] = (byte)i;
		}
		x = 0;
		y = 0;
		int keyIndex = 0;
		int swapIndex = 0;
		for (int j = 0; j < 256; j++)
		{
			swapIndex = key[keyIndex] + state[j] + swapIndex & 0xFF;
			Swap(ref state[j], ref state[swapIndex]);
			keyIndex = (keyIndex + 1) % key_len;
		}
	}

	/// <summary>
	/// `x`, `y` and `state` persist between calls, so consecutive calls continue one keystream
	/// instead of restarting it.
	/// </summary>
	public void XorKeystream(byte[] block, int offset, int len)
	{
		if (len == 0)
		{
			return;
		}
		for (int i = 0; i < len; i++)
		{
			byte previousY = y;
			byte[] box = state;
			byte nextX = (x = (byte)(x + 1));
			y = (byte)(previousY + box[nextX]);
			Swap(ref state[x], ref state[y]);
			byte index = (byte)(state[x] + state[y]);
			block[offset + i] ^= state[index];
		}
	}

	/// <summary>
	/// Fills a 64-byte block with the first five key bytes, followed by `num` in little-endian
	/// order at bytes 5–8. It hashes the block and uses the 16-byte digest as the RC4 key.
	/// </summary>
	public void DeriveKey(uint num, byte[] key)
	{
		byte[] digest = new byte[16];
		byte[] block = new byte[64];
		Array.Clear(block, 0, 64);
		Buffer.BlockCopy(key, 0, block, 0, 5);
		for (int i = 0; i < 4; i++)
		{
			block[5 + i] = (byte)(num >> i * 8);
		}
		block[9] = 128;
		block[56] = 72;
		Hash.ajbo(block, 64, digest);
		KeySchedule(digest, 16);
	}
}
