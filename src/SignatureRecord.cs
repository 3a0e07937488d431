/// <summary>
/// The signature packet (RFC 4880, 5.2), kept as read and written back.
/// </summary>
internal sealed class SignatureRecord : SerializableElement
{
	private readonly byte[] body;

	public SignatureRecord(PictureSettings input)
	{
		body = input.GetBytes();
	}

	public override void WriteTo(DigestWriter writer)
	{
		writer.WriteEntry(HashingConstants.Signature, body, true);
	}
}
