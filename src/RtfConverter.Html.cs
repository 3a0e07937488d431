/*
 * Converts an HTML page into a rich-text (RTF) document, with an optional header and footer merged
 * in. neu scans the HTML bytes once: tags are parsed and passed to HandleTag, and text runs are
 * decoded and passed to WriteText. All state for the run lives in one HtmlPass, and pass.Output is
 * the buffer that writes go to: Body normally, or Row while a top-level table row is being built.
 * EndRow moves a finished row into Body under its row definition. After the scan, open tables,
 * inline groups and the last paragraph are closed, BuildHeaderAndTables wraps the body with font
 * and colour tables and page setup, and WrapPart plus BuildDocument fill the header and footer
 * slots.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.Globalization;
using System.IO;
using System.Text;

internal sealed partial class RtfConverter
{
    /// <summary>The character format of an open inline element.</summary>
    private sealed class InlineGroup
    {
        /// <summary>
        /// The tag kind that opened the group; CloseInline matches on it. Headings and Th cells
        /// push groups of their own kind as well as the inline tags.
        /// </summary>
        internal TagKind Kind;
    }

    /// <summary>An open list: its numbering and the count of items so far.</summary>
    private sealed class OpenList
    {
        /// <summary>
        /// Set in HandleTag from the list tag's kind, its nesting depth and its attributes.
        /// </summary>
        internal NumberingInfo Numbering = new NumberingInfo();
        /// <summary>
        /// WriteListLabel raises this before formatting a label, so the first item is numbered 1.
        /// </summary>
        internal int Items;
    }

    /// <summary>The state of one conversion pass.</summary>
    private sealed class HtmlPass
    {
        /// <summary>
        /// Holds the font list (vlg) and colour list (vlf) that become the font and colour tables,
        /// plus the style rules read from style elements.
        /// </summary>
        internal ColorTable Table = new ColorTable();
        internal TextBuffer2 Body = new TextBuffer2(4096);
        /// <summary>
        /// Either Body or the current Row; EndRow and the top-level EndTable point it back at Body.
        /// </summary>
        internal TextBuffer2 Output;
        /// <summary>
        /// Each entry stands for one "{" written to the output that still needs its "}".
        /// </summary>
        internal Stack<InlineGroup> Inline = new Stack<InlineGroup>();
        internal Stack<OpenList> Lists = new Stack<OpenList>();
        /// <summary>
        /// neu pushes Left as the bottom entry, and Block never pops below a count of one, so Peek
        /// always has a value.
        /// </summary>
        internal Stack<RtfConverter.Anchor> Alignments = new Stack<RtfConverter.Anchor>();
        /// <summary>
        /// Whether the current paragraph has content; EndParagraph writes \par only when this is
        /// set.
        /// </summary>
        internal bool HasText;
        /// <summary>
        /// ParagraphStart and ParagraphEnd bracket the \pard prefix last written into
        /// ParagraphBuffer, so StartParagraph can tell when a paragraph got nothing after its
        /// prefix.
        /// </summary>
        internal int ParagraphStart = -1;
        internal int ParagraphEnd = -1;
        internal TextBuffer2 ParagraphBuffer;
        /// <summary>
        /// Starts true so whitespace at the very start of the body is dropped.
        /// </summary>
        internal bool LastSpace = true;
        /// <summary>
        /// Above zero inside pre elements, where WriteText keeps line breaks and spaces.
        /// </summary>
        internal int PreDepth;
        /// <summary>
        /// Only depth 1 produces rich-text table rows; cells of deeper tables are written as plain
        /// paragraphs.
        /// </summary>
        internal int TableDepth;
        internal TextBuffer2 Row;
        /// <summary>
        /// The column span of each cell in the current row, in order; EndRow turns them into \cellx
        /// edges.
        /// </summary>
        internal List<int> CellSpans = new List<int>();
        internal bool CellOpen;
        internal bool TableBorders;
        internal ArrayList Pictures = new ArrayList();
        /// <summary>
        /// May be null; WritePicture then goes straight to the picture loader.
        /// </summary>
        internal List<CachedItem> Images;
    }

    /// <summary>
    /// Converts an HTML page to a rich-text document, with header and footer (rich text: a
    /// converted part or raw) merged in when they are given. The result is also kept as
    /// LastError.
    /// </summary>
    private string neu(string html, List<CachedItem> images, TextBuffer2 header, TextBuffer2 footer)
    {
        HtmlPass pass = new HtmlPass();
        pass.Images = images;
        pass.Output = pass.Body;
        // Sets the language first, then looks up the default font name and colour before any
        // element is read; the body later starts with \f0.
        SetLanguage((LanguageId)Language, pass.Table);
        pass.Table.vlg.IndexOf(pass.Table.vkl.GetName());
        pass.Table.vlf.IndexOf(pass.Table.vkl.GetColor());
        // The base alignment, which stays at the bottom of the stack for the whole pass.
        pass.Alignments.Push(Anchor.Left);

        // A null page is converted as an empty one.
        TextBuffer2 text = new TextBuffer2(html ?? string.Empty);
        ElementList2 element = new ElementList2();
        int position = 0;
        while (position < text.wsu)
        {
            byte value = text.wst[position];
            // '<' followed by a letter or '/' is a tag. Anything else that starts with '<' is
            // handled by the branches below or taken as text.
            if (value == (byte)'<' && position + 1 < text.wsu && (IsLetter(text.wst[position + 1]) || text.wst[position + 1] == (byte)'/'))
            {
                // The element is parsed from just after '<'. position++ then steps past where
                // SkipTag leaves it, so HandleTag sees the content after the tag, which the style,
                // script and title cases rely on.
                ParseTagBody(ref pass.Table, text, position + 1, ref element);
                SkipTag(text, ref position);
                position++;
                HandleTag(pass, element, text, ref position);
            }
            else if (value == (byte)'<' && position + 3 < text.wsu && text.wst[position + 1] == (byte)'!' && text.wst[position + 2] == (byte)'-' && text.wst[position + 3] == (byte)'-')
            {
                // A comment runs to the next "-->"; an unclosed comment swallows the rest of the
                // page. For "<!--x-->" at 0, the search from 4 finds "-->" at 5 and position
                // becomes 8.
                int end = text.wsx(position + 4, "-->");
                position = end < 0 ? text.wsu : end + 3;
            }
            else if (value == (byte)'<' && position + 1 < text.wsu && (text.wst[position + 1] == (byte)'!' || text.wst[position + 1] == (byte)'?'))
            {
                // Other "<!" and "<?" constructs (such as a doctype) are skipped without output.
                SkipTag(text, ref position);
                position++;
            }
            else
            {
                int start = position;
                // A text run goes up to the next '<', but a '<' at its first byte is kept as text.
                // So "<3 hi<b>" gives the run "<3 hi".
                while (position < text.wsu && !(text.wst[position] == (byte)'<' && position > start))
                {
                    position++;
                    if (position < text.wsu && text.wst[position] == (byte)'<')
                    {
                        break;
                    }
                }
                // The bytes are decoded as UTF-8 before entities are decoded, so multi-byte
                // characters and entities both reach WriteText as characters.
                WriteText(pass, System.Net.WebUtility.HtmlDecode(Encoding.UTF8.GetString(text.wst, start, position - start)));
            }
        }
        // Tables the page never closed are closed here; their rows are flushed into Body.
        while (pass.TableDepth > 0)
        {
            EndTable(pass);
        }
        // Unknown matches no group, so every open inline group is closed and the braces balance.
        CloseInline(pass, TagKind.Unknown);
        EndParagraph(pass);

        // The slots are written only for parts that are present, and BuildDocument then puts each
        // part at its slot.
        TextBuffer2 document = BuildHeaderAndTables(pass, header.wsu > 0, footer.wsu > 0);
        if (header.wsu > 0)
        {
            document = BuildDocument(document, HeaderSlot, WrapPart(header, "\\header ").akkw());
        }
        if (footer.wsu > 0)
        {
            document = BuildDocument(document, FooterSlot, WrapPart(footer, "\\footer ").akkw());
        }
        // The finished document is kept in LastError as well as returned.
        LastError = document.akkw();
        return LastError;
    }

    /// <summary>
    /// The whole document: the font and colour tables, the page setup, the slots for header and
    /// footer, and the body.
    /// </summary>
    private TextBuffer2 BuildHeaderAndTables(HtmlPass pass, bool withHeader, bool withFooter)
    {
        // Supplies the code page, character set and language used in the document prefix.
        DocumentLocale locale = pass.Table.vlx();
        TextBuffer2 document = new TextBuffer2(pass.Body.wsu + 1024);
        document.wsw("{\\rtf1\\ansi\\ansicpg" + locale.yno() + "\\deff0\\deflang" + locale.Language + Caption);
        document.wsw("{\\fonttbl");
        // Font i of the list is written as \f i, in list order.
        for (int i = 0; i < pass.Table.vlg.unp(); i++)
        {
            document.wsw("{\\f" + i + "\\fnil\\fcharset" + locale.ynn() + " " + EscapeText(pass.Table.vlg[i].xtg, false) + ";}");
        }
        // The colour table starts with an empty entry (the automatic colour), so list colour i is
        // index i+1. That is why AppendCharacterFormat writes \cf with mpo+1.
        document.wsw("}" + Caption + "{\\colortbl;");
        for (int i = 0; i < pass.Table.vlf.GetCount(); i++)
        {
            // List colours are hex without '#'. For example, "00ff00" gives \red0\green255\blue0.
            Color color = ColorTranslator.FromHtml("#" + pass.Table.vlf[i]);
            document.wsw("\\red" + color.R + "\\green" + color.G + "\\blue" + color.B + ";");
        }
        document.wsw("}" + Caption);
        DocumentLayout layout = GetRequestSettings();
        // The same margin is used for left and right. ToTwips turns 72 points into 1440.
        document.wsw("\\margl" + ToTwips(layout.GetMargin()) + "\\margr" + ToTwips(layout.GetMargin()) + Caption);
        // Placeholders that BuildDocument later replaces with the wrapped header and footer.
        if (withHeader)
        {
            document.wsw(HeaderSlot);
        }
        if (withFooter)
        {
            document.wsw(FooterSlot);
        }
        // Rich-text sizes are half-points. A default size of 11 points gives \fs22, and 10.5 gives
        // \fs21.
        document.wsw("\\pard\\plain\\f0\\fs" + (int)Math.Round(pass.Table.vkl.oxc * 2) + Caption);
        document.wsw(pass.Body);
        // Closes the \rtf1 group opened at the top.
        document.wsw("}");
        return document;
    }

    /// <summary>
    /// One point is 20 twips, rounded to the nearest whole twip; 36 points gives 720.
    /// </summary>
    private static int ToTwips(DocumentLayout.Measurement measure)
    {
        return (int)Math.Round(measure.GetPoints() * 20);
    }

    /// <summary>
    /// A rich-text document whose content (what follows its font, colour and style tables) is put
    /// in a group opened with destination, as BuildDocument takes a header or footer.
    /// </summary>
    private TextBuffer2 WrapPart(TextBuffer2 part, string destination)
    {
        // A part that begins with '{' is taken as a complete document group; otherwise it is raw
        // content.
        int start = part.wsu > 0 && part.wst[0] == (byte)'{' ? 1 : 0;
        int contentStart = start;
        int i = start;
        // Skips the leading font, colour, style-sheet and info groups so the content starts after
        // them. The scan stops at the first other group or at the first \pard.
        while (i < part.wsu)
        {
            if (part.wst[i] == (byte)'{')
            {
                int end = FindGroupEnd(part.wst, i + 1);
                // At most 12 bytes are compared, which is exactly the length of "{\stylesheet".
                string group = Encoding.ASCII.GetString(part.wst, i, Math.Min(12, part.wsu - i));
                if (group.StartsWith("{\\fonttbl") || group.StartsWith("{\\colortbl") || group.StartsWith("{\\stylesheet") || group.StartsWith("{\\info"))
                {
                    i = end + 1;
                    contentStart = i;
                    continue;
                }
                break;
            }
            if (part.wst[i] == (byte)'\\' && i + 4 < part.wsu && part.wst[i + 1] == (byte)'p' && part.wst[i + 2] == (byte)'a' && part.wst[i + 3] == (byte)'r' && part.wst[i + 4] == (byte)'d')
            {
                break;
            }
            i++;
        }
        int contentEnd = part.wsu;
        if (start == 1)
        {
            // For a complete group, the content stops before the last '}', which closes the
            // document group. If no '}' is found, the content is empty.
            while (contentEnd > contentStart && part.wst[contentEnd - 1] != (byte)'}')
            {
                contentEnd--;
            }
            contentEnd = Math.Max(contentStart, contentEnd - 1);
        }
        TextBuffer2 wrapped = new TextBuffer2(part.wsu + 32);
        // The prefix, including the skipped tables, is copied unchanged. For
        // "{\rtf1{\fonttbl…}\pard hi\par}" with "\header ", the result is
        // "{\rtf1{\fonttbl…}{\header \pard hi\par}}".
        wrapped.wsw(part, 0, contentStart);
        // A raw part has no document group of its own, so one is opened here; the closing "}}"
        // below closes it together with the destination group.
        if (start == 0)
        {
            wrapped.akku();
            wrapped.wsw("{\\rtf1 ");
        }
        wrapped.wsw("{" + destination);
        wrapped.wsw(part, contentStart, contentEnd - contentStart);
        // The first brace closes the destination group and the second replaces the document's own
        // closing brace.
        wrapped.wsw("}}");
        return wrapped;
    }

    private void HandleTag(HtmlPass pass, ElementList2 element, TextBuffer2 text, ref int position)
    {
        // Only an explicit closing tag counts as closing; for inline tags, only the Open style
        // pushes a group, so other tag styles of those kinds write nothing.
        bool closing = element.Closing == ClosingStyle.Closing;
        switch (element.jxv)
        {
            case TagKind.Style:
                if (!closing)
                {
                    // The style text up to </style>, or to the end of the page, is read as CSS.
                    // position jumps there so the CSS is never written as text; the closing tag
                    // then does nothing.
                    int end = FindClosingTag(text, position, "style");
                    int stop = end < 0 ? text.wsu : end;
                    ReadStyleSheet(pass.Table, Encoding.UTF8.GetString(text.wst, position, stop - position));
                    position = stop;
                }
                break;
            case TagKind.Script:
            case TagKind.Title:
                if (!closing)
                {
                    // Script and title content is skipped the same way, without being read.
                    int end = FindClosingTag(text, position, element.jxv == TagKind.Script ? "script" : "title");
                    position = end < 0 ? text.wsu : end;
                }
                break;
            case TagKind.Br:
                // Marks the paragraph as having text so it keeps its \par. LastSpace is set so
                // whitespace right after the break is dropped.
                pass.Output.wsw("\\line ");
                pass.HasText = true;
                pass.LastSpace = true;
                break;
            case TagKind.Hr:
                EndParagraph(pass);
                // An empty paragraph with a bottom border stands in for the rule.
                pass.Output.wsw("\\pard\\brdrb\\brdrs\\brdrw10\\brsp20 \\par" + Caption);
                StartParagraph(pass);
                break;
            case TagKind.B:
            case TagKind.Strong:
            case TagKind.I:
            case TagKind.Em:
            case TagKind.U:
            case TagKind.S:
            case TagKind.Sub:
            case TagKind.Sup:
            case TagKind.Font:
            case TagKind.Span:
            case TagKind.A:
                if (closing)
                {
                    CloseInline(pass, element.jxv);
                }
                else if (element.Closing == ClosingStyle.Open)
                {
                    OpenInline(pass, element);
                }
                break;
            case TagKind.P:
            case TagKind.Div:
            case TagKind.Blockquote:
            case TagKind.Center:
            case TagKind.Pre:
            case TagKind.H1:
            case TagKind.H2:
            case TagKind.H3:
            case TagKind.H4:
            case TagKind.H5:
            case TagKind.H6:
                Block(pass, element, closing);
                break;
            case TagKind.Ul:
            case TagKind.Ol:
                EndParagraph(pass);
                // A closing list tag pops only when a list is open, so a stray closing tag does
                // not unbalance the stack.
                if (closing)
                {
                    if (pass.Lists.Count > 0)
                    {
                        pass.Lists.Pop();
                    }
                }
                else
                {
                    OpenList list = new OpenList();
                    list.Numbering.Category(element.jxv);
                    // The ordinal is the nesting depth: 1 for an outermost list.
                    list.Numbering.Ordinal(pass.Lists.Count + 1);
                    list.Numbering.ReadFrom(element);
                    pass.Lists.Push(list);
                }
                // Started after the push or pop so the paragraph's indent reflects the new depth.
                StartParagraph(pass);
                break;
            case TagKind.Li:
                // Every li tag, opening or closing, ends the current paragraph and starts a new
                // one. Only an opening tag inside a list gets a label.
                EndParagraph(pass);
                StartParagraph(pass);
                if (!closing && pass.Lists.Count > 0)
                {
                    WriteListLabel(pass);
                }
                break;
            case TagKind.Table:
                if (closing)
                {
                    EndTable(pass);
                }
                else
                {
                    StartTable(pass, element);
                }
                break;
            case TagKind.Tr:
                // In a top-level table, an opening tr first flushes any row still open, so a
                // missing </tr> is tolerated, and then makes a new Row buffer the output.
                if (pass.TableDepth == 1)
                {
                    if (closing)
                    {
                        EndRow(pass);
                    }
                    else
                    {
                        EndRow(pass);
                        pass.Row = new TextBuffer2(1024);
                        pass.Output = pass.Row;
                    }
                }
                else
                {
                    // In an inner table, a row is just a new paragraph.
                    EndParagraph(pass);
                    StartParagraph(pass);
                }
                break;
            case TagKind.Td:
            case TagKind.Th:
                if (pass.TableDepth == 1)
                {
                    if (!closing)
                    {
                        StartCell(pass, element);
                    }
                    else
                    {
                        EndCell(pass);
                    }
                }
                else if (!closing)
                {
                    // In an inner table, a space separates the text of neighbouring cells.
                    WriteText(pass, " ");
                }
                break;
            case TagKind.Img:
                WritePicture(pass, element);
                break;
        }
    }

    /// <summary>Reads "selector { declarations }" rules into the conversion's style sheet.</summary>
    private static void ReadStyleSheet(ColorTable table, string css)
    {
        // Each rule is "selectors { declarations }". A rule with no '}' runs to the end of the
        // text, and text after the last '{' is ignored.
        int position = 0;
        while (position < css.Length)
        {
            int open = css.IndexOf('{', position);
            if (open < 0)
            {
                break;
            }
            int close = css.IndexOf('}', open);
            if (close < 0)
            {
                close = css.Length;
            }
            string declarations = css.Substring(open + 1, close - open - 1);
            foreach (string selector in css.Substring(position, open - position).Split(','))
            {
                // Selectors are split on commas, trimmed and lowercased; empty ones are skipped.
                string key = selector.Trim().ToLowerInvariant();
                if (key.Length > 0)
                {
                    string earlier;
                    // Repeated selectors accumulate, earlier declarations first. "p{a:1} p{b:2}"
                    // stores "a:1;b:2" under "p".
                    table.StyleRules[key] = table.StyleRules.TryGetValue(key, out earlier) ? earlier + ";" + declarations : declarations;
                }
            }
            position = close + 1;
        }
    }

    private void Block(HtmlPass pass, ElementList2 element, bool closing)
    {
        // Any block tag, opening or closing, ends the paragraph in progress.
        EndParagraph(pass);
        if (closing)
        {
            if (element.jxv == TagKind.Pre && pass.PreDepth > 0)
            {
                pass.PreDepth--;
            }
            // Closes a heading's bold group. When no group of this kind is open, CloseInline
            // writes nothing.
            CloseInline(pass, element.jxv);
            if (pass.Alignments.Count > 1)
            {
                pass.Alignments.Pop();
            }
            StartParagraph(pass);
            return;
        }
        // A block inherits the enclosing alignment unless it is center or has its own alignment;
        // the text-align style wins over the align attribute.
        Anchor alignment = pass.Alignments.Peek();
        HtmlToken align = element.GetStyle(HtmlToken.NodeType.TextAlign) ?? element.GetAttribute(HtmlToken.NodeType.Align);
        if (element.jxv == TagKind.Center)
        {
            alignment = Anchor.Center;
        }
        else if (align != null && align.mpr != Anchor.Undefined)
        {
            alignment = align.mpr;
        }
        pass.Alignments.Push(alignment);
        if (element.jxv == TagKind.Pre)
        {
            pass.PreDepth++;
        }
        StartParagraph(pass);
        // Relies on H1 to H6 being consecutive kinds. The sizes are points, doubled to
        // half-points, so H2 writes "{\b\fs36 ". The group is pushed under the heading's kind so
        // the closing heading tag closes it.
        if (element.jxv >= TagKind.H1 && element.jxv <= TagKind.H6)
        {
            int[] sizes = { 24, 18, 14, 12, 10, 8 };
            pass.Inline.Push(new InlineGroup { Kind = element.jxv });
            pass.Output.wsw("{\\b\\fs" + sizes[element.jxv - TagKind.H1] * 2 + " ");
        }
        if (element.jxv == TagKind.Blockquote)
        {
            // Indents 720 twips, half an inch.
            pass.Output.wsw("\\li720 ");
        }
    }

    private void StartParagraph(HtmlPass pass)
    {
        // A paragraph started and left empty is replaced, not kept.
        if (!pass.HasText && pass.ParagraphBuffer == pass.Output && pass.Output.wsu == pass.ParagraphEnd && pass.ParagraphStart >= 0)
        {
            // Applies only when the last paragraph prefix sits in the same buffer, is the last
            // thing written, and got no text.
            pass.Output.wsw(pass.ParagraphStart, pass.ParagraphEnd - pass.ParagraphStart);
        }
        pass.ParagraphBuffer = pass.Output;
        pass.ParagraphStart = pass.Output.wsu;
        pass.Output.wsw("\\pard");
        // \intbl is written only while a cell of a top-level table is open, which is why StartCell
        // sets CellOpen before calling this.
        if (pass.TableDepth == 1 && pass.CellOpen)
        {
            pass.Output.wsw("\\intbl");
        }
        // Left writes nothing, since left is the default after \pard.
        switch (pass.Alignments.Count > 0 ? pass.Alignments.Peek() : Anchor.Left)
        {
            case Anchor.Center:
                pass.Output.wsw("\\qc");
                break;
            case Anchor.Right:
                pass.Output.wsw("\\qr");
                break;
            case Anchor.Justify:
                pass.Output.wsw("\\qj");
                break;
        }
        if (pass.Lists.Count > 0)
        {
            // 360 twips of indent per list level, with the first line pulled back by 360 so the
            // label hangs. Two levels give \li720\fi-360.
            pass.Output.wsw("\\li" + 360 * pass.Lists.Count + "\\fi-360");
        }
        // -1 means no spacing; any other value is used as both the space before and the space
        // after.
        int spacing = Credentials.airt();
        if (spacing != -1)
        {
            pass.Output.wsw("\\sb" + spacing + "\\sa" + spacing);
        }
        // Ends the last control word so the paragraph text cannot run into it.
        pass.Output.wsw(" ");
        pass.ParagraphEnd = pass.Output.wsu;
        pass.HasText = false;
        pass.LastSpace = true;
    }

    private void EndParagraph(HtmlPass pass)
    {
        // Paragraphs that got no text write no \par, so empty blocks leave no blank lines.
        if (pass.HasText)
        {
            pass.Output.wsw("\\par" + Caption);
            pass.HasText = false;
        }
        pass.LastSpace = true;
    }

    private void WriteListLabel(HtmlPass pass)
    {
        OpenList list = pass.Lists.Peek();
        list.Items++;
        NumberStyle style = list.Numbering.Format();
        // The three bullet styles share one bullet. Other styles except None get the item number
        // formatted by Numbering: the third item in a decimal list, for example, writes "3." and a
        // tab.
        if (style == NumberStyle.Disc || style == NumberStyle.Circle || style == NumberStyle.Square)
        {
            pass.Output.wsw("\\bullet\\tab ");
        }
        else if (style != NumberStyle.None)
        {
            TextBuffer2 label = new TextBuffer2(16);
            list.Numbering.Level(list.Items);
            list.Numbering.WriteTo(label, null, false);
            pass.Output.wsw(EscapeText(label.akkw(), false) + ".\\tab ");
        }
        // Set even when the style is None, so a list item paragraph always ends with \par.
        pass.HasText = true;
    }

    private void OpenInline(HtmlPass pass, ElementList2 element)
    {
        StringBuilder words = new StringBuilder("{");
        switch (element.jxv)
        {
            case TagKind.B:
            case TagKind.Strong:
                words.Append("\\b");
                break;
            case TagKind.I:
            case TagKind.Em:
                words.Append("\\i");
                break;
            case TagKind.U:
            case TagKind.A:
                words.Append("\\ul");
                break;
            case TagKind.S:
                words.Append("\\strike");
                break;
            case TagKind.Sub:
                words.Append("\\sub");
                break;
            case TagKind.Sup:
                words.Append("\\super");
                break;
        }
        foreach (HtmlToken token in element.jxs)
        {
            AppendCharacterFormat(words, token);
        }
        foreach (HtmlToken token in element.jxt)
        {
            AppendCharacterFormat(words, token);
        }
        // The space ends the last control word before the text.
        words.Append(' ');
        pass.Inline.Push(new InlineGroup { Kind = element.jxv });
        pass.Output.wsw(words.ToString());
    }

    /// <summary>The rich-text words of a character property (colour, font, size, weight, slant, lines).</summary>
    private static void AppendCharacterFormat(StringBuilder words, HtmlToken token)
    {
        switch (token.mpl)
        {
            case HtmlToken.NodeType.Color:
                // A negative mpo means the colour has no table entry, so no \cf is written.
                if (token.mpo >= 0f)
                {
                    words.Append("\\cf").Append((int)token.mpo + 1);
                }
                break;
            case HtmlToken.NodeType.Face:
            case HtmlToken.NodeType.FontFamily:
                if (token.mpq == NodeFlags.FontName && token.mpo >= 0f)
                {
                    words.Append("\\f").Append((int)token.mpo);
                }
                break;
            case HtmlToken.NodeType.Size:
            case HtmlToken.NodeType.FontSize:
                // Percent sizes are skipped. Sizes not in points are scaled by 0.75: 16 becomes 12
                // points, written as \fs24.
                if (token.mpo > 0f && token.mpp != HorizontalAlign.Percent)
                {
                    float points = token.mpp == HorizontalAlign.Points ? token.mpo : token.mpo * 0.75f;
                    words.Append("\\fs").Append((int)Math.Round(points * 2));
                }
                break;
            case HtmlToken.NodeType.FontWeight:
                // "bold", "bolder" or a weight of 600 or more turns bold on. "normal" or a weight
                // from above 0 to 599 turns it off. Anything else writes nothing.
                if (token.mpn.akld("bold") == 0 || token.mpn.akld("bolder") == 0 || token.mpo >= 600f)
                {
                    words.Append("\\b");
                }
                else if (token.mpn.akld("normal") == 0 || (token.mpo > 0f && token.mpo < 600f))
                {
                    words.Append("\\b0");
                }
                break;
            case HtmlToken.NodeType.FontStyle:
                words.Append(token.mpn.akld("italic") == 0 || token.mpn.akld("oblique") == 0 ? "\\i" : "\\i0");
                break;
            case HtmlToken.NodeType.TextDecoration:
                // Each keyword is searched for on its own, so "underline line-through" writes both
                // words.
                if (token.mpn.wsy("underline") >= 0)
                {
                    words.Append("\\ul");
                }
                if (token.mpn.wsy("line-through") >= 0)
                {
                    words.Append("\\strike");
                }
                if (token.mpn.akld("none") == 0)
                {
                    words.Append("\\ulnone\\strike0");
                }
                break;
        }
    }

    /// <summary>Closes the open inline groups down to and with the last one of kind (all of them for Unknown).</summary>
    private void CloseInline(HtmlPass pass, TagKind kind)
    {
        // First checks whether any group of this kind is open; if none is, nothing is closed, so a
        // stray closing tag leaves the braces balanced.
        bool open = kind == TagKind.Unknown;
        foreach (InlineGroup group in pass.Inline)
        {
            open |= group.Kind == kind;
        }
        while (open && pass.Inline.Count > 0)
        {
            InlineGroup group = pass.Inline.Pop();
            pass.Output.wsw("}");
            if (group.Kind == kind)
            {
                break;
            }
        }
    }

    private void WriteText(HtmlPass pass, string text)
    {
        if (pass.PreDepth > 0)
        {
            // In pre text, CRLF and LF both become \line and spaces are kept. HasText is set even
            // for empty text.
            string[] lines = text.Replace("\r\n", "\n").Split('\n');
            for (int i = 0; i < lines.Length; i++)
            {
                if (i > 0)
                {
                    pass.Output.wsw("\\line ");
                }
                pass.Output.wsw(EscapeText(lines[i], pass.Table.vlq));
            }
            pass.HasText = true;
            return;
        }
        StringBuilder collapsed = new StringBuilder();
        foreach (char c in text)
        {
            // Runs of whitespace collapse to one space, across calls too, through LastSpace.
            // Non-breaking spaces are kept as characters.
            if (char.IsWhiteSpace(c) && c != '\u00A0')
            {
                if (!pass.LastSpace)
                {
                    collapsed.Append(' ');
                    pass.LastSpace = true;
                }
            }
            else
            {
                collapsed.Append(c);
                pass.LastSpace = false;
            }
        }
        // Whitespace-only text is written only when the paragraph already has text, so a paragraph
        // never starts with a lone space.
        if (collapsed.Length > 0 && (pass.HasText || collapsed.ToString().Trim().Length > 0))
        {
            pass.Output.wsw(EscapeText(collapsed.ToString(), pass.Table.vlq));
            pass.HasText = true;
        }
    }

    /// <summary>
    /// Text escaped for rich text: backslash and braces get a backslash, characters past ASCII
    /// are written as \uN? (N signed 16-bit), or as \'hh bytes of the code page when doubleByte.
    /// </summary>
    private static string EscapeText(string text, bool doubleByte)
    {
        StringBuilder escaped = new StringBuilder(text.Length + 16);
        foreach (char c in text)
        {
            // These three characters are special in rich text.
            if (c == '\\' || c == '{' || c == '}')
            {
                escaped.Append('\\').Append(c);
            }
            else if (c == '\t')
            {
                escaped.Append("\\tab ");
            }
            else if (c == '\u00A0')
            {
                escaped.Append("\\~");
            }
            else if (c < 128)
            {
                escaped.Append(c);
            }
            else
            {
                escaped.Append("\\u").Append((short)c).Append('?');
            }
        }
        return escaped.ToString();
    }

    private void StartTable(HtmlPass pass, ElementList2 element)
    {
        EndParagraph(pass);
        // Nested tables only raise the depth; their rows and cells become paragraphs.
        pass.TableDepth++;
        if (pass.TableDepth > 1)
        {
            // An inner table is written as paragraphs of its cells' text.
            StartParagraph(pass);
            return;
        }
        HtmlToken border = element.GetAttribute(HtmlToken.NodeType.Border);
        // Borders are drawn only when the border attribute is above zero.
        pass.TableBorders = border != null && border.mpo > 0f;
        pass.CellSpans.Clear();
        pass.Row = null;
    }

    private void EndTable(HtmlPass pass)
    {
        if (pass.TableDepth == 1)
        {
            // Flushes a row left open by a missing </tr> before going back to Body.
            EndRow(pass);
            pass.Output = pass.Body;
            pass.TableDepth = 0;
            StartParagraph(pass);
            return;
        }
        EndParagraph(pass);
        pass.TableDepth--;
        StartParagraph(pass);
    }

    private void StartCell(HtmlPass pass, ElementList2 element)
    {
        // A cell with no tr before it gets a row buffer of its own.
        if (pass.Row == null)
        {
            pass.Row = new TextBuffer2(1024);
            pass.Output = pass.Row;
        }
        // Ends a previous cell that had no </td>.
        EndCell(pass);
        HtmlToken span = element.GetAttribute(HtmlToken.NodeType.ColSpan);
        // A colspan below 1, or no colspan, counts as 1, so colspan="0" spans one column.
        pass.CellSpans.Add(span != null && span.mpo >= 1f ? (int)span.mpo : 1);
        pass.CellOpen = true;
        StartParagraph(pass);
        if (element.jxv == TagKind.Th)
        {
            // Header cells are bold; EndCell closes this group through CloseInline.
            pass.Inline.Push(new InlineGroup { Kind = TagKind.Th });
            pass.Output.wsw("{\\b ");
        }
    }

    private void EndCell(HtmlPass pass)
    {
        if (!pass.CellOpen)
        {
            return;
        }
        // Closes every open inline group so no brace crosses the \cell boundary.
        CloseInline(pass, TagKind.Unknown);
        pass.Output.wsw("\\cell" + Caption);
        pass.CellOpen = false;
        // Cleared so the next StartParagraph does not write \par after \cell.
        pass.HasText = false;
    }

    /// <summary>
    /// Writes the finished row: the row definition with the cells' right edges (the page width
    /// spread over the columns, a cell over several columns taking their share), then its cells.
    /// </summary>
    private void EndRow(HtmlPass pass)
    {
        if (pass.Row == null)
        {
            return;
        }
        EndCell(pass);
        // A row with no cells writes nothing, and its buffer is dropped below.
        if (pass.CellSpans.Count > 0)
        {
            int columns = 0;
            foreach (int span in pass.CellSpans)
            {
                columns += span;
            }
            int[] edges = new int[columns];
            // edges[k] is the right edge of column k+1; DistributeEvenly fills them from MaxWidth.
            DistributeEvenly(edges, columns, MaxWidth);
            StringBuilder definition = new StringBuilder("\\trowd\\trgaph108");
            int column = 0;
            // A cell ends at the edge of its last column. With spans 1 and 2, there are 3 columns,
            // and the cells use edges[0] and edges[2].
            foreach (int span in pass.CellSpans)
            {
                column += span;
                if (pass.TableBorders)
                {
                    definition.Append("\\clbrdrt\\brdrs\\brdrw10\\clbrdrl\\brdrs\\brdrw10\\clbrdrb\\brdrs\\brdrw10\\clbrdrr\\brdrs\\brdrw10");
                }
                definition.Append("\\cellx").Append(edges[column - 1]);
            }
            // Order matters: the row definition, then the cells' text, then \row.
            pass.Body.wsw(definition + Caption);
            pass.Body.wsw(pass.Row);
            pass.Body.wsw("\\row" + Caption);
        }
        pass.Row = null;
        pass.CellSpans.Clear();
        pass.Output = pass.Body;
    }

    /// <summary>
    /// Writes a picture: one of the given images whose name is the source, else the one the
    /// picture loader finds; a picture that does not load is written as its alternate text.
    /// </summary>
    private void WritePicture(HtmlPass pass, ElementList2 element)
    {
        ImageRecord record = new ImageRecord();
        Image image = null;
        HtmlToken source = element.GetAttribute(HtmlToken.NodeType.Src);
        if (source != null && pass.Images != null)
        {
            // The loop does not stop at a match, so the last given image whose name matches is
            // used.
            foreach (CachedItem item in pass.Images)
            {
                if (source.mpn.wsz(item.GetName()) == 0)
                {
                    image = item.GetImage();
                }
            }
        }
        if (image != null)
        {
            record.veu = image;
            record.ver = image.Width;
            record.ves = image.Height;
        }
        else
        {
            try
            {
                // A load that throws is recorded in the error list and treated as a picture that
                // did not load.
                if (LoadElementImage(ref element, ref record, pass.Pictures, false))
                {
                    image = record.veu;
                }
            }
            catch (Exception e)
            {
                GetErrors().Add(e);
            }
        }
        if (image == null)
        {
            // Without a picture, the alternate text is written in brackets: alt="Logo" gives
            // "[Logo]". With no alt, nothing is written.
            HtmlToken alt = element.GetAttribute(HtmlToken.NodeType.Alt);
            if (alt != null)
            {
                WriteText(pass, "[" + alt.mpn.akkw() + "]");
            }
            return;
        }
        byte[] png;
        using (MemoryStream stream = new MemoryStream())
        {
            // Every picture is re-encoded as PNG, whatever its source format.
            image.Save(stream, ImageFormat.Png);
            png = stream.ToArray();
        }
        // Sizes from the record override the picture's own size. A pixel is taken as 15 twips, so
        // a width of 200 gives \picwgoal3000.
        int width = record.ver > 0 ? record.ver : image.Width;
        int height = record.ves > 0 ? record.ves : image.Height;
        StringBuilder picture = new StringBuilder("{\\pict\\pngblip\\picw" + image.Width + "\\pich" + image.Height + "\\picwgoal" + width * 15 + "\\pichgoal" + height * 15 + Caption);
        for (int i = 0; i < png.Length; i++)
        {
            picture.Append(png[i].ToString("x2"));
            // The data is two hex digits per byte, with Caption after every 64 bytes (128 digits).
            if (i % 64 == 63)
            {
                picture.Append(Caption);
            }
        }
        picture.Append("}");
        pass.Output.wsw(picture.ToString());
        pass.HasText = true;
        // LastSpace is cleared so whitespace after the picture becomes a space.
        pass.LastSpace = false;
    }
}
