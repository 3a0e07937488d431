using System.IO;

/// <summary>
/// The secret-key packet (RFC 4880, 5.5.3): the public key, the string-to-key usage (0 not
/// encrypted, 254 encrypted with a SHA-1 check, 255 encrypted with a 16-bit checksum, any other
/// value the algorithm itself, with an MD5 key), the algorithm and specifier, the IV, then the
/// secret key's values and their check, encrypted where the usage says so.
/// </summary>
internal class SecretKeyPacket : SerializableElement
{
	public const int UsageNone = 0;

	public const int UsageSha1 = 254;

	public const int UsageChecksum = 255;

	private readonly PublicKeyPacket pubKeyPacket;

	private readonly int s2kUsage;

	private readonly CipherAlgorithm encAlgorithm;

	private readonly S2kSpecifier s2k;

	private readonly byte[] iv;

	private readonly byte[] secKeyData;

	public SecretKeyPacket(PictureSettings input)
	{
		pubKeyPacket = GetTag() == HashingConstants.SecretKey ? new PublicKeyPacket(input) : new PublicSubkeyPacket(input);
		s2kUsage = input.ReadByte();
		if (s2kUsage == UsageChecksum || s2kUsage == UsageSha1)
		{
			encAlgorithm = (CipherAlgorithm)input.ReadByte();
			s2k = new S2kSpecifier(input);
		}
		else
		{
			encAlgorithm = (CipherAlgorithm)s2kUsage;
		}
		bool dummy = s2k != null && s2k.GetSpecifierType() == S2kSpecifier.GnuDummy && s2k.GetProtectionMode() == 1;
		if (s2kUsage != UsageNone && !dummy)
		{
			iv = new byte[encAlgorithm < CipherAlgorithm.Aes128 ? 8 : 16];
			input.ReadFully(iv);
		}
		secKeyData = input.GetBytes();
	}

	public SecretKeyPacket(PublicKeyPacket pubKeyPacket, CipherAlgorithm encAlgorithm, int s2kUsage, S2kSpecifier s2k, byte[] iv, byte[] secKeyData)
	{
		this.pubKeyPacket = pubKeyPacket;
		this.encAlgorithm = encAlgorithm;
		this.s2kUsage = s2kUsage;
		this.s2k = s2k;
		this.iv = iv;
		this.secKeyData = secKeyData;
	}

	public PublicKeyPacket GetPublicKeyPacket()
	{
		return pubKeyPacket;
	}

	public int GetS2kUsage()
	{
		return s2kUsage;
	}

	public CipherAlgorithm GetEncAlgorithm()
	{
		return encAlgorithm;
	}

	public S2kSpecifier GetS2k()
	{
		return s2k;
	}

	public byte[] GetIV()
	{
		return iv;
	}

	public byte[] GetSecretKeyData()
	{
		return secKeyData;
	}

	protected virtual HashingConstants GetTag()
	{
		return HashingConstants.SecretKey;
	}

	public override void WriteTo(DigestWriter writer)
	{
		MemoryStream body = new MemoryStream();
		byte[] publicPart = pubKeyPacket.GetEncodedContents();
		body.Write(publicPart, 0, publicPart.Length);
		body.WriteByte((byte)s2kUsage);
		if (s2kUsage == UsageChecksum || s2kUsage == UsageSha1)
		{
			body.WriteByte((byte)encAlgorithm);
			byte[] specifier = s2k.GetEncoded();
			body.Write(specifier, 0, specifier.Length);
		}
		if (iv != null)
		{
			body.Write(iv, 0, iv.Length);
		}
		if (secKeyData != null)
		{
			body.Write(secKeyData, 0, secKeyData.Length);
		}
		writer.WriteEntry(GetTag(), body.ToArray(), true);
	}
}
