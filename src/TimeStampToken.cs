/// <summary>
/// An RFC 3161 time-stamp token: the TSA's CMS SignedData, whose content is the TSTInfo.
/// </summary>
internal sealed class TimeStampToken
{
	private readonly CmsSignedData token;

	private readonly TstInfo info;

	public TimeStampToken(CmsSignedData token)
	{
		this.token = token;
		info = TstInfo.GetInstance(Node2.FromBytes(token.GetSignedContent()));
	}

	public TstInfo GetTimeStampInfo()
	{
		return info;
	}

	public byte[] GetEncoded()
	{
		return token.GetEncoded();
	}
}
