/*
 * A tree node that owns two child collections: a GroupList of ChainNode children and a
 * TypedNodeCollection of BodyPart anchors. It also keeps a style sheet and two PageSetup values
 * taken from the document when it is built. Both collections are created with this group as owner
 * and are reported in that order through IChildContainer. Cloning rebuilds the style sheet and
 * page setups and, when deep, clones every child and anchor into the new group.
 */
using System;
using System.Collections.Generic;

internal sealed partial class NodeGroup : TreeNode, IChildContainer
{
	private readonly GroupList yta;

	private readonly TypedNodeCollection yte;

	private DocumentMetadata styleSheet;

	private PageSetup sourceSet;

	private PageSetup targetSet;

	public NodeGroup(DocumentModel document)
		: base(document)
	{
		yta = new GroupList(this);
		styleSheet = new DocumentMetadata();
		sourceSet = document.alqp().alsl().aidy();
		targetSet = document.alqp().alsq().aidy();
		yte = new TypedNodeCollection(this);
	}

	/// <summary>
	/// Each node is added through GetChildren() after the chained constructor has created the
	/// collections. A null params array throws NullReferenceException in the foreach.
	/// </summary>
	public NodeGroup(DocumentModel document, params ChainNode[] nodes)
		: this(document)
	{
		foreach (ChainNode item in nodes)
		{
			GetChildren().Add(item);
		}
	}

	public NodeGroup(DocumentModel document, IEnumerable<ChainNode> nodes)
		: this(document)
	{
		foreach (ChainNode item in nodes)
		{
			GetChildren().Add(item);
		}
	}

	[System.Runtime.CompilerServices.SpecialName]
	public override ElementKind2 GetKind()
	{
		return ElementKind2.gda;
	}

	public CqnList AsViewSource()
	{
		CqnList result = sqs as CqnList;
		return result;
	}

	public GroupList GetChildren()
	{
		GroupList result = yta;
		return result;
	}

	public DocumentMetadata GetStyleSheet()
	{
		DocumentMetadata result = styleSheet;
		return result;
	}

	/// <summary>
	/// A null value throws ArgumentNullException. Otherwise value.afem(this) runs before the field
	/// is replaced, so if afem throws, the previous style sheet is kept.
	/// </summary>
	public void SetStyleSheet(DocumentMetadata value)
	{
		if (value == null)
		{
			throw new ArgumentNullException();
		}
		value.afem(this);
		styleSheet = value;
	}

	public PageSetup GetSourceSet()
	{
		PageSetup result = sourceSet;
		return result;
	}

	/// <summary>
	/// There is no null check here, unlike SetStyleSheet. A null set makes later cloning throw when
	/// aidy() is called on it.
	/// </summary>
	internal void SetSourceSet(PageSetup value)
	{
		sourceSet = value;
	}

	public PageSetup GetTargetSet()
	{
		PageSetup result = targetSet;
		return result;
	}

	internal void SetTargetSet(PageSetup value)
	{
		targetSet = value;
	}

	public TypedNodeCollection GetAnchor()
	{
		TypedNodeCollection result = yte;
		return result;
	}

	/// <summary>
	/// Nested groups go to the base implementation; container, chain and cell nodes go to the
	/// children list; anything else goes to squ.
	/// </summary>
	internal override SyntaxQueryResult WrapInGroup(TreeNode node, ReferenceResolver resolver)
	{
		if (node is NodeGroup)
		{
			return base.WrapInGroup(node, resolver);
		}
		if (node is ContainerNode2 || node is ChainNode || node is Cell5 || node is CellElement)
		{
			return GetChildren().__n06b31eb3e27fffe0927e86ba(node, resolver);
		}
		return squ(node, resolver);
	}

	protected override TreeNode CloneCore(bool deep)
	{
		// A shallow clone shares the document and gets a rebuilt style sheet and page setups, but
		// its child and anchor collections are empty. The page setups are written straight to the
		// fields, while the style sheet goes through SetStyleSheet, so afem is called for the
		// clone.
		NodeGroup clone = new NodeGroup(squ());
		clone.SetStyleSheet(GetStyleSheet().amcf());
		clone.sourceSet = GetSourceSet().aidy();
		clone.targetSet = GetTargetSet().aidy();
		if (deep)
		{
			foreach (ChainNode node in GetChildren())
			{
				clone.GetChildren().Add(node.ToNode(true));
			}
			foreach (BodyPart part in GetAnchor())
			{
				clone.GetAnchor().Add(part.vys(true));
			}
			return clone;
		}
		return clone;
	}

	public NodeGroup CloneTyped(bool deep)
	{
		NodeGroup clone = (NodeGroup)CloneCore(deep);
		return clone;
	}

	internal override TreeNode __ne5aa651c5b7af1a1f44d3cd4(CloneContext context, bool deep)
	{
		// Works like CloneCore, except that the new group belongs to the context's document from
		// jyn(). Children and anchors are cloned through the same context-aware method and cast
		// back to ChainNode and BodyPart.
		NodeGroup clone = new NodeGroup(context.jyn());
		clone.SetStyleSheet(GetStyleSheet().amcf());
		clone.sourceSet = GetSourceSet().aidy();
		clone.targetSet = GetTargetSet().aidy();
		if (deep)
		{
			foreach (ChainNode node in GetChildren())
			{
				clone.GetChildren().Add((ChainNode)node.__ne5aa651c5b7af1a1f44d3cd4(context, true));
			}
			foreach (BodyPart part in GetAnchor())
			{
				clone.GetAnchor().Add((BodyPart)part.__ne5aa651c5b7af1a1f44d3cd4(context, true));
			}
			return clone;
		}
		return clone;
	}


	IEnumerable<NodeCollection> IChildContainer.GetChildCollections()
	{
		IEnumerable<NodeCollection> result = new NodeCollection[2] { yta, yte };
		return result;
	}
}
