/// <summary>
/// A key-encryption-key recipient (RFC 5652, 6.2.3): the content-encryption key wrapped with a
/// symmetric key that the recipient already holds, by the key wrap that the algorithm names.
/// </summary>
internal sealed class KekRecipientEntry : RecipientEntry
{
	internal KekRecipientEntry(ArgumentList info, DocumentSourceBase source) : base(info, source)
	{
	}

	protected override KeyMaterial UnwrapKey(Element key)
	{
		StreamCipher wrap = CipherRegistry.kpu.aibi(keyEncryptionAlgorithm.__n5cc03a4a7e5cb668b35e20a2().GetId());
		wrap.Begin(false, key);
		return new KeyMaterial(wrap.TransformBack(encryptedKey, 0, encryptedKey.Length));
	}
}
