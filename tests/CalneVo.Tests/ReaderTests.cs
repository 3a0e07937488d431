/*
 * Tests that a DocumentBuilder turns inserted HTML and plain text into paragraphs, formats, links
 * and tables, that a cloned DocumentModel takes the fonts its default format names, and that the
 * builder's cursor can be placed by character count and at a document's start or end. Each test
 * builds its own document and reads it back through the children of the first entry of alqi().
 */
using System.Linq;
using Xunit;

public class ReaderTests
{
    /// <summary>
    /// Joins the text of all of a paragraph's inlines, so checks compare whole paragraph strings.
    /// </summary>
    private static string Text(ElementGroup paragraph)
    {
        return InlineContainerHelper.GetText(paragraph.GetInlines());
    }

    [Fact]
    public void HtmlContentInsertedByTheBuilderKeepsBlocksFormatsLinksAndTables()
    {
        var builder = new DocumentBuilder();
        // The head, the style, the double space and the newline leave no text of their own: the
        // first paragraph reads "one two link", as the filter below expects.
        builder.InsertContent("<html><head><title>T</title><style>p { color: red }</style></head><body>"
            + "<p style='text-align:center'>one  <b>two</b>\n<a href='http://x.test/'>link</a></p>"
            + "<ul><li>first</li><li>second</li></ul>"
            + "<table><tr><td>a</td><th>b</th></tr><tr><td colspan=2>c</td></tr></table></body></html>", false);

        var blocks = builder.GetDocument().alqi()[0].GetChildren().ToList();
        // The builder starts the document with a line of its own; the content comes after it.
        var paragraphs = blocks.OfType<ElementGroup>().SkipWhile(p => Text(p) != "one two link").ToList();
        Assert.NotEmpty(paragraphs);
        Assert.Equal(Alignment3.Center, paragraphs[0].GetParagraphFormat().GetAlignment());
        Area bold = paragraphs[0].GetInlines().OfType<Area>().Single(a => a.GetText() == "two");
        Assert.True(bold.GetFormatting().IsBold());
        Comment link = paragraphs[0].GetInlines().OfType<Comment>().Single();
        Assert.Equal("http://x.test/", link.GetAddress());
        Assert.Equal("\u2022first", Text(paragraphs[1]));
        // The list item's second inline, after its bullet, is a FrameElement.
        Assert.IsType<FrameElement>(paragraphs[1].GetInlines()[1]);

        TableElement2 table = blocks.OfType<TableElement2>().Single();
        // Each table row is an entry of altn() and each cell an entry of oir(): the th cell (row
        // 0, index 1) is bold and the colspan=2 cell spans two columns.
        Assert.Equal(2, table.altn().Count);
        Assert.True(table.altn()[0].oir()[1].GetChildren().OfType<ElementGroup>().Single().GetInlines().OfType<Area>().Single().GetFormatting().IsBold());
        Assert.Equal(2, table.altn()[1].oir()[0].ColumnSpan);
    }

    [Fact]
    public void TextInsertedByTheBuilderMakesOneParagraphPerLine()
    {
        var builder = new DocumentBuilder();
        // Both "\r\n" and "\n" end a paragraph, giving three, and the tab adds no text ("bc") but
        // sits as a FrameElement between b and c.
        builder.InsertText("a\r\nb\tc\nd");
        var paragraphs = builder.GetDocument().alqi()[0].GetChildren().OfType<ElementGroup>().Where(p => p.GetInlines().Count > 0).ToList();
        // The builder starts the document with a line of its own; the text comes after it.
        Assert.Equal(new[] { "a", "bc", "d" }, paragraphs.Skip(paragraphs.Count - 3).Select(Text).ToArray());
        Assert.IsType<FrameElement>(paragraphs[paragraphs.Count - 2].GetInlines()[1]);
    }

    private sealed class BoldFont : TestFont
    {
        public BoldFont(string family) : base(family) { }

        public override bool IsBold() { return true; }
    }

    [Fact]
    public void ACopiedDocumentBringsEveryStyleOfTheFontItNames()
    {
        var document = new DocumentModel();
        // Two fonts of the family "Test" are registered, one regular and one bold.
        document.alqw().adbc(new TestFont("Test"), true);
        document.alqw().adbc(new BoldFont("Test"), true);
        document.alqj().SetFontName("Test");
        // The copy takes every style of the family its default format names into its own fonts.
        DocumentModel copy = document.Clone(false);
        // The copy answers true for both the regular and the bold style, so it took both fonts of
        // the named family.
        Assert.True(copy.alqw().adbc("Test", false, false));
        Assert.True(copy.alqw().adbc("Test", true, false));
    }

    [Fact]
    public void TheBuilderFindsAPlaceByCharacterCount()
    {
        var builder = new DocumentBuilder();
        builder.InsertText("abc\r\ndef");
        // With "abc\r\ndef", the cursor lands inside the run "def" at offset 1, so -1 chose the
        // last paragraph here.
        builder.MoveToParagraphRange(-1, 1);
        ReferenceResolver cursor = builder.GetCursor();
        Assert.Equal(MatchOutcome.InsideText, cursor.GetRefMode());
        Assert.Equal("def", ((Area)cursor.GetTarget()).GetText());
        Assert.Equal(1, cursor.GetOffset());

        // A count past the text is the paragraph's end.
        builder.MoveToParagraphRange(-1, -1);
        Assert.NotEqual(MatchOutcome.InsideText, builder.GetCursor().GetRefMode());
    }

    [Fact]
    public void ABuilderOnADocumentStartsAtItsStartAndMovesToItsEnd()
    {
        var builder = new DocumentBuilder();
        builder.InsertText("first");
        builder.AddSection();
        builder.InsertText("last");

        // A second builder over the same document starts at its start, so "start" becomes the
        // first paragraph of the first section; after MoveToEnd, "end" is the last paragraph of
        // the section AddSection made.
        var again = new DocumentBuilder(builder.GetDocument());
        again.InsertText("start");
        again.MoveToEnd();
        again.InsertText("end");
        var sections = builder.GetDocument().alqi();
        Assert.Equal("start", Text(sections[0].GetChildren().OfType<ElementGroup>().First()));
        Assert.Equal("end", Text(sections[sections.Count - 1].GetChildren().OfType<ElementGroup>().Last()));
    }
}
