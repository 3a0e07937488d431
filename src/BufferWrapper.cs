/// <summary>
/// The identity of a certificate whose status is asked or told over OCSP: its CertID. Two are
/// equal when their CertIDs are.
/// </summary>
internal sealed class BufferWrapper
{
	private readonly CertIdentifier id;

	public BufferWrapper(CertIdentifier id)
	{
		if (id == null)
		{
			throw new System.ArgumentNullException("id");
		}
		this.id = id;
	}

	public override bool Equals(object obj)
	{
		BufferWrapper other = obj as BufferWrapper;
		return other != null && id.Equals(other.id);
	}

	public override int GetHashCode()
	{
		return id.GetHashCode();
	}
}
