/// <summary>
/// How the lines of a text become page lines: the tab width in spaces, and whether a form feed
/// starts a new page.
/// </summary>
internal sealed class PageInfo
{
    internal int TabSize = 8;
    internal bool FormFeedBreaks = true;
}
