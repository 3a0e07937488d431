using System.IO;

/// <summary>
/// Any ASN.1 value: a primitive object or a structure that builds one. Equality and the hash
/// compare the primitive forms, so two structures that build equal objects are equal.
/// </summary>
internal abstract class Expression : IStreamProvider
{
	public abstract Node2 ToAsn1Object();

	public Node2 GetStreamSource()
	{
		return ToAsn1Object();
	}

	/// <summary>
	/// The DER encoding of the primitive form, in a new array on each call.
	/// </summary>
	public byte[] GetEncoded()
	{
		MemoryStream stream = new MemoryStream();
		new CipherState(stream).WriteObject(this);
		return stream.ToArray();
	}

	public override bool Equals(object obj)
	{
		if (obj == this)
		{
			return true;
		}
		Expression other = obj as Expression;
		if (other == null)
		{
			return false;
		}
		Node2 mine = ToAsn1Object();
		Node2 theirs = other.ToAsn1Object();
		return mine == theirs || (theirs != null && mine.CallContentEquals(theirs));
	}

	public override int GetHashCode()
	{
		return ToAsn1Object().CallComputeHashCode();
	}
}
