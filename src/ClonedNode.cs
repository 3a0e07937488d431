/// <summary>
/// Container node whose Kind is Cloned and which holds the NodeTarget given at construction. Both
/// CreateCopy overloads ignore deep. The plain one shares the same target in the same document,
/// while the context one builds the copy in context.TargetDocument() with the target cloned through
/// the context. CloneTyped casts the plain copy back to ClonedNode, and IsTerminal is always false.
/// </summary>
internal sealed class ClonedNode : ContainerNode2
{
    private NodeTarget target;
    internal ClonedNode(DocumentModel document, NodeTarget target) : base(document)
    {
        this.target = target;
    }

    internal NodeTarget GetTarget()
    {
        NodeTarget result = target;
        return result;
    }

    public override ElementKind2 Kind
    {
        get
        {
            return ElementKind2.Cloned;
        }
    }

    protected override TreeNode CreateCopy(bool deep)
    {
        ClonedNode copy = new ClonedNode(GetDocument(), GetTarget());
        TreeNode node = copy;
        return node;
    }

    public ClonedNode CloneTyped(bool deep)
    {
        ClonedNode copy = (ClonedNode)CreateCopy(deep);
        return copy;
    }

    internal override bool IsTerminal
    {
        get
        {
            return false;
        }
    }

    internal override TreeNode CreateCopy(CloneContext context, bool deep)
    {
        ClonedNode copy = new ClonedNode(context.TargetDocument(), GetTarget().Clone(context));
        TreeNode node = copy;
        return node;
    }
}
