using System.Collections.Generic;

/// <summary>
/// A group shape: shapes placed in the group's own space (its child size), scaled together with
/// the group.
/// </summary>
internal sealed class ShapeGroup : ShapeBase2, IChildContainer
{
    private readonly ElementList shapes;
    private Size2 childSize;

    public ShapeGroup(DocumentModel document, Anchor layout)
        : base(document, layout)
    {
        shapes = new ElementList(this);
        childSize = layout.GetSize();
        aigk().hje();
    }

    public override ElementKind2 GetKind()
    {
        return ElementKind2.ShapeGroup;
    }

    /// <summary>
    /// The shapes of the group (each placed by a DocumentContext).
    /// </summary>
    public ElementList GetShapes()
    {
        return shapes;
    }

    /// <summary>
    /// The size of the group's own space, in which its shapes are placed.
    /// </summary>
    public Size2 GetChildSize()
    {
        return childSize;
    }

    public void SetChildSize(Size2 value)
    {
        childSize = value;
    }

    IEnumerable<NodeCollection> IChildContainer.GetChildCollections()
    {
        return new NodeCollection[] { shapes };
    }

    protected override TreeNode CloneCore(bool deep)
    {
        ShapeGroup copy = new ShapeGroup(squ(), GetLayout().__n663f3f928fc334fc64570fc8());
        copy.CopyFrom(this);
        copy.childSize = childSize;
        if (deep)
        {
            foreach (ShapeBase2 shape in shapes)
                copy.shapes.Add((ShapeBase2)shape.Clone(true));
        }
        return copy;
    }

    internal override TreeNode __ne5aa651c5b7af1a1f44d3cd4(CloneContext context, bool deep)
    {
        ShapeGroup copy = new ShapeGroup(context.jyn(), GetLayout().__n663f3f928fc334fc64570fc8());
        copy.CopyFromShifted(this, context);
        copy.childSize = childSize;
        if (deep)
        {
            foreach (ShapeBase2 shape in shapes)
                copy.shapes.Add((ShapeBase2)shape.__ne5aa651c5b7af1a1f44d3cd4(context, true));
        }
        return copy;
    }

    /// <summary>
    /// Draws the shapes of the group, each placed in the group's space scaled to the size.
    /// </summary>
    internal override void Render(Canvas canvas, PaintArgs args, Size2 size, Matrix2D transform)
    {
        transform = transform.Clone();
        if (aigg())
        {
            canvas.Emit(this);
        }
        lta(transform, size, true, true);
        foreach (ShapeBase2 shape in shapes)
        {
            shape.Render(canvas, args, size, transform);
        }
        if (aigg())
        {
            canvas.Emit(new LayoutRect(0d, 0d, size.Width, size.Height), transform);
        }
    }
}
