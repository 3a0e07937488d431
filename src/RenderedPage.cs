using System;
using System.Collections;
using System.Globalization;
using System.Text;

/// <summary>
/// One page of a text rendering: Render lays the text's lines on it (wrapped to the content
/// width) until the page is full, a form feed or the end of the text; End adds the page's
/// overlays and canvas; its Content is written out when flushed.
/// </summary>
internal sealed class RenderedPage
{
    private readonly ArrayList items;
    private readonly LayoutMetrics metrics;
    private readonly DocumentModel2 document;
    private readonly TextPainter painter;
    private readonly FontCache fontCache;
    private readonly TemplateSet templates;
    private PageCanvas canvas;
    private int overlayStart;
    private int lineCount;
    private float fontSize = 10f;
    private float width;
    private float height;
    internal PageContent Content;

    internal RenderedPage(RenderContext context, ArrayList items, LayoutMetrics metrics, DocumentModel2 document, TextPainter painter, FontCache fontCache, TemplateSet templates)
    {
        this.items = items;
        this.metrics = metrics;
        this.document = document;
        this.painter = painter;
        this.fontCache = fontCache;
        this.templates = templates;
        width = metrics.PageWidth;
        height = metrics.PageHeight;
    }

    /// <summary>Numbers the page and its content, and adds it to the page tree.</summary>
    internal void Begin(RenderContext context)
    {
        int pageObject = context.NewObject();
        Content = new PageContent(this, context, pageObject, context.NewObject(), templates.PagesObject, painter.GetFontObject(0));
        templates.Add(pageObject);
        context.AddPending(Content);
        overlayStart = document.Overlays.Count;
    }

    /// <summary>Opens the page's graphics state.</summary>
    internal void Prepare(RenderContext context)
    {
        lineCount = 0;
        Content.Body.Append("q\n");
    }

    /// <summary>
    /// Lays out lines from where the text stands: 0 when the page is full, 1 when a form feed
    /// ends it, 2 when the text ends on it.
    /// </summary>
    internal int Render(RenderContext context, PageCanvas pageCanvas, int start, PageInfo pageInfo, LayoutOptions options, TextPageSettings node)
    {
        canvas = pageCanvas;
        fontSize = node.FontSize;
        float leading = fontSize * metrics.LineSpacing;
        float y = metrics.CursorY - fontSize;
        Content.Body.Append("BT /F1 " + Number(fontSize) + " Tf " + Number(leading) + " TL " + Number(node.Color.R / 255f) + " " + Number(node.Color.G / 255f) + " " + Number(node.Color.B / 255f) + " rg " + Number(metrics.CursorX) + " " + Number(y) + " Td\n");
        int index = document.NextItem + start;
        int result = 2;
        while (true)
        {
            string line = document.PendingText;
            if (line == null)
            {
                if (index >= items.Count)
                {
                    break;
                }
                line = Convert.ToString(items[index++], CultureInfo.InvariantCulture);
            }
            document.PendingText = null;
            line = ExpandTabs(line.TrimEnd('\r', '\n'), pageInfo.TabSize);
            string rest = null;
            int feed = pageInfo.FormFeedBreaks ? line.IndexOf('\f') : -1;
            if (feed >= 0)
            {
                rest = line.Substring(feed + 1);
                line = line.Substring(0, feed);
            }
            bool full = false;
            do
            {
                if (y < metrics.BottomMargin)
                {
                    document.PendingText = line;
                    full = true;
                    break;
                }
                int fit = Fit(line, node);
                WriteLine(line.Substring(0, fit));
                line = line.Substring(fit).TrimStart(' ');
                y -= leading;
            }
            while (line.Length > 0);
            if (full)
            {
                if (rest != null)
                {
                    // The text after the form feed still follows the cut line on a later page.
                    document.PendingText += "\f" + rest;
                }
                result = 0;
                break;
            }
            if (rest != null)
            {
                document.PendingText = rest.Length > 0 ? rest : null;
                if (rest.Length == 0 && index >= items.Count)
                {
                    break;
                }
                result = 1;
                break;
            }
        }
        Content.Body.Append("ET\n");
        document.NextItem = index;
        return result;
    }

    private void WriteLine(string text)
    {
        StringBuilder escaped = new StringBuilder("(");
        foreach (char c in text)
        {
            if (c == '(' || c == ')' || c == '\\')
            {
                escaped.Append('\\').Append(c);
            }
            else if (c < 32 || c > 255)
            {
                escaped.Append('?');
            }
            else if (c > 126)
            {
                escaped.Append('\\').Append(Convert.ToString(c, 8).PadLeft(3, '0'));
            }
            else
            {
                escaped.Append(c);
            }
        }
        escaped.Append(") Tj T*\n");
        Content.Body.Append(escaped.ToString());
        lineCount++;
    }

    /// <summary>How many characters of line fit the content width (at least one); a cut falls after a space where there is one.</summary>
    private int Fit(string line, TextPageSettings node)
    {
        if (fontCache.Measure(line, node.Font.Name, node.FontSize) <= metrics.ContentWidth)
        {
            return line.Length;
        }
        int count = 1;
        while (count < line.Length && fontCache.Measure(line.Substring(0, count + 1), node.Font.Name, node.FontSize) <= metrics.ContentWidth)
        {
            count++;
        }
        int space = line.LastIndexOf(' ', count - 1);
        return space > 0 ? space + 1 : count;
    }

    private static string ExpandTabs(string line, int tabSize)
    {
        if (line.IndexOf('\t') < 0 || tabSize < 1)
        {
            return line;
        }
        StringBuilder expanded = new StringBuilder();
        foreach (char c in line)
        {
            if (c == '\t')
            {
                expanded.Append(' ', tabSize - expanded.Length % tabSize);
            }
            else
            {
                expanded.Append(c);
            }
        }
        return expanded.ToString();
    }

    internal void SetSize(float pageWidth, float pageHeight)
    {
        width = pageWidth;
        height = pageHeight;
    }

    internal float GetWidth()
    {
        return width;
    }

    internal float GetHeight()
    {
        return height;
    }

    /// <summary>Closes the graphics state, then draws the overlays added for this page and the canvas.</summary>
    internal void End(RenderContext context)
    {
        Content.Body.Append("Q\n");
        for (int i = overlayStart; i < document.Overlays.Count; i++)
        {
            OverlayItem overlay = (OverlayItem)document.Overlays[i];
            if (overlay.Content.GetLength() == 0)
            {
                continue;
            }
            Content.Body.Append("q " + Number(overlay.ScaleX) + " 0 0 " + Number(overlay.ScaleY) + " " + Number(overlay.OffsetX) + " " + Number(height / 2f + overlay.OffsetY) + " cm BT /F1 " + Number(fontSize) + " Tf 0 0 Td (");
            Content.Body.Append(overlay.Content);
            Content.Body.Append(") Tj ET Q\n");
        }
        if (canvas != null)
        {
            Content.Body.Append(canvas.Content);
        }
    }

    internal string Describe()
    {
        return Number(width) + " x " + Number(height) + ", " + lineCount + " lines";
    }

    private static string Number(float value)
    {
        return value.ToString("0.###", CultureInfo.InvariantCulture);
    }
}

/// <summary>
/// Drawing added to a page after its text (content-stream operators).
/// </summary>
internal sealed class PageCanvas
{
    internal TextBuffer Content = new TextBuffer();
}

/// <summary>
/// The content stream of a page (Body, operators) and its page object; Flush writes both once.
/// </summary>
internal sealed class PageContent
{
    private readonly RenderedPage page;
    private readonly RenderContext context;
    private readonly int pageObject;
    private readonly int contentObject;
    private readonly int parentObject;
    private readonly int fontObject;
    private bool flushed;
    internal TextBuffer Body = new TextBuffer(4096);

    internal PageContent(RenderedPage page, RenderContext context, int pageObject, int contentObject, int parentObject, int fontObject)
    {
        this.page = page;
        this.context = context;
        this.pageObject = pageObject;
        this.contentObject = contentObject;
        this.parentObject = parentObject;
        this.fontObject = fontObject;
    }

    internal void Flush()
    {
        if (flushed)
        {
            return;
        }
        context.WriteStream(contentObject, Encoding.GetEncoding(28591).GetBytes(Body.ToString()));
        context.WriteObject(pageObject, "<< /Type /Page /Parent " + parentObject + " 0 R /MediaBox [0 0 " + page.GetWidth().ToString(CultureInfo.InvariantCulture) + " " + page.GetHeight().ToString(CultureInfo.InvariantCulture) + "] /Resources << /Font << /F1 " + fontObject + " 0 R >> >> /Contents " + contentObject + " 0 R >>");
        flushed = true;
    }
}
