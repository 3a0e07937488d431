using System;

/// <summary>
/// An ASN.1 IA5String (tag 22): 7-bit ASCII.
/// </summary>
internal class PlainName : ITextStore
{
	public PlainName(string text) : base(22, Latin1, text)
	{
	}

	/// <summary>
	/// With validate set, a character outside the type's repertoire throws.
	/// </summary>
	public PlainName(string text, bool validate) : base(22, Latin1, text)
	{
		Check(validate, ch => ch < 0x80);
	}

	internal PlainName(byte[] contents) : base(22, Latin1, contents)
	{
	}

	public static PlainName ygp(object obj)
	{
		if (obj == null || obj is PlainName)
		{
			return (PlainName)obj;
		}
		throw new ArgumentException("illegal object in GetInstance: " + obj.GetType().Name, "obj");
	}

	public static PlainName ygp(ExternalRef obj, bool explicitly)
	{
		Node2 inner = obj.GetObject();
		if (explicitly || inner is PlainName)
		{
			return ygp(inner);
		}
		return new PlainName(TaggedContents(obj));
	}
}
