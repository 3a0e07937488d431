//relative cell location
sealed partial class ReferenceResolver
{
	private MatchOutcome refMode; //location type
	private int offset; //index of the location
	private TreeNode target; //current block

	/// <summary>
	/// Every other constructor chains here, so the parent starts null and the offset 0 unless set
	/// afterwards.
	/// </summary>
	private ReferenceResolver(TreeNode target)
	{
		this.target = target;
		this.pnm = null;
		this.offset = 0;
	}
	internal ReferenceResolver(TreeNode target, MatchOutcome refMode) : this(target)
	{
		this.target = target;
		this.refMode = refMode;
	}
	/// <summary>
	/// The target becomes the parent's owner, and a stored parent makes ResolveExpression go
	/// through the collection instead of the target.
	/// </summary>
	internal ReferenceResolver(NodeCollection parent, MatchOutcome refMode) : this(parent.GetOwner(), refMode)
	{
		this.pnm = parent;
	}
	/// <summary>
	/// Fixes a position inside the area's text; offset is the character index, as produced by
	/// ResolveAt.
	/// </summary>
	internal ReferenceResolver(Area area, int offset) : this((TreeNode)area)
	{
		this.refMode = MatchOutcome.InsideText; //fixed cell
		this.offset = offset; //fixed row or fixed column
	}

	internal MatchOutcome GetRefMode()
	{
		MatchOutcome result = this.refMode;
		return result;
	}
	internal void SetRefMode(MatchOutcome value)
	{
		this.refMode = value;
	}

	internal int GetOffset()
	{
		int result = this.offset;
		return result;
	}
	internal void SetOffset(int value)
	{
		this.offset = value;
	}

	internal NodeCollection GetParent()
	{
		NodeCollection result = this.pnm;
		return result;
	}
	internal void SetParent(NodeCollection value)
	{
		this.pnm = value;
	}

	public TreeNode GetTarget()
	{
		TreeNode result = this.target;
		return result;
	}
	internal void SetTarget(TreeNode value)
	{
		this.target = value;
	}

	internal SyntaxQueryResult ResolveExpression(TreeNode node)
	{
		SyntaxQueryResult result;
		if(this.GetParent() != null)
			result = this.GetParent().__n06b31eb3e27fffe0927e86ba(node, this);
		else
			result = this.GetTarget().WrapInGroup(node, this);
		return result;
	}

	//get the cell enclosing all the elements from the specified collection
	internal SyntaxQueryResult ResolveAll(System.Collections.Generic.IEnumerable<TreeNode> nodes)
	{
		SyntaxQueryResult result;
		// An empty sequence gives a pair whose start and end are both this resolver.
		if(System.Linq.Enumerable.Count<TreeNode>(nodes) == 0)
		{
			result = new SyntaxQueryResult(this, this);
		}
		else
		{
			ReferenceResolver first = null;
			ReferenceResolver current = this;

			// Each node is resolved from the previous node's end, so the nodes chain in order; the
			// result keeps the first start and the last end.
			foreach(TreeNode item in nodes)
			{
				SyntaxQueryResult step = current.ResolveExpression(item);
				if(first == null)
					first = step.ujg();
				current = step.ujh();
			}

			result = new SyntaxQueryResult(first, current);
		}
		return result;
	}
	public ReferenceResolver RebaseResolution(SyntaxQueryResult source)
	{
		ReferenceResolver resolver;
		// When the documents differ, a CloneContext maps the source's document onto this one;
		// otherwise the source's own nodes are resolved directly.
		if(this.GetTarget().squ() != source.ujg().GetTarget().squ())
		{
			CloneContext context = new CloneContext(source.ujg().GetTarget().squ(), this.GetTarget().squ());
			resolver = this.RebaseWithShift(source, context);
		}
		else
			resolver = this.ResolveAll(source.ajuz()).ujh();
		return resolver;
	}

	public ReferenceResolver RebaseWithShift(SyntaxQueryResult source, CloneContext context)
	{
		// The context must map exactly from the source's document to this resolver's document.
		if(source.ujg().GetTarget().squ() != context.jym() || this.GetTarget().squ() != context.jyn())
			throw new System.ArgumentException(StringTable.GetString2(1267768533));
		System.Collections.Generic.IEnumerable<TreeNode> nodes = source.ujg(context);
		ReferenceResolver resolver = this.ResolveAll(nodes).ujh();
		return resolver;
	}


	internal ReferenceResolver CreateShifted()
	{
		ReferenceResolver copy;
		// A fixed-text copy keeps its area and offset; the others keep the mode and the parent or
		// target.
		if(this.GetRefMode() == MatchOutcome.InsideText) //relative fixed cell location
			copy = new ReferenceResolver((Area)this.GetTarget(), this.GetOffset());
		else if(this.GetParent() != null)
			copy = new ReferenceResolver(this.GetParent(), this.GetRefMode());
		else
			copy = new ReferenceResolver(this.GetTarget(), this.GetRefMode());
		return copy;
	}

	internal ViewSettings ResolveAddress()
	{
		TreeNode current = GetTarget();
		ViewSettings settings;
		// The loop repeats only when stepping into a child. A Comment with no children makes
		// current null, which falls through to default ViewSettings.
		while(true)
		{
			if(current is Area area)
				settings = area.GetFormatting().alcc();
			else if(current is FrameElement frame)
				settings = frame.GetFormatting().alcc();
			else if(current is ElementWrapper wrapper)
				settings = wrapper.GetFormatting().alcc();
			else if(current is Comment comment)
			{
				current = System.Linq.Enumerable.FirstOrDefault<ContainerNode2>(comment.aiot());
				continue;
			}
			else if(current is ShapeBase2 shape)
				settings = shape.GetFormatting().alcc();
			else if(current is ElementGroup group)
			{
				if(group.GetInlines().Count > 0)
				{
					if(GetRefMode() == MatchOutcome.Start) //left locator, starts from the first block
						current = System.Linq.Enumerable.FirstOrDefault<ContainerNode2>(group.GetInlines());
					else //right locator, begins from the end
						current = System.Linq.Enumerable.LastOrDefault<ContainerNode2>(group.GetInlines());
					continue;
				}
				else
				{
					settings = group.akfz().alcc();
				}
			}
			else
				settings = new ViewSettings();
			return settings;
		}
	}

	//get the location before/after the relative block
	internal static ReferenceResolver ResolveAt(ElementGroup group, int index)
	{
		ReferenceResolver resolver;
		// Index 0 is the group's start.
		if(index == 0)
			resolver = group.sqt().ujg();
		else
		{
			foreach(ContainerNode2 item in group.GetInlines())
			{
				if(item is Area area)
				{
					// Text areas consume characters: with areas of 3 and 2 characters, index 4
					// skips the first (4-3=1) and lands at offset 1 of the second.
					if(index < area.GetText().Length)
					{
						resolver = new ReferenceResolver(area, index);
						return resolver;
					}
                    index -= area.GetText().Length;
                    continue;
                }
                // When the count runs out at a non-text item, the position is that item's start.
                if(index <= 0)
				{
					resolver = item.sqt().ujg();
					return resolver;
				}
				// Anchor2 items and column-break frames each take one index unit.
				if(item is Anchor2 || item is FrameElement frame && frame.GetBreakKind() == BreakKind2.Column)
					index--; //minus the column that was counted earlier
			}
			// An index past the content gives the group's end.
			resolver = group.sqt().ujh();
		}
		return resolver;
	}
}
