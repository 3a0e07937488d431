using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;

/// <summary>
/// Writes a document as RTF: the font and colour tables, then each section (page size, margins,
/// headers and footers) with its paragraphs, tables, pictures, floating text boxes and pictures,
/// and hyperlinks. Every character past ASCII is written as a \u escape, so the file is ASCII.
/// </summary>
internal sealed class RtfDocumentWriter : WordWriterBase, DocumentWriterBase
{
    private static readonly string[] SectionBreaks = { "\\sbknone", "\\sbkcol", "\\sbkpage", "\\sbkeven", "\\sbkodd" };
    private static readonly string[] Parts = { "\\header", "\\headerf", "\\headerl", "\\footer", "\\footerf", "\\footerl" };
    private static readonly string[] Alignments = { "\\ql", "\\qc", "\\qr", "\\qj" };
    private static readonly string[] RowAlignments = { "\\trql", "\\trqc", "\\trqr", "\\trql" };
    private static readonly string[] VerticalAlignments = { "\\clvertalt", "\\clvertalc", "\\clvertalb" };
    private static readonly string[] CellBorders = { "\\clbrdrl", "\\clbrdrt", "\\clbrdrr", "\\clbrdrb" };
    /// <summary>The border lines by DashStyle3 from Dotted on; the rest are written single.</summary>
    private static readonly string[] BorderLines = { "\\brdrdot", "\\brdrdash", "\\brdrs", "\\brdrth", "\\brdrdb", "\\brdrtriple", "\\brdrdashd", "\\brdrdashdd", "\\brdrdashsm" };
    /// <summary>The underlines by FontHint.</summary>
    private static readonly string[] Underlines = { "", "\\ul", "\\ulw", "\\uldb", "\\uld", "\\ulth", "\\uldash", "\\uldashd", "\\uldashdd", "\\ulwave" };
    /// <summary>The \shpwr wrap kinds by Alignment2 (behind and in front of text: none).</summary>
    private static readonly int[] Wraps = { 2, 4, 5, 1, 3, 3 };

    private RtfWriterOptions options;
    private StringBuilder rtf;
    private List<string> fonts;
    private List<Color2> colors;
    private bool inHeader;
    private int shapeCount;

    public void WriteDocument(DocumentModel document, Stream output, ExportOptions options)
    {
        this.options = (RtfWriterOptions)options;
        rtf = new StringBuilder();
        fonts = new List<string> { "Times New Roman" };
        colors = new List<Color2>();
        NodeGroup first = null;
        foreach (NodeGroup section in document.alqi())
        {
            // Continuous: the later sections go on in the first one, with no break.
            if (first == null || !this.options.GetContinuous())
            {
                if (first != null)
                    rtf.Append("\\sect").AppendLine();
                WriteSection(section, first == null);
                first = first ?? section;
            }
            WriteBlocks(section.GetChildren(), 0, null);
        }

        // The font and colour tables go first but are known once the body has named them.
        StringBuilder head = new StringBuilder("{\\rtf1\\ansi\\ansicpg1252\\deff0\\uc1{\\fonttbl");
        for (int i = 0; i < fonts.Count; i++)
        {
            head.Append("{\\f").Append(i).Append("\\fnil ");
            Text(head, fonts[i]);
            head.Append(";}");
        }
        head.Append("}{\\colortbl;");
        foreach (Color2 color in colors)
            head.Append("\\red").Append(color.GetRed()).Append("\\green").Append(color.GetGreen()).Append("\\blue").Append(color.GetBlue()).Append(';');
        head.Append('}');
        if (first != null)
        {
            DocumentMetadata page = first.GetStyleSheet();
            head.Append("\\paperw").Append(Twips(page.GetPageWidth())).Append("\\paperh").Append(Twips(page.GetPageHeight()))
                .Append("\\margl").Append(Twips(page.ambx().Left)).Append("\\margr").Append(Twips(page.ambx().GetRight()))
                .Append("\\margt").Append(Twips(page.ambx().Top)).Append("\\margb").Append(Twips(page.ambx().GetBottom()));
        }
        head.AppendLine().Append(rtf).Append('}');
        byte[] bytes = Encoding.ASCII.GetBytes(head.ToString());
        output.Write(bytes, 0, bytes.Length);
    }

    /// <summary>
    /// The section's break, page size and margins, then its headers and footers.
    /// </summary>
    private void WriteSection(NodeGroup section, bool first)
    {
        DocumentMetadata page = section.GetStyleSheet();
        PageMargins margins = page.ambx();
        rtf.Append("\\sectd").Append(first ? "" : SectionBreaks[(int)page.GetSectionStart()])
            .Append("\\pgwsxn").Append(Twips(page.GetPageWidth())).Append("\\pghsxn").Append(Twips(page.GetPageHeight()))
            .Append("\\marglsxn").Append(Twips(margins.Left)).Append("\\margrsxn").Append(Twips(margins.GetRight()))
            .Append("\\margtsxn").Append(Twips(margins.Top)).Append("\\margbsxn").Append(Twips(margins.GetBottom()))
            .Append("\\headery").Append(Twips(margins.GetHeaderDistance())).Append("\\footery").Append(Twips(margins.GetFooterDistance()));
        if (page.GetPageOrientation() == PageVerticalAlign.Landscape)
            rtf.Append("\\lndscpsxn");
        rtf.AppendLine();
        if (!options.GetKeepHeaders())
            return;
        if (section.GetAnchor()[FooterKind.HeaderFirst] != null || section.GetAnchor()[FooterKind.FooterFirst] != null)
            rtf.Append("\\titlepg");
        foreach (BodyPart part in section.GetAnchor())
        {
            rtf.Append('{').Append(Parts[(int)part.GetFooterKind()]).Append(' ');
            inHeader = true;
            WriteBlocks(part.akez(), 0, null);
            inHeader = false;
            rtf.Append('}').AppendLine();
        }
    }

    /// <summary>
    /// Writes paragraphs and tables at a table depth (0 outside tables). With end set (a cell's
    /// mark), the last paragraph ends with it, or an empty paragraph is added to carry it.
    /// </summary>
    private void WriteBlocks(GroupList blocks, int depth, string end)
    {
        ChainNode last = blocks.Count > 0 ? blocks[blocks.Count - 1] : null;
        foreach (ChainNode node in blocks)
        {
            if (node is ElementGroup)
                WriteParagraph((ElementGroup)node, depth, end != null && node == last ? end : "\\par");
            else if (node is TableElement2)
                WriteTable((TableElement2)node, depth + 1);
            else if (node is ContentRunBuilder)
                WriteBlocks(((ContentRunBuilder)node).wec(), depth, null);
        }
        if (end != null && !(last is ElementGroup))
            rtf.Append("\\pard\\plain\\intbl\\itap").Append(depth).Append(' ').Append(end).AppendLine();
    }

    private void WriteParagraph(ElementGroup paragraph, int depth, string end)
    {
        CharacterFormat2 format = paragraph.GetParagraphFormat();
        rtf.Append("\\pard\\plain");
        if (depth > 0)
            rtf.Append("\\intbl\\itap").Append(depth);
        rtf.Append(Alignments[(int)format.GetAlignment()])
            .Append("\\li").Append(Twips(format.GetLeftIndent())).Append("\\ri").Append(Twips(format.GetRightIndent()))
            .Append("\\fi").Append(Twips(format.GetFirstLineIndent()))
            .Append("\\sb").Append(Twips(format.GetSpaceBefore())).Append("\\sa").Append(Twips(format.GetSpaceAfter()));
        if (format.GetAutoSpaceBefore())
            rtf.Append("\\sbauto1");
        if (format.GetAutoSpaceAfter())
            rtf.Append("\\saauto1");
        // Auto spacing is a multiple of a line (240 twentieths); exact is written negative.
        switch (format.GetLineSpacingRule())
        {
            case Alignment.Auto:
                rtf.Append("\\sl").Append((long)Math.Round(format.GetLineSpacing() * 240d)).Append("\\slmult1");
                break;
            case Alignment.Exact:
                rtf.Append("\\sl-").Append(Twips(format.GetLineSpacing())).Append("\\slmult0");
                break;
            default:
                rtf.Append("\\sl").Append(Twips(format.GetLineSpacing())).Append("\\slmult0");
                break;
        }
        // An empty paragraph keeps its height by its mark's format, set before the mark.
        if (paragraph.GetInlines().Count == 0)
            RunFormat(paragraph.akfz().Resolve(false, false));
        rtf.Append(' ');
        WriteInlines(paragraph.GetInlines(), depth);
        rtf.Append(end).AppendLine();
    }

    /// <summary>
    /// The run format as the layout builder sets it and HtmlExporter reads it: the size in imj,
    /// bold in ilr, italic in imc, underline in imq, strikes in imm and ilt, the colour in ilu.
    /// </summary>
    private void RunFormat(CharacterFormatting format)
    {
        int font = string.IsNullOrEmpty(format.ilv) ? 0 : fonts.IndexOf(format.ilv);
        if (font < 0)
        {
            font = fonts.Count;
            fonts.Add(format.ilv);
        }
        rtf.Append("\\f").Append(font).Append("\\fs").Append((long)Math.Round(format.imj.Value * 2d));
        if (format.ilr.Value)
            rtf.Append("\\b");
        if (format.imc.Value)
            rtf.Append("\\i");
        rtf.Append(Underlines[(int)format.imq.Value]);
        if (format.imm.Value || format.ilt.Value)
            rtf.Append("\\strike");
        if (Visible(format.ilu))
            rtf.Append("\\cf").Append(ColorIndex(format.ilu.Value));
    }

    private void WriteInlines(ChildElementCollection inlines, int depth)
    {
        foreach (ContainerNode2 node in inlines)
        {
            if (node is Area)
            {
                rtf.Append('{');
                RunFormat(((Area)node).GetFormatting().Resolve(false, false));
                rtf.Append(' ');
                Text(rtf, ((Area)node).GetText());
                rtf.Append('}');
            }
            else if (node is FrameElement)
            {
                BreakKind2 kind = ((FrameElement)node).GetBreakKind();
                // A page break goes where the pages stay apart, outside tables and headers.
                if (kind == BreakKind2.PageBreak)
                    rtf.Append(options.GetContinuous() || depth > 0 || inHeader ? "" : "\\page ");
                else if (kind == BreakKind2.Column)
                    rtf.Append("\\column ");
                else if (kind == BreakKind2.Tab || node.GetKind() == ElementKind2.PositionalTab)
                    rtf.Append("\\tab ");
                else if (kind == BreakKind2.NonBreakingHyphen)
                    rtf.Append("\\_");
                else if (kind == BreakKind2.OptionalHyphen)
                    rtf.Append("\\-");
                else if (kind <= BreakKind2.LineRight)
                    rtf.Append("\\line ");
            }
            else if (node is ElementWrapper)
            {
                WriteInlines(((ElementWrapper)node).GetResult(), depth);
            }
            else if (node is Comment)
            {
                Comment link = (Comment)node;
                if (!options.GetKeepHyperlinks() || link.HasNoTarget())
                {
                    WriteInlines(link.aiot(), depth);
                    continue;
                }
                rtf.Append("{\\field{\\*\\fldinst HYPERLINK ").Append(link.IsLocal() ? "\\\\l \"" : "\"");
                Text(rtf, link.GetAddress());
                rtf.Append("\"}{\\fldrslt ");
                WriteInlines(link.aiot(), depth);
                rtf.Append("}}");
            }
            else if (node is ShapeBase2)
            {
                ShapeBase2 shape = (ShapeBase2)node;
                ImageLayout layout = shape.GetLayout() as ImageLayout;
                if (layout != null)
                    SplitGroup(shape, layout.GetHorizontalPosition().aiaj(), layout.GetVerticalPosition().amcu(), layout.GetSize(),
                        (child, left, top, size) => WriteFloating(child, layout, left, top, size));
                else if (shape is PictureShape && options.GetKeepImages())
                    WritePicture(((PictureShape)shape).GetImageData().GetData(), shape.GetLayout().GetSize().Width, shape.GetLayout().GetSize().Height);
            }
        }
    }

    /// <summary>
    /// Writes a floating shape at its place (left and top in points from its anchors) and size: a
    /// picture, a text box with its paragraphs, or a drawing drawn into a picture.
    /// </summary>
    private void WriteFloating(ShapeBase2 shape, ImageLayout layout, double left, double top, Size2 size)
    {
        GroupList text = TextOf(shape);
        if (text == null && !options.GetKeepImages())
            return;
        double rotation = shape.aigi();
        byte[] picture = text == null ? PictureOf(shape, ref size, ref rotation) : null;
        HorizontalAnchor across = layout.GetHorizontalPosition().aiai();
        VerticalAnchor down = layout.GetVerticalPosition().amct();
        rtf.Append("{\\shp{\\*\\shpinst\\shpleft").Append(Twips(left)).Append("\\shptop").Append(Twips(top))
            .Append("\\shpright").Append(Twips(left + size.Width)).Append("\\shpbottom").Append(Twips(top + size.Height))
            .Append("\\shpfhdr").Append(inHeader ? 1 : 0)
            .Append(across == HorizontalAnchor.Margin ? "\\shpbxmargin" : across == HorizontalAnchor.Column ? "\\shpbxcolumn" : "\\shpbxpage")
            .Append(down == VerticalAnchor.Margin ? "\\shpbymargin" : down == VerticalAnchor.Paragraph || down == VerticalAnchor.Line ? "\\shpbypara" : "\\shpbypage")
            .Append("\\shpwr").Append(Wraps[(int)layout.GetWrapping()]).Append("\\shpfblwtxt").Append(layout.GetWrapping() == Alignment2.BehindText ? 1 : 0)
            .Append("\\shpz").Append(layout.GetZOrder()).Append("\\shplid").Append(++shapeCount);
        Property("shapeType", text == null ? 75 : 202);
        Property("fFilled", 0);
        Property("fLine", 0);
        if (rotation % 360d != 0d)
            Property("rotation", (int)Math.Round(rotation * 65536d));
        if (text == null)
        {
            rtf.Append("{\\sp{\\sn pib}{\\sv ");
            WritePicture(picture, size.Width, size.Height);
            rtf.Append("}}");
        }
        else
        {
            Padding inset = ((Shape2)shape).GetGeometry().abib();
            Property("dxTextLeft", Emu(inset.Left));
            Property("dyTextTop", Emu(inset.Top));
            Property("dxTextRight", Emu(inset.GetRight()));
            Property("dyTextBottom", Emu(inset.GetBottom()));
            rtf.Append("{\\shptxt ");
            WriteBlocks(text, 0, null);
            rtf.Append('}');
        }
        rtf.Append("}}").AppendLine();
    }

    private void Property(string name, object value)
    {
        rtf.Append("{\\sp{\\sn ").Append(name).Append("}{\\sv ").Append(value).Append("}}");
    }

    /// <summary>
    /// Writes a picture's own bytes (PNG and JPEG as they are, other kinds turned into PNG) shown
    /// at width × height points.
    /// </summary>
    private void WritePicture(byte[] data, double width, double height)
    {
        string blip = "\\pngblip";
        int pixelWidth;
        int pixelHeight;
        using (Image image = Image.FromStream(new MemoryStream(data)))
        {
            pixelWidth = image.Width;
            pixelHeight = image.Height;
            if (image.RawFormat.Equals(ImageFormat.Jpeg))
            {
                blip = "\\jpegblip";
            }
            else if (!image.RawFormat.Equals(ImageFormat.Png))
            {
                MemoryStream png = new MemoryStream();
                image.Save(png, ImageFormat.Png);
                data = png.ToArray();
            }
        }
        rtf.Append("{\\pict").Append(blip).Append("\\picw").Append(pixelWidth).Append("\\pich").Append(pixelHeight)
            .Append("\\picwgoal").Append(Twips(width)).Append("\\pichgoal").Append(Twips(height)).AppendLine();
        for (int i = 0; i < data.Length; i++)
        {
            rtf.Append(data[i].ToString("x2"));
            if (i % 64 == 63)
                rtf.AppendLine();
        }
        rtf.Append('}');
    }

    /// <summary>
    /// Writes a table at a depth (1 for a table in the body, more for one in a cell): each row's
    /// cells with their widths, borders and shading, a cell under a row span merged into the one
    /// above it, and the cells' blocks.
    /// </summary>
    private void WriteTable(TableElement2 table, int depth)
    {
        ImageGraphicsState format = table.GetFormat();
        double[] columns = GridOf(table);
        // For each grid column, the first row no longer under a row span started in it.
        int[] spanUntil = new int[columns.Length];
        for (int rowIndex = 0; rowIndex < table.altn().Count; rowIndex++)
        {
            CellElement row = table.altn()[rowIndex];
            StringBuilder properties = new StringBuilder("\\trowd\\trgaph0\\trleft").Append(Twips(format.alvs()))
                .Append(RowAlignments[(int)format.alvn()])
                .Append("\\trpaddl").Append(Twips(format.alvr().Left)).Append("\\trpaddr").Append(Twips(format.alvr().GetRight())).Append("\\trpaddfl3\\trpaddfr3");
            if (row.aivz().GetHeight() > 0d)
                properties.Append("\\trrh").Append(Twips(row.aivz().GetHeight()));
            int column = row.aivz().ajqd();
            double right = format.alvs() + columns.Take(column).Sum();
            foreach (Cell5 cell in row.oir())
            {
                BorderFormat fill = cell.GetFill();
                bool continued = spanUntil[column] > rowIndex;
                if (!continued)
                    spanUntil[column] = rowIndex + cell.RowSpan;
                properties.Append(continued ? "\\clvmrg" : cell.RowSpan > 1 ? "\\clvmgf" : "");
                properties.Append(VerticalAlignments[(int)fill.GetVerticalAlignment()]);
                Alignment4[] borders = fill.GetBorders().ajrf();
                for (int side = 0; side < 4; side++)
                {
                    if (borders[side].GetStyle() == DashStyle3.None || borders[side].GetStyle() == DashStyle3.Nil)
                        continue;
                    int style = (int)borders[side].GetStyle() - 1;
                    properties.Append(CellBorders[side]).Append(style < BorderLines.Length ? BorderLines[style] : "\\brdrs")
                        .Append("\\brdrw").Append(Twips(borders[side].GetWidth()));
                    if (Visible(borders[side].GetColor()))
                        properties.Append("\\brdrcf").Append(ColorIndex(borders[side].GetColor()));
                }
                if (Visible(fill.GetShading()))
                    properties.Append("\\clcbpat").Append(ColorIndex(fill.GetShading()));
                // The grid columns the cell spans, else its own width, else an inch a column.
                double width = columns.Skip(column).Take(cell.ColumnSpan).Sum();
                if (width <= 0d && fill.GetWidth().GetUnit() == DimensionUnit.Point)
                    width = fill.GetWidth().GetValue();
                right += width > 0d ? width : 72d * cell.ColumnSpan;
                properties.Append("\\cellx").Append(Twips(right));
                column += cell.ColumnSpan;
            }
            // A nested row carries its properties after its cells.
            if (depth == 1)
                rtf.Append(properties).AppendLine();
            foreach (Cell5 cell in row.oir())
                WriteBlocks(cell.GetChildren(), depth, depth == 1 ? "\\cell" : "\\nestcell");
            if (depth == 1)
                rtf.Append("\\row").AppendLine();
            else
                rtf.Append("{\\*\\nesttableprops").Append(properties).Append("\\nestrow}{\\nonesttables\\par}").AppendLine();
        }
    }

    /// <summary>
    /// The colour's number in the colour table (from 1; 0 is the automatic colour).
    /// </summary>
    private int ColorIndex(Color2 color)
    {
        Color2 opaque = new Color2(color.GetRed(), color.GetGreen(), color.GetBlue());
        int index = colors.IndexOf(opaque);
        if (index < 0)
        {
            index = colors.Count;
            colors.Add(opaque);
        }
        return index + 1;
    }

    /// <summary>
    /// Writes text with RTF's special characters escaped and each character past ASCII as \uN?.
    /// </summary>
    private static void Text(StringBuilder target, string text)
    {
        foreach (char c in text)
        {
            if (c == '\\' || c == '{' || c == '}')
                target.Append('\\').Append(c);
            else if (c == '\t')
                target.Append("\\tab ");
            else if (c == '\n' || c == '\v')
                target.Append("\\line ");
            else if (c > '\u007F')
                target.Append("\\u").Append(((short)c).ToString(CultureInfo.InvariantCulture)).Append('?');
            else if (c >= ' ')
                target.Append(c);
        }
    }
}
