/// <summary>
/// A key transport recipient (RFC 5652, 6.2.1): the content-encryption key encrypted with the
/// recipient's RSA public key (rsaEncryption, PKCS #1 v1.5); its private key recovers it.
/// </summary>
internal sealed class KeyTransRecipientEntry : RecipientEntry
{
	internal KeyTransRecipientEntry(ArgumentList info, DocumentSourceBase source) : base(info, source)
	{
	}

	protected override KeyMaterial UnwrapKey(Element key)
	{
		Expression2 algorithm = keyEncryptionAlgorithm.__n5cc03a4a7e5cb668b35e20a2();
		if (!algorithm.Equals(AlgorithmIds.LookupKey001))
		{
			throw new CmsException("key transport algorithm " + algorithm.GetId() + " not supported");
		}
		Pkcs1Encoding cipher = new Pkcs1Encoding(new RsaEngine());
		cipher.Initialize(false, key);
		return new KeyMaterial(cipher.ReadBytes(encryptedKey, 0, encryptedKey.Length));
	}
}
