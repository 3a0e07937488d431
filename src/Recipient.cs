/// <summary>
/// A CMS KEKIdentifier (RFC 5652, 6.2.3): which key-encryption key the sender and the recipient
/// share, by its identifier, optionally a date and other key attributes.
/// </summary>
internal sealed class Recipient : Expression
{
	private readonly ByteSource keyIdentifier;

	private readonly GeneralizedTimeValue date;

	private readonly NameReference3 other;

	public Recipient(byte[] keyIdentifier, GeneralizedTimeValue date, NameReference3 other)
	{
		this.keyIdentifier = new CellRefHandle(keyIdentifier);
		this.date = date;
		this.other = other;
	}

	public override Node2 ToAsn1Object()
	{
		NodeCollection2 v = new NodeCollection2(keyIdentifier);
		if (date != null)
		{
			v.Add(date);
		}
		if (other != null)
		{
			v.Add(other);
		}
		return new NodeWrapper(v);
	}
}
