using System.IO;

/// <summary>
/// The public-key encrypted session key packet (RFC 4880, 5.1): version, the recipient key's id,
/// its algorithm and the encrypted session key (one value for RSA, two for ElGamal).
/// </summary>
internal sealed class SessionKeyPacket : SerializableElement
{
	private readonly int version;

	private readonly long keyId;

	private readonly PublicKeyAlgorithm algorithm;

	private readonly BitStringValue[] data;

	public SessionKeyPacket(PictureSettings input)
	{
		version = input.ReadByte();
		// The id is two big-endian 32-bit halves; the cast to uint keeps the low half from
		// sign-extending over the high one.
		keyId = (long)PictureSettings.ReadInt(input) << 32 | (uint)PictureSettings.ReadInt(input);
		algorithm = (PublicKeyAlgorithm)input.ReadByte();
		switch (algorithm)
		{
		case PublicKeyAlgorithm.RsaEncrypt:
		case PublicKeyAlgorithm.RsaGeneral:
			data = new BitStringValue[] { new BitStringValue(input) };
			break;
		case PublicKeyAlgorithm.ElGamalEncrypt:
		case PublicKeyAlgorithm.ElGamalGeneral:
			data = new BitStringValue[] { new BitStringValue(input), new BitStringValue(input) };
			break;
		// Only RSA and ElGamal keys are parsed; any other algorithm byte ends reading with
		// IOException.
		default:
			throw new IOException("unknown PGP public key algorithm encountered");
		}
	}

	public long GetKeyId()
	{
		return keyId;
	}

	public PublicKeyAlgorithm GetAlgorithm()
	{
		return algorithm;
	}

	public BigNumber[] GetEncSessionKey()
	{
		BigNumber[] values = new BigNumber[data.Length];
		for (int i = 0; i < data.Length; i++)
		{
			values[i] = data[i].GetValue();
		}
		return values;
	}

	public override void WriteTo(DigestWriter writer)
	{
		MemoryStream body = new MemoryStream();
		DigestWriter bodyWriter = new DigestWriter(body);
		bodyWriter.WriteByte((byte)version);
		// Writes the key id back as eight bytes, most significant first, mirroring the two reads
		// in the constructor.
		for (int shift = 56; shift >= 0; shift -= 8)
		{
			bodyWriter.WriteByte((byte)(keyId >> shift));
		}
		bodyWriter.WriteByte((byte)algorithm);
		foreach (BitStringValue value in data)
		{
			bodyWriter.WriteObject(value);
		}
		writer.WriteEntry(HashingConstants.PublicKeyEncryptedSession, body.ToArray(), true);
	}
}
