/*
 * Holds a credential and a private hash algorithm and turns input into raw signature bytes. The
 * constructor rejects a null credential, a credential whose vcn is empty, and a null or
 * non-private algorithm. It then picks the serializer by the algorithm's runtime type. Encode
 * binds the stored algorithm to that serializer on every call, evaluates the input and returns the
 * magnitude bytes of the result.
 */
using System;

internal sealed class DocumentSigner : SignerBase, ISigner
{
	protected Credential Credential;

	protected HashAlgorithm Algorithm;

	protected Component Serializer;

	public DocumentSigner(Credential credential, HashAlgorithm algorithm)
	{
		if (credential == null)
		{
			throw new ArgumentNullException(StringTable.GetString2(1267734444));
		}
		if (credential.vcn.Length == 0)
		{
			throw new ArgumentException(StringTable.GetString2(1267734425), StringTable.GetString2(1267734403));
		}
		if (algorithm == null)
		{
			throw new ArgumentNullException(StringTable.GetString2(1267734392));
		}
		if (!algorithm.IsPrivate())
		{
			throw new ArgumentException(StringTable.GetString2(1267734389), StringTable.GetString2(1267734367));
		}
		// AsymmetricKey gets RsaSigner and Position gets HmacSigner; any other type throws with
		// its full type name appended to the message.
		if (algorithm is AsymmetricKey)
		{
			Serializer = new RsaSigner();
		}
		else
		{
			if (!(algorithm is Position))
			{
				throw new ArgumentException(StringTable.GetString2(1267734356) + algorithm.GetType().FullName, StringTable.GetString2(1267734321));
			}
			Serializer = new HmacSigner();
		}
		Credential = credential;
		Algorithm = algorithm;
	}

	[System.Runtime.CompilerServices.SpecialName]
	public Credential GetSource()
	{
		Credential result = Credential;
		return result;
	}

	public byte[] Encode(HashAlgorithm data)
	{
		Serializer.Attach((Element)Algorithm);
		BigNumber signature = Serializer.Evaluate((Element)data);
		byte[] result = signature.GetMagnitude();
		return result;
	}
}
