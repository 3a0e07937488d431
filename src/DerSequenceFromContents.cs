/// <summary>
/// A DER SEQUENCE read from its contents octets.
/// </summary>
internal class DerSequenceFromContents : NodeWrapper
{
	public DerSequenceFromContents(byte[] contents) : base(BlobStream.ReadAll(contents))
	{
	}
}
