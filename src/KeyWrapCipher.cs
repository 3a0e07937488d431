using System;

/// <summary>
/// The key wrap of RFC 3394 over a 16-byte block cipher (AES in the AES key wrap): six passes over
/// the key's 64-bit blocks, each step enciphering the check register A with one block and XORing
/// the step number into A. Unwrapping runs the steps backwards and needs A to end as the IV
/// (A6A6A6A6A6A6A6A6 unless given).
/// </summary>
internal sealed class KeyWrapCipher : StreamCipher
{
	private static readonly byte[] DefaultIv = { 0xa6, 0xa6, 0xa6, 0xa6, 0xa6, 0xa6, 0xa6, 0xa6 };

	private readonly IDigestCalculator engine;

	private Element key;

	private byte[] iv = DefaultIv;

	private bool forWrapping;

	public KeyWrapCipher(IDigestCalculator engine)
	{
		this.engine = engine;
	}

	public string GetText()
	{
		return engine.GetName();
	}

	/// <summary>
	/// A random source that comes with the key is not needed and is dropped.
	/// </summary>
	public void Begin(bool forWrapping, Element parameters)
	{
		this.forWrapping = forWrapping;
		if (parameters is ElementWrapper2)
		{
			parameters = ((ElementWrapper2)parameters).GetInner();
		}
		if (parameters is ParametersWithIV)
		{
			ParametersWithIV withIV = (ParametersWithIV)parameters;
			iv = withIV.GetIV();
			key = withIV.GetKey();
			if (iv.Length != 8)
			{
				throw new ArgumentException("IV length not equal to 8", "parameters");
			}
		}
		else
		{
			iv = DefaultIv;
			key = parameters;
		}
	}

	public byte[] Transform(byte[] input, int offset, int length)
	{
		if (!forWrapping)
		{
			throw new InvalidOperationException("not set for wrapping");
		}
		int n = length / 8;
		if (n * 8 != length)
		{
			throw new ArgumentException("wrap data must be a multiple of 8 bytes");
		}
		byte[] block = new byte[length + 8];
		Array.Copy(iv, 0, block, 0, 8);
		Array.Copy(input, offset, block, 8, length);
		engine.Begin(true, key);
		byte[] buffer = new byte[16];
		for (int j = 0; j != 6; j++)
		{
			for (int i = 1; i <= n; i++)
			{
				Array.Copy(block, 0, buffer, 0, 8);
				Array.Copy(block, 8 * i, buffer, 8, 8);
				engine.Compute(buffer, 0, buffer, 0);
				XorStep(buffer, n * j + i);
				Array.Copy(buffer, 0, block, 0, 8);
				Array.Copy(buffer, 8, block, 8 * i, 8);
			}
		}
		return block;
	}

	/// <summary>
	/// Throws PaddingException where the check register does not end as the IV (a wrong key or a
	/// changed wrap).
	/// </summary>
	public byte[] TransformBack(byte[] input, int offset, int length)
	{
		if (forWrapping)
		{
			throw new InvalidOperationException("not set for unwrapping");
		}
		int n = length / 8;
		if (n * 8 != length || n < 2)
		{
			throw new PaddingException("unwrap data must be a multiple of 8 bytes");
		}
		byte[] block = new byte[length - 8];
		byte[] a = new byte[8];
		Array.Copy(input, offset, a, 0, 8);
		Array.Copy(input, offset + 8, block, 0, length - 8);
		n--;
		engine.Begin(false, key);
		byte[] buffer = new byte[16];
		for (int j = 5; j >= 0; j--)
		{
			for (int i = n; i >= 1; i--)
			{
				Array.Copy(a, 0, buffer, 0, 8);
				Array.Copy(block, 8 * (i - 1), buffer, 8, 8);
				XorStep(buffer, n * j + i);
				engine.Compute(buffer, 0, buffer, 0);
				Array.Copy(buffer, 0, a, 0, 8);
				Array.Copy(buffer, 8, block, 8 * (i - 1), 8);
			}
		}
		for (int k = 0; k < 8; k++)
		{
			if (a[k] != iv[k])
			{
				throw new PaddingException("checksum failed");
			}
		}
		return block;
	}

	/// <summary>
	/// XORs the step number t, big-endian, into the low end of the check register.
	/// </summary>
	private static void XorStep(byte[] buffer, int t)
	{
		for (int k = 1; t != 0; k++)
		{
			buffer[8 - k] ^= (byte)t;
			t = (int)((uint)t >> 8);
		}
	}
}
