using System.Collections;
using System.IO;

/// <summary>Generic OpenPGP object reader.</summary>
internal sealed class PacketReader
{
	private readonly PictureSettings bcpgIn;

	/// <summary>Create a reader for PGP objects from the given Stream.</summary>
	/// <param name="encStream">The Stream to read from.</param>
	public PacketReader(
		Stream encStream)
	{
		this.bcpgIn = PictureSettings.Wrap(encStream);
	}

	/// <summary>Create a reader for PGP objects from the given byte array.</summary>
	/// <param name="encData">The byte array to read from.</param>
	public PacketReader(
		byte[] encData)
		: this(new MemoryStream(encData, false))
	{
	}

	/// <summary>Return the next object in the underlying Stream.</summary>
	/// <returns>An OpenPGP object or null if the Stream is finished.</returns>
	/// <exception cref="IOException">If a read fails, or an object cannot be created.</exception>
	public ItemListBase ReadPacket()
	{
		// Tag -1 ends the stream and returns null, which ReadAllPackets treats as its stop signal.
		switch (bcpgIn.NextTag())
		{
		case (HashingConstants)(-1):
			return null;
		case HashingConstants.Signature:
		{
			// Consecutive signature packets form one collection. The loop peeks at the next tag
			// and stops at the first different one, leaving that packet unread.
			IList sigList = Platform.CreateArrayList();
			for (;;)
			{
				try
				{
					sigList.Add(new Phrase(bcpgIn));
				}
				catch (MissingPropertyException e)
				{
					// Parse failures are rethrown as IOException, as the method documents.
					throw new IOException(StringTable.GetString2(1267754209) + e);
				}

				if (bcpgIn.NextTag() != HashingConstants.Signature)
					break;
			}

			Phrase[] sigObjs = new Phrase[sigList.Count];
			for (int i = 0; i < sigList.Count; ++i)
			{
				sigObjs[i] = (Phrase)sigList[i];
			}

			return new PhraseCollection(sigObjs);
		}
		case HashingConstants.SecretKey:
			try
			{
				return new KeyRing((Stream)bcpgIn);
			}
			catch (MissingPropertyException e)
			{
				throw new IOException(StringTable.GetString2(1267754125) + e);
			}
		case HashingConstants.PublicKey:
			return new PublicKeyRing(bcpgIn);
		case HashingConstants.CompressedData:
			return new PgpCompressedData(bcpgIn);
		case HashingConstants.LiteralData:
			return new PgpLiteralData(bcpgIn);
		// Either kind of session key packet starts an encrypted data list.
		case HashingConstants.PublicKeyEncryptedSession:
		case HashingConstants.SymmetricKeyEncryptedSessionKey:
			return new PgpEncryptedDataList(bcpgIn);
		case HashingConstants.OnePassSignature:
		{
			// Consecutive one-pass signature packets are grouped the same way as signatures.
			IList opsList = Platform.CreateArrayList();
			for (;;)
			{
				try
				{
					opsList.Add(new PgpOnePassSignature(bcpgIn));
				}
				catch (MissingPropertyException e)
				{
					throw new IOException(StringTable.GetString2(1267754086) + e);
				}

				if (bcpgIn.NextTag() != HashingConstants.OnePassSignature)
					break;
			}

			PgpOnePassSignature[] sigObjs = new PgpOnePassSignature[opsList.Count];
			for (int i = 0; i < opsList.Count; ++i)
			{
				sigObjs[i] = (PgpOnePassSignature)opsList[i];
			}

			return new PgpOnePassSignatureList(sigObjs);
		}
		case HashingConstants.Marker:
			return new PgpMarker(bcpgIn);
		case HashingConstants.Experimental1:
		case HashingConstants.Experimental2:
		case HashingConstants.Experimental3:
		case HashingConstants.Experimental4:
			return new PgpExperimental(bcpgIn);
		default:
			// An unknown tag raises IOException with the tag in the message. The tag is peeked at,
			// not consumed.
			throw new IOException(StringTable.GetString2(1267754039) + bcpgIn.NextTag());
		}
	}

	/// <summary>Return the next object in the underlying Stream.</summary>
	public object ReadObject()
	{
		return ReadPacket();
	}

	/// <summary>Return all available objects in a list.</summary>
	/// <returns>An IList containing all objects from this reader, in order.</returns>
	public IList ReadAllPackets()
	{
		IList result = Platform.CreateArrayList();
		ItemListBase pgpObject;
		// Reads until null. An IOException from any packet ends the call without returning the
		// objects read so far.
		while ((pgpObject = ReadPacket()) != null)
		{
			result.Add(pgpObject);
		}
		return result;
	}
}
