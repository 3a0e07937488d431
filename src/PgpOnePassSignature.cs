/// <summary>
/// A one-pass signature: announces a signature that follows the signed data.
/// </summary>
internal sealed class PgpOnePassSignature
{
	private readonly OnePassSignaturePacket signature;

	public PgpOnePassSignature(PictureSettings input)
	{
		signature = (OnePassSignaturePacket)input.ReadPacket();
	}

	public long GetKeyId()
	{
		return signature.GetKeyId();
	}
}
