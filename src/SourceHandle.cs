/*
 * Wraps an ArgumentList of two or three elements. The first two are read into Identifier and
 * Attributes at construction, and the optional third is decoded into Extension only when it is
 * first requested.
 */
using System;

internal sealed class SourceHandle : Expression
{
	internal ArgumentList Elements;
	internal CountValue Identifier;
	internal AttributeSet Attributes;
	internal ExtensionData Extension;

	public SourceHandle(
		ArgumentList seq)
	{
		// Any count outside two to three throws, with the actual count appended to the message.
		if (seq.GetCount() < 2 || seq.GetCount() > 3)
		{
			throw new ArgumentException(StringTable.GetString2(1267941224) + seq.GetCount());
		}

		this.Elements = seq;

		this.Identifier = CountValue.GetInstance(seq[0]);
		this.Attributes = AttributeSet.tpv(seq[1]);
	}

	public CountValue GetIdentifier()
	{
		CountValue value = this.Identifier;
		return value;
	}

	public AttributeSet GetAttributes()
	{
		AttributeSet value = this.Attributes;
		return value;
	}

	/// <summary>
	/// Decodes once and caches the result; with only two elements, Extension stays null and every
	/// call returns null.
	/// </summary>
	public ExtensionData GetExtension()
	{
		if (this.Extension == null && this.Elements.GetCount() == 3)
		{
			this.Extension = ExtensionData.pin(this.Elements[2]);
		}

		ExtensionData value = this.Extension;
		return value;
	}

	public override Node2 ToAsn1Object()
	{
		Node2 value = this.Elements;
		return value;
	}
}
