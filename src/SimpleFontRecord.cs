using System;
using System.Text;

/// <summary>
/// A font written as a simple TrueType font that is not embedded: text is written in single-byte
/// codes (WinAnsiEncoding), and the font dictionary gives the widths of the codes used.
/// </summary>
internal sealed class SimpleFontRecord : RecordBase2
{
    private static readonly Encoding WinAnsi = Encoding.GetEncoding(1252);
    private readonly bool[] used = new bool[256];

    public SimpleFontRecord(int objectNumber, FontMetrics font) : base(objectNumber, font)
    {
    }

    /// <summary>
    /// The Windows-1252 code of the character (a question mark where it has none).
    /// </summary>
    public override int RegisterIndex(int character)
    {
        byte[] bytes = character <= 0xFFFF ? WinAnsi.GetBytes(new[] { (char)character }) : new byte[] { (byte)'?' };
        int code = bytes.Length == 1 ? bytes[0] : '?';
        used[code] = true;
        return code;
    }

    public override byte[] EncodeIndices(int[] characters)
    {
        byte[] codes = new byte[characters.Length];
        for (int i = 0; i < characters.Length; i++)
        {
            codes[i] = (byte)RegisterIndex(characters[i]);
        }
        return codes;
    }

    /// <summary>
    /// The font dictionary (with the widths of the codes from the first to the last used) and its
    /// font descriptor.
    /// </summary>
    public override void WriteTo(PdfWriter writer)
    {
        int first = Array.IndexOf(used, true);
        int last = Array.LastIndexOf(used, true);
        if (first < 0)
        {
            first = last = 32;
        }
        FontMetrics font = GetSource();
        string name = font.GetName();
        int descriptor = writer.NextObjectNumber();
        writer.BeginObject(GetObjectNumber());
        writer.BeginDictionary();
        writer.WriteLine("/Type /Font");
        writer.WriteLine("/Subtype /TrueType");
        writer.WriteLine("/BaseFont /" + name);
        writer.WriteLine("/FirstChar " + first);
        writer.WriteLine("/LastChar " + last);
        StringBuilder widths = new StringBuilder("/Widths [");
        for (int code = first; code <= last; code++)
        {
            char character = WinAnsi.GetChars(new[] { (byte)code })[0];
            widths.Append(font.GetCharacterWidth(character)).Append(' ');
        }
        widths.Append(']');
        writer.WriteLine(widths.ToString());
        writer.WriteLine("/Encoding /WinAnsiEncoding");
        writer.WriteLine("/FontDescriptor " + descriptor + " 0 R");
        writer.EndDictionary();
        writer.EndObject();

        LayoutRect box = font.GetBounds();
        writer.BeginObject(descriptor);
        writer.BeginDictionary();
        writer.WriteLine("/Type /FontDescriptor");
        writer.WriteLine("/FontName /" + name);
        writer.WriteLine("/Flags " + (32 | (font.IsItalic() ? 64 : 0)));
        writer.WriteLine("/FontBBox [" + (int)(box.Left * 1000) + " " + (int)(box.GetBottom() * 1000) + " " + (int)(box.GetRight() * 1000) + " " + (int)(box.Top * 1000) + "]");
        writer.WriteLine("/ItalicAngle " + (int)(font.GetItalicAngle() * 1000));
        writer.WriteLine("/Ascent " + (int)(font.Ascent() * 1000));
        writer.WriteLine("/Descent " + (int)(font.Descent() * 1000));
        writer.WriteLine("/CapHeight " + (int)(font.GetCapHeight() * 1000));
        writer.WriteLine("/StemV " + (int)font.GetStemV());
        writer.EndDictionary();
        writer.EndObject();
    }
}
