/// <summary>
/// A DER SET read from its contents octets, kept in the order read.
/// </summary>
internal class bar : SetWrapper
{
	public bar(byte[] contents) : base(BlobStream.ReadAll(contents), false)
	{
	}
}
