/// <summary>
/// The contents octets of one definite-length encoding, as the reader hands them to the
/// factories that build sequences and sets.
/// </summary>
internal sealed class ContentsOctets
{
	private readonly byte[] contents;

	public ContentsOctets(byte[] contents)
	{
		this.contents = contents;
	}

	public byte[] akpz()
	{
		return contents;
	}
}
