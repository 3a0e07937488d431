using System;
using System.Collections.Generic;

/// <summary>
/// Geometry of shape outlines: flattening paths to polylines, arcs to Bézier curves, bounding
/// boxes, and the arrowheads at a line's ends.
/// </summary>
internal static partial class ImageScaler
{
    /// <summary>Straight pieces each curve is flattened into.</summary>
    private const int CurveSteps = 16;

    /// <summary>
    /// The path as one polyline in its own (context) units: curves and arcs are flattened, and a
    /// path that does not start with a move starts at the origin.
    /// </summary>
    internal static Point3[] Flatten(PathSegmentList path)
    {
        List<Point3> points = new List<Point3>();
        Point3 current = new Point3(0d, 0d);
        Point3 start = current;
        foreach (Child segment in path)
        {
            switch (segment.Kind())
            {
                case ValueKind.Move:
                    current = ((FormulaWrapper)segment).GetFormula();
                    start = current;
                    points.Add(current);
                    break;
                case ValueKind.Line:
                    if (points.Count == 0)
                    {
                        points.Add(current);
                    }
                    current = ((LineSegment)segment).GetEnd();
                    points.Add(current);
                    break;
                case ValueKind.Quadratic:
                {
                    QuadSegment quad = (QuadSegment)segment;
                    if (points.Count == 0)
                    {
                        points.Add(current);
                    }
                    Point3 control = quad.GetControl();
                    Point3 end = quad.GetEnd();
                    for (int i = 1; i <= CurveSteps; i++)
                    {
                        double t = (double)i / CurveSteps;
                        double u = 1d - t;
                        points.Add(new Point3(u * u * current.GetX() + 2d * u * t * control.GetX() + t * t * end.GetX(), u * u * current.GetY() + 2d * u * t * control.GetY() + t * t * end.GetY()));
                    }
                    current = end;
                    break;
                }
                case ValueKind.Cubic:
                {
                    CubicSegment cubic = (CubicSegment)segment;
                    if (points.Count == 0)
                    {
                        points.Add(current);
                    }
                    current = AddCubic(points, current, cubic.GetControl1(), cubic.GetControl2(), cubic.GetEnd());
                    break;
                }
                case ValueKind.Arc:
                {
                    Thickness arc = (Thickness)segment;
                    Point3[] curve = ArcToBeziers(new Point3(0d, 0d), new Size2(arc.GetLeft(), arc.GetTop()), arc.GetRight(), arc.GetBottom());
                    if (curve.Length == 0)
                    {
                        break;
                    }
                    // The arc starts at the current point.
                    double dx = current.GetX() - curve[0].GetX();
                    double dy = current.GetY() - curve[0].GetY();
                    if (points.Count == 0)
                    {
                        points.Add(current);
                    }
                    for (int i = 1; i + 2 < curve.Length; i += 3)
                    {
                        current = AddCubic(points, current, Move(curve[i], dx, dy), Move(curve[i + 1], dx, dy), Move(curve[i + 2], dx, dy));
                    }
                    break;
                }
                case ValueKind.Close:
                    if (points.Count > 0)
                    {
                        points.Add(start);
                    }
                    current = start;
                    break;
            }
        }
        return points.ToArray();
    }

    private static Point3 Move(Point3 point, double dx, double dy)
    {
        return new Point3(point.GetX() + dx, point.GetY() + dy);
    }

    private static Point3 AddCubic(List<Point3> points, Point3 from, Point3 control1, Point3 control2, Point3 end)
    {
        for (int i = 1; i <= CurveSteps; i++)
        {
            double t = (double)i / CurveSteps;
            double u = 1d - t;
            double a = u * u * u, b = 3d * u * u * t, c = 3d * u * t * t, d = t * t * t;
            points.Add(new Point3(a * from.GetX() + b * control1.GetX() + c * control2.GetX() + d * end.GetX(), a * from.GetY() + b * control1.GetY() + c * control2.GetY() + d * end.GetY()));
        }
        return end;
    }

    /// <summary>
    /// The smallest rectangle holding the points, grown by margin on each side; an empty rectangle
    /// for no points.
    /// </summary>
    internal static LayoutRect GetBounds(Point3[] points, double margin)
    {
        if (points.Length == 0)
        {
            return new LayoutRect(0d, 0d, 0d, 0d);
        }
        double left = double.MaxValue, top = double.MaxValue, right = double.MinValue, bottom = double.MinValue;
        foreach (Point3 point in points)
        {
            left = Math.Min(left, point.GetX());
            top = Math.Min(top, point.GetY());
            right = Math.Max(right, point.GetX());
            bottom = Math.Max(bottom, point.GetY());
        }
        return new LayoutRect(left - margin, top - margin, right - left + 2d * margin, bottom - top + 2d * margin);
    }

    /// <summary>
    /// The elliptic arc around center with the radii, from startAngle over sweepAngle (degrees,
    /// clockwise as y grows downwards), as a start point followed by three points (two controls and
    /// an end) for each cubic Bézier piece of at most a quarter turn.
    /// </summary>
    internal static Point3[] ArcToBeziers(Point3 center, Size2 radii, double startAngle, double sweepAngle)
    {
        if (sweepAngle == 0d)
        {
            return new Point3[0];
        }
        int pieces = (int)Math.Ceiling(Math.Abs(sweepAngle) / 90d);
        double step = sweepAngle / pieces * Math.PI / 180d;
        double angle = startAngle * Math.PI / 180d;
        // The length of the control arms for a piece of the given angle.
        double arm = 4d / 3d * Math.Tan(step / 4d);
        Point3[] result = new Point3[1 + 3 * pieces];
        result[0] = OnEllipse(center, radii, angle);
        for (int i = 0; i < pieces; i++)
        {
            double next = angle + step;
            double cos0 = Math.Cos(angle), sin0 = Math.Sin(angle), cos1 = Math.Cos(next), sin1 = Math.Sin(next);
            result[1 + 3 * i] = new Point3(center.GetX() + radii.Width * (cos0 - arm * sin0), center.GetY() + radii.Height * (sin0 + arm * cos0));
            result[2 + 3 * i] = new Point3(center.GetX() + radii.Width * (cos1 + arm * sin1), center.GetY() + radii.Height * (sin1 - arm * cos1));
            result[3 + 3 * i] = OnEllipse(center, radii, next);
            angle = next;
        }
        return result;
    }

    private static Point3 OnEllipse(Point3 center, Size2 radii, double angle)
    {
        return new Point3(center.GetX() + radii.Width * Math.Cos(angle), center.GetY() + radii.Height * Math.Sin(angle));
    }

    /// <summary>
    /// The arrowhead at one end of a line (the start where start is true), drawn with its tip at the
    /// origin pointing along minus x, in points: a triangle as long and as wide as the line's width
    /// times the size the outline gives (2, 3 or 5 for small, medium and large). inset is the
    /// arrow's length, by which the line is shortened so that it ends at the arrow's base.
    /// </summary>
    internal static PathSegmentList CreateArrowHead(bool start, BorderStyle outline, out double inset)
    {
        double width = Math.Max(outline.Width, 0.75d);
        double length = width * ArrowFactor(start ? outline.GetStartCap() : outline.GetEndCap());
        double half = width * ArrowFactor(start ? outline.GetStartOffset() : outline.GetEndOffset()) / 2d;
        inset = length;
        return new PathSegmentList(new Size2(1d, 1d), new Point3[] { new Point3(0d, 0d), new Point3(length, -half), new Point3(length, half) }, true);
    }

    private static double ArrowFactor(Scale size)
    {
        switch (size)
        {
            case Scale.None:
            case Scale.Normal:
                return 2d;
            case Scale.Full:
                return 5d;
            default:
                return 3d;
        }
    }

    /// <summary>
    /// Places an arrowhead drawn by CreateArrowHead at the polyline's first point, pointing away
    /// from the line.
    /// </summary>
    internal static Matrix2D GetStartArrowTransform(Point3[] points, double inset)
    {
        return ArrowTransform(points[0], points.Length > 1 ? points[1] : points[0]);
    }

    /// <summary>
    /// Places an arrowhead at the polyline's last point, pointing away from the line.
    /// </summary>
    internal static Matrix2D GetEndArrowTransform(Point3[] points, double inset)
    {
        return ArrowTransform(points[points.Length - 1], points.Length > 1 ? points[points.Length - 2] : points[points.Length - 1]);
    }

    private static Matrix2D ArrowTransform(Point3 tip, Point3 toward)
    {
        double angle = Math.Atan2(toward.GetY() - tip.GetY(), toward.GetX() - tip.GetX());
        return new Matrix2D(Math.Cos(angle), Math.Sin(angle), -Math.Sin(angle), Math.Cos(angle), tip.GetX(), tip.GetY());
    }

    /// <summary>
    /// The polyline without its first length units; empty where it is not longer than that.
    /// </summary>
    internal static Point3[] TrimStart(Point3[] points, double length)
    {
        for (int i = 1; i < points.Length; i++)
        {
            double piece = Distance(points[i - 1], points[i]);
            if (piece > length)
            {
                List<Point3> rest = new List<Point3>();
                double t = length / piece;
                rest.Add(new Point3(points[i - 1].GetX() + (points[i].GetX() - points[i - 1].GetX()) * t, points[i - 1].GetY() + (points[i].GetY() - points[i - 1].GetY()) * t));
                for (int j = i; j < points.Length; j++)
                {
                    rest.Add(points[j]);
                }
                return rest.ToArray();
            }
            length -= piece;
        }
        return new Point3[0];
    }

    /// <summary>
    /// The polyline without its last length units; empty where it is not longer than that.
    /// </summary>
    internal static Point3[] TrimEnd(Point3[] points, double length)
    {
        Point3[] reversed = (Point3[])points.Clone();
        Array.Reverse(reversed);
        Point3[] trimmed = TrimStart(reversed, length);
        Array.Reverse(trimmed);
        return trimmed;
    }

    private static double Distance(Point3 a, Point3 b)
    {
        double dx = b.GetX() - a.GetX();
        double dy = b.GetY() - a.GetY();
        return Math.Sqrt(dx * dx + dy * dy);
    }
}
