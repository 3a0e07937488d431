/// <summary>
/// The placement of a floating shape: where it is on the page, how text wraps around it, and the
/// order it is drawn in.
/// </summary>
internal sealed class ImageLayout : Anchor
{
    private readonly PositionMode horizontal;
    private readonly WrapStyle vertical;
    private Alignment2 wrapping;
    private Padding wrapDistance;
    private int zOrder;
    private bool allowOverlap;
    private bool layoutInCell;
    private bool hidden;

    public ImageLayout(PositionMode horizontal, WrapStyle vertical, Size2 size)
        : base(size)
    {
        this.horizontal = horizontal;
        this.vertical = vertical;
        wrapping = Alignment2.Square;
        wrapDistance = new Padding(0d);
        allowOverlap = true;
        layoutInCell = true;
    }

    public PositionMode GetHorizontalPosition()
    {
        return horizontal;
    }

    public WrapStyle GetVerticalPosition()
    {
        return vertical;
    }

    public Alignment2 GetWrapping()
    {
        return wrapping;
    }

    public void hsj(Alignment2 value)
    {
        wrapping = value;
    }

    /// <summary>
    /// The space kept between the shape and the text around it.
    /// </summary>
    public Padding GetWrapDistance()
    {
        return wrapDistance;
    }

    public void hsk(Padding value)
    {
        wrapDistance = value;
    }

    /// <summary>
    /// The order the shape is drawn in among the floating shapes (higher: on top).
    /// </summary>
    public int GetZOrder()
    {
        return zOrder;
    }

    public void hsj(int value)
    {
        zOrder = value;
    }

    /// <summary>
    /// True where other floating shapes may cover this one.
    /// </summary>
    public bool hsk()
    {
        return allowOverlap;
    }

    public void hsk(bool value)
    {
        allowOverlap = value;
    }

    /// <summary>
    /// True where a shape in a table cell is placed within its cell.
    /// </summary>
    public bool IsLayoutInCell()
    {
        return layoutInCell;
    }

    public void SetLayoutInCell(bool value)
    {
        layoutInCell = value;
    }

    public bool IsHidden()
    {
        return hidden;
    }

    public void hsl(bool value)
    {
        hidden = value;
    }

    internal override Anchor __n663f3f928fc334fc64570fc8()
    {
        ImageLayout copy = new ImageLayout(horizontal, vertical, GetSize());
        copy.wrapping = wrapping;
        copy.wrapDistance = wrapDistance;
        copy.zOrder = zOrder;
        copy.allowOverlap = allowOverlap;
        copy.layoutInCell = layoutInCell;
        copy.hidden = hidden;
        return copy;
    }
}
