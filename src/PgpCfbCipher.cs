using System;

/// <summary>
/// Cipher feedback over a block cipher, a byte at a time: each byte is XORed with the cipher of
/// the last block of ciphertext (the IV at first). In OpenPGP's variant (RFC 4880, 13.9) the
/// feedback is resynchronised after the random prefix of one block and two check bytes, so the
/// next block of key stream comes from the last block of ciphertext from there on.
/// </summary>
internal sealed class PgpCfbCipher : ByteTransform
{
	private readonly IDigestCalculator engine;

	private readonly bool openPgp;

	private readonly int blockSize;

	private byte[] iv;

	private readonly byte[] register;

	private readonly byte[] keyStream;

	private int oldest;

	private int used;

	private long count;

	private bool forEncryption;

	public PgpCfbCipher(IDigestCalculator engine, bool openPgp)
	{
		this.engine = engine;
		this.openPgp = openPgp;
		blockSize = engine.GetBlockSize();
		iv = new byte[blockSize];
		register = new byte[blockSize];
		keyStream = new byte[blockSize];
	}

	public override string ReadText()
	{
		return engine.GetName() + (openPgp ? "/OpenPGPCFB" : "/CFB");
	}

	public override int GetBlockSize()
	{
		return blockSize;
	}

	public override int GetOutputSize(int inputLength)
	{
		return inputLength;
	}

	public override int GetInputSize(int inputLength)
	{
		return inputLength;
	}

	/// <summary>
	/// The key with its IV (zeros where none is given; a shorter IV is preceded by zeros). The
	/// block cipher only ever enciphers.
	/// </summary>
	public override void Initialize(bool forEncryption, Element parameters)
	{
		this.forEncryption = forEncryption;
		if (parameters is ElementWrapper2)
		{
			parameters = ((ElementWrapper2)parameters).GetInner();
		}
		iv = new byte[blockSize];
		if (parameters is ParametersWithIV)
		{
			ParametersWithIV withIV = (ParametersWithIV)parameters;
			byte[] given = withIV.GetIV();
			Array.Copy(given, 0, iv, blockSize - given.Length, given.Length);
			parameters = withIV.GetKey();
		}
		engine.Begin(true, parameters);
		Reset();
	}

	public override void Reset()
	{
		Array.Copy(iv, register, blockSize);
		oldest = 0;
		used = 0;
		count = 0;
		engine.Compute(register, 0, keyStream, 0);
	}

	private byte Step(byte input)
	{
		if (used == blockSize || (openPgp && count == blockSize + 2))
		{
			byte[] last = new byte[blockSize];
			for (int i = 0; i < blockSize; i++)
			{
				last[i] = register[(oldest + i) % blockSize];
			}
			engine.Compute(last, 0, keyStream, 0);
			used = 0;
		}
		byte output = (byte)(input ^ keyStream[used++]);
		register[oldest] = forEncryption ? output : input;
		oldest = (oldest + 1) % blockSize;
		count++;
		return output;
	}

	public override byte[] ProcessByte(byte input)
	{
		return new byte[] { Step(input) };
	}

	public override byte[] ProcessBytes(byte[] input, int inOff, int length)
	{
		byte[] output = new byte[length];
		for (int i = 0; i < length; i++)
		{
			output[i] = Step(input[inOff + i]);
		}
		return output;
	}

	public override byte[] FinishBytes(byte[] input, int inOff, int length)
	{
		byte[] output = ProcessBytes(input, inOff, length);
		Reset();
		return output;
	}

	public override byte[] FinishBytes()
	{
		Reset();
		return EmptyBuffer;
	}
}
