/// <summary>
/// An area blocks flow in: a text column of a section on a page, a header or footer, or the
/// text of a shape. Its bounds are the area (the height is the room there is); the blocks are
/// laid out in its coordinates.
/// </summary>
internal class Group : ContainerNodeBase
{
    private readonly NodeCollection blocks;

    public Group(ContainerNodeBase container, NodeCollection blocks) : base(container)
    {
        this.blocks = blocks;
    }

    /// <summary>The blocks that flow in this area.</summary>
    public NodeCollection GetBlocks()
    {
        return blocks;
    }

    public override TreeNode Source()
    {
        TreeNode owner = blocks.GetOwner();
        return owner ?? base.Source();
    }

    public override ArrangeResult Arrange(ArrangeContext context)
    {
        return BlockFlow.Arrange(this, blocks, context);
    }

    public override void Paint(Canvas canvas, PaintArgs args, Matrix2D transform)
    {
        Matrix2D matrix = transform.Clone();
        matrix.Translate(GetBounds().Left, GetBounds().Top);
        base.Paint(canvas, args, matrix);
    }
}
