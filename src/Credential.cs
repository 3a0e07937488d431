/// <summary>
/// A certificate chain as a TLS Certificate message carries it (RFC 4346, 7.4.2): the sender's
/// certificate first, each following one certifying the one before.
/// </summary>
internal sealed class Credential
{
	internal readonly wr[] vcn;

	public Credential(wr[] certificates)
	{
		if (certificates == null)
		{
			throw new System.ArgumentNullException("certificates");
		}
		vcn = certificates;
	}

}
