/// <summary>
/// A quadratic Bézier curve from the current point through a control point to an end point.
/// </summary>
internal sealed class QuadSegment : Child
{
    private readonly Point3 control;
    private readonly Point3 end;

    internal QuadSegment(Point3 control, Point3 end)
    {
        this.control = control;
        this.end = end;
    }

    public Point3 GetControl()
    {
        return control;
    }

    public Point3 GetEnd()
    {
        return end;
    }

    public override ValueKind Kind()
    {
        return ValueKind.Quadratic;
    }

    internal override Child Clone()
    {
        return new QuadSegment(control, end);
    }
}
