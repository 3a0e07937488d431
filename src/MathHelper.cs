using System;

/// <summary>
/// Rounding of layout measures to the steps a document keeps them in (twentieths of a point for
/// lengths, halves for font sizes), carrying what the rounding left over.
/// </summary>
internal static class MathHelper
{
    /// <summary>The value rounded to whole points.</summary>
    public static int tvo(double value)
    {
        return (int)Math.Round(value, MidpointRounding.AwayFromZero);
    }

    /// <summary>The value rounded to a multiple of 1/steps.</summary>
    public static double tvo(int steps, double value)
    {
        return Math.Round(value * steps, MidpointRounding.AwayFromZero) / steps;
    }

    /// <summary>
    /// The value plus the remainder carried so far, rounded to a multiple of 1/steps; the part
    /// the rounding dropped goes back into remainder for the next value.
    /// </summary>
    public static double tvo(int steps, double value, ref double remainder)
    {
        double total = value + remainder;
        double rounded = tvo(steps, total);
        remainder = total - rounded;
        return rounded;
    }

    /// <summary>A font size from a scaled size: rounded to half points.</summary>
    public static double Round(double value)
    {
        return tvo(2, value);
    }
}

/// <summary>
/// A point or direction in homogeneous form (x, y, w) as the text geometry is computed in.
/// </summary>
internal sealed class HomogeneousVector
{
    private readonly float[] values;

    public HomogeneousVector(float x, float y, float w)
    {
        values = new float[] { x, y, w };
    }

    public float this[int index]
    {
        get { return values[index]; }
    }

    public HomogeneousVector Subtract(HomogeneousVector other)
    {
        return new HomogeneousVector(values[0] - other.values[0], values[1] - other.values[1], values[2] - other.values[2]);
    }

    /// <summary>The direction with length 1 (x and y; w is kept).</summary>
    public HomogeneousVector Normalize()
    {
        float length = (float)Math.Sqrt(values[0] * values[0] + values[1] * values[1]);
        return length == 0f ? this : new HomogeneousVector(values[0] / length, values[1] / length, values[2]);
    }

    public HomogeneousVector Cross(HomogeneousVector other)
    {
        float[] a = values, b = other.values;
        return new HomogeneousVector(a[1] * b[2] - a[2] * b[1], a[2] * b[0] - a[0] * b[2], a[0] * b[1] - a[1] * b[0]);
    }

    /// <summary>The dot product over x and y.</summary>
    public float DotProduct(HomogeneousVector other)
    {
        return values[0] * other.values[0] + values[1] * other.values[1];
    }
}

/// <summary>The two ends of a line of a glyph (its baseline, or a line above or below it).</summary>
internal sealed class VectorPair
{
    private readonly HomogeneousVector first;
    private readonly HomogeneousVector second;

    public VectorPair(HomogeneousVector first, HomogeneousVector second)
    {
        this.first = first;
        this.second = second;
    }

    public HomogeneousVector First()
    {
        return first;
    }

    public HomogeneousVector Second()
    {
        return second;
    }
}

/// <summary>
/// Unicode code points: surrogate pairs and the classes a line breaker asks about.
/// </summary>
internal static class CodePointConverter
{
    public static char[] ToChars(int codePoint)
    {
        return char.ConvertFromUtf32(codePoint).ToCharArray();
    }

    public static int ToCodePoint(char high, char low)
    {
        return char.ConvertToUtf32(high, low);
    }

    public static bool IsMandatoryBreak(int codePoint)
    {
        return codePoint == 0x0A || codePoint == 0x0B || codePoint == 0x0C || codePoint == 0x0D || codePoint == 0x85 || codePoint == 0x2028 || codePoint == 0x2029;
    }

    public static bool IsSpace(int codePoint)
    {
        return codePoint == 0x20 || codePoint == 0x1680 || (codePoint >= 0x2000 && codePoint <= 0x2006) || (codePoint >= 0x2008 && codePoint <= 0x200A) || codePoint == 0x205F || codePoint == 0x3000;
    }

    public static bool IsZeroWidthSpace(int codePoint)
    {
        return codePoint == 0x200B;
    }

    public static bool IsTab(int codePoint)
    {
        return codePoint == 0x09;
    }

    /// <summary>The hyphen-minus and the hyphens after which a line may break.</summary>
    public static bool IsHyphen(int codePoint)
    {
        return codePoint == 0x2D || codePoint == 0x2010 || codePoint == 0x2012 || codePoint == 0x2013;
    }

    /// <summary>Any hyphen or dash character, including the soft and the non-breaking hyphen.</summary>
    public static bool IsHyphenCharacter(int codePoint)
    {
        return IsHyphen(codePoint) || codePoint == 0xAD || codePoint == 0x2011 || codePoint == 0x2014 || codePoint == 0x2E3A || codePoint == 0x2E3B;
    }

    /// <summary>Characters after which a line may break (dashes, soft hyphen, slash, CJK punctuation).</summary>
    public static bool IsBreakAfter(int codePoint)
    {
        return codePoint == 0xAD || codePoint == 0x2014 || codePoint == 0x2F || codePoint == 0x3001 || codePoint == 0x3002 || codePoint == 0xFF0C || codePoint == 0xFF0E;
    }

    /// <summary>Opening brackets and quotes of CJK text, before which a line may break.</summary>
    public static bool IsCjkOpening(int codePoint)
    {
        return codePoint == 0x3008 || codePoint == 0x300A || codePoint == 0x300C || codePoint == 0x300E || codePoint == 0x3010 || codePoint == 0x3014 || codePoint == 0x3016 || codePoint == 0x3018 || codePoint == 0x301A || codePoint == 0xFF08 || codePoint == 0xFF3B || codePoint == 0xFF5B;
    }

    /// <summary>Closing brackets, quotes and stops of CJK text, after which a line may break.</summary>
    public static bool IsCjkClosing(int codePoint)
    {
        return codePoint == 0x3009 || codePoint == 0x300B || codePoint == 0x300D || codePoint == 0x300F || codePoint == 0x3011 || codePoint == 0x3015 || codePoint == 0x3017 || codePoint == 0x3019 || codePoint == 0x301B || codePoint == 0xFF09 || codePoint == 0xFF3D || codePoint == 0xFF5D || codePoint == 0x3001 || codePoint == 0x3002;
    }

    /// <summary>Ideographs, kana and Hangul, between any two of which a line may break.</summary>
    public static bool IsIdeographic(int codePoint)
    {
        return (codePoint >= 0x2E80 && codePoint <= 0x2FFF) || (codePoint >= 0x3040 && codePoint <= 0x30FF) || (codePoint >= 0x3400 && codePoint <= 0x4DBF)
            || (codePoint >= 0x4E00 && codePoint <= 0x9FFF) || (codePoint >= 0xAC00 && codePoint <= 0xD7AF) || (codePoint >= 0xF900 && codePoint <= 0xFAFF)
            || (codePoint >= 0x20000 && codePoint <= 0x2FA1F);
    }
}

/// <summary>How the layout treats the pictures of a page.</summary>
internal enum RasterMode
{
    /// <summary>Pictures stay pictures.</summary>
    Off,
    /// <summary>The pictures of the page are drawn into one bitmap and handed to the picture handler.</summary>
    Combined,
    /// <summary>A picture covering most of the page (a scan) is handed to the picture handler.</summary>
    FullPage,
}

/// <summary>
/// A picture handed to the picture handler (say, for text recognition): the picture, and what
/// the handler hands back (a PDF page's bytes to lay out in its place), or Cancel.
/// </summary>
internal sealed class PictureEventArgs : EventArgs
{
    private readonly PictureData picture;
    private byte[] data;

    public PictureEventArgs(PictureData picture)
    {
        this.picture = picture;
    }

    public PictureData GetPicture()
    {
        return picture;
    }

    public bool Cancel { get; set; }

    public byte[] GetData()
    {
        return data;
    }

    public void SetData(byte[] value)
    {
        data = value;
    }
}
