/*
 * Wraps a VisibleString under tag 26, with its text mapped to bytes by the base class's Latin1
 * encoding.
 */
using System;

/// <summary>
/// An ASN.1 VisibleString (tag 26): printing ASCII.
/// </summary>
internal class Utf16Name : ITextStore
{
	public Utf16Name(string text) : base(26, Latin1, text)
	{
	}


	internal Utf16Name(byte[] contents) : base(26, Latin1, contents)
	{
	}

	public static Utf16Name GetInstance(object obj)
	{
		// Null is passed through as null, and any other type throws.
		if (obj == null || obj is Utf16Name)
		{
			return (Utf16Name)obj;
		}
		throw new ArgumentException("illegal object in GetInstance: " + obj.GetType().Name, "obj");
	}

	public static Utf16Name GetInstance(ExternalRef obj, bool explicitly)
	{
		Node2 inner = obj.GetObject();
		// With explicit tagging, or when the inner object already has this type, it is cast;
		// otherwise the tagged contents are read as this type's bytes.
		if (explicitly || inner is Utf16Name)
		{
			return GetInstance(inner);
		}
		return new Utf16Name(TaggedContents(obj));
	}
}
