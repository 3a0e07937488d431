/// <summary>
/// The vertical position of a floating shape: an offset in points, or an alignment, measured from
/// the anchor.
/// </summary>
internal sealed class WrapStyle
{
    private readonly LineRule rule;
    private readonly double offset;
    private readonly VerticalAnchor relativeTo;

    public WrapStyle(LineRule rule, VerticalAnchor relativeTo)
    {
        this.rule = rule;
        this.relativeTo = relativeTo;
    }

    public WrapStyle(double offset, UnitKind unit, VerticalAnchor relativeTo)
    {
        rule = LineRule.Absolute;
        this.offset = UnitConverter.adwy(offset, unit);
        this.relativeTo = relativeTo;
    }

    public LineRule afkh()
    {
        return rule;
    }

    /// <summary>
    /// The offset in points (for an Absolute position).
    /// </summary>
    public double amcu()
    {
        return offset;
    }

    public VerticalAnchor amct()
    {
        return relativeTo;
    }
}
