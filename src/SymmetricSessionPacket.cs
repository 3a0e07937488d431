using System.IO;

/// <summary>
/// The symmetric-key encrypted session key packet (RFC 4880, 5.3): version, the algorithm, the
/// string-to-key specifier of the passphrase and, optionally, the encrypted session key.
/// </summary>
internal sealed class SymmetricSessionPacket : SerializableElement
{
	private readonly int version;

	private readonly CipherAlgorithm algorithm;

	private readonly S2kSpecifier s2k;

	private readonly byte[] secKeyData;

	public SymmetricSessionPacket(PictureSettings input)
	{
		version = input.ReadByte();
		algorithm = (CipherAlgorithm)input.ReadByte();
		s2k = new S2kSpecifier(input);
		secKeyData = input.GetBytes();
	}

	public override void WriteTo(DigestWriter writer)
	{
		MemoryStream body = new MemoryStream();
		body.WriteByte((byte)version);
		body.WriteByte((byte)algorithm);
		byte[] specifier = s2k.GetEncoded();
		body.Write(specifier, 0, specifier.Length);
		body.Write(secKeyData, 0, secKeyData.Length);
		writer.WriteEntry(HashingConstants.SymmetricKeyEncryptedSessionKey, body.ToArray(), true);
	}
}
