/// <summary>
/// A CMS SignedData message (RFC 5652, 5) in its ContentInfo, as CmsSignedDataGenerator makes it.
/// </summary>
internal sealed class CmsSignedData
{
	private readonly DataSource contentInfo;

	public CmsSignedData(DataSource contentInfo)
	{
		this.contentInfo = contentInfo;
	}

	public DataSource GetContentInfo()
	{
		return contentInfo;
	}

	/// <summary>
	/// The encapsulated content, or null where the content is detached.
	/// </summary>
	public byte[] GetSignedContent()
	{
		ArgumentList encapContentInfo = ArgumentList.GetInstance(ArgumentList.GetInstance(contentInfo.akxf())[2]);
		return encapContentInfo.GetCount() < 2 ? null : ByteSource.GetInstance(((ExternalRef)encapContentInfo[1]).GetObject()).GetOctets();
	}

	public byte[] GetEncoded()
	{
		return contentInfo.GetEncoded();
	}
}
