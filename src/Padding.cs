/// <summary>
/// Four distances around a box (left, top, right, bottom, in points), such as cell margins or
/// crop and wrap distances. A side may be unset; it reads as 0, and udj fills it from another
/// padding, which is how a format takes the sides it lacks from its style.
/// </summary>
internal struct Padding
{
    private double? left;
    private double? top;
    private double? right;
    private double? bottom;

    /// <summary>
    /// The same distance on all four sides.
    /// </summary>
    public Padding(double? all) : this(all, all, all, all)
    {
    }

    public Padding(double? left, double? top, double? right, double? bottom)
    {
        this.left = left;
        this.top = top;
        this.right = right;
        this.bottom = bottom;
    }

    public double Left
    {
        get { return left.GetValueOrDefault(); }
    }

    public double Top
    {
        get { return top.GetValueOrDefault(); }
    }

    public double GetRight()
    {
        return right.GetValueOrDefault();
    }

    public double GetBottom()
    {
        return bottom.GetValueOrDefault();
    }

    /// <summary>
    /// Fills each side that is unset here with that side of other; sides set here stay.
    /// </summary>
    internal void udj(Padding other)
    {
        left = left ?? other.left;
        top = top ?? other.top;
        right = right ?? other.right;
        bottom = bottom ?? other.bottom;
    }

    /// <summary>
    /// True while at least one side is unset.
    /// </summary>
    internal bool ajub()
    {
        return !left.HasValue || !top.HasValue || !right.HasValue || !bottom.HasValue;
    }
}
