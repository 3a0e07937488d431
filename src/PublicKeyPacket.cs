using System.IO;

/// <summary>
/// The public-key packet (RFC 4880, 5.5.2): version, creation time, for versions 2 and 3 the days
/// of validity, the algorithm and the key: RSA n, e; DSA p, q, g, y; ElGamal p, g, y; for EC keys
/// the curve's identifier, the point and (ECDH) the key derivation parameters.
/// </summary>
internal class PublicKeyPacket : SerializableElement
{
	private readonly int version;

	private readonly int time;

	private readonly int validDays;

	private readonly PublicKeyAlgorithm algorithm;

	private readonly byte[] curve;

	private readonly BitStringValue[] key;

	private readonly byte[] kdf;

	public PublicKeyPacket(PictureSettings input)
	{
		version = input.ReadByte();
		time = PictureSettings.ReadInt(input);
		if (version <= 3)
		{
			validDays = input.ReadByte() << 8 | input.ReadByte();
		}
		algorithm = (PublicKeyAlgorithm)input.ReadByte();
		switch (algorithm)
		{
		case PublicKeyAlgorithm.RsaEncrypt:
		case PublicKeyAlgorithm.RsaGeneral:
		case PublicKeyAlgorithm.RsaSign:
			key = ReadValues(input, 2);
			break;
		case PublicKeyAlgorithm.Dsa:
			key = ReadValues(input, 4);
			break;
		case PublicKeyAlgorithm.ElGamalEncrypt:
		case PublicKeyAlgorithm.ElGamalGeneral:
			key = ReadValues(input, 3);
			break;
		case PublicKeyAlgorithm.EC:
		case PublicKeyAlgorithm.ECDsa:
			curve = ReadCounted(input);
			key = ReadValues(input, 1);
			if (algorithm == PublicKeyAlgorithm.EC)
			{
				kdf = ReadCounted(input);
			}
			break;
		default:
			throw new IOException("unknown PGP public key algorithm encountered");
		}
	}

	private static BitStringValue[] ReadValues(PictureSettings input, int count)
	{
		BitStringValue[] values = new BitStringValue[count];
		for (int i = 0; i < count; i++)
		{
			values[i] = new BitStringValue(input);
		}
		return values;
	}

	/// <summary>
	/// A field of a length byte and that many bytes, kept with its length byte.
	/// </summary>
	private static byte[] ReadCounted(PictureSettings input)
	{
		int length = input.ReadByte();
		if (length < 0)
		{
			throw new EndOfStreamException();
		}
		byte[] field = new byte[length + 1];
		field[0] = (byte)length;
		byte[] rest = new byte[length];
		input.ReadFully(rest);
		rest.CopyTo(field, 1);
		return field;
	}

	public int GetVersion()
	{
		return version;
	}

	/// <summary>
	/// The key's values: for RSA the modulus first.
	/// </summary>
	public BigNumber GetKeyValue(int index)
	{
		return key[index].GetValue();
	}

	protected virtual HashingConstants GetTag()
	{
		return HashingConstants.PublicKey;
	}

	/// <summary>
	/// The packet's body, as read.
	/// </summary>
	public byte[] GetEncodedContents()
	{
		MemoryStream body = new MemoryStream();
		DigestWriter writer = new DigestWriter(body);
		writer.WriteByte((byte)version);
		writer.WriteByte((byte)(time >> 24));
		writer.WriteByte((byte)(time >> 16));
		writer.WriteByte((byte)(time >> 8));
		writer.WriteByte((byte)time);
		if (version <= 3)
		{
			writer.WriteShort((short)validDays);
		}
		writer.WriteByte((byte)algorithm);
		if (curve != null)
		{
			writer.WriteBytes(curve);
		}
		foreach (BitStringValue value in key)
		{
			writer.WriteObject(value);
		}
		if (kdf != null)
		{
			writer.WriteBytes(kdf);
		}
		return body.ToArray();
	}

	public override void WriteTo(DigestWriter writer)
	{
		writer.WriteEntry(GetTag(), GetEncodedContents(), true);
	}
}
