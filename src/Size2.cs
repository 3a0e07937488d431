/*
 * Holds a width and a height as a mutable struct, equal only when both doubles match exactly.
 */
using System;

/// <summary>
/// A width and a height in points.
/// </summary>
internal struct Size2 : IEquatable<Size2>
{
    public Size2(double width, double height)
    {
        Width = width;
        Height = height;
    }

    public double Width { get; set; }

    public double Height { get; set; }

    public bool Equals(Size2 other)
    {
        return Width == other.Width && Height == other.Height;
    }

    public override bool Equals(object obj)
    {
        return obj is Size2 && Equals((Size2)obj);
    }

    public override int GetHashCode()
    {
        // Without the 397 factor, swapped sizes such as 3 by 4 and 4 by 3 would always hash alike.
        return Width.GetHashCode() ^ (Height.GetHashCode() * 397);
    }
}
