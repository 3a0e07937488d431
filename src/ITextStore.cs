using System;
using System.Text;

/// <summary>
/// An ASN.1 character string: the text and the character encoding that its string type uses.
/// Strings are equal when they are of the same type and hold the same text.
/// </summary>
internal abstract class ITextStore : Node2, ColumnRef
{
	/// <summary>Single-byte characters, as IA5, Printable, Visible and T61 strings store them.</summary>
	protected static readonly Encoding Latin1 = Encoding.GetEncoding(28591);

	private readonly int tag;

	private readonly Encoding encoding;

	private readonly string text;

	protected ITextStore(int tag, Encoding encoding, string text)
	{
		if (text == null)
		{
			throw new ArgumentNullException("text");
		}
		this.tag = tag;
		this.encoding = encoding;
		this.text = text;
	}

	protected ITextStore(int tag, Encoding encoding, byte[] contents)
		: this(tag, encoding, encoding.GetString(contents))
	{
	}

	public string GetLabel()
	{
		return text;
	}

	public override string ToString()
	{
		return text;
	}

	/// <summary>
	/// The contents octets of a string read under an implicit tag.
	/// </summary>
	protected static byte[] TaggedContents(ExternalRef obj)
	{
		return ByteSource.GetInstance(obj.GetObject()).GetOctets();
	}

	/// <summary>
	/// Throws when a character lies outside the type's repertoire.
	/// </summary>
	protected void Check(bool validate, Func<char, bool> allowed)
	{
		if (validate)
		{
			foreach (char ch in text)
			{
				if (!allowed(ch))
				{
					throw new ArgumentException("string contains illegal characters", "text");
				}
			}
		}
	}

	internal override void EncodeTo(CipherState output)
	{
		output.WriteBlob(tag, encoding.GetBytes(text));
	}

	protected override bool ContentEquals(Node2 other)
	{
		return other != null && other.GetType() == GetType() && text == ((ITextStore)other).text;
	}

	protected override int ComputeHashCode()
	{
		return text.GetHashCode();
	}
}
