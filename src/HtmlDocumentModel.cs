using System;

/// <summary>
/// An HTML document, which makes the attributes of its elements.
/// </summary>
internal sealed class HtmlDocumentModel
{
	/// <summary>
	/// A new attribute with the given name and no value.
	/// </summary>
	internal AttributeNode2 ajej(string name)
	{
		if (name == null)
		{
			throw new ArgumentNullException("name");
		}
		return new AttributeNode2(this, name);
	}

	internal AttributeNode2 rcn(string name, string value)
	{
		AttributeNode2 attribute = ajej(name);
		attribute.aftp(value);
		return attribute;
	}
}
