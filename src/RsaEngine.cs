using System;

/// <summary>
/// The RSA primitive: one block m becomes m^e mod n. Encryption takes blocks shorter than the
/// modulus and gives blocks of its full length; decryption the reverse, without leading zeros.
/// </summary>
internal sealed class RsaEngine : IByteStreamReader
{
	private RsaKey key;

	private bool forEncryption;

	public string GetName()
	{
		return "RSA";
	}

	public void Initialize(bool forEncryption, Element parameters)
	{
		if (parameters is ElementWrapper2)
		{
			parameters = ((ElementWrapper2)parameters).GetInner();
		}
		key = parameters as RsaKey;
		if (key == null)
		{
			throw new InvalidKeyException("not an RSA key");
		}
		this.forEncryption = forEncryption;
	}

	public int GetSize()
	{
		int bitSize = key.GetModulus().BitLength();
		return forEncryption ? (bitSize - 1) / 8 : (bitSize + 7) / 8;
	}

	public int GetPosition()
	{
		int bitSize = key.GetModulus().BitLength();
		return forEncryption ? (bitSize + 7) / 8 : (bitSize - 1) / 8;
	}

	public byte[] ReadBytes(byte[] input, int offset, int length)
	{
		if (length > GetSize() + 1 || (length == GetSize() + 1 && !forEncryption))
		{
			throw new ArgumentException("input too large for RSA cipher.");
		}
		BigNumber value = new BigNumber(1, input, offset, length);
		if (value.CompareTo(key.GetModulus()) >= 0)
		{
			throw new ArgumentException("input too large for RSA cipher.");
		}
		byte[] output = value.ModPow(key.GetExponent(), key.GetModulus()).GetMagnitude();
		if (forEncryption && output.Length < GetPosition())
		{
			byte[] padded = new byte[GetPosition()];
			Array.Copy(output, 0, padded, padded.Length - output.Length, output.Length);
			output = padded;
		}
		return output;
	}
}
