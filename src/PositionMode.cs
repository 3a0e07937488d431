/// <summary>
/// The horizontal position of a floating shape: an offset in points, or an alignment, measured
/// from the anchor.
/// </summary>
internal sealed class PositionMode
{
    private readonly LengthRule rule;
    private readonly double offset;
    private readonly HorizontalAnchor relativeTo;

    public PositionMode(LengthRule rule, HorizontalAnchor relativeTo)
    {
        this.rule = rule;
        this.relativeTo = relativeTo;
    }

    public PositionMode(double offset, UnitKind unit, HorizontalAnchor relativeTo)
    {
        rule = LengthRule.Absolute;
        this.offset = UnitConverter.adwy(offset, unit);
        this.relativeTo = relativeTo;
    }

    public LengthRule kkn()
    {
        return rule;
    }

    /// <summary>
    /// The offset in points (for an Absolute position).
    /// </summary>
    public double aiaj()
    {
        return offset;
    }

    public HorizontalAnchor aiai()
    {
        return relativeTo;
    }
}
