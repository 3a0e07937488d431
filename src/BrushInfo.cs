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
        if (this is GradientFill && owner != null)
        {
            // A colour fill turns into no fill: the holder gets a fill of no colour.
            BrushInfo none = new BrushInfo(owner);
            none.filled = false;
            owner.__n7680a2256923b6065e7e33d1(none);
            return;
        }
        filled = false;
    }

    /// <summary>
    /// A solid fill of the colour.
    /// </summary>
    public void hje(Color2 value)
    {
        filled = true;
        color = value;
        if (owner != null && !(this is GradientFill))
        {
            // The holder gets a colour fill (GradientFill) in place of this one.
            GradientFill solid = new GradientFill(owner);
            solid.hje(value);
            owner.__n7680a2256923b6065e7e33d1(solid);
        }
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
        if (this is GradientFill)
        {
            return this;
        }
        GradientFill solid = new GradientFill(owner);
        solid.hje(value);
        return solid;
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
