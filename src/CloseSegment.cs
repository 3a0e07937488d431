/// <summary>
/// Closes the figure: a line back to its first point.
/// </summary>
internal sealed class CloseSegment : Child
{
    public override ValueKind Kind()
    {
        return ValueKind.Close;
    }

    internal override Child Clone()
    {
        return new CloseSegment();
    }
}
