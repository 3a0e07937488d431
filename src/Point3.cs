using System;

/// <summary>
/// A point in points (1/72 inch): the position of a floating shape, a path vertex, a corner of a
/// layout box.
/// </summary>
internal struct Point3 : IEquatable<Point3>
{
    private readonly double x;
    private readonly double y;

    public Point3(double x, double y)
    {
        this.x = x;
        this.y = y;
    }

    public double GetX()
    {
        return x;
    }

    public double GetY()
    {
        return y;
    }

    public static bool operator ==(Point3 left, Point3 right)
    {
        return left.Equals(right);
    }

    public static bool operator !=(Point3 left, Point3 right)
    {
        return !left.Equals(right);
    }

    public bool Equals(Point3 other)
    {
        return x == other.x && y == other.y;
    }

    public override bool Equals(object obj)
    {
        return obj is Point3 && Equals((Point3)obj);
    }

    public override int GetHashCode()
    {
        return x.GetHashCode() ^ (y.GetHashCode() * 397);
    }

    public override string ToString()
    {
        return x.ToString(System.Globalization.CultureInfo.InvariantCulture) + " " + y.ToString(System.Globalization.CultureInfo.InvariantCulture);
    }
}
