/*
 * Wraps a UTF8String under tag 12, with its text mapped to bytes as UTF-8.
 */
using System;

/// <summary>
/// An ASN.1 UTF8String (tag 12).
/// </summary>
internal class Utf8Name : ITextStore
{
	public Utf8Name(string text) : base(12, System.Text.Encoding.UTF8, text)
	{
	}


	internal Utf8Name(byte[] contents) : base(12, System.Text.Encoding.UTF8, contents)
	{
	}

	public static Utf8Name yux(object obj)
	{
		// Null is passed through as null, and any other type throws.
		if (obj == null || obj is Utf8Name)
		{
			return (Utf8Name)obj;
		}
		throw new ArgumentException("illegal object in GetInstance: " + obj.GetType().Name, "obj");
	}

	public static Utf8Name yux(ExternalRef obj, bool explicitly)
	{
		Node2 inner = obj.GetObject();
		// With explicit tagging, or when the inner object already has this type, it is cast;
		// otherwise the tagged contents are read as this type's bytes.
		if (explicitly || inner is Utf8Name)
		{
			return yux(inner);
		}
		return new Utf8Name(TaggedContents(obj));
	}
}
