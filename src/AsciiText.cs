/*
 * Wraps an ASN.1 UniversalString by passing tag 28 and a big-endian UTF-32 encoding with no
 * byte-order mark to its base. The GetInstance methods convert plain and tagged objects.
 */
using System;

/// <summary>
/// An ASN.1 UniversalString (tag 28): four bytes a character, big-endian.
/// </summary>
internal class AsciiText : ITextStore
{
	public AsciiText(string text) : base(28, new System.Text.UTF32Encoding(true, false), text)
	{
	}


	internal AsciiText(byte[] contents) : base(28, new System.Text.UTF32Encoding(true, false), contents)
	{
	}

	public static AsciiText GetInstance(object obj)
	{
		if (obj == null || obj is AsciiText)
		{
			return (AsciiText)obj;
		}
		throw new ArgumentException("illegal object in GetInstance: " + obj.GetType().Name, "obj");
	}

	public static AsciiText GetInstance(ExternalRef obj, bool explicitly)
	{
		Node2 inner = obj.GetObject();
		// An explicit tag, or an inner object that is already an AsciiText, is reused. Otherwise
		// the implicitly tagged contents are reread as a UniversalString.
		if (explicitly || inner is AsciiText)
		{
			return GetInstance(inner);
		}
		return new AsciiText(TaggedContents(obj));
	}
}
