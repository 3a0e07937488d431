using System;
using System.IO;
using System.Linq;
using System.Xml.Linq;
using RegistrationApp;
using Xunit;

public class PdfToXmlTests : ConversionTests
{
    /// <summary>
    /// Page 1 holds two paragraphs in Helvetica 12; page 2 a 2 × 2 table of stroked lines whose
    /// left column has no middle line, so its two cells are one cell spanning both rows.
    /// </summary>
    [Fact]
    public void XmlHoldsPagesParagraphsAndTableCellsWithSpans()
    {
        string first = "BT /F1 12 Tf 40 260 Td (Amber foxes jumped over lazy) Tj 0 -14 Td (brown hedgehogs quietly.) Tj ET\n"
            + "BT /F1 12 Tf 40 210 Td (Second paragraph stands alone.) Tj ET\n";
        string second = "1 w 0 G 40 180 m 240 180 l S 140 150 m 240 150 l S 40 120 m 240 120 l S\n"
            + "40 120 m 40 180 l S 140 120 m 140 180 l S 240 120 m 240 180 l S\n"
            + "BT /F1 12 Tf 50 145 Td (Merged) Tj 100 15 Td (Beta) Tj 0 -30 Td (Delta) Tj ET\n";
        string source = Path.Combine(folder, "doc.pdf");
        File.WriteAllBytes(source, TestPdf.Make(300, 300, "", first, second));

        string output = new PdfConverter(new ConversionSettings()).Convert(source, NotificationMessage.EDocumentType.Unknown, null, ExportFormat.ToXML, folder);

        Assert.Equal(Path.Combine(folder, "doc.xml"), output);
        XDocument xml = XDocument.Load(output);
        Assert.Equal("utf-8", xml.Declaration.Encoding);
        XElement[] pages = xml.Root.Elements("page").ToArray();
        Assert.Equal(2, pages.Length);
        Assert.Equal(new[] { "Amber", "foxes", "jumped", "over", "lazy", "brown", "hedgehogs", "quietly.", "Second", "paragraph", "stands", "alone." }, WordsOf(pages[0]));
        Assert.Empty(WordsOf(pages[1]));
        // The spanned cell is written once, in its first row, with its row span.
        XElement table = Assert.Single(pages[1].Elements("table"));
        Assert.Equal(new[] { "Merged 2 1, Beta 1 1", "Delta 1 1" }, table.Elements("row").Select(row => string.Join(", ",
            row.Elements("cell").Select(cell => cell.Value + " " + (string)cell.Attribute("rowspan") + " " + (string)cell.Attribute("colspan")))));
    }

    /// <summary>The words of the page's own paragraphs (not those of its tables), in order.</summary>
    private static string[] WordsOf(XElement page)
    {
        return string.Join(" ", page.Elements("paragraph").Select(paragraph => paragraph.Value)).Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
    }
}
