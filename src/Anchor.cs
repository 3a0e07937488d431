/// <summary>
/// How a shape is placed: inline in the text (ImageSource), at a position inside a group
/// (DocumentContext), or floating on the page (ImageLayout). Each knows the shape's size.
/// </summary>
internal abstract class Anchor
{
    private Size2 size;

    protected Anchor(Size2 size)
    {
        this.size = size;
    }

    /// <summary>
    /// The size of the shape in points.
    /// </summary>
    public Size2 GetSize()
    {
        return size;
    }

    public void SetSize(Size2 value)
    {
        size = value;
    }

    /// <summary>
    /// A copy of the placement.
    /// </summary>
    internal abstract Anchor __n663f3f928fc334fc64570fc8();
}
