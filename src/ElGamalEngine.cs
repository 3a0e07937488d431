using System;

/// <summary>
/// ElGamal decryption: a block of the two values gamma and phi, each as long as p, gives
/// phi · gamma^(p-1-x) mod p. Encryption needs a public key, which nothing here holds.
/// </summary>
internal sealed class ElGamalEngine : IByteStreamReader
{
	private ElGamalPrivateKey key;

	public string GetName()
	{
		return "ElGamal";
	}

	public void Initialize(bool forEncryption, Element parameters)
	{
		if (parameters is ElementWrapper2)
		{
			parameters = ((ElementWrapper2)parameters).GetInner();
		}
		key = parameters as ElGamalPrivateKey;
		if (forEncryption || key == null)
		{
			throw new InvalidKeyException("ElGamal decryption needs an ElGamal private key");
		}
	}

	public int GetSize()
	{
		return 2 * ((key.GetParameters().GetP().BitLength() + 7) / 8);
	}

	public int GetPosition()
	{
		return (key.GetParameters().GetP().BitLength() - 1) / 8;
	}

	public byte[] ReadBytes(byte[] input, int offset, int length)
	{
		if (length != GetSize())
		{
			throw new ArgumentException("an ElGamal block is two values as long as p each");
		}
		BigNumber p = key.GetParameters().GetP();
		int half = GetSize() / 2;
		BigNumber gamma = new BigNumber(1, input, offset, half);
		BigNumber phi = new BigNumber(1, input, offset + half, half);
		BigNumber exponent = p.Subtract(BigNumber.One).Subtract(key.GetX());
		return gamma.ModPow(exponent, p).Multiply(phi).Mod(p).GetMagnitude();
	}
}
