/*
 * Writes a document model as a DOCX zip package. WriteDocument builds each section's properties
 * first, which writes its headers and footers as parts of their own, and then writes the section's
 * blocks. Paragraphs, tables, runs, links and shapes append XML to the current part, recursing
 * into nested content. The part field is switched to a header or footer while that part is written
 * and then restored, so relationships go into the part that uses them. Pictures enter the archive
 * when they are met; the parts, their relationship files, the package relationships and the
 * content types are written last.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Text;

/// <summary>
/// Writes a document as a Word (DOCX) package: its sections (page size, margins, columns and the
/// break that starts each), paragraphs and runs, line and page breaks, tables, pictures and text
/// boxes (inline, or floating at their place on the page), hyperlinks, headers and footers.
/// The run format's fields are read as the document readers set them and HtmlExporter writes
/// them: ilv the font, imj the size, ilr bold, imc italic, imq the underline, imm (or ilt)
/// strikethrough, ilu the colour.
/// </summary>
internal sealed class DocxWriter : WordWriterBase, DocumentWriterBase
{
    /// <summary>
    /// Every part's root element declares all these prefixes, so content in a document, header or
    /// footer part may use any of them.
    /// </summary>
    private const string Namespaces = " xmlns:w=\"http://schemas.openxmlformats.org/wordprocessingml/2006/main\""
        + " xmlns:r=\"http://schemas.openxmlformats.org/officeDocument/2006/relationships\""
        + " xmlns:wp=\"http://schemas.openxmlformats.org/drawingml/2006/wordprocessingDrawing\""
        + " xmlns:a=\"http://schemas.openxmlformats.org/drawingml/2006/main\""
        + " xmlns:pic=\"http://schemas.openxmlformats.org/drawingml/2006/picture\""
        + " xmlns:wps=\"http://schemas.microsoft.com/office/word/2010/wordprocessingShape\"";
    /// <summary>
    /// Prefix of each relationship type; AddRelationship appends the last segment, such as image or
    /// hyperlink.
    /// </summary>
    private const string Relationships = "http://schemas.openxmlformats.org/officeDocument/2006/relationships/";
    /// <summary>
    /// Put before every entry's XML by WriteEntry; its UTF-8 matches the encoder there, which
    /// writes no byte order mark.
    /// </summary>
    private const string XmlDeclaration = "<?xml version=\"1.0\" encoding=\"UTF-8\" standalone=\"yes\"?>\r\n";
    /// <summary>
    /// Indexed by the section break's numeric value in SectionProperties, so its order must follow
    /// the SectionBreak values.
    /// </summary>
    private static readonly string[] SectionStarts = { "continuous", "nextColumn", "nextPage", "evenPage", "oddPage" };
    /// <summary>
    /// Indexed by the numeric value of a paragraph's or table's alignment, so its order must follow
    /// those values.
    /// </summary>
    private static readonly string[] Alignments = { "left", "center", "right", "both" };

    /// <summary>
    /// Set by each WriteDocument call; it decides which headers, links and pictures are kept.
    /// </summary>
    private DocxExportOptions options;
    /// <summary>
    /// Pictures are written into it as they are met, and the parts are written at the end.
    /// </summary>
    private ZipArchive package;
    /// <summary>The part being written: the document, or a header or footer.</summary>
    private Part part;
    /// <summary>
    /// Header and footer parts in creation order; their count gives the number in each new part's
    /// file name, and all are written before the body.
    /// </summary>
    private readonly List<Part> headers = new List<Part>();
    /// <summary>
    /// Extensions of the pictures written, each listed once as a Default content type.
    /// </summary>
    private readonly HashSet<string> mediaTypes = new HashSet<string>();
    /// <summary>
    /// Numbers picture files image1, image2 and so on across all parts.
    /// </summary>
    private int mediaCount;
    /// <summary>
    /// Numbers drawings across all parts; each number is the docPr id and adds to a floating
    /// shape's stacking height.
    /// </summary>
    private int shapeCount;
    /// <summary>
    /// Above zero while a text box's content is written; shapes there go inline and nested text
    /// boxes are flattened.
    /// </summary>
    private int textBoxDepth;
    /// <summary>
    /// True while a hyperlink's inlines are written, so a link inside it becomes plain text.
    /// </summary>
    private bool inLink;

    public void WriteDocument(DocumentModel document, Stream output, ExportOptions options)
    {
        // The cast throws InvalidCastException for options of any other type.
        this.options = (DocxExportOptions)options;
        // Create mode writes entries once, in order; leaveOpen true keeps the caller's stream open
        // after the archive is disposed and its directory written.
        using (package = new ZipArchive(output, ZipArchiveMode.Create, true))
        {
            // The body part's XML gathers every section's blocks in order.
            Part body = new Part("document.xml", "w:document");
            for (int i = 0; i < document.alqi().Count; i++)
            {
                part = body;
                // Built before the blocks, so the section's header and footer parts are numbered
                // and written ahead of its content.
                string properties = SectionProperties(document.alqi()[i]);
                bool last = i == document.alqi().Count - 1;
                // Every section but the last puts its properties into its last paragraph; the last
                // section's properties become the body's final child instead, as WordprocessingML
                // places them.
                WriteBlocks(document.alqi()[i].GetChildren(), last ? null : properties);
                if (last)
                    body.Xml.Append(properties);
            }
            // Wrapped only now, once all sections are in, so the whole body sits inside one w:body
            // element.
            body.Xml.Insert(0, "<w:body>").Append("</w:body>");
            StringBuilder types = new StringBuilder("<Types xmlns=\"http://schemas.openxmlformats.org/package/2006/content-types\">"
                + "<Default Extension=\"rels\" ContentType=\"application/vnd.openxmlformats-package.relationships+xml\"/>"
                + "<Default Extension=\"xml\" ContentType=\"application/xml\"/>");
            foreach (string extension in mediaTypes)
                types.Append("<Default Extension=\"" + extension + "\" ContentType=\"image/" + (extension == "emf" || extension == "wmf" ? "x-" : "") + extension + "\"/>");
            types.Append("<Override PartName=\"/word/document.xml\" ContentType=\"application/vnd.openxmlformats-officedocument.wordprocessingml.document.main+xml\"/>");
            // Headers and footers come first, then the body; each root is given every namespace
            // declaration.
            foreach (Part header in headers.Concat(new[] { body }))
            {
                WriteEntry("word/" + header.Name, "<" + header.Root + Namespaces + ">" + header.Xml + "</" + header.Root + ">");
                // The body always gets a relationships file, empty where nothing was linked; a
                // header or footer gets one only where it holds a link or picture.
                if (header.RelationshipCount > 0 || header == body)
                    WriteEntry("word/_rels/" + header.Name + ".rels", RelationshipsXml(header.Relationships.ToString()));
                if (header != body)
                    types.Append("<Override PartName=\"/word/" + header.Name + "\" ContentType=\"application/vnd.openxmlformats-officedocument.wordprocessingml."
                        + (header.Root == "w:hdr" ? "header" : "footer") + "+xml\"/>");
            }
            // The package relationship that marks word/document.xml as the main document.
            WriteEntry("_rels/.rels", RelationshipsXml("<Relationship Id=\"rId1\" Type=\"" + Relationships + "officeDocument\" Target=\"word/document.xml\"/>"));
            // Written last, once every picture extension and every header and footer part is
            // known.
            WriteEntry("[Content_Types].xml", types.Append("</Types>").ToString());
        }
    }

    /// <summary>
    /// The section's properties: its headers and footers (written as parts of their own), how it
    /// starts (with no break where the options run the sections on), its page and its columns.
    /// </summary>
    private string SectionProperties(NodeGroup section)
    {
        DocumentMetadata page = section.GetStyleSheet();
        PageMargins margins = page.ambx();
        StringBuilder xml = new StringBuilder("<w:sectPr>");
        // Each header or footer is written as its own part here, and only its reference element
        // goes into these properties.
        if (options.GetKeepHeaders())
        {
            // Sorted by kind; since footer kinds are the values from FooterDefault up, headers are
            // written and numbered before footers.
            foreach (BodyPart header in section.GetAnchor().Cast<BodyPart>().OrderBy(header => header.GetFooterKind()))
                xml.Append(WriteHeader(header));
        }
        SectionBreak start = page.GetSectionStart();
        // With the continuous option every section runs on from the one before, except one that
        // starts a new column, which keeps its break.
        if (options.GetContinuous() && start != SectionBreak.NewColumn)
            start = SectionBreak.Continuous;
        xml.Append("<w:type w:val=\"" + SectionStarts[(int)start] + "\"/>");
        // Width and height are written as the page gives them; landscape only adds the orient
        // attribute.
        xml.Append("<w:pgSz w:w=\"" + Twips(page.GetPageWidth()) + "\" w:h=\"" + Twips(page.GetPageHeight()) + "\""
            + (page.GetPageOrientation() == PageVerticalAlign.Landscape ? " w:orient=\"landscape\"/>" : "/>"));
        xml.Append("<w:pgMar w:top=\"" + Twips(margins.Top) + "\" w:right=\"" + Twips(margins.GetRight()) + "\" w:bottom=\"" + Twips(margins.GetBottom())
            + "\" w:left=\"" + Twips(margins.Left) + "\" w:header=\"" + Twips(margins.GetHeaderDistance()) + "\" w:footer=\"" + Twips(margins.GetFooterDistance())
            + "\" w:gutter=\"" + Twips(margins.GetGutter()) + "\"/>");
        // Columns are written only where there are two or more.
        TableGrid columns = page.GetColumns();
        if (columns.Count > 1)
        {
            // The gap between columns is taken from the first column.
            xml.Append("<w:cols w:num=\"" + columns.Count + "\" w:space=\"" + Twips(columns[0].GetSpacing()) + "\"");
            // With automatic width, only the count and gap are given and Word divides the page
            // into equal columns.
            if (columns.GetAutoWidth())
            {
                xml.Append("/>");
            }
            else
            {
                // Unequal columns list each width and the gap after it; equalWidth 0 tells Word to
                // use these widths.
                xml.Append(" w:equalWidth=\"0\">");
                foreach (GridColumn column in columns)
                    xml.Append("<w:col w:w=\"" + Twips(column.Width) + "\" w:space=\"" + Twips(column.GetSpacing()) + "\"/>");
                xml.Append("</w:cols>");
            }
        }
        // titlePg makes Word use the first-page header and footer, and it is set only where the
        // section has either one.
        if (options.GetKeepHeaders() && (section.GetAnchor()[FooterKind.HeaderFirst] != null || section.GetAnchor()[FooterKind.FooterFirst] != null))
            xml.Append("<w:titlePg/>");
        return xml.Append("</w:sectPr>").ToString();
    }

    /// <summary>Writes a header or footer as a part of its own; returns the section's reference to it.</summary>
    private string WriteHeader(BodyPart header)
    {
        // Kinds from FooterDefault up are footers, and all others are headers.
        bool footer = header.GetFooterKind() >= FooterKind.FooterDefault;
        string kind = footer ? "footer" : "header";
        // The current part is saved so the header's blocks go into its own part, then restored.
        Part owner = part;
        // Headers and footers share one counter: a first header becomes header1.xml and a footer
        // after it becomes footer2.xml.
        part = new Part(kind + (headers.Count + 1) + ".xml", footer ? "w:ftr" : "w:hdr");
        headers.Add(part);
        WriteBlocks(header.akez(), null);
        string name = part.Name;
        part = owner;
        // The kind's value modulo 3 picks default, first or even; the relationship is added after
        // part is restored, so it belongs to the part that holds the reference.
        return "<w:" + kind + "Reference w:type=\"" + new[] { "default", "first", "even" }[(int)header.GetFooterKind() % 3]
            + "\" r:id=\"" + AddRelationship(kind, name, false) + "\"/>";
    }

    /// <summary>
    /// Writes paragraphs and tables. What holds blocks in Word ends with a paragraph, so one is
    /// added after a last table (or where there are no blocks); the section's properties, where
    /// given, go into the last paragraph.
    /// </summary>
    private void WriteBlocks(GroupList blocks, string sectionProperties)
    {
        // Tracks whether the last block written was a paragraph; it starts false, so an empty list
        // still gets one paragraph.
        bool paragraphLast = false;
        for (int i = 0; i < blocks.Count; i++)
        {
            ChainNode node = blocks[i];
            paragraphLast = node is ElementGroup;
            // Only the last block, when it is a paragraph, carries the section properties; a
            // group's blocks are written in place without them.
            if (node is ElementGroup)
                WriteParagraph((ElementGroup)node, i == blocks.Count - 1 ? sectionProperties : null);
            else if (node is TableElement2)
                WriteTable((TableElement2)node);
            else if (node is ContentRunBuilder)
                WriteBlocks(((ContentRunBuilder)node).wec(), null);
        }
        if (!paragraphLast)
            part.Xml.Append(sectionProperties == null ? "<w:p/>" : "<w:p><w:pPr>" + sectionProperties + "</w:pPr></w:p>");
    }

    private void WriteParagraph(ElementGroup paragraph, string sectionProperties)
    {
        // The format is read through a clone; SpaceBefore, SpaceAfter, the indents and Alignment
        // are read with .Value, which throws InvalidOperationException where one is null.
        BorderInfo format = paragraph.GetParagraphFormat().Clone(false);
        StringBuilder xml = part.Xml.Append("<w:p><w:pPr>");
        // The pPr children are appended in the schema's sequence: keepNext, keepLines,
        // pageBreakBefore, shd, spacing, ind, contextualSpacing, jc, rPr, sectPr.
        if (format.KeepWithNext == true)
            xml.Append("<w:keepNext/>");
        if (format.KeepLinesTogether == true)
            xml.Append("<w:keepLines/>");
        if (format.PageBreakBefore == true)
            xml.Append("<w:pageBreakBefore/>");
        if (Visible(format.Shading))
            xml.Append("<w:shd w:val=\"clear\" w:color=\"auto\" w:fill=\"" + Hex(format.Shading.Value) + "\"/>");
        xml.Append("<w:spacing w:before=\"" + Twips(format.SpaceBefore.Value) + "\" w:after=\"" + Twips(format.SpaceAfter.Value) + "\"");
        if (format.AutoSpacingBefore == true)
            xml.Append(" w:beforeAutospacing=\"1\"");
        if (format.AutoSpacingAfter == true)
            xml.Append(" w:afterAutospacing=\"1\"");
        if (format.LineSpacing > 0d)
        {
            // Auto spacing is in 240ths of a line, so 1.5 lines gives 360; other rules give a
            // length through Twips, and any rule but Auto or Exact is written as atLeast.
            if (format.LineSpacingRule == Alignment.Auto)
                xml.Append(" w:line=\"" + Math.Round(format.LineSpacing.Value * 240d).ToString(CultureInfo.InvariantCulture) + "\" w:lineRule=\"auto\"");
            else
                xml.Append(" w:line=\"" + Twips(format.LineSpacing.Value) + "\" w:lineRule=\"" + (format.LineSpacingRule == Alignment.Exact ? "exact" : "atLeast") + "\"");
        }
        // A negative first-line indent is written as a positive hanging indent, so -18 points
        // becomes hanging 18 points through Twips.
        xml.Append("/><w:ind w:left=\"" + Twips(format.LeftIndent.Value) + "\" w:right=\"" + Twips(format.RightIndent.Value) + "\""
            + (format.FirstLineIndent < 0d ? " w:hanging=\"" + Twips(-format.FirstLineIndent.Value) : " w:firstLine=\"" + Twips(format.FirstLineIndent.Value)) + "\"/>");
        if (format.ContextualSpacing == true)
            xml.Append("<w:contextualSpacing/>");
        xml.Append("<w:jc w:val=\"" + Alignments[(int)format.Alignment.Value] + "\"/>");
        // An empty paragraph takes its height from its mark.
        if (paragraph.GetInlines().Count == 0)
            xml.Append(RunProperties(paragraph.akfz().GetFormatting()));
        // sectPr goes last in pPr, after the mark's rPr; appending a null string adds nothing.
        xml.Append(sectionProperties).Append("</w:pPr>");
        // The list label's runs come before the paragraph's own, so its number or bullet is
        // written as plain text.
        if (paragraph.GetListLabel() != null)
            WriteInlines(paragraph.GetListLabel().GetFormatters());
        WriteInlines(paragraph.GetInlines());
        part.Xml.Append("</w:p>");
    }

    private void WriteInlines(ChildElementCollection inlines)
    {
        // Each inline is matched by type, and one of no listed type writes nothing.
        foreach (ContainerNode2 node in inlines)
        {
            // A wrapper's result inlines are written in place, as if they stood here.
            if (node is Area)
                WriteRun(node.GetFormatting(), Text(((Area)node).GetText()));
            else if (node is FrameElement)
                WriteRun(node.GetFormatting(), Break(((FrameElement)node).GetBreakKind()));
            else if (node is ElementWrapper)
                WriteInlines(((ElementWrapper)node).GetResult());
            else if (node is Comment)
                WriteLink((Comment)node);
            else if (node is ShapeBase2)
                WriteShape((ShapeBase2)node);
        }
    }

    /// <summary>A run with what its own format sets: the readers set each run's format whole.</summary>
    private void WriteRun(ViewSettings format, string content)
    {
        part.Xml.Append("<w:r>" + RunProperties(format.GetFormatting()) + content + "</w:r>");
    }

    private static string RunProperties(CharacterFormatting format)
    {
        StringBuilder xml = new StringBuilder("<w:rPr>");
        if (!string.IsNullOrEmpty(format.ilv))
        {
            xml.Append("<w:rFonts w:ascii=\"" + Escape(format.ilv) + "\" w:hAnsi=\"" + Escape(string.IsNullOrEmpty(format.ilw) ? format.ilv : format.ilw)
                + "\" w:eastAsia=\"" + Escape(string.IsNullOrEmpty(format.ilx) ? format.ilv : format.ilx)
                + "\" w:cs=\"" + Escape(string.IsNullOrEmpty(format.ily) ? format.ilv : format.ily) + "\"/>");
        }
        if (format.ilr == true)
            xml.Append("<w:b/>");
        if (format.imc == true)
            xml.Append("<w:i/>");
        if (format.imm == true || format.ilt == true)
            xml.Append("<w:strike/>");
        if (Visible(format.ilu))
            xml.Append("<w:color w:val=\"" + Hex(format.ilu.Value) + "\"/>");
        if (format.imj.HasValue)
        {
            string size = Math.Max(2d, Math.Round(format.imj.Value * 2d)).ToString(CultureInfo.InvariantCulture);
            xml.Append("<w:sz w:val=\"" + size + "\"/><w:szCs w:val=\"" + size + "\"/>");
        }
        // Children follow the schema's order: fonts, bold, italic, strike, colour, sizes,
        // underline. Size is in half points, at least 2, so 11 points gives 22 and 0.4 points
        // rounds to 1 and is raised to 2. Double underline is named double; any other underline is
        // its value's name with a lowered first letter.
        if (format.imq.HasValue && format.imq != FontHint.None)
            xml.Append("<w:u w:val=\"" + (format.imq == FontHint.DoubleUnderline ? "double" : Lower(format.imq.Value)) + "\"/>");
        return xml.Append("</w:rPr>").ToString();
    }

    /// <summary>The text of a run; tabs and line feeds in it become Word's own tab and break.</summary>
    private static string Text(string text)
    {
        // Escaping runs first; each tab and line feed then closes the text, inserts its element
        // and reopens it, so a, tab, b gives a, a tab element, then b; preserve keeps edge spaces.
        return "<w:t xml:space=\"preserve\">" + Escape(text)
            .Replace("\t", "</w:t><w:tab/><w:t xml:space=\"preserve\">")
            .Replace("\n", "</w:t><w:br/><w:t xml:space=\"preserve\">") + "</w:t>";
    }

    private static string Break(BreakKind2 kind)
    {
        switch (kind)
        {
            case BreakKind2.PageBreak: return "<w:br w:type=\"page\"/>";
            case BreakKind2.Column: return "<w:br w:type=\"column\"/>";
            case BreakKind2.LineLeft: return "<w:br w:clear=\"left\"/>";
            case BreakKind2.LineRight: return "<w:br w:clear=\"right\"/>";
            case BreakKind2.Tab: return "<w:tab/>";
            case BreakKind2.NonBreakingHyphen: return "<w:noBreakHyphen/>";
            case BreakKind2.OptionalHyphen: return "<w:softHyphen/>";
            // Any other kind gives a plain line break.
            default: return "<w:br/>";
        }
    }

    /// <summary>
    /// A hyperlink to its address (a bookmark for a local one); its text alone where the options
    /// leave links out, where it has no target, or inside another link.
    /// </summary>
    private void WriteLink(Comment link)
    {
        // The inlines are still written, so only the link is lost, not its text.
        if (!options.GetKeepHyperlinks() || link.HasNoTarget() || inLink)
        {
            WriteInlines(link.aiot());
            return;
        }
        // A local link names a bookmark in this document; any other gets an external relationship
        // in the current part, so a link in a header lives in that header's relationships.
        part.Xml.Append(link.IsLocal()
            ? "<w:hyperlink w:anchor=\"" + Escape(link.GetAddress()) + "\""
            : "<w:hyperlink r:id=\"" + AddRelationship("hyperlink", link.GetAddress(), true) + "\"");
        if (!string.IsNullOrEmpty(link.GetToolTip()))
            part.Xml.Append(" w:tooltip=\"" + Escape(link.GetToolTip()) + "\"");
        part.Xml.Append(">");
        // Set only around the link's content; it was false on entry, so setting it back to false
        // restores it.
        inLink = true;
        WriteInlines(link.aiot());
        inLink = false;
        part.Xml.Append("</w:hyperlink>");
    }

    /// <summary>
    /// A shape among the inlines: floating at its place (a group that holds text or pictures is
    /// written as its shapes, each at its place in the group), or inline. Word has no floating
    /// shape inside a text box, so there every shape is written inline.
    /// </summary>
    private void WriteShape(ShapeBase2 shape)
    {
        // Inside a text box the layout is dropped, which makes every shape there inline.
        ImageLayout layout = textBoxDepth == 0 ? shape.GetLayout() as ImageLayout : null;
        // SplitGroup calls back once for each shape to write, with its position and size, and
        // every piece shares the group's layout.
        if (layout == null)
            WriteDrawing(shape, null, 0d, 0d, shape.GetLayout().GetSize());
        else
            SplitGroup(shape, layout.GetHorizontalPosition().aiaj(), layout.GetVerticalPosition().amcu(), layout.GetSize(),
                (child, x, y, size) => WriteDrawing(child, layout, x, y, size));
    }

    /// <summary>
    /// A picture (its own bytes at its size), a text box, or a drawn shape (rendered as a
    /// picture); floating where a layout is given, else inline. Pictures and drawings are left out
    /// where the options leave pictures out.
    /// </summary>
    private void WriteDrawing(ShapeBase2 shape, ImageLayout layout, double x, double y, Size2 size)
    {
        // A shape with text content is written as a text box; otherwise it is a picture or
        // drawing.
        GroupList text = TextOf(shape);
        if (text != null)
        {
            if (textBoxDepth > 0)
            {
                // A text box inside a text box: its paragraphs' text goes into this paragraph.
                foreach (ChainNode block in text)
                {
                    // Only paragraphs contribute their inlines, so other blocks in the nested box
                    // are skipped.
                    if (block is ElementGroup)
                        WriteInlines(((ElementGroup)block).GetInlines());
                }
                return;
            }
            // Frames are opened and closed in pairs with the same layout, so the closing tags
            // match inline or anchor.
            WriteFrame(layout, x, y, size, true);
            // The box has no fill, no line and zero insets, so only its text shows, at the shape's
            // size and rotation.
            part.Xml.Append("<a:graphic><a:graphicData uri=\"http://schemas.microsoft.com/office/word/2010/wordprocessingShape\"><wps:wsp><wps:cNvSpPr txBox=\"1\"/><wps:spPr>"
                + Transform(size, shape.aigi()) + "<a:prstGeom prst=\"rect\"><a:avLst/></a:prstGeom><a:noFill/><a:ln><a:noFill/></a:ln></wps:spPr><wps:txbx><w:txbxContent>");
            // Raised while the box's blocks are written, so shapes in them go inline and further
            // text boxes are flattened.
            textBoxDepth++;
            WriteBlocks(text, null);
            textBoxDepth--;
            part.Xml.Append("</w:txbxContent></wps:txbx><wps:bodyPr wrap=\"none\" lIns=\"0\" tIns=\"0\" rIns=\"0\" bIns=\"0\"><a:noAutofit/></wps:bodyPr></wps:wsp></a:graphicData></a:graphic>");
            WriteFrame(layout, x, y, size, false);
            return;
        }
        // With pictures left out, no picture or drawn shape reaches the package, though the text
        // boxes above still do.
        if (!options.GetKeepImages())
            return;
        double rotation = shape.aigi();
        // PictureOf gives the bytes and may change the size and rotation used below.
        byte[] data = PictureOf(shape, ref size, ref rotation);
        // A picture's format name in lower case becomes its extension; any other shape is written
        // as PNG.
        string extension = shape is PictureShape ? Lower(((PictureShape)shape).GetImageData().GetFormat()) : "png";
        // Nothing is written for empty bytes or an unknown format: no file, no relationship and no
        // run.
        if (data.Length == 0 || extension == "unknown")
            return;
        // The counter rises before use, so the first picture is image1 with its extension.
        string name = "image" + (++mediaCount) + "." + extension;
        using (Stream entry = package.CreateEntry("word/media/" + name).Open())
            entry.Write(data, 0, data.Length);
        // Recorded so the content types list this extension once.
        mediaTypes.Add(extension);
        WriteFrame(layout, x, y, size, true);
        // The image relationship is added to the current part, so a picture in a footer is linked
        // from that footer's part.
        part.Xml.Append("<a:graphic><a:graphicData uri=\"http://schemas.openxmlformats.org/drawingml/2006/picture\"><pic:pic><pic:nvPicPr><pic:cNvPr id=\"0\" name=\""
            + name + "\"/><pic:cNvPicPr/></pic:nvPicPr><pic:blipFill><a:blip r:embed=\"" + AddRelationship("image", "media/" + name, false)
            + "\"/><a:stretch><a:fillRect/></a:stretch></pic:blipFill><pic:spPr>" + Transform(size, rotation)
            + "<a:prstGeom prst=\"rect\"><a:avLst/></a:prstGeom></pic:spPr></pic:pic></a:graphicData></a:graphic>");
        WriteFrame(layout, x, y, size, false);
    }

    /// <summary>
    /// Opens (or closes) the run that holds a drawing: inline, or anchored at its place (x and y
    /// in points from what the layout measures from), in front of or behind the text or with the
    /// text wrapped around it.
    /// </summary>
    private void WriteFrame(ImageLayout layout, double x, double y, Size2 size, bool open)
    {
        // The closing call must get the same layout as the opening one, or the element names would
        // differ.
        string kind = layout == null ? "inline" : "anchor";
        if (!open)
        {
            part.Xml.Append("</wp:" + kind + "></w:drawing></w:r>");
            return;
        }
        // Each opened frame takes the next number, used for the docPr id and name and the stacking
        // height.
        int id = ++shapeCount;
        StringBuilder xml = part.Xml.Append("<w:r><w:drawing><wp:" + kind);
        if (layout != null)
        {
            Padding distance = layout.GetWrapDistance();
            PositionMode across = layout.GetHorizontalPosition();
            // An absolute position is written as an offset from the reference named in
            // relativeFrom; any other is written as an alignment against it.
            WrapStyle down = layout.GetVerticalPosition();
            // relativeHeight is the z-order, at least 0, plus the frame number, so z-order 5 in
            // frame 3 gives 8, and a later shape with the same z-order lies above.
            xml.Append(" distT=\"" + Emu(distance.Top) + "\" distB=\"" + Emu(distance.GetBottom()) + "\" distL=\"" + Emu(distance.Left) + "\" distR=\"" + Emu(distance.GetRight())
                + "\" simplePos=\"0\" relativeHeight=\"" + (Math.Max(0, layout.GetZOrder()) + id) + "\" behindDoc=\"" + (layout.GetWrapping() == Alignment2.BehindText ? 1 : 0)
                + "\" locked=\"0\" layoutInCell=\"" + (layout.IsLayoutInCell() ? 1 : 0) + "\" allowOverlap=\"" + (layout.hsk() ? 1 : 0) + "\" hidden=\"" + (layout.IsHidden() ? 1 : 0)
                + "\"><wp:simplePos x=\"0\" y=\"0\"/><wp:positionH relativeFrom=\"" + Lower(across.aiai()) + "\">"
                + (across.kkn() == LengthRule.Absolute ? "<wp:posOffset>" + Emu(x) + "</wp:posOffset>" : "<wp:align>" + Lower(across.kkn()) + "</wp:align>")
                + "</wp:positionH><wp:positionV relativeFrom=\"" + Lower(down.amct()) + "\">"
                + (down.afkh() == LineRule.Absolute ? "<wp:posOffset>" + Emu(y) + "</wp:posOffset>" : "<wp:align>" + Lower(down.afkh()) + "</wp:align>")
                + "</wp:positionV>");
        }
        else
        {
            xml.Append(">");
        }
        // The extent comes after the positions and before wrap and docPr, as the schema orders an
        // anchor's children.
        xml.Append("<wp:extent cx=\"" + Emu(size.Width) + "\" cy=\"" + Emu(size.Height) + "\"/>");
        if (layout != null)
        {
            Alignment2 wrapping = layout.GetWrapping();
            // Behind and in front of text wrap nothing, top and bottom keeps its own mode, and
            // every other wrapping is square on both sides.
            xml.Append(wrapping == Alignment2.BehindText || wrapping == Alignment2.InFrontOfText ? "<wp:wrapNone/>"
                : wrapping == Alignment2.TopAndBottom ? "<wp:wrapTopAndBottom/>" : "<wp:wrapSquare wrapText=\"bothSides\"/>");
        }
        // The caller appends the graphic after docPr and then closes the frame.
        xml.Append("<wp:docPr id=\"" + id + "\" name=\"Shape " + id + "\"/>");
    }

    /// <summary>
    /// Writes a table: its grid, its rows, and each cell with its width, spans (a cell that spans
    /// rows is continued in the cells it covers below), borders, shading, margins and alignment.
    /// </summary>
    private void WriteTable(TableElement2 table)
    {
        ImageGraphicsState format = table.GetFormat();
        StringBuilder xml = part.Xml.Append("<w:tbl><w:tblPr>");
        CellSize width = format.alvt();
        // Point widths are written as dxa and percentages in fiftieths of a percent, so 100
        // percent gives 5000; anything else is written as auto.
        xml.Append(width.GetUnit() == DimensionUnit.Point ? "<w:tblW w:w=\"" + Twips(width.GetValue()) + "\" w:type=\"dxa\"/>"
            : width.GetUnit() == DimensionUnit.Percent ? "<w:tblW w:w=\"" + Math.Round(width.GetValue() * 50d) + "\" w:type=\"pct\"/>" : "<w:tblW w:w=\"0\" w:type=\"auto\"/>");
        xml.Append("<w:jc w:val=\"" + Alignments[(int)format.alvn()] + "\"/>");
        xml.Append("<w:tblInd w:w=\"" + Twips(format.alvs()) + "\" w:type=\"dxa\"/>");
        if (Visible(format.alvp()))
            xml.Append("<w:shd w:val=\"clear\" w:color=\"auto\" w:fill=\"" + Hex(format.alvp()) + "\"/>");
        // A fixed layout stops Word resizing columns to fit their content.
        if (!format.IsAutoFit())
            xml.Append("<w:tblLayout w:type=\"fixed\"/>");
        xml.Append("<w:tblCellMar>" + Margins(format.alvr()) + "</w:tblCellMar></w:tblPr><w:tblGrid>");
        // Column widths, each passed through Twips like the other lengths; each cell's width is
        // summed from them.
        double[] columns = GridOf(table);
        foreach (double column in columns)
            xml.Append("<w:gridCol w:w=\"" + Twips(column) + "\"/>");
        xml.Append("</w:tblGrid>");

        // For each grid column, the first row no longer covered by a cell that spans rows from above.
        int[] coveredUntil = new int[columns.Length];
        for (int rowIndex = 0; rowIndex < table.altn().Count; rowIndex++)
        {
            CellElement row = table.altn()[rowIndex];
            ListFormat rowFormat = row.aivz();
            part.Xml.Append("<w:tr><w:trPr>");
            // gridBefore and gridAfter count the grid columns left empty at the row's start and
            // end.
            if (rowFormat.ajqd() > 0)
                part.Xml.Append("<w:gridBefore w:val=\"" + rowFormat.ajqd() + "\"/>");
            if (rowFormat.ajqg() > 0)
                part.Xml.Append("<w:gridAfter w:val=\"" + rowFormat.ajqg() + "\"/>");
            if (!rowFormat.ajqc())
                part.Xml.Append("<w:cantSplit/>");
            // A height above zero is written as a minimum, and zero leaves the height to the
            // content.
            if (rowFormat.GetHeight() > 0d)
                part.Xml.Append("<w:trHeight w:val=\"" + Twips(rowFormat.GetHeight()) + "\" w:hRule=\"atLeast\"/>");
            // tblHeader repeats the row at the top of each page.
            if (rowFormat.tmn())
                part.Xml.Append("<w:tblHeader/>");
            part.Xml.Append("</w:trPr>");
            // Cell positions start after the grid columns skipped before the row.
            int column = rowFormat.ajqd();
            foreach (Cell5 cell in row.oir())
            {
                // A span below 1 still counts as one column, so the position always moves on.
                int span = Math.Max(1, cell.ColumnSpan);
                // Only the entry at a cell's first column is read and set, so a cell spanning
                // columns and rows marks just that column.
                bool continued = coveredUntil[column] > rowIndex;
                if (!continued)
                    coveredUntil[column] = rowIndex + cell.RowSpan;
                BorderFormat cellFormat = cell.GetFill();
                // The width is the sum of the grid columns the cell covers: columns of 72 and 144
                // with span 2 give 216, passed through Twips.
                part.Xml.Append("<w:tc><w:tcPr><w:tcW w:w=\"" + Twips(columns.Skip(column).Take(span).Sum()) + "\" w:type=\"dxa\"/>");
                if (cell.ColumnSpan > 1)
                    part.Xml.Append("<w:gridSpan w:val=\"" + cell.ColumnSpan + "\"/>");
                // A continuation gets vMerge with no value, the first cell of a row span gets
                // restart, and any other cell gets neither.
                part.Xml.Append(continued ? "<w:vMerge/>" : cell.RowSpan > 1 ? "<w:vMerge w:val=\"restart\"/>" : "");
                // The border array is read as left, top, right, bottom and written as top, left,
                // bottom, right, the order tcBorders takes.
                Alignment4[] borders = cellFormat.GetBorders().ajrf();
                part.Xml.Append("<w:tcBorders>" + Border("top", borders[1]) + Border("left", borders[0]) + Border("bottom", borders[3]) + Border("right", borders[2]) + "</w:tcBorders>");
                if (Visible(cellFormat.GetShading()))
                    part.Xml.Append("<w:shd w:val=\"clear\" w:color=\"auto\" w:fill=\"" + Hex(cellFormat.GetShading()) + "\"/>");
                Padding padding = cellFormat.GetPadding();
                // Cell margins are written only where ajub() is false.
                if (!padding.ajub())
                    part.Xml.Append("<w:tcMar>" + Margins(padding) + "</w:tcMar>");
                // Only centre and bottom are written, and any value other than Top or Center gives
                // bottom.
                if (cellFormat.GetVerticalAlignment() != TableCellVerticalAlignment.Top)
                    part.Xml.Append("<w:vAlign w:val=\"" + (cellFormat.GetVerticalAlignment() == TableCellVerticalAlignment.Center ? "center" : "bottom") + "\"/>");
                part.Xml.Append("</w:tcPr>");
                // Cell content goes through WriteBlocks, so every cell ends with a paragraph.
                WriteBlocks(cell.GetChildren(), null);
                part.Xml.Append("</w:tc>");
                // Advances by the span, keeping the position right for later cells and for
                // coveredUntil.
                column += span;
            }
            part.Xml.Append("</w:tr>");
        }
        part.Xml.Append("</w:tbl>");
    }

    private static string Margins(Padding padding)
    {
        // Sides in the schema's order for margins: top, left, bottom, right, each in dxa.
        return "<w:top w:w=\"" + Twips(padding.Top) + "\" w:type=\"dxa\"/><w:left w:w=\"" + Twips(padding.Left) + "\" w:type=\"dxa\"/><w:bottom w:w=\""
            + Twips(padding.GetBottom()) + "\" w:type=\"dxa\"/><w:right w:w=\"" + Twips(padding.GetRight()) + "\" w:type=\"dxa\"/>";
    }

    /// <summary>A cell's border of one side (its width in eighths of a point); nothing where it has none.</summary>
    private static string Border(string side, Alignment4 border)
    {
        if (border.GetStyle() == DashStyle3.None)
            return string.Empty;
        // Width is in eighths of a point, so 0.5 points gives 4; the space is in whole points, and
        // a colour that is not visible is written as auto.
        return "<w:" + side + " w:val=\"" + Lower(border.GetStyle()) + "\" w:sz=\"" + Math.Round(border.GetWidth() * 8d).ToString(CultureInfo.InvariantCulture)
            + "\" w:space=\"" + Math.Round(border.GetSpace()).ToString(CultureInfo.InvariantCulture) + "\" w:color=\"" + (Visible(border.GetColor()) ? Hex(border.GetColor()) : "auto") + "\"/>";
    }

    private static string Transform(Size2 size, double rotation)
    {
        // Rotation is in 60000ths of a degree and left out for multiples of 360, so 90 degrees
        // gives 5400000; the offset is always 0, as the frame gives the position.
        return "<a:xfrm" + (rotation % 360d != 0d ? " rot=\"" + Math.Round(rotation * 60000d).ToString(CultureInfo.InvariantCulture) + "\"" : "")
            + "><a:off x=\"0\" y=\"0\"/><a:ext cx=\"" + Emu(size.Width) + "\" cy=\"" + Emu(size.Height) + "\"/></a:xfrm>";
    }

    /// <summary>Adds a relationship of the part being written; returns its id.</summary>
    private string AddRelationship(string type, string target, bool external)
    {
        // Ids count per part, so rId1 can appear in several parts without clashing; the target is
        // escaped for its attribute.
        string id = "rId" + (++part.RelationshipCount);
        part.Relationships.Append("<Relationship Id=\"" + id + "\" Type=\"" + Relationships + type + "\" Target=\"" + Escape(target) + "\""
            + (external ? " TargetMode=\"External\"/>" : "/>"));
        return id;
    }

    private static string RelationshipsXml(string relationships)
    {
        return "<Relationships xmlns=\"http://schemas.openxmlformats.org/package/2006/relationships\">" + relationships + "</Relationships>";
    }

    private void WriteEntry(string name, string xml)
    {
        // No byte order mark is written, matching the UTF-8 declaration put before the XML.
        using (StreamWriter writer = new StreamWriter(package.CreateEntry(name).Open(), new UTF8Encoding(false)))
            writer.Write(XmlDeclaration + xml);
    }

    /// <summary>The text escaped for XML, without the characters XML cannot hold.</summary>
    private static string Escape(string text)
    {
        StringBuilder escaped = new StringBuilder(text.Length);
        foreach (char c in text)
        {
            // Characters below a space are dropped, except tab and line feed, so a carriage return
            // or NUL disappears.
            if (c == '&') escaped.Append("&amp;");
            else if (c == '<') escaped.Append("&lt;");
            else if (c == '>') escaped.Append("&gt;");
            else if (c == '"') escaped.Append("&quot;");
            else if (c >= ' ' || c == '\t' || c == '\n') escaped.Append(c);
        }
        return escaped.ToString();
    }

    /// <summary>An enum value's name as DOCX spells the same value: its first letter in lower case.</summary>
    private static string Lower(Enum value)
    {
        string name = value.ToString();
        // Only the first letter changes, so TopAndBottom gives topAndBottom.
        return char.ToLowerInvariant(name[0]) + name.Substring(1);
    }

    private static string Hex(Color2 color)
    {
        // Upper-case two-digit red, green and blue, so 255, 128, 0 gives FF8000.
        return color.GetRed().ToString("X2") + color.GetGreen().ToString("X2") + color.GetBlue().ToString("X2");
    }

    /// <summary>A part of the package being written, with its relationships.</summary>
    private sealed class Part
    {
        /// <summary>
        /// File name under word/, such as header1.xml.
        /// </summary>
        public readonly string Name;
        /// <summary>
        /// Root element with its prefix; w:hdr marks a header in the content types.
        /// </summary>
        public readonly string Root;
        /// <summary>
        /// Content inside the root element, which is added around it when the entry is written.
        /// </summary>
        public readonly StringBuilder Xml = new StringBuilder();
        public readonly StringBuilder Relationships = new StringBuilder();
        /// <summary>
        /// The last relationship number given; a header or footer part gets a relationships file
        /// only where it is above zero.
        /// </summary>
        public int RelationshipCount;

        public Part(string name, string root)
        {
            Name = name;
            Root = root;
        }
    }
}
