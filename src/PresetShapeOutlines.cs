using System;

/// <summary>
/// The outlines of the preset shapes, in the unit square (the shape's size scales them), with the
/// presets' default adjustments. FillOrigin's kinds are the shape types of the binary format less
/// one (Kind0 the rectangle).
/// </summary>
internal static class PresetShapeOutlines
{
    private static readonly Size2 Unit = new Size2(1d, 1d);

    /// <summary>The control arm of a quarter circle as a cubic Bézier, for a radius of 1.</summary>
    private const double Arm = 0.5522847498d;

    /// <summary>
    /// Adds the outline of the preset kind to geometry; false for a kind without an outline here
    /// (nothing is drawn for it).
    /// </summary>
    internal static bool aavp(FillOrigin kind, GeometryCollection geometry)
    {
        switch (kind)
        {
            case FillOrigin.Kind0:
                Polygon(geometry, 0d, 0d, 1d, 0d, 1d, 1d, 0d, 1d);
                return true;
            case FillOrigin.Kind1:
                RoundRectangle(geometry, 1d / 6d);
                return true;
            case FillOrigin.Kind2:
                Ellipse(geometry);
                return true;
            case FillOrigin.Kind3:
                Polygon(geometry, 0.5d, 0d, 1d, 0.5d, 0.5d, 1d, 0d, 0.5d);
                return true;
            case FillOrigin.Kind4:
                Polygon(geometry, 0.5d, 0d, 1d, 1d, 0d, 1d);
                return true;
            case FillOrigin.Kind5:
                Polygon(geometry, 0d, 0d, 1d, 1d, 0d, 1d);
                return true;
            case FillOrigin.Kind6:
                Polygon(geometry, 0.25d, 0d, 1d, 0d, 0.75d, 1d, 0d, 1d);
                return true;
            case FillOrigin.Kind7:
                Polygon(geometry, 0d, 0d, 1d, 0d, 0.75d, 1d, 0.25d, 1d);
                return true;
            case FillOrigin.Kind8:
                Polygon(geometry, 0.25d, 0d, 0.75d, 0d, 1d, 0.5d, 0.75d, 1d, 0.25d, 1d, 0d, 0.5d);
                return true;
            case FillOrigin.Kind9:
            {
                double c = 0.2929d;
                Polygon(geometry, c, 0d, 1d - c, 0d, 1d, c, 1d, 1d - c, 1d - c, 1d, c, 1d, 0d, 1d - c, 0d, c);
                return true;
            }
            case FillOrigin.Kind10:
                Polygon(geometry, 0.25d, 0d, 0.75d, 0d, 0.75d, 0.25d, 1d, 0.25d, 1d, 0.75d, 0.75d, 0.75d, 0.75d, 1d, 0.25d, 1d, 0.25d, 0.75d, 0d, 0.75d, 0d, 0.25d, 0.25d, 0.25d);
                return true;
            case FillOrigin.Kind14:
                Polygon(geometry, 0d, 0d, 0.75d, 0d, 1d, 0.5d, 0.75d, 1d, 0d, 1d);
                return true;
            case FillOrigin.Kind19:
            case FillOrigin.Kind31:
            {
                PathSegmentList line = geometry.CreateElementWithVerticesAndFlag(Unit, new Point3[] { new Point3(0d, 0d), new Point3(1d, 1d) }, false);
                line.SetLineCap(ElementKind.None);
                return true;
            }
            case FillOrigin.Kind54:
                Polygon(geometry, 0d, 0d, 0.75d, 0d, 1d, 0.5d, 0.75d, 1d, 0d, 1d, 0.25d, 0.5d);
                return true;
            case FillOrigin.Kind55:
                RegularPolygon(geometry, 5);
                return true;
            case FillOrigin.Kind65:
                Polygon(geometry, 0d, 0.5d, 0.25d, 0d, 0.25d, 0.25d, 1d, 0.25d, 1d, 0.75d, 0.25d, 0.75d, 0.25d, 1d);
                return true;
            case FillOrigin.Kind66:
                Polygon(geometry, 0.25d, 0d, 0.75d, 0d, 0.75d, 0.75d, 1d, 0.75d, 0.5d, 1d, 0d, 0.75d, 0.25d, 0.75d);
                return true;
            case FillOrigin.Kind67:
                Polygon(geometry, 0.5d, 0d, 1d, 0.25d, 0.75d, 0.25d, 0.75d, 1d, 0.25d, 1d, 0.25d, 0.25d, 0d, 0.25d);
                return true;
            default:
                return false;
        }
    }

    /// <summary>A closed polygon through the points given as x, y pairs.</summary>
    private static void Polygon(GeometryCollection geometry, params double[] coordinates)
    {
        Point3[] points = new Point3[coordinates.Length / 2];
        for (int i = 0; i < points.Length; i++)
        {
            points[i] = new Point3(coordinates[2 * i], coordinates[2 * i + 1]);
        }
        geometry.CreateElementWithVerticesAndFlag(Unit, points, true);
    }

    /// <summary>A polygon of equal sides with a corner at the top.</summary>
    private static void RegularPolygon(GeometryCollection geometry, int corners)
    {
        double[] coordinates = new double[2 * corners];
        for (int i = 0; i < corners; i++)
        {
            double angle = -Math.PI / 2d + 2d * Math.PI * i / corners;
            coordinates[2 * i] = 0.5d + 0.5d * Math.Cos(angle);
            coordinates[2 * i + 1] = 0.5d + 0.5d * Math.Sin(angle);
        }
        Polygon(geometry, coordinates);
    }

    /// <summary>The ellipse in the unit square, as four quarter curves.</summary>
    private static void Ellipse(GeometryCollection geometry)
    {
        PathSegmentList path = geometry.CreateElement(Unit);
        double k = 0.5d * Arm;
        path.AddMove(new Point3(1d, 0.5d));
        path.AddCubic(new Point3(1d, 0.5d + k), new Point3(0.5d + k, 1d), new Point3(0.5d, 1d));
        path.AddCubic(new Point3(0.5d - k, 1d), new Point3(0d, 0.5d + k), new Point3(0d, 0.5d));
        path.AddCubic(new Point3(0d, 0.5d - k), new Point3(0.5d - k, 0d), new Point3(0.5d, 0d));
        path.AddCubic(new Point3(0.5d + k, 0d), new Point3(1d, 0.5d - k), new Point3(1d, 0.5d));
        path.CloseFigure();
    }

    /// <summary>The unit square with its corners rounded by radius (a fraction of the side).</summary>
    private static void RoundRectangle(GeometryCollection geometry, double radius)
    {
        PathSegmentList path = geometry.CreateElement(Unit);
        double r = radius;
        double k = r * (1d - Arm);
        path.AddMove(new Point3(r, 0d));
        path.AddLine(new Point3(1d - r, 0d));
        path.AddCubic(new Point3(1d - k, 0d), new Point3(1d, k), new Point3(1d, r));
        path.AddLine(new Point3(1d, 1d - r));
        path.AddCubic(new Point3(1d, 1d - k), new Point3(1d - k, 1d), new Point3(1d - r, 1d));
        path.AddLine(new Point3(r, 1d));
        path.AddCubic(new Point3(k, 1d), new Point3(0d, 1d - k), new Point3(0d, 1d - r));
        path.AddLine(new Point3(0d, r));
        path.AddCubic(new Point3(0d, k), new Point3(k, 0d), new Point3(r, 0d));
        path.CloseFigure();
    }
}
