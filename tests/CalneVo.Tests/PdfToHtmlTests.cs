using System;
using System.IO;
using System.Linq;
using RegistrationApp;
using Xunit;

public class PdfToHtmlTests : IDisposable
{
    private readonly string folder = Path.Combine(Path.GetTempPath(), "pdf2html-" + Guid.NewGuid().ToString("N"));

    /// <summary>The page's words in reading order: a paragraph of two lines, a paragraph, a 2 × 2 table by rows.</summary>
    private static readonly string[] Words = { "Amber", "foxes", "jumped", "over", "lazy", "brown", "hedgehogs", "quietly", "Second", "paragraph", "stands", "alone", "Alpha", "Beta", "Gamma", "Delta" };

    public PdfToHtmlTests()
    {
        Directory.CreateDirectory(folder);
    }

    public void Dispose()
    {
        Directory.Delete(folder, true);
    }

    /// <summary>
    /// A 300 × 300 point page in Helvetica 12: two lines 14 points apart (one paragraph), a
    /// paragraph under a gap, and a 2 × 2 table of stroked lines with a word in each cell.
    /// </summary>
    private static byte[] MakePdf()
    {
        string content = "BT /F1 12 Tf 40 260 Td (Amber foxes jumped over lazy) Tj 0 -14 Td (brown hedgehogs quietly.) Tj ET\n"
            + "BT /F1 12 Tf 40 210 Td (Second paragraph stands alone.) Tj ET\n"
            + "1 w 0 G 40 180 m 240 180 l S 40 150 m 240 150 l S 40 120 m 240 120 l S\n"
            + "40 120 m 40 180 l S 140 120 m 140 180 l S 240 120 m 240 180 l S\n"
            + "BT /F1 12 Tf 50 160 Td (Alpha) Tj 100 0 Td (Beta) Tj -100 -30 Td (Gamma) Tj 100 0 Td (Delta) Tj ET\n";
        return TestPdf.Make(300, 300, "", content);
    }

    private string Convert(ExportFormat format, ConversionSettings settings)
    {
        string source = Path.Combine(folder, "page.pdf");
        File.WriteAllBytes(source, MakePdf());
        return File.ReadAllText(new PdfConverter(settings).Convert(source, NotificationMessage.EDocumentType.Unknown, null, format, folder));
    }

    /// <summary>Each word is found once, and each after the one before it.</summary>
    private static void AssertWordsInOrder(string output)
    {
        int last = -1;
        foreach (string word in Words)
        {
            int at = output.IndexOf(word, StringComparison.Ordinal);
            Assert.True(at > last, word + " out of order in:\n" + output);
            Assert.Equal(-1, output.IndexOf(word, at + word.Length, StringComparison.Ordinal));
            last = at;
        }
    }

    [Fact]
    public void HtmlAndTextHaveTheWordsOnceInReadingOrder()
    {
        string html = Convert(ExportFormat.ToHTML, new ConversionSettings());
        AssertWordsInOrder(html);
        string text = Convert(ExportFormat.ToText, new ConversionSettings());
        AssertWordsInOrder(text);
        // The two lines of the first paragraph flow into one line of text.
        Assert.Contains("lazy brown", text);
    }

    [Fact]
    public void KeepLayoutKeepsLinesAndLineLengthBreaksBetweenWords()
    {
        var settings = new ConversionSettings();
        settings.Text.SetKeepLayout(true);
        string text = Convert(ExportFormat.ToText, settings);
        AssertWordsInOrder(text);
        // Each line of the page stays a line of its own.
        Assert.Contains("Amber foxes jumped over lazy", text.Split(new[] { "\r\n", "\n" }, StringSplitOptions.None));

        settings = new ConversionSettings();
        settings.Text.SetLineLength(20);
        string[] lines = Convert(ExportFormat.ToText, settings).Split(new[] { "\r\n", "\n" }, StringSplitOptions.None);
        Assert.All(lines, line => Assert.True(line.Length <= 20, line));
        Assert.Contains("over lazy brown", lines);
    }
}
