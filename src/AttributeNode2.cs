/// <summary>
/// An attribute of an HTML element: its name, its value and the element it belongs to. It is a
/// node of its own kind, so the node axes can walk attributes too.
/// </summary>
internal sealed class AttributeNode2 : NavigableNode
{
	private readonly HtmlDocumentModel ownerDocument;

	private readonly string name;

	private string value;

	/// <summary>
	/// The element the attribute belongs to; AttributeList sets it when the attribute is added.
	/// </summary>
	internal NavigableNode afti;

	internal AttributeNode2(HtmlDocumentModel ownerDocument, string name)
		: base(NodeType.Attribute, ownerDocument, -1, name)
	{
		this.ownerDocument = ownerDocument;
		this.name = name;
	}

	internal HtmlDocumentModel OwnerDocument()
	{
		return ownerDocument;
	}

	/// <summary>
	/// The name in lower case, which is the attribute's key in its list.
	/// </summary>
	internal string amfa()
	{
		return name.ToLower();
	}

	/// <summary>
	/// The value; null for an attribute written without one.
	/// </summary>
	internal string amfh()
	{
		return value;
	}

	internal void aftp(string value)
	{
		this.value = value;
		amff();
	}

	/// <summary>
	/// Marks the owning element's markup as changed, so it is written again from the node tree.
	/// </summary>
	internal void amff()
	{
		if (afti != null)
		{
			afti.lzn = true;
			afti.lzy = true;
		}
	}

	/// <summary>
	/// The attribute as written in a start tag: name="value", or the name alone without a value.
	/// </summary>
	public override string ResolvedText
	{
		get
		{
			return value == null ? amfa() : amfa() + "=\"" + value.Replace("\"", "&quot;") + "\"";
		}
	}
}
