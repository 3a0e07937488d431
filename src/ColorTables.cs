/*
 * Represents a PDF name as an immutable wrapper around its text, and holds a shared set of name
 * constants for dictionary keys and values. Equality and hashing go by the text alone, so a name
 * read from a file matches the static instance with the same text, and either one works as a hash
 * key. DecodeName turns the #xx escapes of a name, as written, into characters. ToString returns
 * the stored text unchanged, and the colour-space reader switches on that text.
 */
using System;
using System.Text;

/// <summary>
/// A PDF name object, and the names that the reader and the renderer look up.
/// </summary>
internal sealed class ColorTables : ColorImage
{
    /// <summary>
    /// The text is fixed at construction, so the shared static instances below can't be altered
    /// through any reference.
    /// </summary>
    private readonly string name;

    public ColorTables(string name) { this.name = name; }

    /// <summary>
    /// Reports NameKind as this object's kind.
    /// </summary>
    public override int abeh() { return NameKind; }

    /// <summary>
    /// Counts the characters of the stored text exactly as it was given to the constructor.
    /// </summary>
    public int GetLength() { return name.Length; }

    public override string ToString() { return name; }

    public override bool Equals(object obj)
    {
        // Only another name with identical text is equal, by the ordinal, case-sensitive
        // comparison of string ==. Any other object, or null, is not equal.
        ColorTables other = obj as ColorTables;
        return other != null && other.name == name;
    }

    /// <summary>
    /// Hashes the text so that it agrees with Equals: two names with the same text fall in the same
    /// bucket of a Dictionary or HashSet.
    /// </summary>
    public override int GetHashCode() { return name.GetHashCode(); }

    /// <summary>
    /// Undoes the #xx escapes of a name as written: "A#20B" gives "A B".
    /// </summary>
    public static string DecodeName(string text)
    {
        // A null input comes back as null. A name with no '#' comes back as the same string,
        // without building a copy.
        if (text == null || text.IndexOf('#') < 0) return text;
        StringBuilder builder = new StringBuilder();
        for (int i = 0; i < text.Length; i++)
        {
            int value;
            // An escape needs two more characters after the '#' (i + 2 must be a valid index), and
            // both must parse as hex. Otherwise the '#' is kept as it is, as in a trailing "#4" or
            // in "#zz".
            if (text[i] == '#' && i + 2 < text.Length
                && int.TryParse(text.Substring(i + 1, 2), System.Globalization.NumberStyles.HexNumber, null, out value))
            {
                // The two hex digits give a value from 0 to 255, taken as one UTF-16 character:
                // "#41" gives 'A', since 0x41 = 65.
                builder.Append((char)value);
                // Skips the two digits; with the loop's i++, the next pass reads the character
                // after them.
                i += 2;
            }
            else
            {
                builder.Append(text[i]);
            }
        }
        return builder.ToString();
    }

    // Font dictionaries and descriptors
    public static readonly ColorTables gfy = new ColorTables("Subtype");
    /// <summary>
    /// Keys and values of font dictionaries and font descriptors, as named in the PDF standard.
    /// </summary>
    public static readonly ColorTables flp = new ColorTables("BaseFont");
    public static readonly ColorTables ghy = new ColorTables("Type1");
    public static readonly ColorTables gho = new ColorTables("Type0");
    public static readonly ColorTables ghx = new ColorTables("Type3");
    public static readonly ColorTables gia = new ColorTables("TrueType");
    public static readonly ColorTables MMType1 = new ColorTables("MMType1");
    public static readonly ColorTables fmu = new ColorTables("CapHeight");
    public static readonly ColorTables fwa = new ColorTables("ItalicAngle");
    public static readonly ColorTables fsz = new ColorTables("FontBBox");
    public static readonly ColorTables fle = new ColorTables("Ascent");
    public static readonly ColorTables fpq = new ColorTables("Descent");
    public static readonly ColorTables fst = new ColorTables("Flags");
    public static readonly ColorTables FontDescriptor = new ColorTables("FontDescriptor");
    public static readonly ColorTables Encoding = new ColorTables("Encoding");
    public static readonly ColorTables BaseEncoding = new ColorTables("BaseEncoding");
    public static readonly ColorTables Differences = new ColorTables("Differences");
    public static readonly ColorTables StandardEncoding = new ColorTables("StandardEncoding");
    public static readonly ColorTables WinAnsiEncoding = new ColorTables("WinAnsiEncoding");
    public static readonly ColorTables MacRomanEncoding = new ColorTables("MacRomanEncoding");
    public static readonly ColorTables MacExpertEncoding = new ColorTables("MacExpertEncoding");
    public static readonly ColorTables ToUnicode = new ColorTables("ToUnicode");
    public static readonly ColorTables Widths = new ColorTables("Widths");
    public static readonly ColorTables FirstChar = new ColorTables("FirstChar");
    public static readonly ColorTables LastChar = new ColorTables("LastChar");
    public static readonly ColorTables MissingWidth = new ColorTables("MissingWidth");
    public static readonly ColorTables DescendantFonts = new ColorTables("DescendantFonts");
    /// <summary>
    /// W and DW are a CIDFont's array of per-glyph widths and its default width.
    /// </summary>
    public static readonly ColorTables W = new ColorTables("W");
    public static readonly ColorTables DW = new ColorTables("DW");
    public static readonly ColorTables FontMatrix = new ColorTables("FontMatrix");

    // Images
    public static readonly ColorTables gjq = new ColorTables("Width");
    /// <summary>
    /// Keys of image XObject dictionaries.
    /// </summary>
    public static readonly ColorTables fuo = new ColorTables("Height");
    public static readonly ColorTables fvx = new ColorTables("Interpolate");
    public static readonly ColorTables fvn = new ColorTables("ImageMask");
    public static readonly ColorTables fly = new ColorTables("BitsPerComponent");
    public static readonly ColorTables fnu = new ColorTables("ColorSpace");
    public static readonly ColorTables fph = new ColorTables("Decode");
    public static readonly ColorTables fxm = new ColorTables("Matte");
    public static readonly ColorTables gey = new ColorTables("SMask");
    public static readonly ColorTables fxr = new ColorTables("Mask");
    public static readonly ColorTables Filter = new ColorTables("Filter");
    public static readonly ColorTables DecodeParms = new ColorTables("DecodeParms");

    // Pages, resources and XObjects
    public static readonly ColorTables gdf = new ColorTables("Resources");
    /// <summary>
    /// Keys of pages, resource dictionaries and XObjects.
    /// </summary>
    public static readonly ColorTables Parent = new ColorTables("Parent");
    public static readonly ColorTables Contents = new ColorTables("Contents");
    public static readonly ColorTables Font = new ColorTables("Font");
    public static readonly ColorTables XObject = new ColorTables("XObject");
    public static readonly ColorTables ExtGState = new ColorTables("ExtGState");
    public static readonly ColorTables Pattern = new ColorTables("Pattern");
    public static readonly ColorTables Shading = new ColorTables("Shading");
    public static readonly ColorTables Image = new ColorTables("Image");
    public static readonly ColorTables Form = new ColorTables("Form");
    public static readonly ColorTables BBox = new ColorTables("BBox");
    public static readonly ColorTables Matrix = new ColorTables("Matrix");
    /// <summary>
    /// LW, LC, LJ, ML and D are graphics state parameter keys: line width, line cap, line join,
    /// miter limit and dash pattern.
    /// </summary>
    public static readonly ColorTables LW = new ColorTables("LW");
    public static readonly ColorTables LC = new ColorTables("LC");
    public static readonly ColorTables LJ = new ColorTables("LJ");
    public static readonly ColorTables ML = new ColorTables("ML");
    public static readonly ColorTables D = new ColorTables("D");

    // Colour spaces
    public static readonly ColorTables DeviceGray = new ColorTables("DeviceGray");
    /// <summary>
    /// Names of colour spaces and keys of their parameter dictionaries.
    /// </summary>
    public static readonly ColorTables DeviceRGB = new ColorTables("DeviceRGB");
    public static readonly ColorTables DeviceCMYK = new ColorTables("DeviceCMYK");
    /// <summary>
    /// N is the component count that ColorLookupSpace reads from an ICCBased stream, using 3 when
    /// it is absent. Alternate names that space's fallback space.
    /// </summary>
    public static readonly ColorTables N = new ColorTables("N");
    public static readonly ColorTables Alternate = new ColorTables("Alternate");
    /// <summary>
    /// WhitePoint and Range are read by LabColorSpace, which uses each only when it has at least 3
    /// and 4 numbers respectively.
    /// </summary>
    public static readonly ColorTables WhitePoint = new ColorTables("WhitePoint");
    public static readonly ColorTables Range = new ColorTables("Range");

    // Shadings, patterns and functions
    public static readonly ColorTables PatternType = new ColorTables("PatternType");
    /// <summary>
    /// Keys of shading, pattern and function dictionaries.
    /// </summary>
    public static readonly ColorTables ShadingType = new ColorTables("ShadingType");
    public static readonly ColorTables Coords = new ColorTables("Coords");
    public static readonly ColorTables Domain = new ColorTables("Domain");
    public static readonly ColorTables Extend = new ColorTables("Extend");
    public static readonly ColorTables Function = new ColorTables("Function");
    public static readonly ColorTables Functions = new ColorTables("Functions");
    public static readonly ColorTables Background = new ColorTables("Background");
    public static readonly ColorTables FunctionType = new ColorTables("FunctionType");
    public static readonly ColorTables Size = new ColorTables("Size");
    public static readonly ColorTables BitsPerSample = new ColorTables("BitsPerSample");
    public static readonly ColorTables Encode = new ColorTables("Encode");
    /// <summary>
    /// C0 and C1 are the end colours of an exponential function; Bounds splits the domain of a
    /// stitching function.
    /// </summary>
    public static readonly ColorTables C0 = new ColorTables("C0");
    public static readonly ColorTables C1 = new ColorTables("C1");
    public static readonly ColorTables Bounds = new ColorTables("Bounds");
}
