using System;

/// <summary>
/// An ASN.1 PrintableString (tag 19): letters, digits, space and ' ( ) + , - . / : = ?
/// </summary>
internal class StringLiteral : ITextStore
{
	public StringLiteral(string text) : base(19, Latin1, text)
	{
	}

	/// <summary>
	/// With validate set, a character outside the type's repertoire throws.
	/// </summary>
	public StringLiteral(string text, bool validate) : base(19, Latin1, text)
	{
		Check(validate, IsPrintable);
	}

	internal StringLiteral(byte[] contents) : base(19, Latin1, contents)
	{
	}

	public static StringLiteral vdp(object obj)
	{
		if (obj == null || obj is StringLiteral)
		{
			return (StringLiteral)obj;
		}
		throw new ArgumentException("illegal object in GetInstance: " + obj.GetType().Name, "obj");
	}

	public static StringLiteral vdp(ExternalRef obj, bool explicitly)
	{
		Node2 inner = obj.GetObject();
		if (explicitly || inner is StringLiteral)
		{
			return vdp(inner);
		}
		return new StringLiteral(TaggedContents(obj));
	}

	private static bool IsPrintable(char ch)
	{
		return (ch >= 'a' && ch <= 'z') || (ch >= 'A' && ch <= 'Z') || (ch >= '0' && ch <= '9') || " '()+,-./:=?".IndexOf(ch) >= 0;
	}
}
