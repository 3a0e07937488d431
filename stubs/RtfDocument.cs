using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Text.RegularExpressions;

/// <summary>
/// Stand-in for the outside HTML-to-PDF library that the HTML converter's glue calls
/// (RtfConverter.Pdf.cs). It is not rebuilt: it lays the text of the HTML (tags removed, entities
/// decoded) out in lines of one core font and writes a plain PDF of those lines, one character a
/// byte. The second input (abqr) is added after the first.
/// </summary>
internal sealed class RtfDocument
{
    internal sealed class ConversionOptions
    {
        internal enum ConversionMode
        {
            UseCoreFonts = 0,
            UseFreeFonts
        }

        private ConversionMode mode;

        /// <summary>Sets which fonts the PDF uses.</summary>
        internal void abqt(ConversionMode value)
        {
            mode = value;
        }
    }

    /// <summary>One HTML input of the document.</summary>
    internal sealed class Source
    {
        private string text = string.Empty;

        /// <summary>Sets the HTML text.</summary>
        internal void ucu(string value)
        {
            text = value ?? string.Empty;
        }

        internal string GetText()
        {
            return text;
        }
    }

    private readonly ConversionOptions options = new ConversionOptions();
    private readonly Source main = new Source();
    private readonly Source extra = new Source();
    private readonly string inputPath;
    private readonly string outputPath;

    internal RtfDocument()
    {
    }

    /// <summary>A document that reads its HTML from inputPath and writes its PDF to outputPath.</summary>
    internal RtfDocument(string inputPath, string outputPath)
    {
        this.inputPath = inputPath;
        this.outputPath = outputPath;
    }

    internal ConversionOptions alkv()
    {
        return options;
    }

    /// <summary>The main HTML input.</summary>
    internal Source abqq()
    {
        return main;
    }

    /// <summary>The second HTML input.</summary>
    internal Source abqr()
    {
        return extra;
    }

    /// <summary>Converts the input file with extra HTML to the output file.</summary>
    internal void abqq(string extraHtml)
    {
        main.ucu(File.ReadAllText(inputPath));
        extra.ucu(extraHtml);
        File.WriteAllText(outputPath, abqq(null, null).ToString(), Encoding.GetEncoding(28591));
    }

    /// <summary>
    /// The PDF of the inputs (and extraHtml), one character a byte; written to outputPath too
    /// when that is given.
    /// </summary>
    internal StringBuilder abqq(string outputPath, string extraHtml)
    {
        List<string> lines = new List<string>();
        foreach (string html in new string[] { main.GetText(), extra.GetText(), extraHtml })
        {
            Wrap(ToText(html), lines);
        }
        StringBuilder pdf = Write(lines);
        if (!string.IsNullOrEmpty(outputPath))
        {
            File.WriteAllText(outputPath, pdf.ToString(), Encoding.GetEncoding(28591));
        }
        return pdf;
    }

    private static string ToText(string html)
    {
        if (string.IsNullOrEmpty(html))
        {
            return string.Empty;
        }
        string text = Regex.Replace(html, "<(script|style)[^>]*>.*?</\\1\\s*>", " ", RegexOptions.IgnoreCase | RegexOptions.Singleline);
        text = Regex.Replace(text, "<(br|/p|/div|/h[1-6]|/li|/tr)[^>]*>", "\n", RegexOptions.IgnoreCase);
        text = Regex.Replace(text, "<[^>]*>", string.Empty);
        return System.Net.WebUtility.HtmlDecode(text);
    }

    private static void Wrap(string text, List<string> lines)
    {
        foreach (string paragraph in text.Split('\n'))
        {
            string line = string.Empty;
            foreach (string word in paragraph.Split(new char[] { ' ', '\t', '\r' }, System.StringSplitOptions.RemoveEmptyEntries))
            {
                if (line.Length > 0 && line.Length + word.Length + 1 > 90)
                {
                    lines.Add(line);
                    line = string.Empty;
                }
                line = line.Length == 0 ? word : line + " " + word;
            }
            if (line.Length > 0)
            {
                lines.Add(line);
            }
        }
    }

    private static StringBuilder Write(List<string> lines)
    {
        const int perPage = 60;
        int pageCount = System.Math.Max(1, (lines.Count + perPage - 1) / perPage);
        List<string> objects = new List<string>();
        objects.Add("<< /Type /Catalog /Pages 2 0 R >>");
        StringBuilder kids = new StringBuilder();
        for (int i = 0; i < pageCount; i++)
        {
            kids.Append(4 + 2 * i).Append(" 0 R ");
        }
        objects.Add("<< /Type /Pages /Kids [" + kids + "] /Count " + pageCount + " >>");
        objects.Add("<< /Type /Font /Subtype /Type1 /BaseFont /Helvetica /Encoding /WinAnsiEncoding >>");
        for (int i = 0; i < pageCount; i++)
        {
            StringBuilder content = new StringBuilder("BT /F1 10 Tf 12 TL 56 800 Td\n");
            for (int k = i * perPage; k < System.Math.Min(lines.Count, (i + 1) * perPage); k++)
            {
                content.Append('(').Append(Escape(lines[k])).Append(") Tj T*\n");
            }
            content.Append("ET");
            objects.Add("<< /Type /Page /Parent 2 0 R /MediaBox [0 0 595 842] /Resources << /Font << /F1 3 0 R >> >> /Contents " + (5 + 2 * i) + " 0 R >>");
            objects.Add("<< /Length " + content.Length + " >>\nstream\n" + content + "\nendstream");
        }
        StringBuilder pdf = new StringBuilder("%PDF-1.4\n");
        List<int> offsets = new List<int>();
        for (int i = 0; i < objects.Count; i++)
        {
            offsets.Add(pdf.Length);
            pdf.Append(i + 1).Append(" 0 obj\n").Append(objects[i]).Append("\nendobj\n");
        }
        int xref = pdf.Length;
        pdf.Append("xref\n0 ").Append(objects.Count + 1).Append("\n0000000000 65535 f \n");
        foreach (int offset in offsets)
        {
            pdf.Append(offset.ToString("D10")).Append(" 00000 n \n");
        }
        pdf.Append("trailer\n<< /Size ").Append(objects.Count + 1).Append(" /Root 1 0 R >>\nstartxref\n").Append(xref).Append("\n%%EOF\n");
        return pdf;
    }

    private static string Escape(string line)
    {
        StringBuilder escaped = new StringBuilder();
        foreach (char c in line)
        {
            if (c == '(' || c == ')' || c == '\\')
            {
                escaped.Append('\\');
            }
            escaped.Append(c < 256 ? c : '?');
        }
        return escaped.ToString();
    }
}
