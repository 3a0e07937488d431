/// <summary>
/// A DER SEQUENCE read from its contents octets.
/// </summary>
internal class aiu : NodeWrapper
{
	public aiu(byte[] contents) : base(BlobStream.ReadAll(contents))
	{
	}
}
