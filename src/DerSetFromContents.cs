/// <summary>
/// A DER SET read from its contents octets, kept in the order read.
/// </summary>
internal class DerSetFromContents : SetWrapper
{
	public DerSetFromContents(byte[] contents) : base(BlobStream.ReadAll(contents), false)
	{
	}
}
