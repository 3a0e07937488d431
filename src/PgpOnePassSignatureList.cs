/// <summary>
/// The one-pass signatures that stand one after another before signed data.
/// </summary>
internal sealed class PgpOnePassSignatureList : ItemListBase
{
	private readonly PgpOnePassSignature[] signatures;

	public PgpOnePassSignatureList(PgpOnePassSignature[] signatures)
	{
		this.signatures = (PgpOnePassSignature[])signatures.Clone();
	}

	public PgpOnePassSignature this[int index]
	{
		get { return signatures[index]; }
	}

	public int Count
	{
		get { return signatures.Length; }
	}
}
