/*
 * Checks three text paths end to end: HTML turned into RTF, plain lines laid out into PDF pages
 * and read back through the parser, and the Shift JIS charset probe. Each test builds its input in
 * code.
 */
using System.Collections;
using System.IO;
using System.Text;
using System.Text.RegularExpressions;
using Xunit;

public class TextConverterTests
{
    [Fact]
    public void HtmlBecomesRichTextWithParagraphsGroupsAndEscapes()
    {
        string rtf = new RtfConverter().ParseText("<html><body><p>Hello <b>bold</b> &amp; {x}</p><ul><li>one</li></ul><table><tr><td>c1</td><td>c2</td></tr></table><p>caf\u00e9<br>end</p></body></html>");

        Assert.StartsWith("{\\rtf1", rtf);
        // Bold becomes an RTF group, the entity &amp; is decoded, and literal braces are escaped
        // because they delimit RTF groups.
        Assert.Contains("Hello {\\b bold} & \\{x\\}\\par", rtf);
        Assert.Contains("\\bullet\\tab one\\par", rtf);
        Assert.Contains("\\trowd\\trgaph108\\cellx4500\\cellx9000\r\n\\pard\\intbl c1\\cell\r\n\\pard\\intbl c2\\cell\r\n\\row", rtf);
        Assert.Contains("caf\\u233?\\line end", rtf);
        Assert.EndsWith("}", rtf);
    }

    [Fact]
    public void TextPagesFillUpAndTheirObjectsRenumberByPage()
    {
        ArrayList items = new ArrayList();
        for (int i = 0; i < 100; i++)
        {
            items.Add("line " + i);
        }
        MemoryStream pdf = new MemoryStream();
        RenderContext context = new RenderContext(pdf);
        LayoutOptions options = new LayoutOptions();
        TextPageSettings settings = new TextPageSettings();
        PageRenderer2 renderer = new PageRenderer2(context, options, string.Empty);
        renderer.RenderDocument(context, items, new PageInfo(), options, settings);
        // EmitPageTexts and Finish run before the stream is rewound, since the assertions read the
        // finished file.
        renderer.EmitPageTexts(settings);
        context.Finish();

        pdf.Position = 0;
        PdfFileReader reader = new PdfFileReader(pdf);
        reader.Parse();
        ObjectTable table = new ObjectTable();
        table.Load(reader, null, 10);

        // 10 pt text at 1.2 leading from y 710 down to the 72 pt margin: 54 lines a page.
        Assert.Equal(new[] { 1, 2 }, table.PageNumbers.ToArray());
        string page = table.Objects[table.PageMap[2]].Body;
        string content = table.Objects[int.Parse(Regex.Match(page, @"/Contents (\d+) 0 R").Groups[1].Value)].Body;
        Assert.Contains("(line 54) Tj", content);
        Assert.Contains("(line 99) Tj", content);
        Assert.DoesNotContain("(line 53) Tj", content);
        // The page's /Parent reference must name an object in the table, which shows the page tree
        // was renumbered along with the pages.
        Assert.True(table.Objects.ContainsKey(int.Parse(Regex.Match(page, @"/Parent (\d+) 0 R").Groups[1].Value)));
    }

    [Fact]
    public void ShiftJisProbeFindsJapaneseAndRejectsIllegalBytes()
    {
        byte[] japanese = Encoding.GetEncoding(932).GetBytes(string.Concat(Enumerable(40, "\u3053\u308c\u306f\u65e5\u672c\u8a9e\u306e\u6587\u7ae0\u3067\u3059\u3002")));
        CharsetProbe probe = new CharsetProbe();
        probe.HandleData(japanese, 0, japanese.Length);
        Assert.True(probe.GetConfidence() > 0.9f);

        probe.Reset();
        // After Reset, 0x81 opens a two-byte character but 0x7F is not a legal Shift JIS trail
        // byte, so the probe rejects the data.
        Assert.Equal(ProbeState.NotMe, probe.HandleData(new byte[] { 0x81, 0x7F }, 0, 2));
    }

    private static string[] Enumerable(int count, string text)
    {
        string[] parts = new string[count];
        for (int i = 0; i < count; i++)
        {
            parts[i] = text;
        }
        return parts;
    }
}
