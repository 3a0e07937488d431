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
		// Only two or three elements are accepted, and the actual count is appended to the
		// message.
		if (seq.__n5f11ac809013dea17abdda5e() < 2 || seq.__n5f11ac809013dea17abdda5e() > 3)
		{
			throw new ArgumentException(StringTable.GetString2(1267941224) + seq.__n5f11ac809013dea17abdda5e());
		}

		this.Elements = seq;

		this.Identifier = CountValue.abpk(seq[0]);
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
	/// The optional third element is parsed on the first call and cached. With two elements this
	/// returns null every time.
	/// </summary>
	public ExtensionData GetExtension()
	{
		if (this.Extension == null && this.Elements.__n5f11ac809013dea17abdda5e() == 3)
		{
			this.Extension = ExtensionData.pin(this.Elements[2]);
		}

		ExtensionData value = this.Extension;
		return value;
	}

	/// <summary>
	/// Returns the sequence given to the constructor, not a rebuilt one.
	/// </summary>
	public override Node2 ToSequenceObject()
	{
		Node2 value = this.Elements;
		return value;
	}
}
