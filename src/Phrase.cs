/// <summary>
/// An OpenPGP signature as a key ring or message holds it: the signature packet and the trust
/// packet that may follow it.
/// </summary>
internal sealed class Phrase : ItemListBase
{
	private readonly SignatureRecord signature;

	private readonly TrustRecord trust;

	public Phrase(PictureSettings input) : this((SignatureRecord)input.ReadPacket(), null)
	{
	}

	public Phrase(SignatureRecord signature, TrustRecord trust)
	{
		this.signature = signature;
		this.trust = trust;
	}

	public void Encode(DigestWriter writer)
	{
		writer.WriteObject(signature);
		if (trust != null)
		{
			writer.WriteObject(trust);
		}
	}
}
