/*
 * Presents an HTML node tree to the .NET XPath engine as an XPathNavigator, so XPath expressions
 * can be evaluated over it. A position is the pair of current node and attribute index: with
 * attribute at -1 the navigator stands on current, otherwise on that attribute of current, and
 * each move method checks the pair before following the node's own sibling, child and parent
 * links. Attributes are reached only by index into the node's attribute list, and clones share one
 * name table for the names they return.
 */
using System.Xml;
using System.Xml.XPath;

/// <summary>
/// Moves over an HTML node tree for XPath: the document is the root, elements, comments and text
/// are nodes, and an element's attributes are its attribute nodes. Names have no namespace.
/// </summary>
internal sealed class NodeNavigator : XPathNavigator
{
	private readonly XmlNameTable names;

	private NavigableNode current;

	/// <summary>
	/// The attribute of current the navigator is on, or -1 when it is on current itself.
	/// </summary>
	private int attribute;

	internal NodeNavigator(NavigableNode node)
	{
		// A navigator made from a node gets its own table; the private copy constructor used by
		// Clone reuses it.
		names = new NameTable();
		current = node;
		attribute = -1;
	}

	private NodeNavigator(NodeNavigator other)
	{
		names = other.names;
		current = other.current;
		attribute = other.attribute;
	}

	/// <summary>
	/// Valid only while attribute is zero or more; it indexes current's attribute list.
	/// </summary>
	private AttributeNode2 CurrentAttribute()
	{
		return current.GetAttributes()[attribute];
	}

	public override XmlNameTable NameTable
	{
		get { return names; }
	}

	public override XPathNodeType NodeType
	{
		get
		{
			// The attribute index is checked before the node's own kind, because current stays the
			// owning node while on an attribute.
			if (attribute >= 0)
			{
				return XPathNodeType.Attribute;
			}
			switch (current.aiik())
			{
			case global::NodeType.Document:
				return XPathNodeType.Root;
			case global::NodeType.Text:
				return XPathNodeType.Text;
			case global::NodeType.Comment:
				return XPathNodeType.Comment;
			// A node that is itself an attribute, reached through the node axes, also reports
			// Attribute.
			case global::NodeType.Attribute:
				return XPathNodeType.Attribute;
			default:
				return XPathNodeType.Element;
			}
		}
	}

	public override string LocalName
	{
		get
		{
			if (attribute >= 0)
			{
				return names.Add(CurrentAttribute().amfa());
			}
			XPathNodeType type = NodeType;
			// Root, text and comment nodes get an empty local name.
			return names.Add((type == XPathNodeType.Element || type == XPathNodeType.Attribute) ? current.GetName() : string.Empty);
		}
	}

	public override string Name
	{
		get { return LocalName; }
	}

	public override string NamespaceURI
	{
		get { return names.Add(string.Empty); }
	}

	public override string Prefix
	{
		get { return names.Add(string.Empty); }
	}

	public override string BaseURI
	{
		get { return string.Empty; }
	}

	public override bool IsEmptyElement
	{
		get { return attribute < 0 && !current.mao(); }
	}

	public override string Value
	{
		get
		{
			if (attribute >= 0)
			{
				return CurrentAttribute().amfh() ?? string.Empty;
			}
			// A node that is itself an attribute gives its value; a null value becomes an empty
			// string.
			if (current is AttributeNode2)
			{
				return ((AttributeNode2)current).amfh() ?? string.Empty;
			}
			return current.InnerText();
		}
	}

	public override XPathNavigator Clone()
	{
		return new NodeNavigator(this);
	}

	public override bool IsSamePosition(XPathNavigator other)
	{
		NodeNavigator navigator = other as NodeNavigator;
		// The same position needs the same node instance and the same attribute index.
		return navigator != null && ReferenceEquals(navigator.current, current) && navigator.attribute == attribute;
	}

	public override bool MoveTo(XPathNavigator other)
	{
		NodeNavigator navigator = other as NodeNavigator;
		if (navigator == null)
		{
			return false;
		}
		current = navigator.current;
		attribute = navigator.attribute;
		return true;
	}

	public override bool MoveToFirstAttribute()
	{
		// Attributes can't be entered from an attribute, and aiiq returning false means there are
		// none to enter.
		if (attribute >= 0 || !current.aiiq())
		{
			return false;
		}
		attribute = 0;
		return true;
	}

	public override bool MoveToNextAttribute()
	{
		// On the last attribute the position stays put and false is returned.
		if (attribute < 0 || attribute + 1 >= current.GetAttributes().Count)
		{
			return false;
		}
		attribute++;
		return true;
	}

	public override bool MoveToFirstNamespace(XPathNamespaceScope namespaceScope)
	{
		return false;
	}

	public override bool MoveToNextNamespace(XPathNamespaceScope namespaceScope)
	{
		return false;
	}

	public override bool MoveToNext()
	{
		if (attribute >= 0 || current.lzw == null)
		{
			return false;
		}
		current = current.lzw;
		return true;
	}

	public override bool MoveToPrevious()
	{
		if (attribute >= 0 || current.mae == null)
		{
			return false;
		}
		current = current.mae;
		return true;
	}

	public override bool MoveToFirstChild()
	{
		if (attribute >= 0 || !current.mao())
		{
			return false;
		}
		// mao is checked first, so index 0 is read only when it returned true.
		current = current.GetChildren()[0];
		return true;
	}

	public override bool MoveToParent()
	{
		if (attribute >= 0)
		{
			// From an attribute the parent is its element, which current already holds, so only
			// the index is reset.
			attribute = -1;
			return true;
		}
		if (current.GetParent() == null)
		{
			return false;
		}
		current = current.GetParent();
		return true;
	}

	public override void MoveToRoot()
	{
		// The attribute is left first, then the loop climbs until a node has no parent.
		attribute = -1;
		while (current.GetParent() != null)
		{
			current = current.GetParent();
		}
	}

	/// <summary>
	/// Moves to the first element, in document order, whose id attribute has the given value.
	/// </summary>
	public override bool MoveToId(string id)
	{
		// The search starts at the root, so its result doesn't depend on the current position;
		// values are compared with ==, so case matters, and with no match the position is
		// unchanged.
		NavigableNode root = current;
		while (root.GetParent() != null)
		{
			root = root.GetParent();
		}
		foreach (NavigableNode node in root.SelfAndDescendants())
		{
			if (node.aiiq())
			{
				AttributeNode2 value = node.GetAttributes()["id"];
				if (value != null && value.amfh() == id)
				{
					current = node;
					attribute = -1;
					return true;
				}
			}
		}
		return false;
	}
}
