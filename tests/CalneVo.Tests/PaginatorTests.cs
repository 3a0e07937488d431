using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Text;
using Xunit;

public class PaginatorTests
{
    /// <summary>
    /// A document longer than a page is laid out on pages one after the other: every character
    /// is placed once, in reading order (a paragraph or a table broken at a page goes on where it
    /// stopped; the cells of a row that may not break row by row), and no line reaches below the
    /// page's text area.
    /// </summary>
    [Fact]
    public void LaysLongTextOutOnPagesOnceInOrder()
    {
        var document = new DocumentModel();
        document.alqw().adbc(new TestFont("Test"), true);
        document.alqj().SetFontName("Test");
        var section = new NodeGroup(document);
        document.alqi().Add(section);
        var expected = new StringBuilder();
        for (int i = 0; i < 40; i++)
        {
            string text = "Paragraph " + i + " " + string.Concat(Enumerable.Repeat("word ", 20 + i * 37 % 90));
            var paragraph = new ElementGroup(document);
            paragraph.GetInlines().Add(new Area(document, text));
            section.GetChildren().Add(paragraph);
            expected.Append(text);
            if (i == 3)
            {
                var table = new TableElement2(document);
                table.GetFormat().SetAutoFit(true);
                for (int row = 0; row < 30; row++)
                {
                    var cells = new CellElement(document);
                    cells.aivz().SetAllowBreak(false);
                    foreach (string column in new[] { "A", "B", "C" })
                    {
                        string cellText = column + row + " " + string.Concat(Enumerable.Repeat("cell ", row % 5 * 8));
                        var cellParagraph = new ElementGroup(document);
                        cellParagraph.GetInlines().Add(new Area(document, cellText));
                        cells.oir().Add(new Cell5(document, cellParagraph));
                        expected.Append(cellText);
                    }
                    table.altn().Add(cells);
                }
                section.GetChildren().Add(table);
            }
        }

        var pages = new BackgroundLoader(document, new BuildOptions(), 0).GetResults();

        Assert.True(pages.Count > 1);
        var laidOut = new StringBuilder();
        foreach (NameIndexer page in pages)
        {
            XmlElement2 element = page.GetElement();
            double bottom = element.GetContentBounds().GetBottom();
            foreach (ChainNode2 node in element.GetDescendants(false))
            {
                IndexedRun glyph = node as IndexedRun;
                if (glyph != null)
                {
                    laidOut.Append(((Area)glyph.Source()).GetText()[glyph.GetIndex()]);
                }
                if (node is ContainerNode3)
                {
                    Assert.True(node.GetBounds(c => !(c is XmlElement2)).GetBottom() <= bottom + 0.01);
                }
            }
        }
        Assert.Equal(expected.ToString(), laidOut.ToString());
    }

    /// <summary>A document in the test font with one empty section.</summary>
    private static DocumentModel TestDocument(out NodeGroup section)
    {
        var document = new DocumentModel();
        document.alqw().adbc(new TestFont("Test"), true);
        document.alqj().SetFontName("Test");
        section = new NodeGroup(document);
        document.alqi().Add(section);
        return document;
    }

    /// <summary>
    /// A table without rows in a document kept for an earlier Word (compatibility below 15) is
    /// laid out as in a current one: the text after it is placed.
    /// </summary>
    [Fact]
    public void LaysOutAnEmptyTableOfAnEarlierWord()
    {
        DocumentModel document = TestDocument(out NodeGroup section);
        document.alqp().SetCompatibilityVersion(14);
        section.GetChildren().Add(new TableElement2(document));
        var paragraph = new ElementGroup(document);
        paragraph.GetInlines().Add(new Area(document, "After"));
        section.GetChildren().Add(paragraph);

        var pages = new BackgroundLoader(document, new BuildOptions(), 0).GetResults();

        Assert.Equal(5, pages[0].GetElement().GetDescendants(false).OfType<IndexedRun>().Count());
    }

    /// <summary>
    /// A table of an earlier Word (compatibility below 15) at 100% reaches into its first cell's
    /// left margin and its first row's last cell's right margin, not that of a cell of a table
    /// nested in it.
    /// </summary>
    [Fact]
    public void WidensATableOfAnEarlierWordByTheMarginsOfItsOwnCells()
    {
        DocumentModel document = TestDocument(out NodeGroup section);
        document.alqp().SetCompatibilityVersion(14);
        var nestedRow = new CellElement(document);
        nestedRow.oir().Add(new Cell5(document, new ElementGroup(document)));
        var nested = new TableElement2(document);
        nested.altn().Add(nestedRow);
        var cell = new Cell5(document, nested);
        cell.GetFill().SetPadding(new Padding(5.4, 0, 20, 0));
        var row = new CellElement(document);
        row.oir().Add(cell);
        var table = new TableElement2(document);
        table.GetFormat().SetCellSize(new CellSize(100, DimensionUnit.Percent));
        table.altn().Add(row);
        section.GetChildren().Add(table);

        var pages = new BackgroundLoader(document, new BuildOptions(), 0).GetResults();

        XmlElement2 page = pages[0].GetElement();
        double width = page.GetDescendants(false).OfType<TableFramer>().First().GetBounds().Width;
        Assert.Equal(page.GetContentBounds().Width + 5.4 + 20, width, 6);
    }

    /// <summary>
    /// A table ends its last row's bottom margin below that row, whatever the row's right margin.
    /// </summary>
    [Fact]
    public void EndsATableTheLastRowsBottomMarginBelowIt()
    {
        DocumentModel document = TestDocument(out NodeGroup section);
        var cell = new Cell5(document, new ElementGroup(document));
        cell.GetFill().SetPadding(new Padding(0, 0, 30, 2));
        var row = new CellElement(document);
        row.oir().Add(cell);
        var table = new TableElement2(document);
        table.altn().Add(row);
        section.GetChildren().Add(table);

        XmlElement2 page = new BackgroundLoader(document, new BuildOptions(), 0).GetResults()[0].GetElement();

        TableFramer framer = page.GetDescendants(false).OfType<TableFramer>().Single();
        Assert.Equal(framer.LastChild().GetBounds().GetBottom() + 2, framer.GetBounds().Height, 6);
    }

    /// <summary>
    /// A table wider than its content shares its width over columns of no set width in proportion
    /// to their content.
    /// </summary>
    [Fact]
    public void SharesATablesWidthOverFreeColumnsByTheirContent()
    {
        DocumentModel document = TestDocument(out NodeGroup section);
        var row = new CellElement(document);
        foreach (string text in new[] { "A", "AAAA" })
        {
            var paragraph = new ElementGroup(document);
            paragraph.GetInlines().Add(new Area(document, text));
            var cell = new Cell5(document, paragraph);
            cell.GetFill().SetPadding(new Padding(0));
            row.oir().Add(cell);
        }
        var table = new TableElement2(document);
        table.GetFormat().SetCellSize(new CellSize(300, DimensionUnit.Point));
        table.altn().Add(row);
        section.GetChildren().Add(table);

        XmlElement2 page = new BackgroundLoader(document, new BuildOptions(), 0).GetResults()[0].GetElement();

        TableFramer framer = page.GetDescendants(false).OfType<TableFramer>().Single();
        double[] widths = ((ContainerNodeBase)framer.FirstChild()).GetDirectChildren().Select(cell => cell.GetBounds().Width).ToArray();
        Assert.Equal(60, widths[0], 6);
        Assert.Equal(240, widths[1], 6);
    }

    /// <summary>
    /// At a center tab stop the text after the tab is centred on the stop, whether the tab starts
    /// the line or follows text.
    /// </summary>
    [Fact]
    public void CentresTheTextAfterACenterTabOnTheStop()
    {
        DocumentModel document = TestDocument(out NodeGroup section);
        var titles = new List<Area>();
        foreach (string before in new[] { "", "Name" })
        {
            var paragraph = new ElementGroup(document);
            paragraph.GetParagraphFormat().ajmm().nxl(new Breakpoint(200, BreakKind.Center));
            paragraph.GetInlines().Add(new Area(document, before));
            paragraph.GetInlines().Add(new FrameElement(document, BreakKind2.Tab));
            var title = new Area(document, "Title");
            paragraph.GetInlines().Add(title);
            section.GetChildren().Add(paragraph);
            titles.Add(title);
        }

        XmlElement2 page = new BackgroundLoader(document, new BuildOptions(), 0).GetResults()[0].GetElement();

        foreach (Area title in titles)
        {
            LayoutRect[] glyphs = page.GetDescendants(false).OfType<IndexedRun>().Where(glyph => glyph.Source() == title)
                .Select(glyph => glyph.GetBounds(c => !(c is XmlElement2))).ToArray();
            Assert.Equal(200, (glyphs.First().Left + glyphs.Last().GetRight()) / 2 - page.GetContentBounds().Left, 2);
        }
    }

    /// <summary>
    /// In a frame narrower than any word, a word ended by a line break keeps the break on its line,
    /// and the text after the break goes on the next line.
    /// </summary>
    [Fact]
    public void EndsALineThatNothingFitsInAtItsLineBreak()
    {
        DocumentModel document = TestDocument(out NodeGroup section);
        var paragraph = new ElementGroup(document);
        var word = new Area(document, "W");
        var after = new Area(document, "x");
        paragraph.GetInlines().Add(word);
        paragraph.GetInlines().Add(new FrameElement(document, BreakKind2.LineBreak));
        paragraph.GetInlines().Add(after);
        section.GetChildren().Add(paragraph);
        var frame = new Group(null, section.GetChildren());
        frame.SetBounds(new LayoutRect(0, 0, 1, double.MaxValue / 4));

        frame.Arrange(new ArrangeContext { Document = document, Options = new BuildOptions(), UnboundedHeight = true });

        IndexedRun[] glyphs = frame.GetDescendants(false).OfType<IndexedRun>().ToArray();
        Assert.Equal(2, glyphs.Length);
        Assert.True(glyphs.Single(glyph => glyph.Source() == after).GetBounds(c => true).Top
            > glyphs.Single(glyph => glyph.Source() == word).GetBounds(c => true).Top);
    }

    /// <summary>
    /// At a decimal tab stop the decimal separator starts on the stop, also where the page is laid
    /// out on another thread than the one that first used the layout.
    /// </summary>
    [Fact]
    public void PutsTheDecimalSeparatorOnADecimalTabStop()
    {
        RuntimeHelpers.RunClassConstructor(typeof(FieldLayoutPass).TypeHandle);
        DocumentModel document = TestDocument(out NodeGroup section);
        var paragraph = new ElementGroup(document);
        paragraph.GetParagraphFormat().ajmm().nxl(new Breakpoint(200, BreakKind.Decimal));
        paragraph.GetInlines().Add(new FrameElement(document, BreakKind2.Tab));
        var number = new Area(document, "12" + CultureInfo.CurrentUICulture.NumberFormat.NumberDecimalSeparator[0] + "5");
        paragraph.GetInlines().Add(number);
        section.GetChildren().Add(paragraph);

        XmlElement2 page = new BackgroundLoader(document, new BuildOptions(), 0).GetResults()[0].GetElement();

        IndexedRun separator = page.GetDescendants(false).OfType<IndexedRun>().Single(glyph => glyph.Source() == number && glyph.GetIndex() == 2);
        Assert.Equal(200, separator.GetBounds(c => !(c is XmlElement2)).Left - page.GetContentBounds().Left, 2);
    }

    /// <summary>
    /// A page field laid out with no page reads 1 (in digits), as a section field with no section
    /// reads section 1.
    /// </summary>
    [Fact]
    public void NumbersAPageFieldWithoutAPageAsOne()
    {
        DocumentModel document = TestDocument(out NodeGroup section);
        var paragraph = new ElementGroup(document);
        var field = new ElementWrapper(document, SautinSoft.Document.FieldType.Page, "PAGE", new[] { new Area(document, "9") });
        paragraph.GetInlines().Add(field);
        section.GetChildren().Add(paragraph);
        var frame = new Group(null, section.GetChildren());
        frame.SetBounds(new LayoutRect(0, 0, 300, double.MaxValue / 4));

        frame.Arrange(new ArrangeContext { Document = document, Options = new BuildOptions(), UnboundedHeight = true });

        Assert.Equal("1", ((Area)field.GetResult().GetFirst()).GetText());
    }

    /// <summary>
    /// The character format that layout resolves once and keeps gives the values set after that.
    /// </summary>
    [Fact]
    public void ResolvesACharacterFormatAnewOnceItIsSet()
    {
        var settings = new ViewSettings();
        Assert.False(settings.Resolve(true, false).ilp.Value);

        settings.SetBold(true);

        Assert.True(settings.Resolve(true, false).ilp.Value);
    }
}
