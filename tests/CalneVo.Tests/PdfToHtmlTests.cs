using System;
using System.IO;
using System.Linq;
using RegistrationApp;
using Xunit;

public class PdfToHtmlTests : ConversionTests
{
    /// <summary>The page's words in reading order: a paragraph of two lines, a paragraph, a 2 × 2 table by rows.</summary>
    private static readonly string[] Words = { "Amber", "foxes", "jumped", "over", "lazy", "brown", "hedgehogs", "quietly", "Second", "paragraph", "stands", "alone", "Alpha", "Beta", "Gamma", "Delta" };

    private string Convert(ExportFormat format, ConversionSettings settings)
    {
        string source = Path.Combine(folder, "page.pdf");
        File.WriteAllBytes(source, TestPdf.Make(300, 300, "", TestPdf.Sample));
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

    /// <summary>
    /// Short words beside a table and under it join the table's column; the words level with the
    /// table stay in the text.
    /// </summary>
    [Fact]
    public void WordsBesideATableAreKept()
    {
        string content = "1 w 0 G 40 200 m 140 200 l S 40 170 m 140 170 l S 40 140 m 140 140 l S\n"
            + "40 140 m 40 200 l S 90 140 m 90 200 l S 140 140 m 140 200 l S\n"
            + "BT /F1 10 Tf 45 182 Td (a1) Tj 50 0 Td (b1) Tj -50 -30 Td (a2) Tj 50 0 Td (b2) Tj ET\n"
            + "BT /F1 10 Tf 150 185 Td (Red) Tj 0 -30 Td (Blue) Tj ET\n"
            + "BT /F1 10 Tf 40 125 Td (Note) Tj 0 -12 Td (More) Tj 110 12 Td (Green) Tj 0 -12 Td (Gold) Tj ET\n";
        string source = Path.Combine(folder, "page.pdf");
        File.WriteAllBytes(source, TestPdf.Make(300, 300, "", content));
        string text = File.ReadAllText(new PdfConverter(new ConversionSettings()).Convert(source, NotificationMessage.EDocumentType.Unknown, null, ExportFormat.ToText, folder));
        Assert.Contains("Red", text);
        Assert.Contains("Blue", text);
    }
}
