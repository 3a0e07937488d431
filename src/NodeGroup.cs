using System;
using System.Collections.Generic;

internal sealed class NodeGroup : TreeNode, IChildContainer
{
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

	internal override SyntaxQueryResult ResolveLink(TreeNode node, ReferenceResolver resolver)
	{
		if (node is NodeGroup)
		{
			return base.ResolveLink(node, resolver);
		}
		if (node is ContainerNode2 || node is ChainNode || node is Cell5 || node is CellElement)
		{
			return GetChildren().__n06b31eb3e27fffe0927e86ba(node, resolver);
		}
		return squ(node, resolver);
	}

	protected override TreeNode CloneGroup(bool deep)
	{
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
		NodeGroup clone = (NodeGroup)CloneGroup(deep);
		return clone;
	}

	internal override TreeNode CloneGroupFor(CloneContext context, bool deep)
	{
		NodeGroup clone = new NodeGroup(context.jyn());
		clone.SetStyleSheet(GetStyleSheet().amcf());
		clone.sourceSet = GetSourceSet().aidy();
		clone.targetSet = GetTargetSet().aidy();
		if (deep)
		{
			foreach (ChainNode node in GetChildren())
			{
				clone.GetChildren().Add((ChainNode)node.CloneGroupFor(context, true));
			}
			foreach (BodyPart part in GetAnchor())
			{
				clone.GetAnchor().Add((BodyPart)part.CloneGroupFor(context, true));
			}
			return clone;
		}
		return clone;
	}

	internal override ChainNode2 CreateView(ContainerNodeBase container, ArrangeContext context)
	{
		ChainNode2 view = new GroupView(container, this);
		return view;
	}

	IEnumerable<NodeCollection> IChildContainer.__n265d8b2c03dc1e3d292f9ce9()
	{
		IEnumerable<NodeCollection> result = new NodeCollection[2] { yta, yte };
		return result;
	}
}
