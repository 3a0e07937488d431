using System;
using System.Drawing;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Xml.Linq;
using RegistrationApp;
using Xunit;

public class PdfToWordTests : ConversionTests
{
    #region DOCX

    private static readonly XNamespace W = "http://schemas.openxmlformats.org/wordprocessingml/2006/main";
    private static readonly XNamespace Wp = "http://schemas.openxmlformats.org/drawingml/2006/wordprocessingDrawing";

    /// <summary>
    /// The sample page with the blue image Im1 under it.
    /// </summary>
    private string MakePdf()
    {
        string content = TestPdf.Sample + "q 40 0 0 40 40 40 cm /Im1 Do Q\n";
        string source = Path.Combine(folder, "page.pdf");
        File.WriteAllBytes(source, TestPdf.Make(300, 300, "", content));
        return source;
    }

    /// <summary>Converts the page to DOCX; returns the package's entry names and word/document.xml.</summary>
    private XDocument ConvertToDocx(ConversionSettings settings, out string[] entries)
    {
        string docx = new PdfConverter(settings).Convert(MakePdf(), NotificationMessage.EDocumentType.Unknown, null, ExportFormat.ToWord, folder);
        Assert.Equal(Path.Combine(folder, "page.docx"), docx);
        using (ZipArchive package = new ZipArchive(File.OpenRead(docx)))
        {
            entries = package.Entries.Select(entry => entry.FullName).ToArray();
            using (Stream document = package.GetEntry("word/document.xml").Open())
                return XDocument.Load(document);
        }
    }

    private static string TextOf(XElement element)
    {
        return string.Join(" ", element.Descendants(W + "t").Select(text => text.Value.Trim()));
    }

    [Fact]
    public void DocxHasTheWordsInOrderTheTableByRowsAndThePicture()
    {
        string[] entries;
        XDocument document = ConvertToDocx(new ConversionSettings(), out entries);
        Assert.Contains("Amber foxes jumped over lazy brown hedgehogs quietly. Second paragraph stands alone. Alpha Beta Gamma Delta", TextOf(document.Root));
        XElement table = Assert.Single(document.Descendants(W + "tbl"));
        Assert.Equal(new[] { "Alpha|Beta", "Gamma|Delta" },
            table.Elements(W + "tr").Select(row => string.Join("|", row.Elements(W + "tc").Select(TextOf))));
        Assert.Single(entries, entry => entry.StartsWith("word/media/"));
        Assert.Contains("[Content_Types].xml", entries);
        Assert.Contains("word/_rels/document.xml.rels", entries);
    }

    [Fact]
    public void KeepImagesOffWritesNoPicture()
    {
        var settings = new ConversionSettings();
        settings.Word.SetKeepImages(false);
        string[] entries;
        XDocument document = ConvertToDocx(settings, out entries);
        Assert.DoesNotContain(entries, entry => entry.StartsWith("word/media/"));
        Assert.Empty(document.Descendants(W + "drawing"));
    }

    /// <summary>The exact layout writes each line as a text box anchored where it stood on the page.</summary>
    [Fact]
    public void ExactWritesTextBoxesAtTheirPlace()
    {
        var settings = new ConversionSettings();
        settings.Word.SetLayout(PdfConverter.WordOptions.WordLayout.Exact);
        string[] entries;
        XDocument document = ConvertToDocx(settings, out entries);
        XElement box = document.Descendants(Wp + "anchor").Single(anchor => TextOf(anchor) == "Second paragraph stands alone.");
        XElement across = box.Element(Wp + "positionH");
        XElement down = box.Element(Wp + "positionV");
        Assert.Equal("page", (string)across.Attribute("relativeFrom"));
        Assert.Equal("page", (string)down.Attribute("relativeFrom"));
        // 40 points from the left, the top of the 12 point line whose baseline is 90 points from the top.
        Assert.Equal(40 * 12700, (long)across.Element(Wp + "posOffset"));
        double top = (long)down.Element(Wp + "posOffset") / 12700d;
        Assert.InRange(top, 90 - 14, 90 - 6);
    }

    /// <summary>Two columns of lines make a two-column section; the second column starts at a column break, not a page break.</summary>
    [Fact]
    public void ColumnsBreakAtAColumnBreak()
    {
        var content = new System.Text.StringBuilder("BT /F1 10 Tf\n");
        for (int i = 0; i < 12; i++)
            content.Append("1 0 0 1 40 " + (260 - i * 12) + " Tm (Left column line " + i + ") Tj 1 0 0 1 170 " + (260 - i * 12) + " Tm (Right side text " + i + ") Tj\n");
        string source = Path.Combine(folder, "columns.pdf");
        File.WriteAllBytes(source, TestPdf.Make(300, 300, "", content.Append("ET\n").ToString()));
        string docx = new PdfConverter(new ConversionSettings()).Convert(source, NotificationMessage.EDocumentType.Unknown, null, ExportFormat.ToWord, folder);
        XDocument document;
        using (ZipArchive package = new ZipArchive(File.OpenRead(docx)))
        using (Stream part = package.GetEntry("word/document.xml").Open())
            document = XDocument.Load(part);
        Assert.Equal("2", (string)Assert.Single(document.Descendants(W + "cols")).Attribute(W + "num"));
        Assert.Equal(new[] { "column" }, document.Descendants(W + "br").Select(br => (string)br.Attribute(W + "type")));
    }

    [Fact]
    public void AFileThatIsNotAPdfFails()
    {
        string source = Path.Combine(folder, "notes.pdf");
        File.WriteAllText(source, "These are notes, not a PDF.");
        Assert.ThrowsAny<Exception>(() => new PdfConverter(new ConversionSettings()).Convert(source, NotificationMessage.EDocumentType.Unknown, null, ExportFormat.ToWord, folder));
        Assert.Empty(Directory.GetFiles(folder, "*.docx"));
    }

    #endregion

    #region Layout

    /// <summary>A page's layout, its steps open to the tests.</summary>
    private sealed class Layout : LayoutBuilder
    {
        public Layout() : base(new DocumentModel(), new RenderOptions()) { }

        /// <summary>A black square of the given side with its lower left corner at (x, y), painted as the order-th item.</summary>
        public static LabelRun Square(float x, float y, float side, uint order)
        {
            var run = new LabelRun { Points = new[] { new PointF(x, y), new PointF(x + side, y), new PointF(x + side, y + side), new PointF(x, y + side) }, Color = Color.Black, Order = order };
            run.UpdateBounds();
            return run;
        }

        public BlockGroup Tiles(BlockGroup source) { return ExtractRegionGroups(source); }

        public void Merge(BlockGroup tiles) { MergeAdjacentRuns(tiles); }

        /// <summary>Puts the glyph, the tile and the shape on the page and gives them the cells they lie in.</summary>
        public void AssignCells(Cell4 cell, Glyph glyph, BitmapTile tile, LabelRun shape)
        {
            Cells = new[] { cell };
            MainArea.Add(glyph);
            MiddleContainer.Add(tile);
            Blocks.Add(shape);
            AssignImageSources();
        }
    }

    /// <summary>Each run of shapes painted one after another becomes a tile, the first shape of the second run too.</summary>
    [Fact]
    public void EachRunOfShapesInPaintOrderBecomesATile()
    {
        var source = new LayoutBuilder.BlockGroup();
        source.Add(Layout.Square(10, 10, 10, 1));
        source.Add(Layout.Square(20, 10, 10, 2));
        source.Add(Layout.Square(100, 100, 10, 5));
        LayoutBuilder.BlockGroup tiles = new Layout().Tiles(source);
        Assert.Equal(2, tiles.Count());
        Assert.Equal(0, source.Count());
    }

    /// <summary>A rotated picture on an upright one of the same width stays apart from it.</summary>
    [Fact]
    public void ARotatedPictureIsNotMergedWithAnUprightOne()
    {
        var tiles = new LayoutBuilder.BlockGroup();
        foreach (float angle in new[] { 0f, 90f })
        {
            var tile = new LayoutBuilder.BitmapTile(new Bitmap(1, 1)) { Angle = angle };
            tile.SetBounds(new RectangleF(10, angle == 0 ? 20 : 30, 10, -10));
            tiles.Add(tile);
        }
        new Layout().Merge(tiles);
        Assert.Equal(2, tiles.Count());
    }

    /// <summary>A cell that holds text, a picture and a shape gives each of them the cell.</summary>
    [Fact]
    public void TextPicturesAndShapesInACellAreGivenTheCell()
    {
        var cell = new Cell4 { bounds = new RectangleF(0, 100, 100, -100) };
        var glyph = new LayoutBuilder.Glyph();
        glyph.SetBounds(new RectangleF(10, 90, 10, -10));
        var tile = new LayoutBuilder.BitmapTile(new Bitmap(1, 1));
        tile.SetBounds(new RectangleF(30, 90, 10, -10));
        LayoutBuilder.LabelRun shape = Layout.Square(50, 50, 10, 3);
        new Layout().AssignCells(cell, glyph, tile, shape);
        Assert.Same(cell, glyph.Cell);
        Assert.Same(cell, tile.Cell);
        Assert.Same(cell, shape.Cell);
    }

    #endregion
}
