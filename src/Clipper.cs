using System;
using System.Collections.Generic;
using System.Drawing;
using C2 = Clipper2Lib;

/// <summary>
/// A point in fixed-point units, as the polygon clipper takes it.
/// </summary>
internal struct ScaledPoint
{
    public long X;
    public long Y;

    public ScaledPoint(long x, long y)
    {
        X = x;
        Y = y;
    }
}

/// <summary>Which operand of the clipper a path is.</summary>
internal enum FlattenMode
{
    Subject,
    Clip,
}

/// <summary>The operation that the clipper computes.</summary>
internal enum ClipMode
{
    Intersection,
    Union,
    Difference,
    Xor,
}

/// <summary>Which areas of a polygon count as inside.</summary>
internal enum FillRule
{
    EvenOdd,
    NonZero,
    Positive,
    Negative,
}

/// <summary>
/// Clips polygons against polygons (intersection, union, difference or exclusive or). The work
/// is done by Clipper2.
/// </summary>
internal sealed class Clipper
{
    private readonly C2.Clipper64 clipper = new C2.Clipper64();

    /// <summary>Removes every path added so far.</summary>
    public void __n0eeeb508002f4ede77608d2d()
    {
        clipper.Clear();
    }

    /// <summary>Adds a closed polygon as subject or as clip.</summary>
    public void aasb(List<ScaledPoint> path, FlattenMode mode)
    {
        C2.Path64 polygon = new C2.Path64(path.Count);
        foreach (ScaledPoint point in path) polygon.Add(new C2.Point64(point.X, point.Y));
        if (mode == FlattenMode.Subject)
        {
            clipper.AddSubject(polygon);
        }
        else
        {
            clipper.AddClip(polygon);
        }
    }

    /// <summary>
    /// Computes the operation; each resulting polygon goes into result with its holes. The
    /// subject's fill rule applies to both operands.
    /// </summary>
    public bool aezp(ClipMode mode, List<PrintTitlesData> result, FillRule subjectRule, FillRule clipRule)
    {
        C2.PolyTree64 tree = new C2.PolyTree64();
        bool done = clipper.Execute(ToClipType(mode), ToFillRule(subjectRule), tree);
        result.Clear();
        AddOuters(tree, result);
        return done;
    }

    public bool aezp(ClipMode mode, List<PrintTitlesData> result)
    {
        return aezp(mode, result, FillRule.EvenOdd, FillRule.EvenOdd);
    }

    /// <summary>Computes the operation; each resulting ring, outer or hole, goes into result.</summary>
    public bool aezp(ClipMode mode, List<List<ScaledPoint>> result)
    {
        C2.Paths64 paths = new C2.Paths64();
        bool done = clipper.Execute(ToClipType(mode), C2.FillRule.EvenOdd, paths);
        result.Clear();
        foreach (C2.Path64 path in paths) result.Add(ToPoints(path));
        return done;
    }

    private static void AddOuters(C2.PolyPath64 parent, List<PrintTitlesData> result)
    {
        for (int i = 0; i < parent.Count; i++)
        {
            C2.PolyPath64 outer = (C2.PolyPath64)parent[i];
            PrintTitlesData polygon = new PrintTitlesData();
            polygon.rows = ToPoints(outer.Polygon);
            polygon.holes = new List<List<ScaledPoint>>();
            for (int j = 0; j < outer.Count; j++)
            {
                C2.PolyPath64 hole = (C2.PolyPath64)outer[j];
                polygon.holes.Add(ToPoints(hole.Polygon));
                AddOuters(hole, result);
            }
            result.Add(polygon);
        }
    }

    private static List<ScaledPoint> ToPoints(C2.Path64 path)
    {
        List<ScaledPoint> points = new List<ScaledPoint>(path.Count);
        foreach (C2.Point64 point in path) points.Add(new ScaledPoint(point.X, point.Y));
        return points;
    }

    private static C2.ClipType ToClipType(ClipMode mode)
    {
        switch (mode)
        {
            case ClipMode.Union: return C2.ClipType.Union;
            case ClipMode.Difference: return C2.ClipType.Difference;
            case ClipMode.Xor: return C2.ClipType.Xor;
            default: return C2.ClipType.Intersection;
        }
    }

    private static C2.FillRule ToFillRule(FillRule rule)
    {
        switch (rule)
        {
            case FillRule.NonZero: return C2.FillRule.NonZero;
            case FillRule.Positive: return C2.FillRule.Positive;
            case FillRule.Negative: return C2.FillRule.Negative;
            default: return C2.FillRule.EvenOdd;
        }
    }
}

/// <summary>
/// Joins a polygon's holes to its outer ring, so that one point array fills it with the
/// even-odd rule: after the outer ring each hole is walked and the path returns to the start.
/// </summary>
internal static class PolygonBuilder
{
    public static PointF[] MergeHoles(PointF[] outer, PointF[][] holes)
    {
        List<PointF> points = new List<PointF>(outer);
        foreach (PointF[] hole in holes)
        {
            if (hole.Length == 0) continue;
            points.AddRange(hole);
            points.Add(hole[0]);
            points.Add(outer[0]);
        }
        return points.ToArray();
    }
}
