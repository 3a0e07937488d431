/*
 * Computes RIPEMD-128 digests, taking message words through ProcessWord and the message length
 * through ProcessLength, both overriding DigestBase members. ProcessWord packs four bytes
 * little-endian into a 16-word buffer and calls CompressBlock when the buffer fills. ProcessLength
 * places the bit length in the last two words. CompressBlock runs two independent lines of 64
 * steps over the block and folds them into the four chaining values h0..h3. WriteDigest calls
 * adxd, writes those values out as 16 little-endian bytes, and then resets.
 */
using System;

internal sealed class Ripemd128Digest : DigestBase
{
	/// <summary>
	/// The chaining values h0..h3 carry state from block to block and become the digest.
	/// </summary>
	private int h0;

	private int h1;

	private int h2;

	private int h3;

	/// <summary>
	/// Count of words already placed in wordBuffer, 0 to 16.
	/// </summary>
	private int wordOffset;

	private int[] wordBuffer = new int[16];

	public override string AlgorithmName
	{
		get
		{
			return StringTable.GetString2(1267750846);
		}
	}

	public override int GetDigestSize()
	{
		return 16;
	}

	internal override void ProcessWord(byte[] input, int offset)
	{
		// Bytes 01 02 03 04 become word 0x04030201; the 16th word triggers compression.
		wordBuffer[wordOffset++] = ((input[offset] & 0xFF) | ((input[offset + 1] & 0xFF) << 8) | ((input[offset + 2] & 0xFF) << 16) | ((input[offset + 3] & 0xFF) << 24));
		bool flag = wordOffset == 16;
		if (flag)
		{
			CompressBlock();
		}
	}

	internal override void ProcessLength(long bitLength)
	{
		// Words 14 and 15 must be free for the length, so a buffer already holding 15 words is
		// compressed first, leaving zeros behind. The 64-bit count goes in low word first: 1000
		// bytes is 8000 bits, which puts 8000 in word 14 and 0 in word 15.
		bool flag = wordOffset > 14;
		if (flag)
		{
			CompressBlock();
		}
		wordBuffer[14] = (int)(bitLength & 0xFFFFFFFFu);
		wordBuffer[15] = (int)((ulong)bitLength >> 32);
	}

	private void UnpackWord(int word, byte[] output, int offset)
	{
		// Least significant byte first, the same order ProcessWord reads.
		output[offset] = (byte)word;
		output[offset + 1] = (byte)(word >> 8);
		output[offset + 2] = (byte)(word >> 16);
		output[offset + 3] = (byte)(word >> 24);
	}

	public override int WriteDigest(byte[] output, int offset)
	{
		// adxd runs before the chaining values are read, and the Reset afterwards returns the
		// state to the initial values for the next message.
		adxd();
		UnpackWord(h0, output, offset);
		UnpackWord(h1, output, offset + 4);
		UnpackWord(h2, output, offset + 8);
		UnpackWord(h3, output, offset + 12);
		Reset();
		return 16;
	}

	public override void Reset()
	{
		base.Reset();
		// Initial chaining values from the RIPEMD-128 definition.
		h0 = 1732584193;
		h1 = -271733879;
		h2 = -1732584194;
		h3 = 271733878;
		wordOffset = 0;
		int num = 0;
		// Clears leftover words so a new message does not start with stale data in the block.
		while (num != wordBuffer.Length)
		{
			wordBuffer[num] = 0;
			num++;
		}
	}

	private int RotateLeft(int x, int n)
	{
		// The unsigned cast makes the right shift logical, so no sign bits are pulled in:
		// RotateLeft(0x80000000, 1) is 1.
		int result = x << n | (int)((uint)x >> 32 - n);
		return result;
	}

	/// <summary>
	/// F1 is the bitwise parity of its three inputs.
	/// </summary>
	private int F1(int x, int y, int z)
	{
		int result = x ^ y ^ z;
		return result;
	}

	/// <summary>
	/// F2 takes y's bits where x is 1 and z's bits where x is 0.
	/// </summary>
	private int F2(int x, int y, int z)
	{
		int result = (x & y) | (~x & z);
		return result;
	}

	/// <summary>
	/// F3 flips z wherever x is 1 or y is 0.
	/// </summary>
	private int F3(int x, int y, int z)
	{
		int result = (x | ~y) ^ z;
		return result;
	}

	/// <summary>
	/// F4 takes x's bits where z is 1 and y's bits where z is 0.
	/// </summary>
	private int F4(int x, int y, int z)
	{
		int result = (x & z) | (y & ~z);
		return result;
	}

	/// <summary>
	/// Each step adds the round function, the message word and the round's constant to a, then
	/// rotates by s; the first left round adds no constant.
	/// </summary>
	private int LeftRound1(int a, int b, int c, int d, int x, int s)
	{
		int result = RotateLeft(a + F1(b, c, d) + x, s);
		return result;
	}

	private int LeftRound2(int a, int b, int c, int d, int x, int s)
	{
		int result = RotateLeft(a + F2(b, c, d) + x + 1518500249, s);
		return result;
	}

	private int LeftRound3(int a, int b, int c, int d, int x, int s)
	{
		int result = RotateLeft(a + F3(b, c, d) + x + 1859775393, s);
		return result;
	}

	private int LeftRound4(int a, int b, int c, int d, int x, int s)
	{
		int result = RotateLeft(a + F4(b, c, d) + x + -1894007588, s);
		return result;
	}

	/// <summary>
	/// The right line uses the same functions in reverse order, so F1 comes last with no constant,
	/// and it has its own constants for the other three.
	/// </summary>
	private int RightRound1(int a, int b, int c, int d, int x, int s)
	{
		int result = RotateLeft(a + F1(b, c, d) + x, s);
		return result;
	}

	private int RightRound2(int a, int b, int c, int d, int x, int s)
	{
		int result = RotateLeft(a + F2(b, c, d) + x + 1836072691, s);
		return result;
	}

	private int RightRound3(int a, int b, int c, int d, int x, int s)
	{
		int result = RotateLeft(a + F3(b, c, d) + x + 1548603684, s);
		return result;
	}

	private int RightRound4(int a, int b, int c, int d, int x, int s)
	{
		int result = RotateLeft(a + F4(b, c, d) + x + 1352829926, s);
		return result;
	}

	internal override void CompressBlock()
	{
		// a..d run the left line and aa..dd the right, both starting from the chaining values.
		// Every step rewrites one variable in the cycle a, d, c, b, and each round reads all 16
		// words in its own order with its own shift amounts.
		int[] w = wordBuffer;
		int a = h0;
		int aa = h0;
		int b = h1;
		int bb = h1;
		int c = h2;
		int cc = h2;
		int d = h3;
		int dd = h3;

		a = LeftRound1(a, b, c, d, w[0], 11);
		d = LeftRound1(d, a, b, c, w[1], 14);
		c = LeftRound1(c, d, a, b, w[2], 15);
		b = LeftRound1(b, c, d, a, w[3], 12);
		a = LeftRound1(a, b, c, d, w[4], 5);
		d = LeftRound1(d, a, b, c, w[5], 8);
		c = LeftRound1(c, d, a, b, w[6], 7);
		b = LeftRound1(b, c, d, a, w[7], 9);
		a = LeftRound1(a, b, c, d, w[8], 11);
		d = LeftRound1(d, a, b, c, w[9], 13);
		c = LeftRound1(c, d, a, b, w[10], 14);
		b = LeftRound1(b, c, d, a, w[11], 15);
		a = LeftRound1(a, b, c, d, w[12], 6);
		d = LeftRound1(d, a, b, c, w[13], 7);
		c = LeftRound1(c, d, a, b, w[14], 9);
		b = LeftRound1(b, c, d, a, w[15], 8);

		a = LeftRound2(a, b, c, d, w[7], 7);
		d = LeftRound2(d, a, b, c, w[4], 6);
		c = LeftRound2(c, d, a, b, w[13], 8);
		b = LeftRound2(b, c, d, a, w[1], 13);
		a = LeftRound2(a, b, c, d, w[10], 11);
		d = LeftRound2(d, a, b, c, w[6], 9);
		c = LeftRound2(c, d, a, b, w[15], 7);
		b = LeftRound2(b, c, d, a, w[3], 15);
		a = LeftRound2(a, b, c, d, w[12], 7);
		d = LeftRound2(d, a, b, c, w[0], 12);
		c = LeftRound2(c, d, a, b, w[9], 15);
		b = LeftRound2(b, c, d, a, w[5], 9);
		a = LeftRound2(a, b, c, d, w[2], 11);
		d = LeftRound2(d, a, b, c, w[14], 7);
		c = LeftRound2(c, d, a, b, w[11], 13);
		b = LeftRound2(b, c, d, a, w[8], 12);

		a = LeftRound3(a, b, c, d, w[3], 11);
		d = LeftRound3(d, a, b, c, w[10], 13);
		c = LeftRound3(c, d, a, b, w[14], 6);
		b = LeftRound3(b, c, d, a, w[4], 7);
		a = LeftRound3(a, b, c, d, w[9], 14);
		d = LeftRound3(d, a, b, c, w[15], 9);
		c = LeftRound3(c, d, a, b, w[8], 13);
		b = LeftRound3(b, c, d, a, w[1], 15);
		a = LeftRound3(a, b, c, d, w[2], 14);
		d = LeftRound3(d, a, b, c, w[7], 8);
		c = LeftRound3(c, d, a, b, w[0], 13);
		b = LeftRound3(b, c, d, a, w[6], 6);
		a = LeftRound3(a, b, c, d, w[13], 5);
		d = LeftRound3(d, a, b, c, w[11], 12);
		c = LeftRound3(c, d, a, b, w[5], 7);
		b = LeftRound3(b, c, d, a, w[12], 5);

		a = LeftRound4(a, b, c, d, w[1], 11);
		d = LeftRound4(d, a, b, c, w[9], 12);
		c = LeftRound4(c, d, a, b, w[11], 14);
		b = LeftRound4(b, c, d, a, w[10], 15);
		a = LeftRound4(a, b, c, d, w[0], 14);
		d = LeftRound4(d, a, b, c, w[8], 15);
		c = LeftRound4(c, d, a, b, w[12], 9);
		b = LeftRound4(b, c, d, a, w[4], 8);
		a = LeftRound4(a, b, c, d, w[13], 9);
		d = LeftRound4(d, a, b, c, w[3], 14);
		c = LeftRound4(c, d, a, b, w[7], 5);
		b = LeftRound4(b, c, d, a, w[15], 6);
		a = LeftRound4(a, b, c, d, w[14], 8);
		d = LeftRound4(d, a, b, c, w[5], 6);
		c = LeftRound4(c, d, a, b, w[6], 5);
		b = LeftRound4(b, c, d, a, w[2], 12);

		aa = RightRound4(aa, bb, cc, dd, w[5], 8);
		dd = RightRound4(dd, aa, bb, cc, w[14], 9);
		cc = RightRound4(cc, dd, aa, bb, w[7], 9);
		bb = RightRound4(bb, cc, dd, aa, w[0], 11);
		aa = RightRound4(aa, bb, cc, dd, w[9], 13);
		dd = RightRound4(dd, aa, bb, cc, w[2], 15);
		cc = RightRound4(cc, dd, aa, bb, w[11], 15);
		bb = RightRound4(bb, cc, dd, aa, w[4], 5);
		aa = RightRound4(aa, bb, cc, dd, w[13], 7);
		dd = RightRound4(dd, aa, bb, cc, w[6], 7);
		cc = RightRound4(cc, dd, aa, bb, w[15], 8);
		bb = RightRound4(bb, cc, dd, aa, w[8], 11);
		aa = RightRound4(aa, bb, cc, dd, w[1], 14);
		dd = RightRound4(dd, aa, bb, cc, w[10], 14);
		cc = RightRound4(cc, dd, aa, bb, w[3], 12);
		bb = RightRound4(bb, cc, dd, aa, w[12], 6);

		aa = RightRound3(aa, bb, cc, dd, w[6], 9);
		dd = RightRound3(dd, aa, bb, cc, w[11], 13);
		cc = RightRound3(cc, dd, aa, bb, w[3], 15);
		bb = RightRound3(bb, cc, dd, aa, w[7], 7);
		aa = RightRound3(aa, bb, cc, dd, w[0], 12);
		dd = RightRound3(dd, aa, bb, cc, w[13], 8);
		cc = RightRound3(cc, dd, aa, bb, w[5], 9);
		bb = RightRound3(bb, cc, dd, aa, w[10], 11);
		aa = RightRound3(aa, bb, cc, dd, w[14], 7);
		dd = RightRound3(dd, aa, bb, cc, w[15], 7);
		cc = RightRound3(cc, dd, aa, bb, w[8], 12);
		bb = RightRound3(bb, cc, dd, aa, w[12], 7);
		aa = RightRound3(aa, bb, cc, dd, w[4], 6);
		dd = RightRound3(dd, aa, bb, cc, w[9], 15);
		cc = RightRound3(cc, dd, aa, bb, w[1], 13);
		bb = RightRound3(bb, cc, dd, aa, w[2], 11);

		aa = RightRound2(aa, bb, cc, dd, w[15], 9);
		dd = RightRound2(dd, aa, bb, cc, w[5], 7);
		cc = RightRound2(cc, dd, aa, bb, w[1], 15);
		bb = RightRound2(bb, cc, dd, aa, w[3], 11);
		aa = RightRound2(aa, bb, cc, dd, w[7], 8);
		dd = RightRound2(dd, aa, bb, cc, w[14], 6);
		cc = RightRound2(cc, dd, aa, bb, w[6], 6);
		bb = RightRound2(bb, cc, dd, aa, w[9], 14);
		aa = RightRound2(aa, bb, cc, dd, w[11], 12);
		dd = RightRound2(dd, aa, bb, cc, w[8], 13);
		cc = RightRound2(cc, dd, aa, bb, w[12], 5);
		bb = RightRound2(bb, cc, dd, aa, w[2], 14);
		aa = RightRound2(aa, bb, cc, dd, w[10], 13);
		dd = RightRound2(dd, aa, bb, cc, w[0], 13);
		cc = RightRound2(cc, dd, aa, bb, w[4], 7);
		bb = RightRound2(bb, cc, dd, aa, w[13], 5);

		aa = RightRound1(aa, bb, cc, dd, w[8], 15);
		dd = RightRound1(dd, aa, bb, cc, w[6], 5);
		cc = RightRound1(cc, dd, aa, bb, w[4], 8);
		bb = RightRound1(bb, cc, dd, aa, w[1], 11);
		aa = RightRound1(aa, bb, cc, dd, w[3], 14);
		dd = RightRound1(dd, aa, bb, cc, w[11], 14);
		cc = RightRound1(cc, dd, aa, bb, w[15], 6);
		bb = RightRound1(bb, cc, dd, aa, w[0], 14);
		aa = RightRound1(aa, bb, cc, dd, w[5], 6);
		dd = RightRound1(dd, aa, bb, cc, w[12], 9);
		cc = RightRound1(cc, dd, aa, bb, w[2], 12);
		bb = RightRound1(bb, cc, dd, aa, w[13], 9);
		aa = RightRound1(aa, bb, cc, dd, w[9], 12);
		dd = RightRound1(dd, aa, bb, cc, w[7], 5);
		cc = RightRound1(cc, dd, aa, bb, w[10], 15);
		bb = RightRound1(bb, cc, dd, aa, w[14], 8);

		// The order matters: dd holds the new h0 and is computed from h1 before h1 is overwritten,
		// and h0 is assigned last because h3 still needs its old value.
		dd += c + h1;
		h1 = h2 + d + aa;
		h2 = h3 + a + bb;
		h3 = h0 + b + cc;
		h0 = dd;

		// The block is emptied so ProcessLength and later words start from zeros.
		wordOffset = 0;
		for (int i = 0; i != wordBuffer.Length; i++)
		{
			wordBuffer[i] = 0;
		}
	}

	public Ripemd128Digest()
	{
		wordBuffer = new int[16];
		// Reset loads the initial chaining values and clears the buffer.
		Reset();
	}

	public Ripemd128Digest(Ripemd128Digest other)
		: base(other)
	{
		h0 = other.h0;
		h1 = other.h1;
		h2 = other.h2;
		h3 = other.h3;
		// wordBuffer is this instance's own array from the field initializer, so Array.Copy fills
		// it instead of sharing the other digest's buffer.
		Array.Copy(other.wordBuffer, 0, wordBuffer, 0, other.wordBuffer.Length);
		wordOffset = other.wordOffset;
	}
}
