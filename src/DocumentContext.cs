/// <summary>
/// The placement of a shape inside a group shape: its position in the group's space and its size.
/// </summary>
internal sealed class DocumentContext : Anchor
{
    private Point3 position;

    public DocumentContext(Point3 position, Size2 size)
        : base(size)
    {
        this.position = position;
    }

    public Point3 kuc()
    {
        return position;
    }

    public void kuc(Point3 value)
    {
        position = value;
    }

    internal override Anchor __n663f3f928fc334fc64570fc8()
    {
        return new DocumentContext(position, GetSize());
    }
}
