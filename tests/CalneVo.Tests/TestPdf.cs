using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Text.RegularExpressions;

// The conversions of several threads at once can make Mono's libgdiplus set fontconfig up twice
// at a time, which aborts the run; and some tests hand the engine fonts of their own. The tests
// run one at a time.
[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Writes the small PDF files that the tests convert: a page for each content stream, with the
/// fonts F1 (Helvetica) and F2 (Times-Bold), the image Im1 (2 × 2 pixels, blue), the shading Sh0
/// and the shading patterns P0 (axial) and P1 (radial), all three plain blue, as resources.
/// </summary>
internal static class TestPdf
{
    private const string Blue = "/ColorSpace /DeviceRGB /Function << /FunctionType 2 /Domain [0 1] /C0 [0 0 1] /C1 [0 0 1] /N 1 >> /Extend [true true] ";
    private const string Axial = "<< /ShadingType 2 /Coords [0 0 300 0] " + Blue + ">>";
    private const string Radial = "<< /ShadingType 3 /Coords [150 50 0 150 50 100] " + Blue + ">>";

    /// <summary>
    /// A 300 × 300 point page's content in Helvetica 12: two lines 14 points apart (one
    /// paragraph), a paragraph under a gap, and a 2 × 2 table of stroked lines with a word in
    /// each cell (Alpha, Beta; Gamma, Delta).
    /// </summary>
    public const string Sample = "BT /F1 12 Tf 40 260 Td (Amber foxes jumped over lazy) Tj 0 -14 Td (brown hedgehogs quietly.) Tj ET\n"
        + "BT /F1 12 Tf 40 210 Td (Second paragraph stands alone.) Tj ET\n"
        + "1 w 0 G 40 180 m 240 180 l S 40 150 m 240 150 l S 40 120 m 240 120 l S\n"
        + "40 120 m 40 180 l S 140 120 m 140 180 l S 240 120 m 240 180 l S\n"
        + "BT /F1 12 Tf 50 160 Td (Alpha) Tj 100 0 Td (Beta) Tj -100 -30 Td (Gamma) Tj 100 0 Td (Delta) Tj ET\n";

    /// <summary>
    /// A PDF of width × height point pages, one for each content stream; pageExtra is put into
    /// each page's dictionary (such as "/Rotate 90 ").
    /// </summary>
    public static byte[] Make(int width, int height, string pageExtra, params string[] contents)
    {
        var kids = new StringBuilder();
        for (int i = 0; i < contents.Length; i++) kids.Append(6 + 2 * i).Append(" 0 R ");
        var objects = new List<byte[]>
        {
            Encoding.ASCII.GetBytes("<< /Type /Catalog /Pages 2 0 R >>"),
            Encoding.ASCII.GetBytes("<< /Type /Pages /Kids [" + kids + "] /Count " + contents.Length + " >>"),
            Encoding.ASCII.GetBytes("<< /Type /Font /Subtype /Type1 /BaseFont /Helvetica >>"),
            Encoding.ASCII.GetBytes("<< /Type /Font /Subtype /Type1 /BaseFont /Times-Bold >>"),
            Stream("/Type /XObject /Subtype /Image /Width 2 /Height 2 /ColorSpace /DeviceRGB /BitsPerComponent 8 ",
                new byte[] { 0, 0, 255, 0, 0, 255, 0, 0, 255, 0, 0, 255 }),
        };
        for (int i = 0; i < contents.Length; i++)
        {
            objects.Add(Encoding.ASCII.GetBytes("<< /Type /Page /Parent 2 0 R /MediaBox [0 0 " + width + " " + height + "] " + pageExtra
                + "/Resources << /Font << /F1 3 0 R /F2 4 0 R >> /XObject << /Im1 5 0 R >> /Shading << /Sh0 " + Axial + " >> /Pattern << /P0 << /PatternType 2 /Shading "
                + Axial + " >> /P1 << /PatternType 2 /Shading " + Radial + " >> >> >> /Contents " + (7 + 2 * i) + " 0 R >>"));
            objects.Add(Stream("", Encoding.ASCII.GetBytes(contents[i])));
        }
        var pdf = new MemoryStream();
        Write(pdf, "%PDF-1.4\n");
        var offsets = new List<long>();
        for (int i = 0; i < objects.Count; i++)
        {
            offsets.Add(pdf.Position);
            Write(pdf, (i + 1) + " 0 obj\n");
            pdf.Write(objects[i], 0, objects[i].Length);
            Write(pdf, "\nendobj\n");
        }
        long xref = pdf.Position;
        Write(pdf, "xref\n0 " + (objects.Count + 1) + "\n0000000000 65535 f \n");
        foreach (long offset in offsets) Write(pdf, offset.ToString("D10") + " 00000 n \n");
        Write(pdf, "trailer\n<< /Size " + (objects.Count + 1) + " /Root 1 0 R >>\nstartxref\n" + xref + "\n%%EOF\n");
        return pdf.ToArray();
    }

    /// <summary>
    /// The PDF with an Info dictionary of the given entries (such as "/Title (T) "), added as an
    /// update at its end.
    /// </summary>
    public static byte[] WithInfo(byte[] pdf, string entries)
    {
        string text = Encoding.ASCII.GetString(pdf);
        int size = int.Parse(Regex.Match(text, @"/Size (\d+)").Groups[1].Value);
        string previous = Regex.Match(text, @"startxref\n(\d+)").Groups[1].Value;
        var update = new MemoryStream();
        update.Write(pdf, 0, pdf.Length);
        Write(update, size + " 0 obj\n<< " + entries + ">>\nendobj\n");
        long xref = update.Position;
        Write(update, "xref\n" + size + " 1\n" + pdf.Length.ToString("D10") + " 00000 n \ntrailer\n<< /Size " + (size + 1) + " /Root 1 0 R /Info "
            + size + " 0 R /Prev " + previous + " >>\nstartxref\n" + xref + "\n%%EOF\n");
        return update.ToArray();
    }

    private static byte[] Stream(string entries, byte[] data)
    {
        var stream = new MemoryStream();
        Write(stream, "<< " + entries + "/Length " + data.Length + " >>\nstream\n");
        stream.Write(data, 0, data.Length);
        Write(stream, "\nendstream");
        return stream.ToArray();
    }

    private static void Write(Stream stream, string text)
    {
        byte[] bytes = Encoding.ASCII.GetBytes(text);
        stream.Write(bytes, 0, bytes.Length);
    }
}
