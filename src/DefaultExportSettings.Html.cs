/*
 * Turns HTML text into document blocks. ReadDocument decodes the stream, builds a one-section
 * document and fills it from ReadEntries. ReadEntries resets the per-read fields, parses the HTML
 * with HtmlAgilityPack and walks the tree through ReadNode. Text, breaks, pictures and links
 * collect in the open paragraph through AddText, AddRun and AddInline, and EndParagraph moves a
 * finished paragraph into the block list. ReadTable and ReadLink swap the shared fields for their
 * own content and restore them afterwards, so one instance must not run two reads at once.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using HtmlAgilityPack;
using SautinSoft.Document;

/// <summary>
/// Reads HTML into the document model: block elements (paragraphs, headings, list items, divisions)
/// become paragraphs, tables become tables, and the inline markup and CSS styles that set
/// character formatting (weight, slant, underline, strike, colour, size, family, raised or lowered
/// text) become the formats of the runs. Links become hyperlinks; pictures given inline as data
/// become pictures; script, style and the head are left out.
/// </summary>
internal sealed class DefaultExportSettings : DocumentReaderBase
{
    /// <summary>The sizes in points of the HTML font sizes 1 to 7.</summary>
    private static readonly double[] FontSizes = { 7.5, 10, 12, 13.5, 18, 24, 36 };

    /// <summary>The sizes in points of the headings h1 to h6.</summary>
    private static readonly double[] HeadingSizes = { 24, 18, 13.5, 12, 10, 7.5 };

    /// <summary>
    /// The document that every new paragraph, run, break, link, picture and table is created for;
    /// ReadEntries sets it.
    /// </summary>
    private DocumentModel document;
    private RtfExportOptions options;
    /// <summary>
    /// The finished blocks of the current container: the body's, or a cell's while ReadTable reads
    /// that cell.
    /// </summary>
    private List<ChainNode> blocks;
    /// <summary>
    /// The paragraph being filled, or null between blocks; AddInline opens one when it is needed.
    /// </summary>
    private ElementGroup paragraph;
    /// <summary>
    /// Where new inlines go: the open paragraph's inlines, or a link's own list while ReadLink
    /// reads the link's content.
    /// </summary>
    private ICollection<ContainerNode2> inlines;
    /// <summary>
    /// One entry for each open list, with the innermost on top. An entry holds the next number of
    /// an ordered list, or 0 for a bulleted one, and the stack depth sets how far list items are
    /// indented.
    /// </summary>
    private Stack<int> listNumbers;
    /// <summary>
    /// True inside a pre element, where text keeps its line breaks and spaces.
    /// </summary>
    private bool preformatted;
    /// <summary>
    /// Whether the last thing added ended in white space or a break, so that folded white space
    /// never doubles.
    /// </summary>
    private bool endsWithSpace;
    /// <summary>
    /// The text of the HTML's first title element, or null when it has none.
    /// </summary>
    private string title;

    /// <summary>A new document of one section, set up as the options say, holding the HTML's content.</summary>
    public DocumentModel ReadDocument(Stream input, ContentHandler handler)
    {
        RtfExportOptions settings = handler as RtfExportOptions ?? new RtfExportOptions();
        string html;
        // Passing true lets a byte order mark decide the encoding, ahead of the encoding the
        // settings give.
        using (StreamReader reader = new StreamReader(input, settings.GetTextEncoding(), true))
        {
            html = reader.ReadToEnd();
        }
        DocumentModel target = new DocumentModel();
        NodeGroup section = new NodeGroup(target);
        section.SetStyleSheet(settings.GetMetadata().amcf());
        target.alqi().Add(section);
        // ReadEntries returns a finished list rather than yielding, so it has set title before the
        // next line reads it.
        foreach (TreeNode block in ReadEntries(target, html, settings))
            section.GetChildren().Add((ChainNode)block);
        // The HTML's own title takes priority over the title the settings give.
        string name = !string.IsNullOrEmpty(title) ? title : settings.GetTitle();
        if (!string.IsNullOrEmpty(name))
            target.GetProperties().GetBuiltIn()[BuiltInDocumentProperty.Title] = name;
        return target;
    }

    /// <summary>The paragraphs and tables of the HTML, made for the document but not yet placed in it.</summary>
    public IEnumerable<TreeNode> ReadEntries(DocumentModel target, string html, ContentHandler handler)
    {
        // All per-read state is reset here, so the same reader can be used again for another
        // document.
        document = target;
        options = handler as RtfExportOptions ?? new RtfExportOptions();
        blocks = new List<ChainNode>();
        paragraph = null;
        inlines = null;
        listNumbers = new Stack<int>();
        preformatted = false;
        title = null;

        HtmlDocument dom = new HtmlDocument();
        dom.LoadHtml(html ?? string.Empty);
        // Only the first title element counts; its entities are decoded and its ends are trimmed.
        HtmlNode titleNode = dom.DocumentNode.Descendants("title").FirstOrDefault();
        if (titleNode != null)
            title = HtmlEntity.DeEntitize(titleNode.InnerText).Trim();
        // A fragment without a body element is read from the root.
        HtmlNode body = dom.DocumentNode.Descendants("body").FirstOrDefault() ?? dom.DocumentNode;

        // The base format takes its font name, point size and fore colour from the options; an
        // empty name leaves the font name unset.
        ViewSettings format = new ViewSettings();
        if (!string.IsNullOrEmpty(options.GetCaption()))
            format.SetFontName(options.GetCaption());
        format.SetFontSize(options.GetPointSize());
        format.SetForeColor(options.GetFontFamily());
        ReadChildren(body, format);
        // Closes any paragraph that trailing inline content left open.
        EndParagraph();
        // A list is returned, so the caller gets all the blocks at once.
        return blocks.Cast<TreeNode>().ToList();
    }

    private void ReadChildren(HtmlNode node, ViewSettings format)
    {
        foreach (HtmlNode child in node.ChildNodes)
            ReadNode(child, format);
    }

    private void ReadNode(HtmlNode node, ViewSettings format)
    {
        // Entities in text are decoded, and the text is added with the format that its enclosing
        // elements built up.
        if (node.NodeType == HtmlNodeType.Text)
        {
            AddText(HtmlEntity.DeEntitize(((HtmlTextNode)node).Text), format);
            return;
        }
        // Comments and other kinds of node add nothing.
        if (node.NodeType != HtmlNodeType.Element)
            return;

        // Tag names are compared in lower case.
        string name = node.Name.ToLowerInvariant();
        switch (name)
        {
            // These elements are skipped together with all their content.
            case "head":
            case "script":
            case "style":
            case "title":
            case "meta":
            case "link":
            case "noscript":
                return;
            case "br":
                AddInline(new FrameElement(document, BreakKind2.LineBreak), format);
                return;
            case "table":
                // A table never sits inside a paragraph, so the open paragraph is closed first.
                EndParagraph();
                ReadTable(node, format);
                return;
            case "img":
                ReadPicture(node, format);
                return;
            case "a":
                ReadLink(node, format);
                return;
            case "ul":
            case "ol":
                // A list starts on a new paragraph. An ordered list's counter starts at its start
                // attribute, or at 1 when that is missing or unreadable; a bulleted list's counter
                // is 0. Only the list's style attribute reaches its items.
                EndParagraph();
                listNumbers.Push(name == "ol" ? ParseInt(node.GetAttributeValue("start", "1"), 1) : 0);
                ReadChildren(node, ApplyStyle(node, format.alcc()));
                // Popped after the items, so that an enclosing list goes on with its own
                // numbering.
                listNumbers.Pop();
                return;
            // A horizontal rule only ends the paragraph; nothing is drawn for it.
            case "hr":
                EndParagraph();
                return;
        }

        // Any other element, known or not, passes its format on to its content.
        ViewSettings inner = ApplyInline(node, name, format.alcc());
        if (IsBlock(name))
        {
            // A block element gets a paragraph of its own: the open paragraph is closed before the
            // content and this one is closed after it.
            EndParagraph();
            StartParagraph(node, name);
            if (name == "li")
                AddListLabel(inner);
            // Saved and restored, so a pre element affects only its own content, while a pre
            // nested inside it stays preformatted.
            bool wasPreformatted = preformatted;
            preformatted |= name == "pre";
            ReadChildren(node, inner);
            preformatted = wasPreformatted;
            EndParagraph();
        }
        else
        {
            // Inline and unknown elements open no paragraph; their content joins the open one.
            ReadChildren(node, inner);
        }
    }

    /// <summary>
    /// The list, table and rule elements are handled in ReadNode before this is asked.
    /// </summary>
    private static bool IsBlock(string name)
    {
        switch (name)
        {
            case "p":
            case "div":
            case "h1":
            case "h2":
            case "h3":
            case "h4":
            case "h5":
            case "h6":
            case "li":
            case "blockquote":
            case "pre":
            case "address":
            case "center":
            case "dt":
            case "dd":
            case "section":
            case "article":
            case "header":
            case "footer":
            case "caption":
                return true;
        }
        return false;
    }

    /// <summary>The format of an element's content: the element's own meaning, then its style attribute.</summary>
    private ViewSettings ApplyInline(HtmlNode node, string name, ViewSettings format)
    {
        switch (name)
        {
            case "b":
            case "strong":
            case "th":
                format.SetBold(true);
                break;
            case "i":
            case "em":
            case "cite":
            case "var":
            case "dfn":
                format.SetItalic(true);
                break;
            case "u":
            case "ins":
                format.SetFontHint(FontHint.Single);
                break;
            case "s":
            case "strike":
            case "del":
                // ilt, the strikethrough.
                format.SetUnderline(true);
                break;
            case "sub":
                format.SetSubscript(true);
                break;
            case "sup":
                format.SetSuperscript(true);
                break;
            case "code":
            case "tt":
            case "kbd":
            case "samp":
            case "pre":
                format.SetFontName("Courier New");
                break;
            case "font":
                string face = node.GetAttributeValue("face", null);
                if (!string.IsNullOrEmpty(face))
                    format.SetFontName(face.Split(',')[0].Trim().Trim('\'', '"'));
                string color = node.GetAttributeValue("color", null);
                if (color != null && !ParseColor(color).IsEmpty())
                    format.SetForeColor(ParseColor(color));
                string sizeText = node.GetAttributeValue("size", string.Empty).Trim();
                // int.TryParse reads a leading sign, so "+1" gives 1 and "-5" gives -5.
                int size = ParseInt(sizeText, 0);
                // "+n" and "-n" are sizes relative to the base size, 3.
                if (sizeText.StartsWith("+") || sizeText.StartsWith("-"))
                    size = Math.Max(1, Math.Min(7, 3 + size));
                // Example: size=5 gives FontSizes[4], 18 points; +1 gives 4, 13.5 points; -5 is
                // clamped to 1, 7.5 points. A size of 0 or above 7 is ignored.
                if (size >= 1 && size <= 7)
                    format.SetFontSize(FontSizes[size - 1]);
                break;
            case "h1":
            case "h2":
            case "h3":
            case "h4":
            case "h5":
            case "h6":
                format.SetBold(true);
                // h1 maps to index 0 (24 points) and h6 to index 5 (7.5 points).
                format.SetFontSize(HeadingSizes[name[1] - '1']);
                break;
        }
        // The style attribute is applied last, so CSS overrides the element's own meaning: a b
        // element with font-weight:normal is not bold.
        return ApplyStyle(node, format);
    }

    /// <summary>The character properties of an element's CSS style attribute.</summary>
    private ViewSettings ApplyStyle(HtmlNode node, ViewSettings format)
    {
        foreach (KeyValuePair<string, string> property in ParseStyle(node.GetAttributeValue("style", null)))
        {
            // Values are compared in lower case; font-family below uses the original value.
            string value = property.Value.ToLowerInvariant();
            switch (property.Key)
            {
                case "color":
                    Color2 color = ParseColor(value);
                    if (!color.IsEmpty())
                        format.SetForeColor(color);
                    break;
                case "background-color":
                case "background":
                    Color2 shading = ParseColor(value);
                    if (!shading.IsEmpty())
                        format.SetShadingColor(shading);
                    break;
                case "font-weight":
                    int weight;
                    // Numeric weights of 600 or more count as bold; any other value, normal
                    // included, clears bold.
                    format.SetBold(value == "bold" || value == "bolder" || (int.TryParse(value, out weight) && weight >= 600));
                    break;
                case "font-style":
                    format.SetItalic(value == "italic" || value == "oblique");
                    break;
                case "text-decoration":
                case "text-decoration-line":
                    if (value.Contains("underline"))
                        format.SetFontHint(FontHint.Single);
                    if (value.Contains("line-through"))
                        format.SetUnderline(true);
                    // The value none clears both settings, even when an outer element set them.
                    if (value == "none")
                    {
                        format.SetFontHint(FontHint.None);
                        format.SetUnderline(false);
                    }
                    break;
                case "font-size":
                    // Relative sizes are taken from the size that format holds so far, which
                    // includes an earlier font-size in the same attribute.
                    double size = ParseFontSize(value, format.albz());
                    if (size > 0)
                        format.SetFontSize(size);
                    break;
                case "font-family":
                    string family = property.Value.Split(',')[0].Trim().Trim('\'', '"');
                    if (family.Length > 0)
                        format.SetFontName(family);
                    break;
                case "vertical-align":
                    if (value == "super")
                        format.SetSuperscript(true);
                    else if (value == "sub")
                        format.SetSubscript(true);
                    break;
                case "text-transform":
                    // Any other value, such as none or capitalize, clears all caps.
                    format.SetAllCaps(value == "uppercase");
                    break;
                case "font-variant":
                    format.SetSmallCaps(value == "small-caps");
                    break;
            }
        }
        return format;
    }

    private void StartParagraph(HtmlNode node, string name)
    {
        paragraph = new ElementGroup(document);
        inlines = paragraph.GetInlines();
        // Starting as true makes AddText drop white space at the start of the block.
        endsWithSpace = true;
        string align = node.GetAttributeValue("align", null);
        // A text-align in the style overrides the align attribute, and a center element overrides
        // both.
        foreach (KeyValuePair<string, string> property in ParseStyle(node.GetAttributeValue("style", null)))
        {
            if (property.Key == "text-align")
                align = property.Value;
        }
        if (name == "center")
            align = "center";
        // An unknown alignment value leaves the alignment unset.
        if (align != null)
        {
            switch (align.Trim().ToLowerInvariant())
            {
                case "center":
                    paragraph.GetParagraphFormat().SetAlignment(Alignment3.Center);
                    break;
                case "right":
                    paragraph.GetParagraphFormat().SetAlignment(Alignment3.Right);
                    break;
                case "justify":
                    paragraph.GetParagraphFormat().SetAlignment(Alignment3.Justify);
                    break;
                case "left":
                    paragraph.GetParagraphFormat().SetAlignment(Alignment3.Left);
                    break;
            }
        }
        if (name == "blockquote" || name == "dd")
            paragraph.GetParagraphFormat().SetLeftIndent(36.0);
        if (name == "li" && listNumbers.Count > 0)
        {
            // The indent is 18 points for each open list, and the first line is pulled back 18
            // points so the label hangs before the text. With two nested lists the indent is 36
            // points and the first line starts at 18.
            paragraph.GetParagraphFormat().SetLeftIndent(18.0 * listNumbers.Count);
            paragraph.GetParagraphFormat().SetFirstLineIndent(-18.0);
        }
    }

    /// <summary>A list item's label: a bullet, or the next number of an ordered list, and a tab.</summary>
    private void AddListLabel(ViewSettings format)
    {
        // An li outside any list gets no label.
        if (listNumbers.Count == 0)
            return;
        // Pop, advance, push: with start=3 the first item shows "3." and leaves 4 for the next
        // item.
        int number = listNumbers.Pop();
        string label;
        // Only counters above 0 are numbered, so an ordered list that starts at 0 or below shows
        // bullets.
        if (number > 0)
        {
            label = number.ToString(CultureInfo.InvariantCulture) + ".";
            number++;
        }
        else
        {
            label = "\u2022";
        }
        listNumbers.Push(number);
        AddRun(label, format);
        AddInline(new FrameElement(document, BreakKind2.Tab), format);
    }

    private void EndParagraph()
    {
        // Empty paragraphs are kept. When no paragraph is open, nothing is added, so repeated
        // calls are harmless.
        if (paragraph != null)
            blocks.Add(paragraph);
        paragraph = null;
        inlines = null;
    }

    /// <summary>Adds text, its white space folded to single spaces unless the text is preformatted.</summary>
    private void AddText(string text, ViewSettings format)
    {
        if (preformatted)
        {
            // Each source line break becomes a line break, CR LF counts as one break, and each tab
            // becomes a single space.
            string[] lines = text.Replace("\r\n", "\n").Split('\n');
            for (int i = 0; i < lines.Length; i++)
            {
                if (i > 0)
                    AddInline(new FrameElement(document, BreakKind2.LineBreak), format);
                if (lines[i].Length > 0)
                    AddRun(lines[i].Replace('\t', ' '), format);
            }
            return;
        }
        System.Text.StringBuilder folded = new System.Text.StringBuilder(text.Length);
        // True when the paragraph already has inlines, so a space may separate this text from the
        // content before it.
        bool content = paragraph != null && paragraph.GetInlines().Count > 0;
        foreach (char c in text)
        {
            // The no-break space counts as text and is kept. Example: into an empty paragraph, "
            // a   b " adds "a b "; a following " c" then adds only "c", because endsWithSpace is
            // already true.
            if (char.IsWhiteSpace(c) && c != '\u00A0')
            {
                // A space only between words: none at the start of a paragraph, none twice.
                if ((content || folded.Length > 0) && !endsWithSpace)
                {
                    folded.Append(' ');
                    endsWithSpace = true;
                }
                continue;
            }
            folded.Append(c);
            endsWithSpace = false;
        }
        if (folded.Length > 0)
            AddRun(folded.ToString(), format);
    }

    private void AddRun(string text, ViewSettings format)
    {
        Area run = new Area(document, text);
        // The run's settings come from format.alcc(), and null is passed so that AddInline's
        // FrameElement step skips the run.
        run.SetSettings(format.alcc());
        AddInline(run, null);
    }

    /// <summary>Adds an inline to the open paragraph (or link), opening a paragraph where none is open.</summary>
    private void AddInline(ContainerNode2 inline, ViewSettings format)
    {
        // Inline content outside any block element, such as text directly in the body or after a
        // block has ended, opens a paragraph here.
        if (paragraph == null)
        {
            paragraph = new ElementGroup(document);
            inlines = paragraph.GetInlines();
            // A paragraph opened by a break, link or picture counts as ending in white space; one
            // opened by a run keeps the state that AddText set.
            if (!(inline is Area))
                endsWithSpace = true;
        }
        // Breaks and tabs count as white space, so a space right after them is dropped.
        if (inline is FrameElement)
            endsWithSpace = true;
        if (format != null && inline is FrameElement)
            ((FrameElement)inline).adzv(format.alcc());
        inlines.Add(inline);
    }

    private void ReadLink(HtmlNode node, ViewSettings format)
    {
        string address = node.GetAttributeValue("href", null);
        ViewSettings inner = ApplyInline(node, "a", format.alcc());
        // Without an href, the content is read with the link's format but no hyperlink is made.
        if (string.IsNullOrEmpty(address))
        {
            ReadChildren(node, inner);
            return;
        }
        address = HtmlEntity.DeEntitize(address);
        // An address that starts with # is stored without the #, and mvi(true) is set for it.
        Comment link = new Comment(document, address.StartsWith("#") ? address.Substring(1) : address);
        if (address.StartsWith("#"))
            link.mvi(true);
        string tip = node.GetAttributeValue("title", null);
        if (tip != null)
            link.mvj(HtmlEntity.DeEntitize(tip));
        string frame = node.GetAttributeValue("target", null);
        if (frame != null)
            link.mvk(frame);
        AddInline(link, null);
        // The link has just been added to the open paragraph. Its own inline list now takes the
        // content, and the outer list is restored afterwards.
        ICollection<ContainerNode2> outer = inlines;
        inlines = link.aiot();
        ReadChildren(node, inner);
        inlines = outer;
    }

    /// <summary>A picture given inline as base64 data; a picture by reference is not fetched.</summary>
    private void ReadPicture(HtmlNode node, ViewSettings format)
    {
        string source = node.GetAttributeValue("src", string.Empty);
        int comma = source.IndexOf(',');
        // Only data URIs with ;base64 before the first comma are read; any other src adds nothing.
        if (!source.StartsWith("data:", StringComparison.OrdinalIgnoreCase) || comma < 0 || source.IndexOf(";base64", 0, comma, StringComparison.OrdinalIgnoreCase) < 0)
            return;
        byte[] data;
        try
        {
            data = Convert.FromBase64String(source.Substring(comma + 1));
        }
        catch (FormatException)
        {
            // Bad base64, or data that no picture can be made from, drops the picture without
            // raising an error.
            return;
        }
        PictureShape picture;
        try
        {
            picture = new PictureShape(document, new MemoryStream(data));
        }
        catch (Exception)
        {
            return;
        }
        double width = ParseLength(node.GetAttributeValue("width", null));
        double height = ParseLength(node.GetAttributeValue("height", null));
        // The size is set only when both width and height read as positive. A bare width="100" is
        // taken as pixels, 75 points, and a percentage reads as 0.
        if (width > 0 && height > 0)
            picture.GetLayout().SetSize(new Size2(width, height));
        picture.lta(format.alcc());
        AddInline(picture, null);
    }

    private void ReadTable(HtmlNode node, ViewSettings format)
    {
        TableElement2 table = new TableElement2(document);
        // Only rows are read, so other children such as caption are skipped. The table's style and
        // each row's style feed the cell formats.
        ViewSettings tableFormat = ApplyStyle(node, format.alcc());
        foreach (HtmlNode row in Rows(node))
        {
            CellElement line = new CellElement(document);
            ViewSettings rowFormat = ApplyStyle(row, tableFormat.alcc());
            foreach (HtmlNode cellNode in row.ChildNodes.Where(child => child.Name == "td" || child.Name == "th"))
            {
                Cell5 cell = new Cell5(document);
                // Spans are at least 1, and a missing or unreadable value gives 1.
                cell.ColumnSpan = Math.Max(1, ParseInt(cellNode.GetAttributeValue("colspan", "1"), 1));
                cell.RowSpan = Math.Max(1, ParseInt(cellNode.GetAttributeValue("rowspan", "1"), 1));

                // The shared state is swapped, so the cell's content, nested tables included,
                // collects in the cell's own block list. The outer state is restored once the cell
                // is read.
                List<ChainNode> outerBlocks = blocks;
                ElementGroup outerParagraph = paragraph;
                ICollection<ContainerNode2> outerInlines = inlines;
                bool wasPreformatted = preformatted;
                blocks = new List<ChainNode>();
                paragraph = null;
                inlines = null;
                preformatted = false;
                // th cells become bold through ApplyInline, and the cell's align and style set the
                // alignment of its first paragraph.
                ViewSettings cellFormat = ApplyInline(cellNode, cellNode.Name, rowFormat.alcc());
                // Every cell starts with a paragraph, so even an empty cell holds one.
                StartParagraph(cellNode, cellNode.Name);
                ReadChildren(cellNode, cellFormat);
                EndParagraph();
                foreach (ChainNode block in blocks)
                    cell.GetChildren().Add(block);
                blocks = outerBlocks;
                paragraph = outerParagraph;
                inlines = outerInlines;
                preformatted = wasPreformatted;

                line.oir().Add(cell);
            }
            // Rows without td or th cells are not added, and neither is a table without rows.
            if (line.oir().Count > 0)
                table.altn().Add(line);
        }
        if (table.altn().Count > 0)
            blocks.Add(table);
    }

    /// <summary>The rows of a table, its own (direct or in head, body and foot groups), in order.</summary>
    private static IEnumerable<HtmlNode> Rows(HtmlNode table)
    {
        // Rows of tables nested in cells are not returned. Source order is kept, so a tfoot
        // written first stays first.
        foreach (HtmlNode child in table.ChildNodes)
        {
            if (child.Name == "tr")
            {
                yield return child;
            }
            else if (child.Name == "thead" || child.Name == "tbody" || child.Name == "tfoot")
            {
                foreach (HtmlNode row in child.ChildNodes.Where(item => item.Name == "tr"))
                    yield return row;
            }
        }
    }

    /// <summary>The declarations of a CSS style attribute, by lowered property name.</summary>
    private static IEnumerable<KeyValuePair<string, string>> ParseStyle(string style)
    {
        if (string.IsNullOrEmpty(style))
            yield break;
        foreach (string declaration in HtmlEntity.DeEntitize(style).Split(';'))
        {
            int colon = declaration.IndexOf(':');
            // A declaration without a colon, or with nothing before the colon, is skipped.
            if (colon <= 0)
                continue;
            string value = declaration.Substring(colon + 1).Trim();
            // "!important", 10 characters, is removed and has no further effect.
            if (value.EndsWith("!important"))
                value = value.Substring(0, value.Length - 10).Trim();
            yield return new KeyValuePair<string, string>(declaration.Substring(0, colon).Trim().ToLowerInvariant(), value);
        }
    }

    /// <summary>
    /// A colour given as #rgb, #rrggbb, rgb(r, g, b) or by name; Color2.Empty where it is none of
    /// these (or transparent).
    /// </summary>
    private static Color2 ParseColor(string value)
    {
        value = value.Trim();
        int rgb;
        if (value.StartsWith("#"))
        {
            string hex = value.Substring(1);
            // Example: #f80 becomes ff8800.
            if (hex.Length == 3)
                hex = new string(new[] { hex[0], hex[0], hex[1], hex[1], hex[2], hex[2] });
            if (hex.Length == 6 && int.TryParse(hex, NumberStyles.HexNumber, CultureInfo.InvariantCulture, out rgb))
                return new Color2(-16777216 + rgb);
            return Color2.Empty;
        }
        if (value.StartsWith("rgb", StringComparison.OrdinalIgnoreCase))
        {
            int open = value.IndexOf('(');
            int close = value.IndexOf(')');
            if (open < 0 || close < open)
                return Color2.Empty;
            string[] parts = value.Substring(open + 1, close - open - 1).Split(',');
            // Only the first three parts are used, so the alpha of an rgba value is ignored.
            if (parts.Length < 3)
                return Color2.Empty;
            int[] channels = new int[3];
            for (int i = 0; i < 3; i++)
            {
                string part = parts[i].Trim();
                double number;
                bool percent = part.EndsWith("%");
                if (!double.TryParse(percent ? part.TrimEnd('%') : part, NumberStyles.Float, CultureInfo.InvariantCulture, out number))
                    return Color2.Empty;
                // Percentages scale to 0 to 255: 50% gives Math.Round(127.5) = 128. Values are
                // clamped, so 300 gives 255.
                channels[i] = (int)Math.Max(0, Math.Min(255, percent ? Math.Round(number * 2.55) : number));
            }
            return new Color2(channels[0], channels[1], channels[2]);
        }
        if (value.Equals("transparent", StringComparison.OrdinalIgnoreCase))
            return Color2.Empty;
        return NamedColors.Parse(value);
    }

    /// <summary>
    /// A CSS font size in points: a length (pt, px, pc, in, cm, mm), a size relative to the current
    /// one (em, %), or a size keyword; 0 where it is none of these.
    /// </summary>
    private static double ParseFontSize(string value, double current)
    {
        // Keywords give fixed sizes. smaller divides the current size by 1.2 and larger multiplies
        // it by 1.2, so 12 points becomes 10 or 14.4.
        switch (value)
        {
            case "xx-small": return FontSizes[0];
            case "x-small": return FontSizes[1];
            case "small": return 10;
            case "medium": return FontSizes[2];
            case "large": return FontSizes[3];
            case "x-large": return FontSizes[4];
            case "xx-large": return FontSizes[5];
            case "smaller": return current / 1.2;
            case "larger": return current * 1.2;
        }
        double number;
        // Example: 2em of 12 points gives 24, and 150% of 12 points gives 18.
        if (value.EndsWith("em") && double.TryParse(value.Substring(0, value.Length - 2), NumberStyles.Float, CultureInfo.InvariantCulture, out number))
            return current * number;
        if (value.EndsWith("%") && double.TryParse(value.Substring(0, value.Length - 1), NumberStyles.Float, CultureInfo.InvariantCulture, out number))
            return current * number / 100.0;
        return ParseLength(value);
    }

    /// <summary>A length in points: pt, px (the default), pc, in, cm or mm; 0 where it is unreadable.</summary>
    private static double ParseLength(string value)
    {
        if (string.IsNullOrWhiteSpace(value))
            return 0;
        value = value.Trim().ToLowerInvariant();
        string[] units = { "pt", "px", "pc", "in", "cm", "mm" };
        double[] points = { 1, 0.75, 12, 72, 72 / 2.54, 72 / 25.4 };
        double number;
        for (int i = 0; i < units.Length; i++)
        {
            // Every unit is two letters, so the number is everything but the last two characters:
            // 12pt gives 12, 16px 12, 1in 72 and 2.54cm 72.
            if (value.EndsWith(units[i]) && double.TryParse(value.Substring(0, value.Length - 2), NumberStyles.Float, CultureInfo.InvariantCulture, out number))
                return number * points[i];
        }
        // A bare number is taken as pixels: 16 gives 12 points.
        if (double.TryParse(value, NumberStyles.Float, CultureInfo.InvariantCulture, out number))
            return number * 0.75;
        return 0;
    }

    private static int ParseInt(string value, int fallback)
    {
        int number;
        // Parsing uses the invariant culture and allows a leading sign, so "+2" reads as 2.
        return int.TryParse(value, NumberStyles.Integer, CultureInfo.InvariantCulture, out number) ? number : fallback;
    }
}
