using System;

/// <summary>
/// An ASN.1 BMPString (tag 30): two bytes a character, big-endian.
/// </summary>
internal class ByteName : ITextStore
{
	public ByteName(string text) : base(30, System.Text.Encoding.BigEndianUnicode, text)
	{
	}


	internal ByteName(byte[] contents) : base(30, System.Text.Encoding.BigEndianUnicode, contents)
	{
	}

	public static ByteName GetInstance(object obj)
	{
		// A null argument passes through and null is returned.
		if (obj == null || obj is ByteName)
		{
			return (ByteName)obj;
		}
		throw new ArgumentException("illegal object in GetInstance: " + obj.GetType().Name, "obj");
	}

	public static ByteName GetInstance(ExternalRef obj, bool explicitly)
	{
		Node2 inner = obj.GetObject();
		// With explicit tagging, or when the tagged object already is a BMPString, the inner
		// object is returned as is. Otherwise the tagged contents are read as big-endian two-byte
		// text.
		if (explicitly || inner is ByteName)
		{
			return GetInstance(inner);
		}
		return new ByteName(TaggedContents(obj));
	}
}
