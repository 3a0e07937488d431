using System;
using System.Collections;
using System.IO;

/// <summary>
/// An OpenPGP public key as a key ring holds it: the key packet, its trust packet and signatures,
/// and for a primary key its user ids and attributes, each with its trust and signatures. The key
/// id is the low 64 bits of the fingerprint (the SHA-1 of 99, the body's two-byte length and the
/// body) for a version 4 key, of the RSA modulus for versions 2 and 3.
/// </summary>
internal sealed class PublicKey
{
	private readonly PublicKeyPacket publicPk;

	private readonly TrustRecord trustPk;

	private readonly IList keySigs;

	private readonly IList ids;

	private readonly IList idTrusts;

	private readonly IList idSigs;

	private readonly IList subSigs;

	private readonly long keyId;

	public PublicKey(PublicKeyPacket publicPk, TrustRecord trustPk, IList sigs, IList ids, IList idTrusts, IList idSigs)
	{
		this.publicPk = publicPk;
		this.trustPk = trustPk;
		keySigs = sigs;
		this.ids = ids;
		this.idTrusts = idTrusts;
		this.idSigs = idSigs;
		keyId = ComputeKeyId(publicPk);
	}

	/// <summary>
	/// A subkey: only its own signatures.
	/// </summary>
	public PublicKey(PublicKeyPacket publicPk, TrustRecord trustPk, IList sigs)
	{
		this.publicPk = publicPk;
		this.trustPk = trustPk;
		subSigs = sigs;
		keyId = ComputeKeyId(publicPk);
	}

	private static long ComputeKeyId(PublicKeyPacket packet)
	{
		byte[] bytes;
		if (packet.GetVersion() <= 3)
		{
			bytes = packet.GetKeyValue(0).GetMagnitude();
		}
		else
		{
			byte[] body = packet.GetEncodedContents();
			IByteSink sha1 = SystemDigest.Sha1();
			sha1.Write(0x99);
			sha1.Write((byte)(body.Length >> 8));
			sha1.Write((byte)body.Length);
			sha1.WriteRange(body, 0, body.Length);
			bytes = DigestUtilities.prl(sha1);
		}
		long id = 0;
		for (int i = Math.Max(0, bytes.Length - 8); i < bytes.Length; i++)
		{
			id = id << 8 | bytes[i];
		}
		return id;
	}

	public long GetKeyId()
	{
		return keyId;
	}

	public bool IsMasterKey()
	{
		return subSigs == null;
	}

	public void Encode(Stream output)
	{
		Encode(new DigestWriter(output), publicPk);
	}

	/// <summary>
	/// Writes the key packet given (this public key's, or the secret key's that holds it), then
	/// the trust packet and signatures, and the user ids and attributes with theirs.
	/// </summary>
	internal void Encode(DigestWriter writer, SerializableElement keyPacket)
	{
		writer.WriteObject(keyPacket);
		if (trustPk != null)
		{
			writer.WriteObject(trustPk);
		}
		if (subSigs != null)
		{
			foreach (Phrase signature in subSigs)
			{
				signature.Encode(writer);
			}
			return;
		}
		foreach (Phrase signature in keySigs)
		{
			signature.Encode(writer);
		}
		for (int i = 0; i != ids.Count; i++)
		{
			if (ids[i] is string)
			{
				writer.WriteObject(new TextBlob((string)ids[i]));
			}
			else
			{
				writer.WriteObject(new UserAttributeRecord(((UserAttributeVector)ids[i]).ToSubpacketArray()));
			}
			if (idTrusts[i] != null)
			{
				writer.WriteObject((TrustRecord)idTrusts[i]);
			}
			foreach (Phrase signature in (IList)idSigs[i])
			{
				signature.Encode(writer);
			}
		}
	}
}
