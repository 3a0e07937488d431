/// <summary>
/// An RFC 3161 time-stamp token: the TSA's CMS SignedData, whose content is the TSTInfo.
/// </summary>
internal sealed class bhz
{
	private readonly CmsSignedData token;

	private readonly ayy info;

	public bhz(CmsSignedData token)
	{
		this.token = token;
		info = ayy.GetInstance(Node2.FromBytes(token.GetSignedContent()));
	}

	public ayy GetTimeStampInfo()
	{
		return info;
	}

	public byte[] GetEncoded()
	{
		return token.GetEncoded();
	}
}
