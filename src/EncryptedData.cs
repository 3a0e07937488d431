using System;
using System.IO;

/// <summary>
/// Encrypted OpenPGP data (RFC 4880, 5.7 and 5.13), as a subclass opens it for one recipient:
/// the data packet, the decrypted stream and, for integrity-protected data, the stream that keeps
/// the modification detection code back.
/// </summary>
internal abstract class EncryptedData
{
	internal readonly PictureBase encData;

	internal Stream encStream;

	internal TruncatedStream truncStream;

	internal EncryptedData(PictureBase encData)
	{
		this.encData = encData;
	}

	public bool IsIntegrityProtected()
	{
		return encData is IntegrityPacket;
	}

	/// <summary>
	/// Reads the decrypted stream to its end, then checks the modification detection code: the
	/// SHA-1 of everything decrypted and of the code packet's two header bytes must equal the
	/// 20 bytes that follow them.
	/// </summary>
	public bool Verify()
	{
		if (!IsIntegrityProtected())
		{
			throw new MissingPropertyException("data not integrity protected.");
		}
		while (encStream.ReadByte() >= 0)
		{
		}
		byte[] lookAhead = truncStream.GetLookAhead();
		IByteSink hash = ((HashingStream)encStream).ReadDigest();
		hash.WriteRange(lookAhead, 0, 2);
		byte[] digest = DigestUtilities.prl(hash);
		int difference = digest.Length == lookAhead.Length - 2 ? 0 : 1;
		for (int i = 0; i < digest.Length && i + 2 < lookAhead.Length; i++)
		{
			difference |= digest[i] ^ lookAhead[i + 2];
		}
		return difference == 0;
	}
}
