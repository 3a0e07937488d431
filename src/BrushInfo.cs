/// <summary>
/// The fill of a shape or of an outline: none, or a solid colour.
/// </summary>
internal class BrushInfo
{
    private readonly Shape owner;
    private bool filled;
    private Color2 color;

    public BrushInfo()
        : this(null)
    {
    }

    internal BrushInfo(Shape owner)
    {
        this.owner = owner;
        filled = true;
        color = Color2.Black;
    }

    /// <summary>
    /// The holder of the fill, or null.
    /// </summary>
    internal Shape GetOwner()
    {
        return owner;
    }

    /// <summary>
    /// No fill.
    /// </summary>
    public void hje()
    {
        filled = false;
    }

    /// <summary>
    /// A solid fill of the colour.
    /// </summary>
    public void hje(Color2 value)
    {
        filled = true;
        color = value;
    }

    /// <summary>
    /// True where nothing is filled.
    /// </summary>
    public bool IsNone()
    {
        return !filled;
    }

    public Color2 GetColor()
    {
        return color;
    }

    /// <summary>
    /// This fill with the colour, for a caller that draws with it at once.
    /// </summary>
    public BrushInfo WithColor(Color2 value)
    {
        hje(value);
        return this;
    }

    /// <summary>
    /// A copy of the fill for another holder.
    /// </summary>
    internal virtual BrushInfo __n0d6518fb510ff3b012c20d58(Shape newOwner)
    {
        BrushInfo copy = new BrushInfo(newOwner);
        copy.filled = filled;
        copy.color = color;
        return copy;
    }
}
