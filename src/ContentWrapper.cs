/// <summary>
/// A basic OCSP response as SignatureContainer gives it out and QueryBuilder takes it in.
/// </summary>
internal sealed class ContentWrapper
{
	private readonly BasicOcspResponse response;

	public ContentWrapper(BasicOcspResponse response)
	{
		this.response = response;
	}

	/// <summary>
	/// The DER encoding of the response.
	/// </summary>
	public byte[] mne()
	{
		return response.GetEncoded();
	}
}
