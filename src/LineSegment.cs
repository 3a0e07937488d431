/// <summary>
/// A straight line from the current point to an end point.
/// </summary>
internal sealed class LineSegment : Child
{
    private readonly Point3 end;

    internal LineSegment(Point3 end)
    {
        this.end = end;
    }

    public Point3 GetEnd()
    {
        return end;
    }

    public override ValueKind Kind()
    {
        return ValueKind.Line;
    }

    internal override Child Clone()
    {
        return new LineSegment(end);
    }
}
