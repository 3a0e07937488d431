using System.IO;

/// <summary>
/// A primitive ASN.1 object: it is its own primitive form and writes its DER encoding.
/// </summary>
internal abstract class Node2 : Expression
{
	public override Node2 ToAsn1Object()
	{
		return this;
	}

	internal abstract void EncodeTo(CipherState output);

	protected abstract bool ContentEquals(Node2 other);

	protected abstract int ComputeHashCode();

	internal bool CallContentEquals(Node2 other)
	{
		return ContentEquals(other);
	}

	internal int CallComputeHashCode()
	{
		return ComputeHashCode();
	}

	/// <summary>
	/// Parses one DER (or definite- or indefinite-length BER) object. Bytes left after it throw.
	/// </summary>
	public static Node2 FromBytes(byte[] data)
	{
		BlobStream reader = new BlobStream(new MemoryStream(data, false));
		Node2 result = reader.pav();
		if (result == null || reader.Position != data.Length)
		{
			throw new IOException("extra data found after object");
		}
		return result;
	}
}
