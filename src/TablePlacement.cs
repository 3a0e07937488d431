/// <summary>
/// Where a floating table is placed (TableElement2.altp): whether it floats, its horizontal and
/// vertical position, and the distance text keeps from it. A table that does not float is laid out
/// in the text flow.
/// </summary>
internal sealed class TablePlacement
{
    private bool floating;
    private PositionMode horizontal;
    private WrapStyle vertical;
    private Padding distance;

    public TablePlacement()
    {
        horizontal = new PositionMode(LengthRule.Left, HorizontalAnchor.Column);
        vertical = new WrapStyle(LineRule.Top, VerticalAnchor.Paragraph);
        distance = new Padding(0d, 0d, 0d, 0d);
    }

    /// <summary>True where the table floats.</summary>
    public bool akws()
    {
        return floating;
    }

    public void akws(bool value)
    {
        floating = value;
    }

    /// <summary>The horizontal position.</summary>
    public PositionMode akwq()
    {
        return horizontal;
    }

    public void akwq(PositionMode value)
    {
        horizontal = value;
    }

    /// <summary>The vertical position.</summary>
    public WrapStyle akwr()
    {
        return vertical;
    }

    public void akwr(WrapStyle value)
    {
        vertical = value;
    }

    /// <summary>The distances text keeps from the table.</summary>
    public Padding GetDistance()
    {
        return distance;
    }

    public void SetDistance(Padding value)
    {
        distance = value;
    }
}
