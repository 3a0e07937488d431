/// <summary>
/// A CMS KEKRecipientInfo (RFC 5652, 6.2.3): version 4, the key-encryption key's identifier, the
/// wrap algorithm and the wrapped content-encryption key.
/// </summary>
internal sealed class CryptoResultBuilder : Expression
{
	private readonly Recipient kekid;

	private readonly AlgorithmParameters keyEncryptionAlgorithm;

	private readonly ByteSource encryptedKey;

	public CryptoResultBuilder(Recipient kekid, AlgorithmParameters keyEncryptionAlgorithm, ByteSource encryptedKey)
	{
		this.kekid = kekid;
		this.keyEncryptionAlgorithm = keyEncryptionAlgorithm;
		this.encryptedKey = encryptedKey;
	}

	public override Node2 ToAsn1Object()
	{
		return new NodeWrapper(new CountValue(4), kekid, keyEncryptionAlgorithm, encryptedKey);
	}
}
