/// <summary>
/// A certificate chain as a TLS Certificate message carries it (RFC 4346, 7.4.2): the sender's
/// certificate first, each following one certifying the one before.
/// </summary>
internal sealed class Credential
{
	internal readonly X509Certificate[] vcn;

	public Credential(X509Certificate[] certificates)
	{
		if (certificates == null)
		{
			throw new System.ArgumentNullException("certificates");
		}
		vcn = certificates;
	}

}
