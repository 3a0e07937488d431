using System;

/// <summary>
/// Cipher block chaining over a block cipher: each plaintext block is XORed with the previous
/// ciphertext block (the IV for the first) before it is encrypted.
/// </summary>
internal sealed class CipherAdapter : IDigestCalculator
{
	private readonly IDigestCalculator cipher;

	private readonly int blockSize;

	private readonly byte[] iv;

	private readonly byte[] chain;

	private bool encrypting;

	public CipherAdapter(IDigestCalculator cipher)
	{
		this.cipher = cipher;
		blockSize = cipher.GetBlockSize();
		iv = new byte[blockSize];
		chain = new byte[blockSize];
	}

	public IDigestCalculator GetUnderlying()
	{
		return cipher;
	}

	public string GetName()
	{
		return cipher.GetName() + "/CBC";
	}

	public int GetBlockSize()
	{
		return blockSize;
	}

	/// <summary>
	/// ParametersWithIV sets the IV (and the key, unless it is null, which keeps the key). Other
	/// parameters go to the cipher as they are, and the chain starts again from the last IV.
	/// </summary>
	public void Begin(bool forEncryption, Element parameters)
	{
		encrypting = forEncryption;
		ParametersWithIV withIV = parameters as ParametersWithIV;
		if (withIV != null)
		{
			byte[] newIV = withIV.GetIV();
			if (newIV.Length != blockSize)
			{
				throw new ArgumentException("initialisation vector must be the same length as block size");
			}
			Array.Copy(newIV, iv, blockSize);
			parameters = withIV.GetKey();
		}
		Array.Copy(iv, chain, blockSize);
		if (parameters != null)
		{
			cipher.Begin(forEncryption, parameters);
		}
	}

	public int Compute(byte[] input, int inputOffset, byte[] output, int outputOffset)
	{
		if (inputOffset + blockSize > input.Length)
		{
			throw new BufferOverflowException("input buffer too short");
		}
		if (encrypting)
		{
			byte[] block = new byte[blockSize];
			for (int i = 0; i < blockSize; i++)
			{
				block[i] = (byte)(chain[i] ^ input[inputOffset + i]);
			}
			int length = cipher.Compute(block, 0, output, outputOffset);
			Array.Copy(output, outputOffset, chain, 0, blockSize);
			return length;
		}
		else
		{
			byte[] saved = new byte[blockSize];
			Array.Copy(input, inputOffset, saved, 0, blockSize);
			int length = cipher.Compute(input, inputOffset, output, outputOffset);
			for (int i = 0; i < blockSize; i++)
			{
				output[outputOffset + i] ^= chain[i];
			}
			Array.Copy(saved, chain, blockSize);
			return length;
		}
	}
}
