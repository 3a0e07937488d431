using System.Collections;
using System.IO;

/// <summary>
/// An OpenPGP public key ring (RFC 4880, 11.1): a primary key with its trust, signatures, user ids
/// and attributes, then its subkeys, each with its trust and signatures.
/// </summary>
internal sealed class PublicKeyRing : AttributeParser
{
	private readonly IList keys = Platform.CreateArrayList();

	public PublicKeyRing(Stream inputStream)
	{
		PictureSettings reader = PictureSettings.Wrap(inputStream);
		HashingConstants initialTag = reader.NextTag();
		if (initialTag != HashingConstants.PublicKey && initialTag != HashingConstants.PublicSubkey)
		{
			throw new IOException("public key ring doesn't start with public key tag: tag 0x" + ((int)initialTag).ToString("X"));
		}
		PublicKeyPacket publicPk = (PublicKeyPacket)reader.ReadPacket();
		TrustRecord trust = ReadTrustAnchor(reader);
		IList signatures = ReadSignatures(reader);
		IList ids, idTrusts, idSignatures;
		ReadAttributes(reader, out ids, out idTrusts, out idSignatures);
		keys.Add(new PublicKey(publicPk, trust, signatures, ids, idTrusts, idSignatures));
		while (reader.NextTag() == HashingConstants.PublicSubkey)
		{
			PublicKeyPacket subkey = (PublicKeyPacket)reader.ReadPacket();
			TrustRecord subkeyTrust = ReadTrustAnchor(reader);
			keys.Add(new PublicKey(subkey, subkeyTrust, ReadSignatures(reader)));
		}
	}

	/// <summary>
	/// The key with that id, or null.
	/// </summary>
	public PublicKey GetPublicKey(long keyId)
	{
		foreach (PublicKey key in keys)
		{
			if (key.GetKeyId() == keyId)
			{
				return key;
			}
		}
		return null;
	}
}
