/*
 * Wraps a T61String under tag 20, with its text mapped to bytes by the Latin1 encoding, one byte
 * per character.
 */
using System;

/// <summary>
/// An ASN.1 T61String (tag 20), read as single-byte characters.
/// </summary>
internal class Utf8Text : ITextStore
{
	public Utf8Text(string text) : base(20, Latin1, text)
	{
	}


	internal Utf8Text(byte[] contents) : base(20, Latin1, contents)
	{
	}

	public static Utf8Text GetInstance(object obj)
	{
		// Null is passed through as null, and any other type throws.
		if (obj == null || obj is Utf8Text)
		{
			return (Utf8Text)obj;
		}
		throw new ArgumentException("illegal object in GetInstance: " + obj.GetType().Name, "obj");
	}

	public static Utf8Text GetInstance(ExternalRef obj, bool explicitly)
	{
		Node2 inner = obj.GetObject();
		// With explicit tagging, or when the inner object already has this type, it is cast;
		// otherwise the tagged contents are read as this type's bytes.
		if (explicitly || inner is Utf8Text)
		{
			return GetInstance(inner);
		}
		return new Utf8Text(TaggedContents(obj));
	}
}
