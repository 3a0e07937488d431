using System;
using System.Drawing;

/// <summary>
/// A PDF colour space: how many components a colour has, their default decode ranges, and the
/// RGB colour of a set of component values.
/// </summary>
internal abstract class ColorSpace2
{
    /// <summary>The number of components.</summary>
    public abstract int zuf();

    /// <summary>The colour of component values that lie in the decode ranges.</summary>
    public abstract Color __n74b89686aa75220d497e28b3(float[] components);

    /// <summary>The default decode range of each component.</summary>
    public virtual float[,] akxy()
    {
        float[,] decode = new float[zuf(), 2];
        for (int i = 0; i < zuf(); i++) decode[i, 1] = 1f;
        return decode;
    }

    /// <summary>True for a space whose components are 8-bit RGB as they stand.</summary>
    public virtual bool akxx()
    {
        return false;
    }

    /// <summary>The components of the colour that the space starts with.</summary>
    public virtual float[] InitialColor()
    {
        return new float[zuf()];
    }

    protected static int ToByte(float value)
    {
        return (int)Math.Round(Math.Max(0f, Math.Min(1f, value)) * 255f);
    }

    /// <summary>
    /// The colour space of a name or an array, as written in a PDF. An unknown space is read as
    /// DeviceGray.
    /// </summary>
    public static ColorSpace2 zuf(ColorImage value)
    {
        value = PageSource.Resolve(value);
        ArrayObject array = value as ArrayObject;
        ColorImage head = array != null && array.Count() > 0 ? array[0] : value;
        string name = head == null ? string.Empty : head.ToString();
        switch (name)
        {
            case "DeviceRGB":
            case "RGB":
            case "CalRGB":
                return new RgbColorSpace();
            case "DeviceCMYK":
            case "CMYK":
                return new CmykColorSpace();
            case "Lab":
                return new LabColorSpace(array.Count() > 1 ? array[1] as Host : null);
            case "ICCBased":
                return new ColorLookupSpace(PageSource.ResolveStream(array[1]));
            case "Indexed":
            case "I":
                return new IndexedColorSpace(zuf(array[1]), ((PdfNumber)array[2]).IntValue(), array[3]);
            case "Separation":
            case "DeviceN":
                return new SeparationColorSpace(array[1], zuf(array[2]), MappingBase.Create(array[3]));
            case "Pattern":
                return new PatternColorSpace(array != null && array.Count() > 1 ? zuf(array[1]) : null);
            default:
                return new GrayColorSpace();
        }
    }
}

internal sealed class GrayColorSpace : ColorSpace2
{
    public override int zuf() { return 1; }

    public override Color __n74b89686aa75220d497e28b3(float[] c)
    {
        int g = ToByte(c[0]);
        return Color.FromArgb(g, g, g);
    }
}

internal sealed class RgbColorSpace : ColorSpace2
{
    public override int zuf() { return 3; }

    public override bool akxx() { return true; }

    public override Color __n74b89686aa75220d497e28b3(float[] c)
    {
        return Color.FromArgb(ToByte(c[0]), ToByte(c[1]), ToByte(c[2]));
    }
}

internal sealed class CmykColorSpace : ColorSpace2
{
    public override int zuf() { return 4; }

    public override float[] InitialColor() { return new float[] { 0, 0, 0, 1 }; }

    public override Color __n74b89686aa75220d497e28b3(float[] c)
    {
        float k = c[3];
        return Color.FromArgb(ToByte((1 - c[0]) * (1 - k)), ToByte((1 - c[1]) * (1 - k)), ToByte((1 - c[2]) * (1 - k)));
    }
}

/// <summary>
/// Indexed: a component is an index into a table of colours of the base space.
/// </summary>
internal sealed class IndexedColorSpace : ColorSpace2
{
    private readonly ColorSpace2 baseSpace;
    private readonly int highest;
    private readonly byte[] table;

    public IndexedColorSpace(ColorSpace2 baseSpace, int highest, ColorImage lookup)
    {
        this.baseSpace = baseSpace;
        this.highest = highest;
        lookup = PageSource.Resolve(lookup);
        byte[] bytes = lookup is ContentStream ? PageSource.ajwn((ContentStream)lookup)
            : lookup is PdfStream ? ((PdfStream)lookup).__n085d2b813388c3d40397da8d() : new byte[0];
        table = new byte[(highest + 1) * baseSpace.zuf()];
        Array.Copy(bytes, table, Math.Min(bytes.Length, table.Length));
    }

    public override int zuf() { return 1; }

    public override float[,] akxy() { return new float[,] { { 0f, highest } }; }

    /// <summary>The highest index.</summary>
    public int aifq() { return highest; }

    /// <summary>The colour table, the base space's components of each index as bytes.</summary>
    public byte[] aifr() { return table; }

    /// <summary>The base space.</summary>
    public ColorSpace2 loy() { return baseSpace; }

    public override Color __n74b89686aa75220d497e28b3(float[] c)
    {
        int index = Math.Max(0, Math.Min(highest, (int)Math.Round(c[0])));
        int n = baseSpace.zuf();
        float[] components = new float[n];
        for (int i = 0; i < n; i++) components[i] = table[index * n + i] / 255f;
        return baseSpace.__n74b89686aa75220d497e28b3(components);
    }
}

/// <summary>
/// ICCBased: colours by the profile's component count, through the device space of that count.
/// </summary>
internal sealed class ColorLookupSpace : ColorSpace2
{
    private readonly ColorSpace2 alternate;
    private readonly ImageMask profile;

    public ColorLookupSpace(ContentStream stream)
    {
        PdfNumber count = stream.GetNumber(ColorTables.N);
        int n = count == null ? 3 : count.IntValue();
        ColorImage alternateEntry = stream.aihm(ColorTables.Alternate);
        alternate = alternateEntry != null ? zuf(alternateEntry)
            : n == 4 ? (ColorSpace2)new CmykColorSpace() : n == 1 ? (ColorSpace2)new GrayColorSpace() : new RgbColorSpace();
        profile = new ImageMask(PageSource.ajwn(stream));
    }

    public override int zuf() { return alternate.zuf(); }

    public override float[] InitialColor() { return alternate.InitialColor(); }

    /// <summary>The ICC profile.</summary>
    public ImageMask oyw() { return profile; }

    public override Color __n74b89686aa75220d497e28b3(float[] c)
    {
        return alternate.__n74b89686aa75220d497e28b3(c);
    }
}

/// <summary>
/// An ICC colour profile, as the bytes of an ICCBased stream.
/// </summary>
internal sealed class ImageMask
{
    private readonly byte[] data;

    public ImageMask(byte[] data) { this.data = data; }

    /// <summary>The profile's bytes.</summary>
    public byte[] xia() { return data; }
}

/// <summary>
/// CIE L*a*b*, turned into RGB through XYZ by LabColorConverter.
/// </summary>
internal sealed class LabColorSpace : ColorSpace2
{
    private readonly LabColorConverter converter = new LabColorConverter();
    private readonly float[] range = { -100, 100, -100, 100 };

    public LabColorSpace(Host parameters)
    {
        float[] whitePoint = { 0.9505f, 1f, 1.089f };
        if (parameters != null)
        {
            ArrayObject white = parameters.GetArray(ColorTables.WhitePoint);
            if (white != null && white.Count() >= 3) whitePoint = white.ToFloats();
            ArrayObject rangeArray = parameters.GetArray(ColorTables.Range);
            if (rangeArray != null && rangeArray.Count() >= 4) range = rangeArray.ToFloats();
        }
        converter.LoadProfile(CalRgbParameters.Srgb(), whitePoint);
    }

    public override int zuf() { return 3; }

    public override float[,] akxy()
    {
        return new float[,] { { 0, 100 }, { range[0], range[1] }, { range[2], range[3] } };
    }

    public override Color __n74b89686aa75220d497e28b3(float[] c)
    {
        float x, y, z;
        int red, green, blue;
        converter.ConvertRgbToLab((int)Math.Round(c[0] * 255f / 100f), (int)Math.Round(c[1]), (int)Math.Round(c[2]), out x, out y, out z);
        converter.ConvertXyzToRgb(x, y, z, out red, out green, out blue);
        return Color.FromArgb(Math.Max(0, red), Math.Max(0, green), Math.Max(0, blue));
    }
}

/// <summary>
/// The calibrated RGB space that LabColorConverter turns XYZ into: its XYZ-to-RGB matrix, and
/// the gamma, range and scale of each channel.
/// </summary>
internal sealed class CalRgbParameters
{
    public float[][] Matrix;
    public float GammaR, GammaG, GammaB;
    public float MinR, MinG, MinB;
    public float MaxR, MaxG, MaxB;
    public int ScaleR, ScaleG, ScaleB;

    /// <summary>sRGB: its matrix from XYZ, gamma 2.2, channels 0 to 1 scaled to 0 to 255.</summary>
    public static CalRgbParameters Srgb()
    {
        return new CalRgbParameters
        {
            Matrix = new[]
            {
                new[] { 3.2406f, -1.5372f, -0.4986f },
                new[] { -0.9689f, 1.8758f, 0.0415f },
                new[] { 0.0557f, -0.2040f, 1.0570f },
            },
            GammaR = 2.2f, GammaG = 2.2f, GammaB = 2.2f,
            MaxR = 1f, MaxG = 1f, MaxB = 1f,
            ScaleR = 255, ScaleG = 255, ScaleB = 255,
        };
    }
}

/// <summary>
/// Separation and DeviceN: the tint components are turned by a function into components of
/// the alternate space.
/// </summary>
internal sealed class SeparationColorSpace : ColorSpace2
{
    private readonly int count;
    private readonly ColorSpace2 alternate;
    private readonly MappingBase tintTransform;

    public SeparationColorSpace(ColorImage names, ColorSpace2 alternate, MappingBase tintTransform)
    {
        names = PageSource.Resolve(names);
        count = names is ArrayObject ? ((ArrayObject)names).Count() : 1;
        this.alternate = alternate;
        this.tintTransform = tintTransform;
    }

    public override int zuf() { return count; }

    public override float[] InitialColor()
    {
        float[] tint = new float[count];
        for (int i = 0; i < count; i++) tint[i] = 1f;
        return tint;
    }

    public override Color __n74b89686aa75220d497e28b3(float[] c)
    {
        return alternate.__n74b89686aa75220d497e28b3(tintTransform.Evaluate(c));
    }
}

/// <summary>
/// Pattern: the fill is a pattern, named by the scn operator; an uncoloured pattern has the
/// components of its underlying space.
/// </summary>
internal sealed class PatternColorSpace : ColorSpace2
{
    private readonly ColorSpace2 underlying;

    public PatternColorSpace(ColorSpace2 underlying) { this.underlying = underlying; }

    public override int zuf() { return underlying == null ? 0 : underlying.zuf(); }

    public override Color __n74b89686aa75220d497e28b3(float[] c)
    {
        return underlying == null || c.Length < underlying.zuf() ? Color.Black : underlying.__n74b89686aa75220d497e28b3(c);
    }
}
