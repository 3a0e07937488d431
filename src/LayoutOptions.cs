using System.Drawing;

/// <summary>
/// What the caller asks of the text pages: margins (a value of 0 or less keeps the default),
/// the page size (-1 keeps the default), the orientation (0 as given, 1 portrait, -1 landscape)
/// and the line spacing as a multiple of the font size.
/// </summary>
internal sealed class LayoutOptions
{
    internal float? LeftMargin = 0f;
    internal float? RightMargin = 0f;
    internal float? TopMargin = 0f;
    internal float? BottomMargin = 0f;
    internal SizeF PageSize = new SizeF(-1f, -1f);
    internal int? Orientation = 0;
    internal float LineSpacing = 1.2f;
}
