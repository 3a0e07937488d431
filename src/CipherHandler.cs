/// <summary>
/// Makes one CMS RecipientInfo: the content-encryption key given to one recipient.
/// </summary>
internal interface CipherHandler
{
	EncryptedPayload CreateKey(KeyMaterial p0, EncryptionContext p1);
}
