/// <summary>
/// The subpackets of one user attribute, as a key ring holds them.
/// </summary>
internal sealed class UserAttributeVector
{
	private readonly AttributeSubpacket[] subpackets;

	public UserAttributeVector(AttributeSubpacket[] subpackets)
	{
		this.subpackets = subpackets;
	}

	public AttributeSubpacket[] ToSubpacketArray()
	{
		return subpackets;
	}
}
