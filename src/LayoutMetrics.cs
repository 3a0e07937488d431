/// <summary>
/// The page geometry of a text rendering, in points with y measured from the bottom: page size,
/// margins, the content area, the start cursor, the line spacing and the count of pages so far.
/// </summary>
internal sealed class LayoutMetrics
{
    internal float PageWidth = 612f;
    internal float PageHeight = 792f;
    internal float LeftMargin = 72f;
    internal float RightMargin = 72f;
    internal float TopMargin = 72f;
    internal float BottomMargin = 72f;
    internal float ContentWidth;
    internal float ContentHeight;
    internal float CursorX;
    internal float CursorY;
    internal float LineSpacing;
    internal int PageCount;

    /// <summary>Letter size with one-inch margins, and the line spacing the options ask for.</summary>
    internal LayoutMetrics(LayoutOptions options)
    {
        LineSpacing = options.LineSpacing > 0f ? options.LineSpacing : 1.2f;
        ContentWidth = PageWidth - LeftMargin - RightMargin;
        ContentHeight = PageHeight - TopMargin - BottomMargin;
        CursorX = LeftMargin;
        CursorY = PageHeight - TopMargin;
    }
}
