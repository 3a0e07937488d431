using System;

/// <summary>
/// One border line: its style, colour, width and the space between the line and the content (both
/// in points). The default value, Empty, is no border (style None, width 0, no colour).
/// </summary>
internal struct Alignment4 : IEquatable<Alignment4>
{
    public static readonly Alignment4 Empty = default(Alignment4);

    private readonly DashStyle3 style;
    private readonly Color2 color;
    private readonly double width;
    private readonly double space;

    public Alignment4(DashStyle3 style, Color2 color, double width, double space)
    {
        this.style = style;
        this.color = color;
        this.width = width;
        this.space = space;
    }

    public DashStyle3 GetStyle()
    {
        return style;
    }

    public Color2 GetColor()
    {
        return color;
    }

    public double GetWidth()
    {
        return width;
    }

    public double GetSpace()
    {
        return space;
    }

    public static bool operator ==(Alignment4 left, Alignment4 right)
    {
        return left.Equals(right);
    }

    public static bool operator !=(Alignment4 left, Alignment4 right)
    {
        return !left.Equals(right);
    }

    public bool Equals(Alignment4 other)
    {
        return style == other.style && color.Equals(other.color) && width == other.width && space == other.space;
    }

    public override bool Equals(object obj)
    {
        return obj is Alignment4 && Equals((Alignment4)obj);
    }

    public override int GetHashCode()
    {
        return ((int)style * 397) ^ color.GetHashCode() ^ width.GetHashCode() ^ (space.GetHashCode() << 1);
    }
}
