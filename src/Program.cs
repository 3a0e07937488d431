/*
 * Renders a document tree into HTML text, as one file, a set of page files, or page files plus an
 * index file. BuildPages walks each section through WriteBlocks, which turns paragraphs, list
 * items, tables and nested block runs into markup. That markup is appended to the shared Header
 * buffer, which StartPage points at the current Page2's buffer. Shared CSS rules for paragraph and
 * list-marker classes build up in StyleBuffer as they are first needed. WriteDocument then picks
 * one of three writers that wrap each page with its section's header and footer and send it to the
 * caller's stream, to callback streams or to files. Options and Document must be set before any
 * page is built, so WriteDocument has to be the entry point.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Net;

internal sealed class HtmlExporter : HtmlWriterBase, DocumentWriterBase
{
    /// <summary>
    /// Maps a paragraph-format hash from ComputeParagraphKey to the class name made for it, so
    /// paragraphs with equal keys share one style rule.
    /// </summary>
    private Dictionary<int, string> paragraphClasses;
    /// <summary>
    /// Numbers the list-marker classes and counters made by CreateListMarkerStyle; WriteDocument
    /// resets it to 0, so the first marker class of a run gets suffix 1.
    /// </summary>
    private int listStyleCounter;
    /// <summary>
    /// True until the first list is opened in class-based style mode; OpenList then calls
    /// WriteListBaseStyle, which writes the shared list rule once and clears this flag.
    /// </summary>
    private bool needListBaseStyle;
    /// <summary>
    /// Section being walked by BuildPages; StartPage stamps it on each page so WritePage can find
    /// that section's headers and footers.
    /// </summary>
    private NodeGroup currentSection;
    /// <summary>
    /// When false, page, column and heading breaks do not start new pages; it is cleared while
    /// writing headers and footers, nested block runs and index entries.
    /// </summary>
    private bool allowPageSplit;
    /// <summary>
    /// Nesting depth of WriteTable calls; breaks are only honoured at depth 0, so a table is never
    /// split across pages.
    /// </summary>
    private int tableDepth;
    /// <summary>
    /// Pages in document order; each holds the body markup for one output page, and the write
    /// methods consume them after BuildPages has filled them.
    /// </summary>
    private List<Page2> pages;

    public HtmlExporter()
    {
        paragraphClasses = new Dictionary<int, string>();
        pages = new List<Page2>();
        tableDepth = 0;
        allowPageSplit = true;
    }

    /// <summary>
    /// Options is set from the caller's options in WriteDocument; this gives typed access to the
    /// split, list, index and layout settings.
    /// </summary>
    private ExportOptions3 GetExportOptions()
    {
        return (ExportOptions3)Options;
    }

    /// <summary>
    /// Returns the page that later writes should go to and aims Header at its buffer. An empty last
    /// page is reused instead of adding a blank one, so back-to-back breaks, such as a heading
    /// right after a section start, give a single page. The page's Section is refreshed so a reused
    /// page belongs to the newest section.
    /// </summary>
    private Page2 StartPage()
    {
        Page2 page;
        if (pages.Count == 0)
        {
            page = new Page2 { Section = currentSection };
            pages.Add(page);
        }
        else
        {
            page = pages[pages.Count - 1];
            // A page that already has markup is closed off by adding a new one; otherwise the
            // existing empty page is taken over.
            if (page.Buffer.GetLength() > 0)
            {
                page = new Page2 { Section = currentSection };
                pages.Add(page);
            }
        }
        page.Section = currentSection;
        // Every body writer appends to Header, so the switch to the new page's buffer happens here
        // and nowhere else.
        Header = page.Buffer;
        return page;
    }

    /// <summary>
    /// Hashes every character property that WriteInlines groups runs by; runs with equal keys are
    /// merged into one text buffer and written under a single span.
    /// </summary>
    protected override int ComputeKey(CharacterFormatting formatting, BindingHelper context)
    {
        return HashUtil.Combine(new int[]
        {
            formatting.imb.Value.GetHashCode(),
            formatting.ils.Value.GetHashCode(),
            formatting.ilr.Value.GetHashCode(),
            formatting.ilt.Value.GetHashCode(),
            formatting.ilu.Value.GetHashCode(),
            formatting.ilv.GetHashCode(),
            formatting.ilq.Value.GetHashCode(),
            formatting.imc.Value.GetHashCode(),
            formatting.iml.Value.GetHashCode(),
            formatting.imj.Value.GetHashCode(),
            formatting.imf.Value.GetHashCode(),
            formatting.imi.Value.GetHashCode(),
            formatting.imm.Value.GetHashCode(),
            formatting.imq.Value.GetHashCode()
        });
    }

    /// <summary>
    /// Appends the CSS declarations for one character formatting to buffer, used both for class
    /// rules and for inline style attributes. Options overrides for font size, family and text
    /// colour win over the run's own imj, ilv and ilu values. Each remaining property is written
    /// only when set (non-zero, true, or a colour that is neither empty nor auto), so a default run
    /// yields only size and family.
    /// </summary>
    protected override void WriteContent(TextBuffer buffer, CharacterFormatting formatting, BindingHelper context)
    {
        if (Options.GetFontSize().HasValue)
            buffer.Append(StringTable.GetString2(1267797182) + FormatPoints(Options.GetFontSize().Value) + StringTable.GetString2(1267795020));
        else
            buffer.Append(StringTable.GetString2(1267797182) + FormatPoints(formatting.imj.Value) + StringTable.GetString2(1267795020));

        if (!string.IsNullOrEmpty(Options.GetFontFamily()))
            buffer.Append(Options.GetFontFamily() + StringTable.GetString2(1267795003));
        else
            buffer.Append(formatting.ilv + StringTable.GetString2(1267795003));

        // An empty or auto colour is left out entirely, even when the options carry a text colour,
        // because the override is only checked inside this test.
        if (!formatting.ilu.Value.IsEmpty() && !formatting.ilu.Value.IsAuto())
        {
            if (Options.GetTextColor().HasValue)
                buffer.Append(StringTable.GetString2(1267794994) + FormatVector(Options.GetTextColor().Value) + StringTable.GetString2(1267943136));
            else
                buffer.Append(StringTable.GetString2(1267794994) + FormatVector(formatting.ilu.Value) + StringTable.GetString2(1267943136));
        }

        // Zero imf and zero iml add nothing, keeping the declaration short for plain runs.
        if (formatting.imf.Value != 0d)
            buffer.Append(StringTable.GetString2(1267797162) + FormatPoints(formatting.imf.Value) + StringTable.GetString2(1267943136));

        if (formatting.ilr.Value)
            buffer.Append(StringTable.GetString2(1267794988));

        if (formatting.imc.Value)
            buffer.Append(StringTable.GetString2(1267794955));

        // imq, imm and ilt share one declaration: the prefix is written once, followed by one or
        // both values and a single closing ';'.
        if (formatting.imq.Value != 0 || formatting.imm.Value || formatting.ilt.Value)
        {
            buffer.Append(StringTable.GetString2(1267797139));
            if (formatting.imq.Value != 0)
                buffer.Append(StringTable.GetString2(1267797115));
            if (formatting.imm.Value || formatting.ilt.Value)
                buffer.Append(StringTable.GetString2(1267797098));
            buffer.Append(';');
        }

        // imb takes priority; ilq is used only when imb is empty or auto, so at most one of the
        // two is written.
        if (!formatting.imb.Value.IsEmpty() && !formatting.imb.Value.IsAuto())
        {
            buffer.Append(StringTable.GetString2(1267797086) + FormatVector(formatting.imb.Value) + StringTable.GetString2(1267943136));
        }
        else if (!formatting.ilq.Value.IsEmpty() && !formatting.ilq.Value.IsAuto())
        {
            buffer.Append(StringTable.GetString2(1267797086) + FormatVector(formatting.ilq.Value) + StringTable.GetString2(1267943136));
        }

        if (formatting.iml.Value != 0d)
            buffer.Append(StringTable.GetString2(1267797059) + FormatPoints(formatting.iml.Value) + StringTable.GetString2(1267943136));

        // None and Nil both mean no border of the run's own, so nothing is written for them.
        if (formatting.ils.Value.GetStyle() != DashStyle3.None && formatting.ils.Value.GetStyle() != DashStyle3.Nil)
        {
            buffer.Append(StringTable.GetString2(1267797036));
            WriteBorder(buffer, formatting.ils.Value);
            buffer.Append(';');
        }
    }

    /// <summary>
    /// Hashes the eight paragraph properties written by WriteParagraphStyle; formats equal in all
    /// of them share a class in GetParagraphClass.
    /// </summary>
    private int ComputeParagraphKey(BorderInfo format)
    {
        return HashUtil.Combine(new int[]
        {
            format.Alignment.Value.GetHashCode(),
            format.LeftIndent.Value.GetHashCode(),
            format.LineSpacing.Value.GetHashCode(),
            format.LineSpacingRule.Value.GetHashCode(),
            format.RightIndent.Value.GetHashCode(),
            format.SpaceBefore.Value.GetHashCode(),
            format.SpaceAfter.Value.GetHashCode(),
            format.FirstLineIndent.Value.GetHashCode()
        });
    }

    /// <summary>
    /// Returns the class name for a paragraph format, creating it on first sight. The first new key
    /// gets suffix 1, the second suffix 2, since the count is read before the add. Its rule is
    /// appended to StyleBuffer once; later calls with the same key return the cached name and add
    /// nothing.
    /// </summary>
    private string GetParagraphClass(BorderInfo format)
    {
        int key = ComputeParagraphKey(format);
        string className;
        if (paragraphClasses.TryGetValue(key, out className))
            return className;

        className = StringTable.GetString2(1267797020) + (paragraphClasses.Count + 1).ToString();
        paragraphClasses.Add(key, className);
        StyleBuffer.Append(StringTable.GetString2(1267862275) + className);
        StyleBuffer.Append(StringTable.GetString2(1267900677));
        WriteParagraphStyle(StyleBuffer, format);
        StyleBuffer.Append(StringTable.GetString2(1267794506));
        return className;
    }

    /// <summary>
    /// Makes a fresh class and a same-numbered counter for a numbered list whose marker text is
    /// built by OpenList. Each call bumps listStyleCounter, so two lists never share a counter
    /// name. When start is not 1, the number written after the counter name is start minus 1; a
    /// list starting at 5 writes 4. The marker text goes through WriteUnicodeEscaped before the
    /// counter references are added.
    /// </summary>
    private string CreateListMarkerStyle(int start, string markerText)
    {
        listStyleCounter++;
        string className = StringTable.GetString2(1267797003) + listStyleCounter.ToString();
        StyleBuffer.Append(StringTable.GetString2(1267796993) + className);
        StyleBuffer.Append(StringTable.GetString2(1267900677));
        string counterName = StringTable.GetString2(1267797503) + listStyleCounter.ToString();
        StyleBuffer.Append(StringTable.GetString2(1267797485) + counterName);
        if (start != 1)
        {
            StyleBuffer.Append(' ');
            StyleBuffer.Append((start - 1).ToString());
        }
        StyleBuffer.Append(StringTable.GetString2(1267794506));
        StyleBuffer.Append(StringTable.GetString2(1267796993) + className);
        StyleBuffer.Append(StringTable.GetString2(1267797435));
        WriteUnicodeEscaped(StyleBuffer, markerText);
        StyleBuffer.Append(StringTable.GetString2(1267797415) + counterName + StringTable.GetString2(1267797398) + counterName);
        StyleBuffer.Append(StringTable.GetString2(1267794506));
        return className;
    }

    /// <summary>
    /// Writes one border as width, style keyword and colour. Styles without their own case fall to
    /// the default keyword. An empty colour writes a fixed string, and an auto colour is written as
    /// black.
    /// </summary>
    private void WriteBorder(TextBuffer buffer, Alignment4 border)
    {
        buffer.Append(FormatPoints(border.GetWidth()));
        buffer.Append(' ');
        switch (border.GetStyle())
        {
            case DashStyle3.Single:
                buffer.Append(StringTable.GetString2(1267767814));
                break;
            case DashStyle3.Dotted:
                buffer.Append(StringTable.GetString2(1267768305));
                break;
            case DashStyle3.Dashed:
                buffer.Append(StringTable.GetString2(1267767832));
                break;
            case DashStyle3.Triple:
                buffer.Append(StringTable.GetString2(1267768193));
                break;
            case DashStyle3.Double:
                buffer.Append(StringTable.GetString2(1267768189));
                break;
            default:
                buffer.Append(StringTable.GetString2(1267761250));
                break;
        }
        buffer.Append(' ');
        if (border.GetColor().IsEmpty())
            buffer.Append(StringTable.GetString2(1267799691));
        else
            buffer.Append(FormatVector(border.GetColor().IsAuto() ? Color2.Black : border.GetColor()));
    }

    /// <summary>
    /// Writes the paragraph's indents, spacing, alignment and line height as declarations. The five
    /// spacing values are written even when zero; alignment is skipped for Left.
    /// </summary>
    private void WriteParagraphStyle(TextBuffer buffer, BorderInfo format)
    {
        buffer.Append(StringTable.GetString2(1267797367) + FormatPoints(format.LeftIndent.Value) + StringTable.GetString2(1267943136));
        buffer.Append(StringTable.GetString2(1267797348) + FormatPoints(format.SpaceBefore.Value) + StringTable.GetString2(1267943136));
        buffer.Append(StringTable.GetString2(1267797321) + FormatPoints(format.RightIndent.Value) + StringTable.GetString2(1267943136));
        buffer.Append(StringTable.GetString2(1267797308) + FormatPoints(format.SpaceAfter.Value) + StringTable.GetString2(1267943136));
        buffer.Append(StringTable.GetString2(1267797286) + FormatPoints(format.FirstLineIndent.Value) + StringTable.GetString2(1267943136));

        if (format.Alignment.Value != Alignment3.Left)
        {
            buffer.Append(StringTable.GetString2(1267797258));
            switch (format.Alignment.Value)
            {
                case Alignment3.Center:
                    buffer.Append(StringTable.GetString2(1267767891));
                    break;
                case Alignment3.Justify:
                    buffer.Append(StringTable.GetString2(1267799322));
                    break;
                case Alignment3.Right:
                    buffer.Append(StringTable.GetString2(1267767876));
                    break;
            }
            buffer.Append(';');
        }

        // Auto spacing is a multiple of single spacing written as a percentage, and 1.5 becomes
        // 150; a value of exactly 1 writes nothing. Exact spacing is written in points. Every
        // other rule writes the same fixed declaration.
        switch (format.LineSpacingRule.Value)
        {
            case Alignment.Auto:
                if (format.LineSpacing != 1d)
                {
                    int percent = (int)(format.LineSpacing.Value * 100d);
                    buffer.Append(StringTable.GetString2(1267797759) + percent.ToString() + StringTable.GetString2(1267797731));
                }
                break;
            case Alignment.Exact:
                buffer.Append(StringTable.GetString2(1267797759) + FormatPoints(format.LineSpacing.Value) + StringTable.GetString2(1267943136));
                break;
            default:
                buffer.Append(StringTable.GetString2(1267797722));
                break;
        }
    }

    /// <summary>
    /// Writes a picture or drawing as an image, inside a link when the shape carries one. Pictures
    /// with no rotation modulo 360 and no outline keep their own image data and format. Other
    /// shapes are rendered to a PNG at 200 dpi on a white background. The image is embedded inline
    /// or saved to a file according to the options, and the closing strings mirror the wrappers
    /// opened at the start.
    /// </summary>
    private void WriteShape(ShapeBase2 shape)
    {
        int left = 0;
        int top = 0;
        bool floating = false;
        // The first Comment found under the shape by squ becomes the link target; its address and
        // tooltip are HTML-encoded before being written.
        Comment link = Enumerable.FirstOrDefault(shape.squ(true, new ElementKind2[] { ElementKind2.Comment })) as Comment;

        if (link != null)
        {
            Header.Append(string.Format(StringTable.GetString2(1267795510), WebUtility.HtmlEncode(link.GetAddress())));
            if (!string.IsNullOrWhiteSpace(link.GetToolTip()))
                Header.Append(StringTable.GetString2(1267795482) + WebUtility.HtmlEncode(link.GetToolTip()) + StringTable.GetString2(1267793686));
            Header.Append('>');
        }

        if (shape.GetLayout() is ImageLayout)
        {
            ImageLayout layout = (ImageLayout)shape.GetLayout();
            Padding distance = layout.GetWrapDistance();
            // Left and top spacing take the larger wrap distance of each axis, converted from
            // points to pixels; wrap distances of 3 and 9 points on left and right give the pixel
            // value of 9 points.
            left = (int)UnitConverter.Convert(Math.Max(distance.Left, distance.GetRight()), UnitKind.Point, UnitKind.Pixel);
            top = (int)UnitConverter.Convert(Math.Max(distance.Top, distance.GetBottom()), UnitKind.Point, UnitKind.Pixel);
            if (layout.GetWrapping() == Alignment2.BehindText || layout.GetWrapping() == Alignment2.InFrontOfText)
            {
                floating = true;
                Header.Append(StringTable.GetString2(1267797703));
                // Shapes in front of text get z-index 99999 and shapes behind text get 0, placed
                // absolutely at the horizontal and vertical positions read from the layout.
                int zIndex = layout.GetWrapping() == Alignment2.InFrontOfText ? 99999 : 0;
                Header.Append(zIndex.ToString());
                Header.Append(StringTable.GetString2(1267797624));
                Header.Append(string.Format(StringTable.GetString2(1267797585),
                    FormatPoints(layout.GetHorizontalPosition().aiaj()),
                    FormatPoints(layout.GetVerticalPosition().amcu())));
            }
            else
            {
                // Shapes in the text flow take a side from the horizontal position: kkn() equal to
                // LengthRule.Right chooses one string and everything else the other.
                Header.Append(StringTable.GetString2(1267797547));
                if (layout.GetHorizontalPosition().kkn() == LengthRule.Right)
                    Header.Append(StringTable.GetString2(1267797522));
                else
                    Header.Append(StringTable.GetString2(1267797517));
            }
        }
        else
        {
            Header.Append(StringTable.GetString2(1267798009));
        }

        SautinSoft.Document.Drawing.PictureFormat format;
        Stream data;
        int width;
        int height;
        // Rotated or outlined pictures cannot reuse the stored image, so they go through the
        // render path below like other shapes.
        if (shape is PictureShape && shape.aigi() % 360d == 0d && ((PictureShape)shape).GetOutline().GetOwner().IsNone())
        {
            format = ((PictureShape)shape).GetImageData().GetFormat();
            data = ((PictureShape)shape).GetImageData().OpenStream();
            width = (int)UnitConverter.Convert(shape.GetLayout().GetSize().Width, UnitKind.Point, UnitKind.Pixel);
            height = (int)UnitConverter.Convert(shape.GetLayout().GetSize().Height, UnitKind.Point, UnitKind.Pixel);
        }
        else
        {
            format = SautinSoft.Document.Drawing.PictureFormat.Png;
            data = new MemoryStream();
            // Pixel size is derived from the render: 400 bitmap pixels at 200 dpi is 2 inches,
            // which UnitConverter then turns into output pixels.
            int dpi = 200;
            using (Bitmap bitmap = catalog.RenderDocumentToBitmap(shape, dpi, Color2.White))
            {
                bitmap.Save(data, ImageFormat.Png);
                width = (int)UnitConverter.Convert((double)bitmap.Width / dpi, UnitKind.Inch, UnitKind.Pixel);
                height = (int)UnitConverter.Convert((double)bitmap.Height / dpi, UnitKind.Inch, UnitKind.Pixel);
            }
        }

        Header.Append(string.Format(StringTable.GetString2(1267798006), width.ToString(), height.ToString(), left.ToString(), top.ToString()));
        // The data stream is handed to WriteInlineImage or SaveImage; the original image data is
        // passed to SaveImage only for picture shapes.
        if (Options.GetEmbedImages())
        {
            WriteInlineImage(data, format);
        }
        else
        {
            string source = SaveImage(data, shape, format, shape is PictureShape ? ((PictureShape)shape).GetImageData() : null);
            Header.Append(source);
        }
        Header.Append(StringTable.GetString2(1267794655));

        // Close in reverse order of opening: the floating wrapper first, then the link.
        if (floating)
            Header.Append(StringTable.GetString2(1267795293));
        if (link != null)
            Header.Append(StringTable.GetString2(1267795466));
    }

    /// <summary>
    /// Opens a span for a run, naming its formatting by GetImageId in class mode or writing its
    /// declarations into a style attribute in inline mode.
    /// </summary>
    private void OpenSpan(CharacterFormatting formatting)
    {
        Header.Append(StringTable.GetString2(1267795441));
        if (Options.GetStyleMode() != OutputMode.InlineStyles)
        {
            Header.Append(StringTable.GetString2(1267797923) + GetImageId(formatting, null) + StringTable.GetString2(1267793686));
        }
        else
        {
            Header.Append(StringTable.GetString2(1267797917));
            WriteContent(Header, formatting, null);
            Header.Append('"');
        }
        Header.Append('>');
    }

    /// <summary>
    /// Writes the buffered text of one formatting as spans and empties the buffer. A space at the
    /// start, or one followed by another space, begins a run of non-breaking spaces in a span of
    /// its own. A single space between other characters is written as is. Nothing is written and
    /// the buffer is kept when it is empty or formatting is null.
    /// </summary>
    private void FlushText(TextBuffer text, CharacterFormatting formatting)
    {
        if (text.GetLength() == 0 || formatting == null)
            return;

        bool spanOpen = false;
        char[] chars = text.GetBuffer();
        for (int i = 0; i < text.GetLength(); i++)
        {
            char c = chars[i];
            // For "a  b": 'a' opens a span; index 1 is a space followed by a space, so that span
            // closes and a new one receives two U+00A0. The scan stops on 'b' and steps back one,
            // and the outer loop's increment then reaches 'b' in a fresh span.
            if (c == ' ' && (i == 0 || i < text.GetLength() - 1 && chars[i + 1] == ' '))
            {
                if (spanOpen)
                    Header.Append(StringTable.GetString2(1267795293));
                OpenSpan(formatting);
                while (i < text.GetLength())
                {
                    if (chars[i] != ' ')
                    {
                        // Stepping back one keeps the outer loop's i++ from skipping the first
                        // non-space after the run.
                        i--;
                        break;
                    }
                    WriteEscapedChar(Header, '\u00A0');
                    i++;
                }
                Header.Append(StringTable.GetString2(1267795293));
                spanOpen = false;
            }
            else
            {
                if (!spanOpen)
                {
                    OpenSpan(formatting);
                    spanOpen = true;
                }
                // A valid surrogate pair is written as a unit and the index skips its low half; a
                // lone surrogate goes through WriteEscapedChar by itself.
                if (char.IsHighSurrogate(c) && i < text.GetLength() - 1 && char.IsLowSurrogate(chars[i + 1]))
                {
                    WriteChars(Header, new char[] { c, chars[i + 1] });
                    i++;
                }
                else
                {
                    WriteEscapedChar(Header, c);
                }
            }
        }

        if (spanOpen)
            Header.Append(StringTable.GetString2(1267795293));
        // Clearing here lets WriteInlines keep one TextBuffer for all runs of a paragraph.
        text.Clear();
    }

    /// <summary>
    /// Writes a paragraph's inline nodes, merging neighbouring runs with equal formatting keys into
    /// one buffered piece of text. Any node that writes markup of its own flushes the buffer first,
    /// so text and markup keep document order. paragraphFormat and level are needed only for page
    /// and column breaks, which close and reopen the paragraph around a new page; callers pass null
    /// to forbid such splits.
    /// </summary>
    private void WriteInlines(ChildElementCollection inlines, BorderInfo paragraphFormat, int level)
    {
        TextBuffer text = new TextBuffer();
        CharacterFormatting current = null;
        int currentKey = 0;

        foreach (ContainerNode2 node in inlines)
        {
            if (node is Area)
            {
                Area run = (Area)node;
                CharacterFormatting formatting = run.GetFormatting().Resolve(false, false);
                int key = ComputeKey(formatting, null);
                // A change of key flushes the text gathered under the old formatting before
                // switching; the first run flushes nothing because text is still empty.
                if (current == null || currentKey != key)
                {
                    FlushText(text, current);
                    current = formatting;
                    currentKey = key;
                }
                text.Append(run.GetText());
            }
            else if (node is FrameElement)
            {
                FrameElement element = (FrameElement)node;
                CharacterFormatting formatting = element.GetFormatting().Resolve(false, false);
                int key = ComputeKey(formatting, null);
                if (current == null || currentKey != key)
                {
                    FlushText(text, current);
                    current = formatting;
                    currentKey = key;
                }

                if (element.GetBreakKind() == BreakKind2.PageBreak)
                {
                    // A break splits the output only when its flag is enabled, a paragraph format
                    // is present, no table is open and splitting is allowed here; otherwise it is
                    // dropped.
                    if ((GetExportOptions().GetSplitFlags() & PageFlags.PageBreak) == PageFlags.PageBreak && paragraphFormat != null && tableDepth == 0 && allowPageSplit)
                    {
                        FlushText(text, current);
                        CloseParagraph(level);
                        Page2 page = StartPage();
                        page.Flags |= PageFlags.PageBreak;
                        page.Source = element;
                        // The paragraph reopened on the new page continues the old one, so its
                        // first-line indent is cleared. This changes the clone made by
                        // WriteParagraph and carries over to later breaks in the same paragraph.
                        paragraphFormat.FirstLineIndent = 0d;
                        OpenParagraph(level, paragraphFormat);
                    }
                }
                else if (element.GetBreakKind() == BreakKind2.Column)
                {
                    if ((GetExportOptions().GetSplitFlags() & PageFlags.ColumnBreak) == PageFlags.ColumnBreak && paragraphFormat != null && tableDepth == 0 && allowPageSplit)
                    {
                        FlushText(text, current);
                        CloseParagraph(level);
                        Page2 page = StartPage();
                        page.Flags |= PageFlags.ColumnBreak;
                        page.Source = element;
                        paragraphFormat.FirstLineIndent = 0d;
                        OpenParagraph(level, paragraphFormat);
                    }
                }
                else if (element.GetBreakKind() == BreakKind2.LineBreak)
                {
                    // Line breaks and tabs become characters in the buffered text and are written
                    // by FlushText like any other character.
                    text.Append('\n');
                }
                else if (element.GetBreakKind() == BreakKind2.Tab || element.GetKind() == ElementKind2.PositionalTab)
                {
                    text.Append('\t');
                }
            }
            else if (node is ElementWrapper)
            {
                FlushText(text, current);
                // ElementWrapper content is written through the same paragraph format and level,
                // so breaks inside it can still split the page.
                WriteInlines(((ElementWrapper)node).GetResult(), paragraphFormat, level);
            }
            else if (node is Comment)
            {
                FlushText(text, current);
                Comment link = (Comment)node;
                // Links without a target contribute only their content; a targeted link is written
                // with its HTML-encoded address and tooltip.
                if (link.HasNoTarget())
                {
                    WriteInlines(link.aiot(), paragraphFormat, level);
                }
                else
                {
                    Header.Append(string.Concat(StringTable.GetString2(1267797903), WebUtility.HtmlEncode(link.GetAddress()), StringTable.GetString2(1267793686)));
                    if (!string.IsNullOrWhiteSpace(link.GetToolTip()))
                        Header.Append(string.Concat(StringTable.GetString2(1267795482), WebUtility.HtmlEncode(link.GetToolTip()), StringTable.GetString2(1267793686)));
                    Header.Append('>');
                    // Link content is written with a null format, so a break inside a link never
                    // closes the paragraph around an open link.
                    WriteInlines(link.aiot(), null, 0);
                    Header.Append(StringTable.GetString2(1267795466));
                }
            }
            else if (node is ShapeBase2)
            {
                ShapeBase2 shape = (ShapeBase2)node;
                // Shapes behind or in front of text are skipped here because WriteParagraph writes
                // them before the inlines.
                if (shape.GetLayout() is ImageLayout
                    && (((ImageLayout)shape.GetLayout()).GetWrapping() == Alignment2.BehindText
                        || ((ImageLayout)shape.GetLayout()).GetWrapping() == Alignment2.InFrontOfText))
                {
                    continue;
                }
                FlushText(text, current);
                WriteShape(shape);
            }
        }

        FlushText(text, current);
    }

    /// <summary>
    /// Gives a paragraph with no inlines one non-breaking space, in a span carrying the formatting
    /// from akfz().
    /// </summary>
    private void WriteEmptyParagraph(ElementGroup paragraph)
    {
        CharacterFormatting formatting = paragraph.akfz().Resolve(false, false);
        OpenSpan(formatting);
        WriteEscapedChar(Header, '\u00A0');
        Header.Append(StringTable.GetString2(1267795293));
    }

    /// <summary>
    /// Opens a paragraph element: outline levels 1 to 7 append the level number to the prefix, and
    /// any other level uses the plain prefix. CloseParagraph must be called with the same level to
    /// emit the matching close.
    /// </summary>
    private void OpenParagraph(int level, BorderInfo format)
    {
        if (level > 0 && level < 8)
            Header.Append(StringTable.GetString2(1267797887) + level.ToString());
        else
            Header.Append(StringTable.GetString2(1267797866));

        // Class mode refers to a shared rule from GetParagraphClass; inline mode writes the same
        // declarations into the element itself.
        if (Options.GetStyleMode() != OutputMode.InlineStyles)
        {
            Header.Append(StringTable.GetString2(1267797861) + GetParagraphClass(format));
        }
        else
        {
            Header.Append(StringTable.GetString2(1267795234));
            WriteParagraphStyle(Header, format);
        }
        Header.Append(StringTable.GetString2(1267797846));
    }

    /// <summary>
    /// Mirrors OpenParagraph's level test so the closing string matches the opening one; level 3
    /// gives the prefix, 3 and the suffix.
    /// </summary>
    private void CloseParagraph(int level)
    {
        if (level > 0 && level < 8)
            Header.Append(StringTable.GetString2(1267797824) + level.ToString() + StringTable.GetString2(1267797810));
        else
            Header.Append(StringTable.GetString2(1267797802));
    }

    /// <summary>
    /// Writes one non-list paragraph with the spacing worked out by WriteBlocks. The format is
    /// cloned so margins and any first-line change from a break never reach the document. A heading
    /// whose outline level is within the configured maximum starts a new page first, recording
    /// itself and its level as the page's source and span.
    /// </summary>
    private void WriteParagraph(ElementGroup paragraph, Padding margins)
    {
        BorderInfo format = paragraph.GetParagraphFormat().Clone(false);
        format.SpaceBefore = margins.Top;
        format.SpaceAfter = margins.GetBottom();
        int level = paragraph.GetParagraphFormat().GetStyle() != null ? paragraph.GetParagraphFormat().GetStyle().GetOutlineLevel() : 0;

        if ((GetExportOptions().GetSplitFlags() & PageFlags.Heading) == PageFlags.Heading && level > 0 && level <= GetExportOptions().GetMaxHeadingLevel() && tableDepth == 0 && allowPageSplit)
        {
            Page2 page = StartPage();
            page.Source = paragraph;
            page.Flags |= PageFlags.Heading;
            page.Span = level;
        }

        OpenParagraph(level, format);

        // Floating shapes found by squ are written right after the paragraph opens, and only those
        // for which ajnl() is an ElementGroup; WriteInlines skips the same shapes, so none is
        // written twice.
        foreach (ShapeBase2 shape in paragraph.squ(true, new ElementKind2[] { ElementKind2.CustomShape, ElementKind2.Picture, ElementKind2.ShapeGroup }))
        {
            if (!(shape.ajnl() is ElementGroup))
                continue;
            if (shape.GetLayout() is ImageLayout
                && (((ImageLayout)shape.GetLayout()).GetWrapping() == Alignment2.BehindText
                    || ((ImageLayout)shape.GetLayout()).GetWrapping() == Alignment2.InFrontOfText))
            {
                WriteShape(shape);
            }
        }

        // A list label on a paragraph written here is written as plain inline text with a null
        // format, so it can never cause a page split.
        ColumnFormatter list = paragraph.GetListLabel();
        if (list != null)
            WriteInlines(list.GetFormatters(), null, 0);

        if (paragraph.GetInlines().Count > 0)
            WriteInlines(paragraph.GetInlines(), format, level);
        else
            WriteEmptyParagraph(paragraph);

        CloseParagraph(level);
    }

    /// <summary>
    /// Writes one list item inside a list opened by OpenList, leaving it open; the next item at the
    /// same level or CloseLists writes the closing string. The callers only reach this with a list
    /// label present, which GetListLabel must return. Inlines go through WriteInlines with a null
    /// format, so breaks never split a list item.
    /// </summary>
    private void WriteListItem(ElementGroup paragraph, Padding margins)
    {
        Header.Append(StringTable.GetString2(1267797787));
        BorderInfo format = paragraph.GetParagraphFormat().Clone(false);
        // margins.Left is the enclosing list item's left indent, so only the extra indent remains;
        // 72 points inside a parent at 36 leaves 36.
        format.LeftIndent = format.LeftIndent.Value - margins.Left;
        format.SpaceBefore = margins.Top;
        format.SpaceAfter = margins.GetBottom();

        // In class mode the class attribute is added and the style attribute that follows holds
        // only the marker's character formatting; in inline mode it also carries the paragraph
        // declarations.
        if (Options.GetStyleMode() != OutputMode.InlineStyles)
            Header.Append(string.Concat(StringTable.GetString2(1267797861), GetParagraphClass(format), StringTable.GetString2(1267793686)));

        Header.Append(StringTable.GetString2(1267795234));
        if (Options.GetStyleMode() == OutputMode.InlineStyles)
            WriteParagraphStyle(Header, format);

        ColumnFormatter list = paragraph.GetListLabel();
        // The first node of the list label gives the character formatting for the item, so the
        // marker and item share size, font and colour; an empty label or any other node kind adds
        // nothing.
        ContainerNode2 first = Enumerable.FirstOrDefault((IEnumerable<ContainerNode2>)list.GetFormatters());
        if (first is Area)
            WriteContent(Header, ((Area)first).GetFormatting().Resolve(false, false), null);
        else if (first is FrameElement)
            WriteContent(Header, ((FrameElement)first).GetFormatting().Resolve(false, false), null);
        else if (first is ShapeBase2)
            WriteContent(Header, ((ShapeBase2)first).GetFormatting().Resolve(false, false), null);

        Header.Append('"');
        Header.Append('>');

        if (paragraph.GetInlines().Count > 0)
            WriteInlines(paragraph.GetInlines(), null, 0);
        else
            WriteEmptyParagraph(paragraph);
    }

    /// <summary>
    /// Writes a table with its width, alignment, colour and spacing, then each row and cell with
    /// spans, padding, widths and borders. tableDepth is raised for the whole call so breaks in
    /// cell content cannot split the page. Cell content is written by WriteBlocks, so tables nest
    /// through recursion.
    /// </summary>
    private void WriteTable(TableElement2 table, double spaceBefore)
    {
        tableDepth++;
        ImageGraphicsState layout = table.GetFormat();
        Header.Append(StringTable.GetString2(1267797780));

        if (layout.alvs() != 0d)
            Header.Append(string.Concat(StringTable.GetString2(1267796186), FormatPoints(layout.alvs()), StringTable.GetString2(1267943136)));

        if (spaceBefore != 0d)
            Header.Append(string.Concat(StringTable.GetString2(1267796175), FormatPoints(spaceBefore), StringTable.GetString2(1267943136)));

        switch (layout.alvn())
        {
            case Alignment3.Center:
                Header.Append(StringTable.GetString2(1267796157));
                break;
            case Alignment3.Right:
                Header.Append(StringTable.GetString2(1267796129));
                break;
        }

        if (!layout.alvp().IsEmpty() && !layout.alvp().IsAuto())
            Header.Append(string.Concat(StringTable.GetString2(1267796118), FormatVector(layout.alvp()), StringTable.GetString2(1267943136)));

        // An auto-fit table gets no width; a fixed width is written in points or as a whole-number
        // percentage, with 62.7 percent written as 62.
        if (!layout.IsAutoFit())
        {
            CellSize tableWidth = layout.alvt();
            switch (tableWidth.GetUnit())
            {
                case DimensionUnit.Point:
                    Header.Append(string.Concat(StringTable.GetString2(1267796103), FormatPoints(tableWidth.GetValue()), StringTable.GetString2(1267943136)));
                    break;
                case DimensionUnit.Percent:
                    int percent = (int)tableWidth.GetValue();
                    Header.Append(string.Concat(StringTable.GetString2(1267796103), percent.ToString(PointFormat), StringTable.GetString2(1267797731)));
                    break;
            }
        }
        Header.Append(StringTable.GetString2(1267795302));

        // Finds the widest row: ajqd() plus ajqg() plus the column spans of its cells. A row with
        // ajqd() 1, ajqg() 0 and cells spanning 2 and 1 counts 4.
        int columnCount = 0;
        foreach (CellElement row in table.altn())
        {
            int count = row.aivz().ajqd() + row.aivz().ajqg();
            foreach (Cell5 cell in row.oir())
                count += cell.ColumnSpan;
            columnCount = Math.Max(columnCount, count);
        }

        // Indexed by starting column, holds the first row index after a vertical merge starting
        // there. A cell at column 0 with RowSpan 3 in row 0 stores 3, so the cells at column 0 of
        // rows 1 and 2 are skipped and only advance the column.
        int[] rowSpanUntil = new int[columnCount];
        for (int rowIndex = 0; rowIndex < table.altn().Count; rowIndex++)
        {
            CellElement row = table.altn()[rowIndex];
            Header.Append(StringTable.GetString2(1267796082));
            // Each row starts counting at its own ajqd() offset, matching the count used for
            // columnCount.
            int column = row.aivz().ajqd();

            foreach (Cell5 cell in row.oir())
            {
                if (rowSpanUntil[column] > rowIndex)
                {
                    column += cell.ColumnSpan;
                    continue;
                }

                rowSpanUntil[column] = rowIndex + cell.RowSpan;
                BorderFormat properties = cell.GetFill();
                Header.Append(StringTable.GetString2(1267796066));

                if (cell.RowSpan > 1)
                    Header.Append(string.Concat(StringTable.GetString2(1267796050), cell.RowSpan.ToString(PointFormat), StringTable.GetString2(1267793686)));
                if (cell.ColumnSpan > 1)
                    Header.Append(string.Concat(StringTable.GetString2(1267796033), cell.ColumnSpan.ToString(PointFormat), StringTable.GetString2(1267793686)));

                Header.Append(StringTable.GetString2(1267795234));
                switch (properties.GetVerticalAlignment())
                {
                    case TableCellVerticalAlignment.Top:
                        Header.Append(StringTable.GetString2(1267796016));
                        break;
                    case TableCellVerticalAlignment.Center:
                        Header.Append(StringTable.GetString2(1267795998));
                        break;
                    case TableCellVerticalAlignment.Bottom:
                        Header.Append(StringTable.GetString2(1267796473));
                        break;
                }

                Padding padding = properties.GetPadding();
                Header.Append(string.Concat(StringTable.GetString2(1267796452), FormatPoints(padding.Left), StringTable.GetString2(1267943136)));
                Header.Append(string.Concat(StringTable.GetString2(1267796424), FormatPoints(padding.Top), StringTable.GetString2(1267943136)));
                Header.Append(string.Concat(StringTable.GetString2(1267796413), FormatPoints(padding.GetRight()), StringTable.GetString2(1267943136)));
                Header.Append(string.Concat(StringTable.GetString2(1267796384), FormatPoints(padding.GetBottom()), StringTable.GetString2(1267943136)));

                if (!properties.GetShading().IsEmpty() && !properties.GetShading().IsAuto())
                    Header.Append(string.Concat(StringTable.GetString2(1267796362), FormatVector(properties.GetShading()), StringTable.GetString2(1267943136)));

                // The width is the sum of swc() over the grid columns the cell spans, stopping at
                // the number of columns adyp() holds; a sum of 0 falls back to the cell's own
                // width setting.
                double width = 0d;
                int lastColumn = column + cell.ColumnSpan;
                for (int c = column; c < lastColumn && c < table.adyp().Count; c++)
                    width += table.adyp()[c].swc();

                if (width > 0d)
                {
                    Header.Append(string.Concat(StringTable.GetString2(1267796347), FormatPoints(width), StringTable.GetString2(1267943136)));
                }
                else
                {
                    CellSize cellWidth = properties.GetWidth();
                    switch (cellWidth.GetUnit())
                    {
                        case DimensionUnit.Point:
                            Header.Append(string.Concat(StringTable.GetString2(1267796347), FormatPoints(cellWidth.GetValue()), StringTable.GetString2(1267943136)));
                            break;
                        case DimensionUnit.Percent:
                            int percent = (int)cellWidth.GetValue();
                            Header.Append(string.Concat(StringTable.GetString2(1267796103), percent.ToString(PointFormat), StringTable.GetString2(1267797731)));
                            break;
                    }
                }

                // The four entries from ajrf() are written in index order, each with its own
                // prefix; None and Nil are left out as for runs.
                Alignment4[] borders = cell.GetFill().GetBorders().ajrf();
                if (borders[0].GetStyle() != DashStyle3.None && borders[0].GetStyle() != DashStyle3.Nil)
                {
                    Header.Append(StringTable.GetString2(1267796342));
                    WriteBorder(Header, borders[0]);
                    Header.Append(';');
                }
                if (borders[1].GetStyle() != DashStyle3.None && borders[1].GetStyle() != DashStyle3.Nil)
                {
                    Header.Append(StringTable.GetString2(1267796314));
                    WriteBorder(Header, borders[1]);
                    Header.Append(';');
                }
                if (borders[2].GetStyle() != DashStyle3.None && borders[2].GetStyle() != DashStyle3.Nil)
                {
                    Header.Append(StringTable.GetString2(1267796303));
                    WriteBorder(Header, borders[2]);
                    Header.Append(';');
                }
                if (borders[3].GetStyle() != DashStyle3.None && borders[3].GetStyle() != DashStyle3.Nil)
                {
                    Header.Append(StringTable.GetString2(1267796274));
                    WriteBorder(Header, borders[3]);
                    Header.Append(';');
                }
                Header.Append(StringTable.GetString2(1267795302));

                // Each cell starts its own spacing chain at 0, so spacing carried out of one cell
                // never leaks into the next.
                double cellSpacing = 0d;
                WriteBlocks(cell.GetChildren(), ref cellSpacing);
                Header.Append(StringTable.GetString2(1267796260));
                column += cell.ColumnSpan;
            }

            Header.Append(StringTable.GetString2(1267796234));
        }

        Header.Append(StringTable.GetString2(1267796729));
        tableDepth--;
    }

    /// <summary>
    /// Closes open lists from the top of the stack while the top's level number is deeper than
    /// level, writing an item close and then a list close for each. Callers pass -1 to close every
    /// level. The closing string for each list comes from the kind of the paragraph that opened it,
    /// bullet or numbered.
    /// </summary>
    private void CloseLists(Stack<ColumnFormatter> openLists, int level)
    {
        while (openLists.Count > 0)
        {
            ListState state = openLists.Peek().GetContext().GetListFormat();
            if (state.GetLevelNumber() <= level)
                break;

            Header.Append(StringTable.GetString2(1267796714));
            ListLevel listLevel = state.GetLevel();
            if (listLevel.alvc() == BulletKind.Bullet || listLevel.alvc() == BulletKind.None)
                Header.Append(StringTable.GetString2(1267796710));
            else
                Header.Append(StringTable.GetString2(1267796694));
            openLists.Pop();
        }
    }

    /// <summary>
    /// Reports whether a list level's number format is a plain pattern that OpenList can reproduce:
    /// bullets always qualify, and other kinds are checked against the StringTable pattern filled
    /// with numbers.
    /// </summary>
    private bool IsSimpleNumbering(ListLevel level)
    {
        int number = level.aluv() + 1;
        string numberFormat = level.alva();

        switch (level.alvc())
        {
            case BulletKind.Bullet:
                return true;
            case BulletKind.Decimal:
                // Decimal passes when the format is the pattern for its own number alone, or the
                // pattern for every number from 1 up to its own joined in order; for aluv() 2 that
                // is the entries for 1, 2 and 3.
                if (numberFormat == string.Format(StringTable.GetString2(1267796678), number.ToString()))
                    return true;
                string expected = string.Empty;
                for (int i = 1; i <= number; i++)
                    expected += string.Format(StringTable.GetString2(1267796678), i.ToString());
                return numberFormat == expected;
            case BulletKind.UpperRoman:
            case BulletKind.LowerRoman:
            case BulletKind.UpperLetter:
            case BulletKind.LowerLetter:
                // Roman and letter levels pass only in the single-number form; any other kind
                // returns false.
                return numberFormat == string.Format(StringTable.GetString2(1267796678), number.ToString());
            default:
                return false;
        }
    }

    /// <summary>
    /// Appends the shared list rule to StyleBuffer and clears needListBaseStyle so it is written
    /// only once per document.
    /// </summary>
    private void WriteListBaseStyle()
    {
        StyleBuffer.Append(StringTable.GetString2(1267796658));
        StyleBuffer.Append(StringTable.GetString2(1267796594));
        needListBaseStyle = false;
    }

    /// <summary>
    /// Opens a list element for the paragraph's list level. Bullets and None pick one of three
    /// openings from the level's number format. Numbered lists write a type letter, a start value
    /// when it is not 1, and, for decimal formats over three characters when customMarker is set, a
    /// generated marker class. The caller must push the paragraph's label onto its open-list stack
    /// right after, as WriteBlocks does.
    /// </summary>
    private void OpenList(ElementGroup paragraph, bool customMarker)
    {
        if (needListBaseStyle && Options.GetStyleMode() != OutputMode.InlineStyles)
            WriteListBaseStyle();

        ColumnFormatter list = paragraph.GetListLabel();
        BulletKind kind = paragraph.GetListFormat().GetLevel().alvc();
        string numberFormat = paragraph.GetListFormat().GetLevel().alva();
        int levelIndex = paragraph.GetListFormat().GetLevel().aluv();

        if (kind == BulletKind.Bullet || kind == BulletKind.None)
        {
            if (numberFormat == StringTable.GetString2(1267921478))
                Header.Append(StringTable.GetString2(1267796522));
            else if (numberFormat == StringTable.GetString2(1267796530))
                Header.Append(StringTable.GetString2(1267796502));
            else
                Header.Append(StringTable.GetString2(1267796978));
        }
        else
        {
            Header.Append(StringTable.GetString2(1267796952));
            switch (kind)
            {
                case BulletKind.UpperLetter:
                    Header.Append('A');
                    break;
                case BulletKind.LowerLetter:
                    Header.Append('a');
                    break;
                case BulletKind.UpperRoman:
                    Header.Append('I');
                    break;
                case BulletKind.LowerRoman:
                    Header.Append('i');
                    break;
                default:
                    Header.Append('1');
                    break;
            }
            Header.Append('"');

            // The start value is the label's current value at this level, so a list reopened after
            // a gap continues from the right number.
            int start = list.GetValues()[levelIndex];
            if (start != 1)
            {
                Header.Append(StringTable.GetString2(1267796931) + start.ToString());
                Header.Append('"');
            }

            // The format's last three characters are removed, its placeholders are filled with the
            // label's nine level values, and the result becomes a class made by
            // CreateListMarkerStyle.
            if (customMarker && kind == BulletKind.Decimal && numberFormat.Length > 3)
            {
                numberFormat = numberFormat.Remove(numberFormat.Length - 3, 3);
                string[] values = new string[9];
                for (int i = 0; i < 9; i++)
                    values[i] = list.GetValues()[i].ToString();
                string markerText = ColumnFormatter.ReplacePlaceholders(numberFormat, values);
                string className = CreateListMarkerStyle(start, markerText);
                Header.Append(StringTable.GetString2(1267797861) + className + StringTable.GetString2(1267793686));
            }
        }

        if (Options.GetStyleMode() == OutputMode.InlineStyles)
            Header.Append(StringTable.GetString2(1267796924));
        Header.Append('>');
    }

    /// <summary>
    /// Writes a sequence of block nodes and keeps track of open lists across them. spacing carries
    /// vertical space owed from the previous block: list items and nested runs pass it on, and it
    /// becomes the top margin of the next paragraph or table. Lists are opened, continued or closed
    /// by comparing each list paragraph with the top of openLists. Every list still open at the end
    /// is closed, so lists never span calls.
    /// </summary>
    private void WriteBlocks(GroupList blocks, ref double spacing)
    {
        // Each stack entry is the label of the paragraph that opened that level; its context gives
        // the level number, template and indent of the open list.
        Stack<ColumnFormatter> openLists = new Stack<ColumnFormatter>();

        foreach (ChainNode node in blocks)
        {
            if (node is ElementGroup)
            {
                ElementGroup paragraph = (ElementGroup)node;
                ElementGroup previous = paragraph.GetPreviousGroup(false);
                double before;
                if (previous != null)
                {
                    // Contextual spacing drops the gap only when both paragraphs refer to the same
                    // style object.
                    if (paragraph.GetParagraphFormat().GetContextualSpacing() && ReferenceEquals(previous.GetParagraphFormat().GetStyle(), paragraph.GetParagraphFormat().GetStyle()))
                    {
                        before = 0d;
                    }
                    else
                    {
                        // When FindLast gives nothing or a table, auto spacing uses 0 after
                        // nothing and 14 after a table; otherwise the explicit space-before is
                        // used.
                        ChainNode previousNode = paragraph.FindLast(false);
                        if (previousNode == null || previousNode is TableElement2)
                        {
                            before = paragraph.GetParagraphFormat().GetAutoSpaceBefore() ? (previousNode == null ? 0 : 14) : paragraph.GetParagraphFormat().GetSpaceBefore();
                        }
                        else
                        {
                            double currentBefore = paragraph.GetParagraphFormat().GetAutoSpaceBefore()
                                ? (paragraph.GetListFormat().IsListItem() && previous.GetListFormat().IsListItem() ? 0 : 14)
                                : paragraph.GetParagraphFormat().GetSpaceBefore();
                            double previousAfter = previous.GetParagraphFormat().GetAutoSpaceAfter()
                                ? (previous.GetListFormat().IsListItem() && paragraph.GetListFormat().IsListItem() ? 0 : 14)
                                : previous.GetParagraphFormat().GetSpaceAfter();
                            // The previous paragraph's after space is already written as its
                            // bottom margin, so only the excess is added: 12 before after 8 after
                            // gives 4, and 6 before after 10 gives 0.
                            before = Math.Max(0d, currentBefore - previousAfter);
                        }
                    }
                }
                else
                {
                    // The first paragraph of the sequence gets no automatic top space.
                    before = paragraph.GetParagraphFormat().GetAutoSpaceBefore() ? 0d : paragraph.GetParagraphFormat().GetSpaceBefore();
                }

                ElementGroup next = paragraph.GetNextGroup(false);
                double after;
                if (next != null)
                {
                    if (paragraph.GetParagraphFormat().GetContextualSpacing() && ReferenceEquals(next.GetParagraphFormat().GetStyle(), paragraph.GetParagraphFormat().GetStyle()))
                    {
                        after = 0d;
                    }
                    else if (paragraph.GetParagraphFormat().GetAutoSpaceAfter())
                    {
                        // Auto space-after is 0 when nothing follows, or when the next node is the
                        // next paragraph and both are list items; otherwise 14.
                        ChainNode nextNode = paragraph.FindFirst(false);
                        after = nextNode == null || ReferenceEquals(nextNode, next) && paragraph.GetListFormat().IsListItem() && next.GetListFormat().IsListItem() ? 0d : 14d;
                    }
                    else
                    {
                        after = paragraph.GetParagraphFormat().GetSpaceAfter();
                    }
                }
                else
                {
                    after = paragraph.GetParagraphFormat().GetAutoSpaceAfter() ? 0d : paragraph.GetParagraphFormat().GetSpaceAfter();
                }

                ColumnFormatter list = paragraph.GetListLabel();
                ListState listState = paragraph.GetListFormat();
                int outlineLevel = paragraph.GetParagraphFormat().GetStyle() != null ? paragraph.GetParagraphFormat().GetStyle().GetOutlineLevel() : 0;
                // Set when the paragraph has a label, list output is not disabled and
                // IsSimpleNumbering accepts its level's format; OpenList then reproduces the
                // marker.
                bool customMarker = list != null && GetExportOptions().GetListMode() != LayoutMode.Disabled && IsSimpleNumbering(listState.GetLevel());

                // Only labelled paragraphs with outline level 0 are written as list items, and
                // only when list mode is Always or the marker is simple; labelled headings fall
                // through to WriteParagraph.
                if (list != null && outlineLevel == 0 && (GetExportOptions().GetListMode() == LayoutMode.Always | customMarker))
                {
                    double indent = 0d;
                    while (openLists.Count > 0)
                    {
                        IList<int> openValues = openLists.Peek().GetValues();
                        ListState openState = openLists.Peek().GetContext().GetListFormat();
                        ListTemplate template = openState.GetTemplate();
                        int openLevel = openState.GetLevelNumber();

                        // A paragraph from another list template closes every open list; the break
                        // leaves the stack empty, so a new list is opened below.
                        if (!ReferenceEquals(template, listState.GetTemplate()))
                        {
                            CloseLists(openLists, -1);
                            break;
                        }

                        // A deeper open level is closed down to this paragraph's level and the
                        // loop checks the new top again.
                        if (openLevel > listState.GetLevelNumber())
                        {
                            CloseLists(openLists, listState.GetLevelNumber());
                            continue;
                        }

                        if (openLevel == listState.GetLevelNumber())
                        {
                            BulletKind kind = listState.GetLevel().alvc();
                            if (kind != BulletKind.Bullet && kind != BulletKind.None)
                            {
                                // For numbered levels, a value that is not the previous value plus
                                // 1 breaks the sequence, so that level is closed and reopened,
                                // with the new start taken from the label. When nothing remains
                                // open, the empty-stack case below opens it instead.
                                if (openValues[openLevel] + 1 != list.GetValues()[openLevel])
                                {
                                    CloseLists(openLists, openLevel - 1);
                                    if (openLists.Count > 0)
                                    {
                                        indent = openLists.Peek().GetContext().GetParagraphFormat().GetLeftIndent();
                                        OpenList(paragraph, customMarker);
                                        openLists.Push(list);
                                    }
                                }
                                else
                                {
                                    // A consecutive item replaces the previous label on the stack,
                                    // closes the previous item and takes its indent from the
                                    // parent list, or 0 at the top.
                                    openLists.Pop();
                                    indent = openLists.Count > 0 ? openLists.Peek().GetContext().GetParagraphFormat().GetLeftIndent() : 0d;
                                    Header.Append(StringTable.GetString2(1267796714));
                                    openLists.Push(list);
                                }
                            }
                            break;
                        }

                        // The open level is shallower, so a nested list is opened inside the
                        // current item, indented by the parent item's left indent.
                        indent = openLists.Peek().GetContext().GetParagraphFormat().GetLeftIndent();
                        OpenList(paragraph, customMarker);
                        openLists.Push(list);
                        break;
                    }

                    if (openLists.Count == 0)
                    {
                        indent = 0d;
                        OpenList(paragraph, customMarker);
                        openLists.Push(list);
                    }

                    // The item's space after is not written as a bottom margin but carried in
                    // spacing and added to the top of whatever comes next.
                    Padding margins = new Padding(indent, before + spacing, 0d, 0d);
                    spacing = after;
                    WriteListItem(paragraph, margins);
                }
                else
                {
                    // Leaving a list for a normal paragraph closes every open level first.
                    if (openLists.Count > 0)
                        CloseLists(openLists, -1);

                    // Normal paragraphs write their space after themselves, so the carried spacing
                    // is spent here and reset to 0.
                    Padding margins = new Padding(0d, before + spacing, 0d, after);
                    spacing = 0d;
                    WriteParagraph(paragraph, margins);
                }
            }
            else
            {
                // Tables, nested runs and other non-paragraph nodes end any open list; other node
                // kinds write nothing.
                if (openLists.Count > 0)
                    CloseLists(openLists, -1);

                if (node is TableElement2)
                {
                    // A table takes the carried spacing as its top space.
                    WriteTable((TableElement2)node, spacing);
                    spacing = 0d;
                }
                else if (node is ContentRunBuilder)
                {
                    // Content inside a ContentRunBuilder is written without page splits, and the
                    // previous setting is restored afterwards so nesting is respected; spacing
                    // flows through by reference.
                    bool savedAllowPageSplit = allowPageSplit;
                    allowPageSplit = false;
                    WriteBlocks(((ContentRunBuilder)node).wec(), ref spacing);
                    allowPageSplit = savedAllowPageSplit;
                }
            }
        }

        if (openLists.Count > 0)
            CloseLists(openLists, -1);
    }

    /// <summary>
    /// Renders a header or footer into a temporary buffer, with page splitting off so StartPage is
    /// never reached, and writes it to writer between fixed wrapper strings. Header is left null
    /// afterwards, so anything writing body markup later must set it again.
    /// </summary>
    private void WriteHeaderFooter(BodyPart part, StreamWriter writer)
    {
        allowPageSplit = false;
        double spacing = 0d;
        Header = new TextBuffer();
        WriteBlocks(part.akez(), ref spacing);
        // This sets splitting back to true rather than to its earlier value.
        allowPageSplit = true;
        writer.Write(StringTable.GetString2(1267796850));
        writer.Write(Header.GetBuffer(), 0, Header.GetLength());
        writer.Write(StringTable.GetString2(1267796834));
        Header = null;
    }

    /// <summary>
    /// Fills pages from every section of the document. Each section starts through StartPage, which
    /// reuses an empty last page, so a section adds a page only when the previous one has content.
    /// Spacing carries across section boundaries.
    /// </summary>
    private void BuildPages()
    {
        double spacing = 0d;
        foreach (NodeGroup section in Document.alqi())
        {
            currentSection = section;
            Page2 page = StartPage();
            // Only when column and page breaks are both split does the section start take both
            // flags and the section as its source.
            if ((GetExportOptions().GetSplitFlags() & (PageFlags.ColumnBreak | PageFlags.PageBreak)) == (PageFlags.ColumnBreak | PageFlags.PageBreak))
            {
                page.Flags = PageFlags.ColumnBreak | PageFlags.PageBreak;
                page.Source = section;
            }
            WriteBlocks(section.GetChildren(), ref spacing);
        }
    }

    /// <summary>
    /// Writes one page between fixed wrapper strings, adding its section's header and footer as the
    /// layout option chooses. EachPage uses the default pair and FirstPage the first-page pair, on
    /// every page of the section. DocumentStartEnd adds the header only when ajnk() is null and the
    /// footer only when sqv() is null. Any other layout writes the body alone.
    /// </summary>
    private void WritePage(StreamWriter writer, Page2 page)
    {
        NodeGroup section = page.Section;
        writer.Write(StringTable.GetString2(1267796817));
        BodyPart part;

        switch (GetExportOptions().GetPageLayout())
        {
            case PageLayout.EachPage:
                part = section.GetAnchor()[FooterKind.HeaderDefault];
                if (part != null)
                    WriteHeaderFooter(part, writer);
                writer.Write(page.Buffer.GetBuffer(), 0, page.Buffer.GetLength());
                part = section.GetAnchor()[FooterKind.FooterDefault];
                if (part != null)
                    WriteHeaderFooter(part, writer);
                break;
            case PageLayout.FirstPage:
                part = section.GetAnchor()[FooterKind.HeaderFirst];
                if (part != null)
                    WriteHeaderFooter(part, writer);
                writer.Write(page.Buffer.GetBuffer(), 0, page.Buffer.GetLength());
                part = section.GetAnchor()[FooterKind.FooterFirst];
                if (part != null)
                    WriteHeaderFooter(part, writer);
                break;
            case PageLayout.DocumentStartEnd:
                if (section.ajnk() == null)
                {
                    part = section.GetAnchor()[FooterKind.HeaderDefault];
                    if (part != null)
                        WriteHeaderFooter(part, writer);
                }
                writer.Write(page.Buffer.GetBuffer(), 0, page.Buffer.GetLength());
                if (section.sqv() == null)
                {
                    part = section.GetAnchor()[FooterKind.FooterDefault];
                    if (part != null)
                        WriteHeaderFooter(part, writer);
                }
                break;
            default:
                writer.Write(page.Buffer.GetBuffer(), 0, page.Buffer.GetLength());
                break;
        }

        writer.Write(StringTable.GetString2(1267796802));
    }

    /// <summary>
    /// Writes every page into the caller's stream, inside a full document prologue and epilogue
    /// unless only the body is wanted. The writer is flushed but not disposed, because disposing a
    /// StreamWriter also closes the stream passed in.
    /// </summary>
    private void WriteSingleFile(Stream stream)
    {
        StreamWriter writer = new StreamWriter(stream, Options.GetEncoding());
        if (!Options.GetBodyOnly())
        {
            WriteDocType(writer);
            writer.Write(StringTable.GetString2(1267794726));
            writer.Write(StringTable.GetString2(1267794705));
            WriteHead(writer, Options.GetTitle());
            writer.Write(StringTable.GetString2(1267797229));
        }

        foreach (Page2 page in pages)
            WritePage(writer, page);

        if (!Options.GetBodyOnly())
        {
            writer.Write(StringTable.GetString2(1267797214));
            writer.Write(StringTable.GetString2(1267797198));
        }
        writer.Flush();
    }

    /// <summary>
    /// Writes every page to its own file and a linking index document to the caller's stream. Page
    /// i is named base name plus i + 1 plus extension, so "report.html" gives "report1.html",
    /// "report2.html" and so on. A saving callback can supply the target stream, rename the file
    /// and ask for the stream to be kept open. Each page is built in a MemoryStream, then copied to
    /// its target. An index entry links to each page, copying a heading's inline content into the
    /// link or using the page title as its text.
    /// </summary>
    private void WritePagesWithIndex(Stream stream)
    {
        StreamWriter indexWriter = new StreamWriter(stream, Options.GetEncoding());
        WriteDocType(indexWriter);
        indexWriter.Write(StringTable.GetString2(1267794726));
        indexWriter.Write(StringTable.GetString2(1267794705));
        string indexTitle = string.IsNullOrWhiteSpace(Options.GetFileName()) ? string.Empty : Path.GetFileNameWithoutExtension(Options.GetFileName());
        WriteHead(indexWriter, indexTitle);
        indexWriter.Write(StringTable.GetString2(1267796786));

        TextBuffer index = new TextBuffer();
        // With no file name, the base name and extension come from fixed StringTable entries.
        string baseName = !string.IsNullOrWhiteSpace(Options.GetFileName()) ? Path.GetFileNameWithoutExtension(Options.GetFileName()) : StringTable.GetString2(1267796781);
        string extension = !string.IsNullOrWhiteSpace(Options.GetFileName()) ? Path.GetExtension(Options.GetFileName()) : StringTable.GetString2(1267947580);

        for (int i = 0; i < pages.Count; i++)
        {
            Page2 page = pages[i];
            bool keepOpen = false;
            string pageTitle = string.Concat(baseName, (i + 1).ToString());
            string pageFile = string.Concat(pageTitle, extension);
            Stream target = null;

            // The callback receives the proposed name; the name it returns is used for the link in
            // the index and for the page title.
            if (GetExportOptions().GetSavingCallback() != null)
            {
                OutputFile file = new OutputFile(Document);
                file.SetText(pageFile);
                GetExportOptions().GetSavingCallback().Accept(file);
                keepOpen = file.GetFlag();
                target = file.GetStream();
                pageFile = file.GetText();
                pageTitle = Path.GetFileNameWithoutExtension(pageFile);
            }

            // Rendering into memory first means a target file or stream is touched only once the
            // page is complete.
            StreamWriter pageWriter = new StreamWriter(new MemoryStream(), Options.GetEncoding());
            try
            {
                WriteDocType(pageWriter);
                pageWriter.Write(StringTable.GetString2(1267794726));
                pageWriter.Write(StringTable.GetString2(1267794705));
                WriteHead(pageWriter, pageTitle);
                pageWriter.Write(StringTable.GetString2(1267796786));
                WritePage(pageWriter, page);
                pageWriter.Write(StringTable.GetString2(1267796762));
                pageWriter.Write(StringTable.GetString2(1267796756));
                pageWriter.Flush();

                // Without a callback stream the page goes to a file next to the configured file
                // name, or to the current directory when there is no usable directory.
                if (target == null)
                {
                    string path;
                    if (string.IsNullOrWhiteSpace(Options.GetFileName()))
                    {
                        path = Directory.GetCurrentDirectory();
                    }
                    else
                    {
                        path = Path.GetDirectoryName(Options.GetFileName());
                        if (string.IsNullOrWhiteSpace(path))
                            path = Directory.GetCurrentDirectory();
                    }
                    path = Path.Combine(path, pageFile);
                    using (FileStream fileStream = new FileStream(path, FileMode.Create, FileAccess.ReadWrite))
                    {
                        ((MemoryStream)pageWriter.BaseStream).WriteTo(fileStream);
                    }
                }
                else
                {
                    try
                    {
                        ((MemoryStream)pageWriter.BaseStream).WriteTo(target);
                    }
                    finally
                    {
                        // Callback streams are disposed after writing unless the callback's flag
                        // asked to keep them open.
                        if (!keepOpen)
                            target.Dispose();
                    }
                }
            }
            finally
            {
                pageWriter.Dispose();
            }

            // A heading page's entry comes from wbe(false) and holds a link to the page file; only
            // child kinds the link's collection allows are cloned into it.
            ElementGroup entry = null;
            if ((page.Flags & PageFlags.Heading) == PageFlags.Heading && page.Source is ElementGroup)
            {
                ElementGroup heading = (ElementGroup)page.Source;
                entry = heading.wbe(false);
                Comment link = new Comment(Document, pageFile);
                link.mvi(false);
                entry.GetInlines().Add(link);
                foreach (ContainerNode2 child in heading.GetInlines())
                {
                    if (link.aiot().GetAllowedTypes().Contains(child.GetKind()))
                        link.aiot().Add(child.Clone(true));
                }
            }
            else if (!string.IsNullOrWhiteSpace(pageFile))
            {
                entry = new ElementGroup(Document);
                Comment link = new Comment(Document, pageFile, pageTitle);
                link.mvi(false);
                entry.GetInlines().Add(link);
            }

            // Index entries are written with splitting off; otherwise a heading entry would meet
            // the heading split rule in WriteParagraph and StartPage would add to pages during
            // this loop and move Header away from the index.
            allowPageSplit = false;
            Header = index;
            WriteParagraph(entry, default(Padding));
            Header = null;
        }

        indexWriter.Write(index.GetBuffer(), 0, index.GetLength());
        indexWriter.Write(StringTable.GetString2(1267796762));
        indexWriter.Write(StringTable.GetString2(1267796756));
        indexWriter.Flush();
    }

    /// <summary>
    /// Writes each page as a full document with no index. Page 0 goes to the caller's stream, kept
    /// open, under the base name; later pages are numbered from 1, giving "report.html",
    /// "report1.html", "report2.html". Later pages go to callback streams or to files, as in
    /// WritePagesWithIndex.
    /// </summary>
    private void WritePageFiles(Stream stream)
    {
        string baseName = !string.IsNullOrWhiteSpace(Options.GetFileName()) ? Path.GetFileNameWithoutExtension(Options.GetFileName()) : StringTable.GetString2(1267796781);
        string extension = !string.IsNullOrWhiteSpace(Options.GetFileName()) ? Path.GetExtension(Options.GetFileName()) : StringTable.GetString2(1267947580);

        for (int i = 0; i < pages.Count; i++)
        {
            Page2 page = pages[i];
            bool keepOpen = false;
            string pageTitle = i > 0 ? baseName + i.ToString() : baseName;
            string pageFile = pageTitle + extension;
            Stream target = null;

            // The first page never consults the callback; its name serves only as the title, and
            // the caller keeps ownership of the stream.
            if (i == 0)
            {
                keepOpen = true;
                target = stream;
            }
            else if (GetExportOptions().GetSavingCallback() != null)
            {
                OutputFile file = new OutputFile(Document);
                file.SetText(pageFile);
                GetExportOptions().GetSavingCallback().Accept(file);
                keepOpen = file.GetFlag();
                target = file.GetStream();
                pageFile = file.GetText();
                pageTitle = Path.GetFileNameWithoutExtension(pageFile);
            }

            StreamWriter pageWriter = new StreamWriter(new MemoryStream(), Options.GetEncoding());
            try
            {
                WriteDocType(pageWriter);
                pageWriter.Write(StringTable.GetString2(1267794726));
                pageWriter.Write(StringTable.GetString2(1267794705));
                WriteHead(pageWriter, pageTitle);
                pageWriter.Write(StringTable.GetString2(1267796786));
                WritePage(pageWriter, page);
                pageWriter.Write(StringTable.GetString2(1267796762));
                pageWriter.Write(StringTable.GetString2(1267796756));
                pageWriter.Flush();

                if (target == null)
                {
                    string path;
                    if (string.IsNullOrWhiteSpace(Options.GetFileName()))
                    {
                        path = Directory.GetCurrentDirectory();
                    }
                    else
                    {
                        path = Path.GetDirectoryName(Options.GetFileName());
                        if (string.IsNullOrWhiteSpace(path))
                            path = Directory.GetCurrentDirectory();
                    }
                    path = Path.Combine(path, pageFile);
                    using (FileStream fileStream = new FileStream(path, FileMode.Create, FileAccess.ReadWrite))
                    {
                        ((MemoryStream)pageWriter.BaseStream).WriteTo(fileStream);
                    }
                }
                else
                {
                    try
                    {
                        ((MemoryStream)pageWriter.BaseStream).WriteTo(target);
                    }
                    finally
                    {
                        if (!keepOpen)
                            target.Dispose();
                    }
                }
            }
            finally
            {
                pageWriter.Dispose();
            }
        }
    }

    /// <summary>
    /// Entry point: stores the document and options, prepares style and image paths, builds all
    /// pages, then chooses the output form. One file is written when splitting is off, or when
    /// there is one page and no index is asked for; an index is written when CreateIndex is set;
    /// otherwise separate page files. With splitting on, one page and CreateIndex true, the result
    /// is an index plus one page file.
    /// </summary>
    public void WriteDocument(DocumentModel document, Stream stream, ExportOptions options)
    {
        Options = (ExportOptions3)options;
        Document = document;
        if (Options.GetStyleMode() == OutputMode.ExternalStyleSheet)
            ResolveOutputPaths();
        ResolveImagePaths();
        listStyleCounter = 0;
        needListBaseStyle = true;
        // The walker is never enumerated here; GC.KeepAlive keeps it reachable until the output
        // has been written.
        IEnumerable<ColumnFormatter> listFormatters = new ElementWalker(Document, false);
        BuildPages();

        if (GetExportOptions().GetSplitFlags() == 0 || pages.Count == 1 && !GetExportOptions().GetCreateIndex())
            WriteSingleFile(stream);
        else if (GetExportOptions().GetCreateIndex())
            WritePagesWithIndex(stream);
        else
            WritePageFiles(stream);

        GC.KeepAlive(listFormatters);
    }

    /// <summary>
    /// One output page: its body markup and the reason it was started.
    /// </summary>
    private sealed class Page2
    {
        /// <summary>
        /// Section whose headers and footers WritePage adds around this page.
        /// </summary>
        public NodeGroup Section;
        /// <summary>
        /// Node that caused the split: a break element, a heading paragraph or a section;
        /// WritePagesWithIndex reads it to build heading links.
        /// </summary>
        public TreeNode Source;
        /// <summary>
        /// Why the page began; a Heading flag with a paragraph source makes the index entry copy
        /// that heading's text.
        /// </summary>
        public PageFlags Flags;
        /// <summary>
        /// Outline level of the heading that started the page, set only for heading splits.
        /// </summary>
        public int Span;
        /// <summary>
        /// Body markup for the page, filled through Header while StartPage points there.
        /// </summary>
        public TextBuffer Buffer = new TextBuffer();
    }
}
