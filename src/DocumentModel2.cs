using System.Collections;

/// <summary>
/// The state a text rendering shares between its pages: the log file, the overlays added for
/// pages, and how far the text has been laid out (the next item, and the rest of a line a page
/// break cut).
/// </summary>
internal sealed class DocumentModel2
{
    internal string LogPath = string.Empty;
    internal ArrayList Overlays = new ArrayList();
    internal int NextItem;
    internal string PendingText;
}

/// <summary>
/// Text drawn over a page: its content, drawn scaled by ScaleX and ScaleY at OffsetX and OffsetY
/// from the left of the page's middle line; Kind tells overlays apart.
/// </summary>
internal sealed class OverlayItem
{
    internal int Kind;
    internal float ScaleX = 1f;
    internal float ScaleY = 1f;
    internal float OffsetX;
    internal float OffsetY;
    internal TextBuffer Content = new TextBuffer();

    internal OverlayItem()
    {
    }

    internal OverlayItem(TextBuffer content, float scaleX, float scaleY, float offsetX, float offsetY, int kind)
    {
        Content = content;
        ScaleX = scaleX;
        ScaleY = scaleY;
        OffsetX = offsetX;
        OffsetY = offsetY;
        Kind = kind;
    }
}
