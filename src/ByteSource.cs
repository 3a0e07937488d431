using System;
using System.IO;

/// <summary>
/// An ASN.1 OCTET STRING: a run of bytes. Two are equal when they hold the same bytes.
/// </summary>
internal abstract class ByteSource : Node2
{
	internal readonly byte[] aexw;

	protected ByteSource(byte[] data)
	{
		if (data == null)
		{
			throw new ArgumentNullException("data");
		}
		aexw = data;
	}

	/// <summary>
	/// The DER encoding of the value becomes the bytes.
	/// </summary>
	protected ByteSource(Expression obj)
	{
		aexw = obj.ToAsn1Object().GetEncoded();
	}

	/// <summary>
	/// Null and octet strings pass through; a tagged value gives the octet string inside it.
	/// </summary>
	public static ByteSource GetInstance(object obj)
	{
		if (obj == null || obj is ByteSource)
		{
			return (ByteSource)obj;
		}
		if (obj is ExternalRef)
		{
			return GetInstance(((ExternalRef)obj).GetObject());
		}
		throw new ArgumentException("illegal object in GetInstance: " + obj.GetType().Name, "obj");
	}

	/// <summary>
	/// Under an implicit tag the value is either the bytes or, in BER, a sequence of segments that
	/// are joined.
	/// </summary>
	public static ByteSource GetInstance(ExternalRef obj, bool explicitly)
	{
		Node2 inner = obj.GetObject();
		if (explicitly || inner is ByteSource)
		{
			return GetInstance(inner);
		}
		MemoryStream joined = new MemoryStream();
		foreach (Expression segment in ArgumentList.GetInstance(inner))
		{
			byte[] bytes = GetInstance(segment).GetOctets();
			joined.Write(bytes, 0, bytes.Length);
		}
		return new CellRefHandle(joined.ToArray());
	}

	public byte[] GetOctets()
	{
		return aexw;
	}

	public Stream GetOctetStream()
	{
		return new MemoryStream(aexw, false);
	}

	protected override bool ContentEquals(Node2 other)
	{
		ByteSource that = other as ByteSource;
		return that != null && ArrayCopier.AreEqual(aexw, that.aexw);
	}

	protected override int ComputeHashCode()
	{
		return ArrayCopier.GetHashCode(GetOctets());
	}

	public override string ToString()
	{
		return "#" + BitConverter.ToString(aexw).Replace("-", "").ToLowerInvariant();
	}
}
