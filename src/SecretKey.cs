using System;
using System.IO;

/// <summary>
/// An OpenPGP secret key: the secret-key packet and the public key that goes with it. The secret
/// values may be encrypted under a key made from a passphrase (CFB, with the IV of the packet).
/// </summary>
internal sealed class SecretKey
{
	private readonly SecretKeyPacket secret;

	private readonly PublicKey pub;

	internal SecretKey(SecretKeyPacket secret, PublicKey pub)
	{
		this.secret = secret;
		this.pub = pub;
	}

	public PublicKey GetPublicKey()
	{
		return pub;
	}

	public long GetKeyId()
	{
		return pub.GetKeyId();
	}

	public bool IsMasterKey()
	{
		return pub.IsMasterKey();
	}

	public void Encode(Stream output)
	{
		pub.Encode(new DigestWriter(output), secret);
	}

	/// <summary>
	/// The same secret key with another public key of the same id (for its signatures).
	/// </summary>
	public static SecretKey ReplacePublicKey(SecretKey secretKey, PublicKey publicKey)
	{
		if (publicKey.GetKeyId() != secretKey.GetKeyId())
		{
			throw new ArgumentException("KeyId's do not match");
		}
		return new SecretKey(secretKey.secret, publicKey);
	}

	/// <summary>
	/// The same key with its secret values decrypted by the old passphrase and encrypted again
	/// under the new one with the algorithm given (CipherAlgorithm.Null leaves them in clear),
	/// with a new salt and IV from random.
	/// </summary>
	public static SecretKey CopyWithNewPassword(SecretKey key, char[] oldPassPhrase, char[] newPassPhrase, CipherAlgorithm algorithm, EncryptionContext random)
	{
		byte[] rawKeyData = key.ExtractKeyData(oldPassPhrase);
		int s2kUsage = key.secret.GetS2kUsage();
		byte[] iv = null;
		S2kSpecifier s2k = null;
		byte[] keyData;
		if (algorithm == CipherAlgorithm.Null)
		{
			s2kUsage = SecretKeyPacket.UsageNone;
			keyData = rawKeyData;
			if (key.secret.GetS2kUsage() == SecretKeyPacket.UsageSha1)
			{
				// Clear keys carry the 16-bit checksum instead of the SHA-1 hash.
				keyData = new byte[rawKeyData.Length - 18];
				Array.Copy(rawKeyData, keyData, keyData.Length - 2);
				byte[] check = Checksum(false, keyData, keyData.Length - 2);
				keyData[keyData.Length - 2] = check[0];
				keyData[keyData.Length - 1] = check[1];
			}
		}
		else
		{
			if (s2kUsage != SecretKeyPacket.UsageSha1)
			{
				// The specifier is written only under the usages 254 and 255.
				s2kUsage = SecretKeyPacket.UsageChecksum;
			}
			byte[] salt = new byte[8];
			random.NextBytes(salt);
			s2k = new S2kSpecifier(DigestAlgorithm.Sha1, salt, 0x60);
			BufferBase cipher = CipherUtilities.GetCipher(AlgorithmNames.GetName(algorithm) + "/CFB/NoPadding");
			iv = new byte[cipher.GetBlockSize()];
			random.NextBytes(iv);
			cipher.Initialize(true, new ParametersWithIV(S2kSpecifier.MakeKey(algorithm, s2k, newPassPhrase), iv));
			keyData = cipher.FinishBytes(rawKeyData);
		}
		PublicKeyPacket publicPart = key.secret.GetPublicKeyPacket();
		SecretKeyPacket packet = key.secret is SecretSubkeyPacket
			? new SecretSubkeyPacket(publicPart, algorithm, s2kUsage, s2k, iv, keyData)
			: new SecretKeyPacket(publicPart, algorithm, s2kUsage, s2k, iv, keyData);
		return new SecretKey(packet, key.pub);
	}

	/// <summary>
	/// The secret values in clear, with their check: a version 4 key is one CFB run, whose check
	/// (SHA-1 or the 16-bit sum) must hold; a version 2 or 3 key encrypts each RSA value on its own
	/// and leaves the lengths and the sum in clear. A wrong passphrase fails the check.
	/// </summary>
	private byte[] ExtractKeyData(char[] passPhrase)
	{
		CipherAlgorithm algorithm = secret.GetEncAlgorithm();
		byte[] encData = secret.GetSecretKeyData();
		if (algorithm == CipherAlgorithm.Null)
		{
			return encData;
		}
		BufferBase cipher = CipherUtilities.GetCipher(AlgorithmNames.GetName(algorithm) + "/CFB/NoPadding");
		KeyMaterial key = S2kSpecifier.MakeKey(algorithm, secret.GetS2k(), passPhrase);
		byte[] iv = (byte[])secret.GetIV().Clone();
		byte[] data;
		if (secret.GetPublicKeyPacket().GetVersion() >= 4)
		{
			cipher.Initialize(false, new ParametersWithIV(key, iv));
			data = cipher.FinishBytes(encData);
			bool useSha1 = secret.GetS2kUsage() == SecretKeyPacket.UsageSha1;
			byte[] check = Checksum(useSha1, data, useSha1 ? data.Length - 20 : data.Length - 2);
			for (int i = 0; i != check.Length; i++)
			{
				if (check[i] != data[data.Length - check.Length + i])
				{
					throw new MissingPropertyException("Checksum mismatch at " + i + " of " + check.Length);
				}
			}
			return data;
		}
		data = new byte[encData.Length];
		int pos = 0;
		for (int i = 0; i != 4; i++)
		{
			cipher.Initialize(false, new ParametersWithIV(key, iv));
			int length = ((encData[pos] << 8 | encData[pos + 1]) + 7) / 8;
			data[pos] = encData[pos];
			data[pos + 1] = encData[pos + 1];
			pos += 2;
			byte[] plain = cipher.FinishBytes(encData, pos, length);
			Array.Copy(plain, 0, data, pos, length);
			pos += length;
			if (i != 3)
			{
				Array.Copy(encData, pos - iv.Length, iv, 0, iv.Length);
			}
		}
		data[pos] = encData[pos];
		data[pos + 1] = encData[pos + 1];
		int sum = 0;
		for (int j = 0; j < pos; j++)
		{
			sum += data[j];
		}
		if ((sum & 0xFFFF) != (encData[pos] << 8 | encData[pos + 1]))
		{
			throw new MissingPropertyException("Checksum mismatch: passphrase wrong");
		}
		return data;
	}

	/// <summary>
	/// The SHA-1 of the first length bytes, or their sum mod 65536 as two bytes, high first.
	/// </summary>
	private static byte[] Checksum(bool useSha1, byte[] bytes, int length)
	{
		if (useSha1)
		{
			IByteSink sha1 = SystemDigest.Sha1();
			sha1.WriteRange(bytes, 0, length);
			return DigestUtilities.prl(sha1);
		}
		int sum = 0;
		for (int i = 0; i != length; i++)
		{
			sum += bytes[i];
		}
		return new byte[] { (byte)(sum >> 8), (byte)sum };
	}
}
