using System;
using System.Collections.Generic;
using System.Text;
using System.Xml.XPath;

/// <summary>
/// A node of an HTML document: the document itself, an element, a comment or a run of text. The
/// node keeps links to its parent and its siblings, which NodeCollection4 maintains, and writes
/// its markup from the node tree.
/// </summary>
internal partial class NavigableNode
{
	private readonly NodeType nodeType;

	private readonly string name;

	/// <summary>
	/// Where the node starts in the document's text; -1 for a node made in code.
	/// </summary>
	private readonly int streamPosition;

	private AttributeList attributes;

	private NodeCollection4 childNodes;

	/// <summary>
	/// The inner markup changed since it was last written.
	/// </summary>
	internal bool lzn;

	/// <summary>
	/// The next sibling.
	/// </summary>
	internal NavigableNode lzw;

	/// <summary>
	/// The outer markup changed since it was last written.
	/// </summary>
	internal bool lzy;

	/// <summary>
	/// The document the node belongs to.
	/// </summary>
	internal HtmlDocumentModel mac;

	/// <summary>
	/// The parent.
	/// </summary>
	internal NavigableNode mad;

	/// <summary>
	/// The previous sibling.
	/// </summary>
	internal NavigableNode mae;

	internal NavigableNode(NodeType type, HtmlDocumentModel ownerDocument, int index)
		: this(type, ownerDocument, index, NameOf(type))
	{
	}

	protected NavigableNode(NodeType type, HtmlDocumentModel ownerDocument, int index, string name)
	{
		nodeType = type;
		mac = ownerDocument;
		streamPosition = index;
		this.name = name;
		lzn = true;
		lzy = true;
	}

	/// <summary>
	/// The name of a node that is not an element.
	/// </summary>
	private static string NameOf(NodeType type)
	{
		switch (type)
		{
		case NodeType.Document:
			return "#document";
		case NodeType.Comment:
			return "#comment";
		case NodeType.Text:
			return "#text";
		default:
			return string.Empty;
		}
	}

	internal int StreamPosition()
	{
		return streamPosition;
	}

	internal NodeType aiik()
	{
		return nodeType;
	}

	internal string GetName()
	{
		return name;
	}

	internal string aiiy()
	{
		return name;
	}

	internal NavigableNode GetParent()
	{
		return mad;
	}

	/// <summary>
	/// Sets the parent.
	/// </summary>
	internal void man(NavigableNode value)
	{
		mad = value;
	}

	/// <summary>
	/// Sets the next sibling.
	/// </summary>
	internal void mam(NavigableNode value)
	{
		lzw = value;
	}

	/// <summary>
	/// Sets the previous sibling.
	/// </summary>
	internal void mao(NavigableNode value)
	{
		mae = value;
	}

	internal NodeCollection4 GetChildren()
	{
		if (childNodes == null)
		{
			childNodes = new NodeCollection4(this);
		}
		return childNodes;
	}

	internal NodeCollection4 aiif()
	{
		return GetChildren();
	}

	internal AttributeList GetAttributes()
	{
		if (attributes == null)
		{
			attributes = new AttributeList(this);
		}
		return attributes;
	}

	internal AttributeList mam()
	{
		return GetAttributes();
	}

	/// <summary>
	/// True when the node has at least one attribute.
	/// </summary>
	internal bool aiiq()
	{
		return attributes != null && attributes.Count > 0;
	}

	/// <summary>
	/// True when the node has at least one child.
	/// </summary>
	internal bool mao()
	{
		return childNodes != null && childNodes.Count > 0;
	}

	/// <summary>
	/// Every node below this one, each before its own descendants.
	/// </summary>
	internal IEnumerable<NavigableNode> GetDescendants()
	{
		if (childNodes == null)
		{
			yield break;
		}
		foreach (NavigableNode child in childNodes)
		{
			yield return child;
			foreach (NavigableNode descendant in child.GetDescendants())
			{
				yield return descendant;
			}
		}
	}

	internal IEnumerable<NavigableNode> aijl()
	{
		return GetDescendants();
	}

	/// <summary>
	/// The descendants with the given name, compared in lower case.
	/// </summary>
	internal IEnumerable<NavigableNode> aijh(string name)
	{
		string key = name.ToLower();
		foreach (NavigableNode node in GetDescendants())
		{
			if (node.name.ToLower() == key)
			{
				yield return node;
			}
		}
	}

	/// <summary>
	/// The children with the given name, compared in lower case.
	/// </summary>
	internal IEnumerable<NavigableNode> aiju(string name)
	{
		string key = name.ToLower();
		if (childNodes == null)
		{
			yield break;
		}
		foreach (NavigableNode child in childNodes)
		{
			if (child.name.ToLower() == key)
			{
				yield return child;
			}
		}
	}

	/// <summary>
	/// A copy of the node with its name and attributes, and with copies of its children when deep.
	/// The copy has no parent and no siblings.
	/// </summary>
	internal NavigableNode mam(bool deep)
	{
		NavigableNode copy = CreateCopy();
		if (aiiq())
		{
			foreach (AttributeNode2 attribute in (IEnumerable<AttributeNode2>)attributes)
			{
				copy.GetAttributes().AddElement(mac != null ? mac.rcn(attribute.amfa(), attribute.amfh()) : CopyAttribute(attribute));
			}
		}
		if (deep && mao())
		{
			foreach (NavigableNode child in childNodes)
			{
				copy.GetChildren().AppendNode(child.mam(true));
			}
		}
		return copy;
	}

	private static AttributeNode2 CopyAttribute(AttributeNode2 attribute)
	{
		AttributeNode2 copy = new AttributeNode2(null, attribute.amfa());
		copy.aftp(attribute.amfh());
		return copy;
	}

	/// <summary>
	/// A node of the same kind and name, with nothing below it; a text node keeps its text.
	/// </summary>
	private NavigableNode CreateCopy()
	{
		if (this is TextNode)
		{
			TextNode text = new TextNode(mac, -1);
			text.Label(((TextNode)this).Label());
			return text;
		}
		return new NavigableNode(nodeType, mac, -1, name);
	}

	/// <summary>
	/// The node's markup, itself included.
	/// </summary>
	public virtual string ResolvedText
	{
		get
		{
			StringBuilder builder = new StringBuilder();
			WriteOuter(builder);
			lzy = false;
			return builder.ToString();
		}
	}

	/// <summary>
	/// The markup of the node's children. Setting it replaces the children with one text node
	/// holding the given markup as it is.
	/// </summary>
	public virtual string Title
	{
		get
		{
			StringBuilder builder = new StringBuilder();
			WriteInner(builder);
			lzn = false;
			return builder.ToString();
		}
		set
		{
			GetChildren().Clear();
			if (!string.IsNullOrEmpty(value))
			{
				TextNode text = new TextNode(mac, -1);
				text.Label(value);
				GetChildren().AppendNode(text);
			}
			lzn = true;
			lzy = true;
		}
	}

	private void WriteInner(StringBuilder builder)
	{
		if (childNodes == null)
		{
			return;
		}
		foreach (NavigableNode child in childNodes)
		{
			builder.Append(child.ResolvedText);
		}
	}

	/// <summary>
	/// An element is written as its start tag with the attributes, its children and its end tag; a
	/// comment between comment marks; a document and a text node as their content.
	/// </summary>
	private void WriteOuter(StringBuilder builder)
	{
		switch (nodeType)
		{
		case NodeType.Element:
			builder.Append('<').Append(name);
			if (aiiq())
			{
				foreach (AttributeNode2 attribute in (IEnumerable<AttributeNode2>)attributes)
				{
					builder.Append(' ').Append(attribute.amfa());
					if (attribute.amfh() != null)
					{
						builder.Append("=\"").Append(attribute.amfh().Replace("\"", "&quot;")).Append('"');
					}
				}
			}
			builder.Append('>');
			WriteInner(builder);
			builder.Append("</").Append(name).Append('>');
			break;
		case NodeType.Comment:
			builder.Append("<!--");
			WriteInner(builder);
			builder.Append("-->");
			break;
		default:
			WriteInner(builder);
			break;
		}
	}

	/// <summary>
	/// The text of the node and of all nodes below it, without markup.
	/// </summary>
	internal string InnerText()
	{
		if (this is TextNode)
		{
			return ((TextNode)this).Label();
		}
		StringBuilder builder = new StringBuilder();
		foreach (NavigableNode node in GetDescendants())
		{
			if (node is TextNode)
			{
				builder.Append(((TextNode)node).Label());
			}
		}
		return builder.ToString();
	}

	public XPathNavigator CreateNavigator()
	{
		return new NodeNavigator(this);
	}
}
