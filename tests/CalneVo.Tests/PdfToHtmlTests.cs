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
}
