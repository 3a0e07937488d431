using System;

/// <summary>
/// The MD5 compression function on its own (RFC 1321). The caller pads the message itself and hands
/// in whole 64-byte blocks; the digest is the four state words, low byte first.
/// </summary>
internal sealed class Hash
{
	private static readonly int[] Shifts = { 7, 12, 17, 22, 5, 9, 14, 20, 4, 11, 16, 23, 6, 10, 15, 21 };

	private static readonly uint[] Sines = CreateSines();

	private readonly uint[] state = { 0x67452301u, 0xEFCDAB89u, 0x98BADCFEu, 0x10325476u };

	public Hash()
	{
	}

	/// <summary>
	/// T[i] = floor(2^32 · |sin(i + 1)|), the additive constants of the 64 steps.
	/// </summary>
	private static uint[] CreateSines()
	{
		uint[] sines = new uint[64];
		for (int i = 0; i < 64; i++)
		{
			sines[i] = (uint)(long)Math.Floor(Math.Abs(Math.Sin(i + 1)) * 4294967296.0);
		}
		return sines;
	}

	/// <summary>
	/// Compresses length bytes of data, which must be whole 64-byte blocks, into the state.
	/// </summary>
	public void poq(byte[] data, int length)
	{
		uint[] x = new uint[16];
		for (int offset = 0; offset + 64 <= length; offset += 64)
		{
			for (int i = 0; i < 16; i++)
			{
				x[i] = BitConverter.ToUInt32(data, offset + i * 4);
			}
			uint a = state[0], b = state[1], c = state[2], d = state[3];
			for (int i = 0; i < 64; i++)
			{
				uint f;
				int word;
				int round = i >> 4;
				if (round == 0)
				{
					f = (b & c) | (~b & d);
					word = i;
				}
				else if (round == 1)
				{
					f = (d & b) | (~d & c);
					word = (5 * i + 1) & 15;
				}
				else if (round == 2)
				{
					f = b ^ c ^ d;
					word = (3 * i + 5) & 15;
				}
				else
				{
					f = c ^ (b | ~d);
					word = (7 * i) & 15;
				}
				uint sum = a + f + Sines[i] + x[word];
				int shift = Shifts[round * 4 + (i & 3)];
				a = d;
				d = c;
				c = b;
				b += sum << shift | sum >> (32 - shift);
			}
			state[0] += a;
			state[1] += b;
			state[2] += c;
			state[3] += d;
		}
	}

	/// <summary>
	/// Writes the 16 digest bytes to output; the state stays as it is.
	/// </summary>
	public void por(byte[] output)
	{
		for (int i = 0; i < 4; i++)
		{
			BitConverter.GetBytes(state[i]).CopyTo(output, i * 4);
		}
	}

	public byte[] ajbn()
	{
		byte[] digest = new byte[16];
		por(digest);
		return digest;
	}

	/// <summary>
	/// The digest of already padded data, from the initial state.
	/// </summary>
	public static void ajbo(byte[] data, int length, byte[] digest)
	{
		Hash hash = new Hash();
		hash.poq(data, length);
		hash.por(digest);
	}
}
