/*
 * Wraps another IByteStreamReader engine: when encrypting, data is laid into a padded block the
 * size of the engine's input and then run through the engine; when decrypting, the engine runs
 * first and the padding is stripped from its output. Initialize must come before ReadBytes,
 * GetSize or GetPosition, because it sets the direction and the key kind that the other methods
 * read. The key kind picks the block type that Encode writes.
 */
using System;

/// <summary>
/// The PKCS #1 v1.5 block format over an asymmetric cipher: 00, the block type (1 with FF padding
/// for a private key, 2 with random non-zero padding for a public key), at least eight padding
/// bytes, 00, then the data.
/// </summary>
internal sealed class Pkcs1Encoding : IByteStreamReader
{
	/// <summary>
	/// Ten bytes are the smallest overhead: the leading 00, the type byte, eight padding bytes and
	/// the 00 separator.
	/// </summary>
	private const int HeaderLength = 10;

	private readonly IByteStreamReader engine;

	private EncryptionContext random;

	private bool forEncryption;

	private bool forPrivateKey;

	public Pkcs1Encoding(IByteStreamReader engine)
	{
		this.engine = engine;
	}

	public string GetName()
	{
		return engine.GetName() + "/PKCS1Padding";
	}

	public void Initialize(bool forEncryption, Element parameters)
	{
		Element key = parameters;
		if (parameters is ElementWrapper2)
		{
			random = ((ElementWrapper2)parameters).GetRandom();
			key = ((ElementWrapper2)parameters).GetInner();
		}
		else
		{
			random = new EncryptionContext();
		}
		// The engine gets the parameters as passed, wrapper included; only the padding logic reads
		// the unwrapped key.
		engine.Initialize(forEncryption, parameters);
		// The key must be a HashAlgorithm, or this cast throws; its IsPrivate picks block type 1
		// over type 2.
		forPrivateKey = ((HashAlgorithm)key).IsPrivate();
		this.forEncryption = forEncryption;
	}

	public int GetSize()
	{
		// The most data one call can encrypt: for example, a 128-byte engine block carries at most
		// 118 bytes.
		return forEncryption ? engine.GetSize() - HeaderLength : engine.GetSize();
	}

	public int GetPosition()
	{
		return forEncryption ? engine.GetPosition() : engine.GetPosition() - HeaderLength;
	}

	public byte[] ReadBytes(byte[] input, int offset, int length)
	{
		return forEncryption ? Encode(input, offset, length) : Decode(input, offset, length);
	}

	private byte[] Encode(byte[] input, int offset, int length)
	{
		if (length > GetSize())
		{
			throw new ArgumentException("input data too large");
		}
		byte[] block = new byte[engine.GetSize()];
		if (forPrivateKey)
		{
			block[0] = 1;
			// Padding runs from index 1 up to just before the separator: with a 128-byte block and
			// 20 bytes of data, indexes 1 to 106 are padding, 107 is 00 and the data fills 108 to
			// 127.
			for (int i = 1; i != block.Length - length - 1; i++)
			{
				block[i] = 0xFF;
			}
		}
		else
		{
			// The whole block is filled with random bytes first; the loop below only redraws zero
			// bytes in the padding, and the data copy overwrites the tail.
			random.NextBytes(block);
			block[0] = 2;
			for (int i = 1; i != block.Length - length - 1; i++)
			{
				while (block[i] == 0)
				{
					block[i] = (byte)random.Next(256);
				}
			}
		}
		block[block.Length - length - 1] = 0;
		Array.Copy(input, offset, block, block.Length - length, length);
		return engine.ReadBytes(block, 0, block.Length);
	}

	/// <summary>
	/// Throws PaddingException where the block is not in the format.
	/// </summary>
	private byte[] Decode(byte[] input, int offset, int length)
	{
		byte[] block = engine.ReadBytes(input, offset, length);
		if (block.Length < GetPosition())
		{
			throw new PaddingException("block truncated");
		}
		byte type = block[0];
		if (type != 1 && type != 2)
		{
			throw new PaddingException("unknown block type");
		}
		int start;
		// Scans for the first 00 after the type byte; if none is found, start ends at block.Length
		// and the check below throws.
		for (start = 1; start != block.Length; start++)
		{
			byte pad = block[start];
			if (pad == 0)
			{
				break;
			}
			if (type == 1 && pad != 0xFF)
			{
				throw new PaddingException("block padding incorrect");
			}
		}
		start++;
		// Data starting before index 10 means fewer than eight padding bytes.
		if (start > block.Length || start < HeaderLength)
		{
			throw new PaddingException("no data in block");
		}
		byte[] result = new byte[block.Length - start];
		Array.Copy(block, start, result, 0, result.Length);
		return result;
	}
}
