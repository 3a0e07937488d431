/// <summary>
/// A segment of a path (PathSegmentList): a move, a line, an arc, a Bézier curve or the closing
/// of the figure.
/// </summary>
internal abstract class Child
{
    public abstract ValueKind Kind();

    internal abstract Child Clone();
}
