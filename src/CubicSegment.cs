/// <summary>
/// A cubic Bézier curve from the current point through two control points to an end point.
/// </summary>
internal sealed class CubicSegment : Child
{
    private readonly Point3 control1;
    private readonly Point3 control2;
    private readonly Point3 end;

    internal CubicSegment(Point3 control1, Point3 control2, Point3 end)
    {
        this.control1 = control1;
        this.control2 = control2;
        this.end = end;
    }

    public Point3 GetControl1()
    {
        return control1;
    }

    public Point3 GetControl2()
    {
        return control2;
    }

    public Point3 GetEnd()
    {
        return end;
    }

    public override ValueKind Kind()
    {
        return ValueKind.Cubic;
    }

    internal override Child Clone()
    {
        return new CubicSegment(control1, control2, end);
    }
}
