/// <summary>
/// The identity of an OCSP responder: its name or the digest of its key. Two are equal when the
/// identities are.
/// </summary>
internal sealed class Record
{
	private readonly ReferenceWrapper id;

	public Record(ReferenceWrapper id)
	{
		if (id == null)
		{
			throw new System.ArgumentNullException("id");
		}
		this.id = id;
	}

	public override bool Equals(object obj)
	{
		Record other = obj as Record;
		return other != null && id.Equals(other.id);
	}

	public override int GetHashCode()
	{
		return id.GetHashCode();
	}
}
