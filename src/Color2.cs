using System;

/// <summary>
/// A colour of the document model: 32-bit ARGB, or one of two special states. Empty (the
/// default value) means no colour is set, so the value is inherited; Auto means the automatic
/// colour, which the writers and the layout draw as black.
/// </summary>
internal struct Color2 : IEquatable<Color2>
{
    private const byte KindArgb = 1;
    private const byte KindAuto = 2;

    public static readonly Color2 Empty = default(Color2);
    public static readonly Color2 Auto = new Color2(-16777216, KindAuto);
    public static readonly Color2 Black = new Color2(-16777216);
    public static readonly Color2 White = new Color2(-1);

    private readonly int argb;
    private readonly byte kind;

    /// <summary>
    /// A colour from its packed ARGB value; -16777216 (0xFF000000) is opaque black.
    /// </summary>
    public Color2(int argb) : this(argb, KindArgb)
    {
    }

    /// <summary>
    /// An opaque colour from its red, green and blue channels (0..255).
    /// </summary>
    public Color2(int red, int green, int blue) : this(255, red, green, blue)
    {
    }

    public Color2(int alpha, int red, int green, int blue)
        : this((alpha & 255) << 24 | (red & 255) << 16 | (green & 255) << 8 | (blue & 255), KindArgb)
    {
    }

    private Color2(int argb, byte kind)
    {
        this.argb = argb;
        this.kind = kind;
    }

    public bool IsEmpty()
    {
        return kind == 0;
    }

    public bool IsAuto()
    {
        return kind == KindAuto;
    }

    /// <summary>
    /// A set colour that shows nothing (alpha 0).
    /// </summary>
    public bool IsTransparent()
    {
        return !IsEmpty() && !IsAuto() && GetAlpha() == 0;
    }

    public int GetAlpha()
    {
        return (argb >> 24) & 255;
    }

    public int GetRed()
    {
        return (argb >> 16) & 255;
    }

    public int GetGreen()
    {
        return (argb >> 8) & 255;
    }

    public int GetBlue()
    {
        return argb & 255;
    }

    public static bool operator ==(Color2 left, Color2 right)
    {
        return left.Equals(right);
    }

    public static bool operator !=(Color2 left, Color2 right)
    {
        return !left.Equals(right);
    }

    public bool Equals(Color2 other)
    {
        return kind == other.kind && argb == other.argb;
    }

    public override bool Equals(object obj)
    {
        return obj is Color2 && Equals((Color2)obj);
    }

    public override int GetHashCode()
    {
        return argb ^ (kind << 28);
    }
}
