using System;
using System.IO;
using System.Text;

/// <summary>
/// A string-to-key specifier (RFC 4880, 3.7): how a passphrase becomes a key. Type 0 hashes the
/// passphrase, 1 a salt and the passphrase, 3 the two repeated up to a byte count; 101 is the GNU
/// extension for a secret key that is not stored.
/// </summary>
internal sealed class S2kSpecifier
{
	public const int Simple = 0;

	public const int Salted = 1;

	public const int SaltedAndIterated = 3;

	public const int GnuDummy = 101;

	private readonly int type;

	private readonly DigestAlgorithm algorithm;

	private readonly byte[] salt;

	private readonly int itCount = -1;

	private readonly int protectionMode = -1;

	public S2kSpecifier(Stream input)
	{
		type = input.ReadByte();
		algorithm = (DigestAlgorithm)input.ReadByte();
		if (type == GnuDummy)
		{
			// "GNU" and the protection mode.
			input.ReadByte();
			input.ReadByte();
			input.ReadByte();
			protectionMode = input.ReadByte();
			return;
		}
		if (type != Simple)
		{
			salt = new byte[8];
			if (StreamUtil.ReadFully(input, salt, 0, 8) < 8)
			{
				throw new EndOfStreamException();
			}
			if (type == SaltedAndIterated)
			{
				itCount = input.ReadByte();
			}
		}
	}

	public S2kSpecifier(DigestAlgorithm algorithm, byte[] salt, int itCount)
	{
		type = SaltedAndIterated;
		this.algorithm = algorithm;
		this.salt = salt;
		this.itCount = itCount;
	}

	public int GetSpecifierType()
	{
		return type;
	}

	public int GetProtectionMode()
	{
		return protectionMode;
	}

	/// <summary>
	/// The count of bytes hashed: (16 + (c &amp; 15)) shifted left by (c >> 4) + 6.
	/// </summary>
	public long GetIterationCount()
	{
		return (16L + (itCount & 15)) << ((itCount >> 4) + 6);
	}

	public byte[] GetEncoded()
	{
		MemoryStream output = new MemoryStream();
		output.WriteByte((byte)type);
		output.WriteByte((byte)algorithm);
		if (type == GnuDummy)
		{
			output.Write(new byte[] { (byte)'G', (byte)'N', (byte)'U', (byte)protectionMode }, 0, 4);
		}
		else
		{
			if (salt != null)
			{
				output.Write(salt, 0, salt.Length);
			}
			if (itCount >= 0)
			{
				output.WriteByte((byte)itCount);
			}
		}
		return output.ToArray();
	}

	/// <summary>
	/// The key of the algorithm's size made from the passphrase (UTF-8): where one digest is too
	/// short, each further digest is preloaded with one more zero byte. With no specifier, MD5 of
	/// the passphrase.
	/// </summary>
	public static KeyMaterial MakeKey(CipherAlgorithm algorithm, S2kSpecifier s2k, char[] passPhrase)
	{
		byte[] key = new byte[(AlgorithmNames.GetKeySize(algorithm) + 7) / 8];
		byte[] pass = Encoding.UTF8.GetBytes(passPhrase);
		IByteSink digest = DigestUtilities.ajca(s2k == null ? "MD5" : AlgorithmNames.GetName(s2k.algorithm));
		int generated = 0;
		for (int loop = 0; generated < key.Length; loop++)
		{
			for (int i = 0; i != loop; i++)
			{
				digest.Write(0);
			}
			if (s2k == null || s2k.type == Simple)
			{
				digest.WriteRange(pass, 0, pass.Length);
			}
			else if (s2k.type == Salted)
			{
				digest.WriteRange(s2k.salt, 0, s2k.salt.Length);
				digest.WriteRange(pass, 0, pass.Length);
			}
			else if (s2k.type == SaltedAndIterated)
			{
				byte[] unit = new byte[s2k.salt.Length + pass.Length];
				Array.Copy(s2k.salt, unit, s2k.salt.Length);
				Array.Copy(pass, 0, unit, s2k.salt.Length, pass.Length);
				// At least one whole salt and passphrase, then as many bytes as the count asks.
				long count = Math.Max(s2k.GetIterationCount(), unit.Length);
				for (; count >= unit.Length; count -= unit.Length)
				{
					digest.WriteRange(unit, 0, unit.Length);
				}
				digest.WriteRange(unit, 0, (int)count);
			}
			else
			{
				throw new MissingPropertyException("unknown S2K type: " + s2k.type);
			}
			byte[] hash = DigestUtilities.prl(digest);
			int length = Math.Min(hash.Length, key.Length - generated);
			Array.Copy(hash, 0, key, generated, length);
			generated += length;
		}
		return new KeyMaterial(key);
	}
}
