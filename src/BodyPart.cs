internal sealed partial class BodyPart : TreeNode, IChildContainer
{
	/// <summary>
	/// Set at construction; WithKind changes it only on a copy.
	/// </summary>
	private FooterKind kind;

	private readonly GroupList items;

	public BodyPart(DocumentModel sd, FooterKind kind) : base(sd)
	{
		this.kind = kind;
		// The item list accepts only paragraphs and tables.
		items = new GroupList(this, new ElementKind2[] { ElementKind2.Paragraph, ElementKind2.Table });
	}

	public BodyPart(DocumentModel sd, FooterKind kind, params ChainNode[] variants) : this(sd, kind)
	{
		foreach (ChainNode variant in variants)
		{
			akez().Add(variant);
		}
	}

	public BodyPart(DocumentModel sd, FooterKind kind,
			   System.Collections.Generic.IEnumerable<ChainNode> variants)
		: this(sd, kind)
	{
		foreach (ChainNode variant in variants)
		{
			akez().Add(variant);
		}
	}

	[System.Runtime.CompilerServices.SpecialName]
	public override ElementKind2 GetKind()
	{
		// Reports Footer whatever the kind field holds, headers included.
		return ElementKind2.Footer;
	}

	public TypedNodeCollection AsTarget()
	{
		TypedNodeCollection it = sqs as TypedNodeCollection;
		return it;
	}

	public GroupList akez()
	{
		GroupList result = items;
		return result;
	}

	System.Collections.Generic.IEnumerable<NodeCollection> IChildContainer.
		GetChildCollections()
	{
		System.Collections.Generic.IEnumerable<NodeCollection> result = new NodeCollection[] { items };
		return result;
	}

	public FooterKind GetFooterKind()
	{
		FooterKind result = kind;
		return result;
	}

	private static bool IsValidKind(FooterKind value)
	{
		// Only 0, HeaderFirst and HeaderEven pass, so HasValidKind is false for every other kind.
		bool result = value == 0 || value == FooterKind.HeaderFirst || value == FooterKind.HeaderEven;
		return result;
	}

	public bool HasValidKind()
	{
		bool result = IsValidKind(GetFooterKind());
		return result;
	}

	public NodeGroup AsParent()
	{
		NodeGroup it = ajnl() as NodeGroup;
		return it;
	}

	/// <summary>
	/// A shallow clone keeps the kind but no content; a deep one also adds a full copy of each
	/// child.
	/// </summary>
	protected override TreeNode CloneCore(bool deep)
	{
		BodyPart inst = new BodyPart(squ(), GetFooterKind());
		if (deep)
		{
			foreach (ChainNode variant in akez())
			{
				inst.akez().Add(variant.ToNode(true));
			}
		}
		{
			TreeNode result = inst;
			return result;
		}
	}

	public BodyPart vys(bool deep)
	{
		BodyPart inst = (BodyPart)CloneCore(deep);
		return inst;
	}

	/// <summary>
	/// Copies deeply and changes only the copy's kind, leaving this part as it is.
	/// </summary>
	public BodyPart WithKind(FooterKind type)
	{
		BodyPart result = this.vys(true);
		result.kind = type;
		return result;
	}

	/// <summary>
	/// Like CloneCore, but the copy belongs to the document from ic.jyn(), and its children are
	/// cloned through the same context.
	/// </summary>
	internal override TreeNode __ne5aa651c5b7af1a1f44d3cd4(CloneContext ic, bool deep)
	{
		BodyPart inst = new BodyPart(ic.jyn(), GetFooterKind());
		if (deep)
		{
			foreach (ChainNode variant in akez())
			{
				inst.akez().Add((ChainNode)variant.__ne5aa651c5b7af1a1f44d3cd4(
					ic, true));
			}
		}
		{
			TreeNode result = inst;
			return result;
		}
	}


	internal override SyntaxQueryResult WrapInGroup
		(TreeNode other, ReferenceResolver mors)
	{
		SyntaxQueryResult result;

		// Another BodyPart goes to the base handling, content nodes go to the item list, and any
		// other node type throws.
		if (other is BodyPart)
		{
			result = base.WrapInGroup(other, mors);
		}
		else if (other is ContainerNode2 ||
				 other is ChainNode ||
				 other is Cell5 ||
				 other is CellElement)
		{
			result = akez().__n06b31eb3e27fffe0927e86ba
				(other,
				 mors
				);
		}
		else
		{
			throw new System.InvalidOperationException(StringTable.GetString2
				(1267805877));
		}

		return result;
	}

}
