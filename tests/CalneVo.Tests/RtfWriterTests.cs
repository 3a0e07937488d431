/*
 * Converts generated PDF pages to RTF through the Word options and checks the RTF text with plain
 * searches and regular expressions. Convert writes page.pdf, sets the RTF format, then lets the
 * caller's action change other Word options, converts, checks the page.rtf path and returns the
 * file's text. Sizes in the checks are twips, 20 to a point.
 */
using System;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using RegistrationApp;
using Xunit;

public class RtfWriterTests : ConversionTests
{
    /// <summary>
    /// The sample page with the image drawn 40 × 30 points.
    /// </summary>
    private const string Page = TestPdf.Sample + "q 40 0 0 30 40 40 cm /Im1 Do Q\n";

    private const string PageTwo = "BT /F1 12 Tf 40 200 Td (Page two) Tj ET\n";

    private string Convert(Action<PdfConverter.WordOptions> set, params string[] pages)
    {
        string source = Path.Combine(folder, "page.pdf");
        File.WriteAllBytes(source, TestPdf.Make(300, 300, "", pages));
        var settings = new ConversionSettings();
        // Set before the caller's action, so each test states only what it changes.
        settings.Word.SetFormat(PdfConverter.WordOptions.WordFormat.Rtf);
        set(settings.Word);
        string output = new PdfConverter(settings).Convert(source, NotificationMessage.EDocumentType.Unknown, null, ExportFormat.ToWord, folder);
        Assert.Equal(Path.Combine(folder, "page.rtf"), output);
        return File.ReadAllText(output);
    }

    [Fact]
    public void RtfHasTheWordsInOrderTheTableRowsAndThePicture()
    {
        string rtf = Convert(word => { }, Page);
        Assert.StartsWith("{\\rtf1", rtf);
        // IndexOf finds each word's first place, and every one must lie after the previous word's;
        // this proves reading order but not that a word appears only once.
        int last = -1;
        foreach (string word in new[] { "Amber", "foxes", "lazy", "brown", "quietly", "Second", "alone", "Alpha", "Beta", "Gamma", "Delta" })
        {
            int at = rtf.IndexOf(word, StringComparison.Ordinal);
            Assert.True(at > last, word + " out of order in:\n" + rtf);
            last = at;
        }
        // Each row: its properties with two cells, then each cell's text ended by \cell.
        string[] rows = Regex.Matches(rtf, @"\\trowd[^\n]*\\cellx\d+\\[^\n]*\\cellx\d+\r?\n(.*?)\\row", RegexOptions.Singleline)
            .Cast<Match>().Select(m => Regex.Replace(m.Groups[1].Value, @"\\pard[^ ]* |\{[^ ]* |[}\r\n]", "")).ToArray();
        // The replacement strips paragraph and group openers, braces and line ends, leaving each
        // cell's text followed by \cell.
        Assert.Equal(new[] { "Alpha\\cellBeta\\cell", "Gamma\\cellDelta\\cell" }, rows);
        // The picture's own PNG at the size it is drawn: 40 × 30 points.
        Assert.Matches(@"\{\\pict\\pngblip\\picw2\\pich2\\picwgoal800\\pichgoal600\r?\n89504e470d0a1a0a[0-9a-f\r\n]+\}", rtf);

        // With images off, no picture group is written at all.
        Assert.DoesNotContain("\\pict", Convert(word => word.SetKeepImages(false), Page));
    }

    [Fact]
    public void LayoutsBreakOrJoinThePagesOrPlaceTextBoxes()
    {
        string flowing = Convert(word => { }, Page, PageTwo);
        // pgwsxn6000 is the 300 point page width in twips, 300 × 20; \sbkpage starts page two's
        // section on a new page after Delta.
        Assert.Matches(new Regex(@"Delta.*\\sect\r?\n\\sectd\\sbkpage\\pgwsxn6000\\pghsxn6000.*Page two", RegexOptions.Singleline), flowing);

        string continuous = Convert(word => word.SetLayout(PdfConverter.WordOptions.WordLayout.Continuous), Page, PageTwo);
        Assert.DoesNotContain("\\sect\r\n", continuous);
        // Continuous joins both pages into a single section, so only one \sectd appears.
        Assert.Single(Regex.Matches(continuous, @"\\sectd"));
        Assert.True(continuous.IndexOf("Delta", StringComparison.Ordinal) < continuous.IndexOf("Page two", StringComparison.Ordinal));

        // Exact: each line in a text box at its place (40 and 50 points from the page's left).
        string exact = Convert(word => word.SetLayout(PdfConverter.WordOptions.WordLayout.Exact), Page);
        // shpleft800 is 40 points × 20 twips; shpbxpage and shpbypage place the box relative to
        // the page.
        Assert.Matches(@"\{\\shp\{\\\*\\shpinst\\shpleft800\\shptop\d+\\[^\n]*\\shpbxpage\\shpbypage[^\n]*\{\\shptxt [^\n]*Amber foxes jumped over lazy\}", exact);
        // The cell text starts 10 points further right: 50 × 20 = 1000.
        Assert.Matches(@"\{\\shp\{\\\*\\shpinst\\shpleft1000\\shptop\d+\\[^\n]*\{\\shptxt [^\n]*Alpha\}", exact);
    }

    [Fact]
    public void KeepHeadersOffLeavesTheHeaderOut()
    {
        // A page coloured all over: its colour is drawn by a shape in the header.
        string coloured = "0.9 0.9 1 rg 0 0 300 300 re f 0 g " + PageTwo;
        // The colour shape sits at the page's top left corner, offset 0 and 0, inside the header
        // group.
        Assert.Matches(@"\{\\header \\pard[^\n]*\{\\shp\{\\\*\\shpinst\\shpleft0\\shptop0\\[^\n]*\\shpfhdr1", Convert(word => { }, coloured));
        Assert.DoesNotContain("{\\header", Convert(word => word.SetKeepHeaders(false), coloured));
    }
}
