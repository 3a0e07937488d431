using System.Drawing;
using C2 = Clipper2Lib;

/// <summary>
/// Cuts an open polyline (a stroked path) to the parts that lie inside a polygon. The work is
/// done by Clipper2, in fixed point at 1/10000 of a unit.
/// </summary>
internal static class HitTester
{
    /// <summary>
    /// The pieces of the polyline inside the polygon; false (and pieces untouched) where none
    /// lies inside.
    /// </summary>
    public static bool TryIntersect(PointF[] polyline, PointF[] polygon, ref PointF[][] pieces)
    {
        if (polygon.Length < 3 || polyline.Length < 2)
            return false;
        C2.Clipper64 clipper = new C2.Clipper64();
        clipper.AddOpenSubject(ToPath(polyline));
        clipper.AddClip(ToPath(polygon));
        C2.Paths64 closed = new C2.Paths64();
        C2.Paths64 open = new C2.Paths64();
        clipper.Execute(C2.ClipType.Intersection, C2.FillRule.NonZero, closed, open);
        if (open.Count == 0)
            return false;
        pieces = new PointF[open.Count][];
        for (int i = 0; i < open.Count; i++)
        {
            pieces[i] = new PointF[open[i].Count];
            for (int j = 0; j < open[i].Count; j++)
                pieces[i][j] = new PointF(open[i][j].X / 10000f, open[i][j].Y / 10000f);
        }
        return true;
    }

    private static C2.Path64 ToPath(PointF[] points)
    {
        C2.Path64 path = new C2.Path64(points.Length);
        foreach (PointF point in points)
            path.Add(new C2.Point64((long)(point.X * 10000f), (long)(point.Y * 10000f)));
        return path;
    }
}
