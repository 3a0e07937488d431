using System.Linq;
using System.Text;
using Xunit;

public class ZDebugH12
{
    private sealed class TestFont : FontMetrics
    {
        public override string FamilyName() { return "Test"; }
        public override string StyledName() { return "Test"; }
        public override double Ascent() { return 0.8; }
        public override double Descent() { return -0.2; }
        public override double LineSpacing() { return 1.15; }
        public override bool IsItalic() { return false; }
        public override bool IsBold() { return false; }
        public override int[] CharacterWidths(int code) { return new[] { 0, 500 }; }
        public override int GetCharacterWidth(int code) { return 500; }
    }

    static void Dump(ChainNode2 node, StringBuilder sb, int depth)
    {
        var b = node.GetBounds();
        string extra = "";
        if (node is IndexedRun) extra = " '" + ((Area)node.Source()).GetText()[((IndexedRun)node).GetIndex()] + "'";
        sb.Append(new string(' ', depth * 2) + node.GetType().Name + " [" + b.Left.ToString("0.#") + "," + b.Top.ToString("0.#") + " " + b.Width.ToString("0.#") + "x" + b.Height.ToString("0.#") + "]" + extra + "\n");
        var c = node as ContainerNodeBase;
        if (c != null && depth < 6) { int n = 0; foreach (var ch in c.GetDirectChildren()) { if (n++ > 12 && depth >= 4) { sb.Append(new string(' ', depth*2+2) + "...\n"); break; } Dump(ch, sb, depth + 1); } }
    }

    [Fact]
    public void DumpLayout()
    {
        var document = new DocumentModel();
        document.alqw().adbc(new TestFont(), true);
        document.alqj().SetFontName("Test");
        var section = new NodeGroup(document);
        document.alqi().Add(section);
        for (int i = 0; i < 40; i++)
        {
            string text = "Paragraph " + i + " " + string.Concat(Enumerable.Repeat("word ", 60 + i % 7));
            var paragraph = new ElementGroup(document);
            paragraph.GetInlines().Add(new Area(document, text));
            section.GetChildren().Add(paragraph);
        }
        var sb = new StringBuilder();
        try {
            var pages = new BackgroundLoader(document, new BuildOptions(), 3).GetResults();
            sb.Append("pages " + pages.Count + "\n");
            foreach (var p in pages) Dump(p.GetElement(), sb, 0);
        } catch (System.Exception e) { sb.Append(e.ToString()); }
        System.IO.File.WriteAllText("/tmp/h12dump.txt", sb.ToString());
    }
}
