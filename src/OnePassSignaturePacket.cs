using System.IO;

/// <summary>
/// The one-pass signature packet (RFC 4880, 5.4): version, signature type, hash and public-key
/// algorithms, the signing key's id and whether another one-pass signature is nested in it.
/// </summary>
internal sealed class OnePassSignaturePacket : SerializableElement
{
	private readonly int version;

	private readonly int sigType;

	private readonly DigestAlgorithm hashAlgorithm;

	private readonly PublicKeyAlgorithm keyAlgorithm;

	private readonly long keyId;

	private readonly int nested;

	public OnePassSignaturePacket(PictureSettings input)
	{
		version = input.ReadByte();
		sigType = input.ReadByte();
		hashAlgorithm = (DigestAlgorithm)input.ReadByte();
		keyAlgorithm = (PublicKeyAlgorithm)input.ReadByte();
		keyId = (long)PictureSettings.ReadInt(input) << 32 | (uint)PictureSettings.ReadInt(input);
		nested = input.ReadByte();
	}

	public long GetKeyId()
	{
		return keyId;
	}

	public override void WriteTo(DigestWriter writer)
	{
		MemoryStream body = new MemoryStream();
		body.WriteByte((byte)version);
		body.WriteByte((byte)sigType);
		body.WriteByte((byte)hashAlgorithm);
		body.WriteByte((byte)keyAlgorithm);
		for (int shift = 56; shift >= 0; shift -= 8)
		{
			body.WriteByte((byte)(keyId >> shift));
		}
		body.WriteByte((byte)nested);
		writer.WriteEntry(HashingConstants.OnePassSignature, body.ToArray(), true);
	}
}
