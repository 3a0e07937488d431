/// <summary>
/// Makes one CMS RecipientInfo: the content-encryption key given to one recipient.
/// </summary>
internal interface CipherHandler
{
	EncryptedPayload CreateKey(KeyMaterial contentEncryptionKey, EncryptionContext random);
}
