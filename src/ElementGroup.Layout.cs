/// <summary>
/// The paragraph's part in the page layout (the paginator's view of it).
/// </summary>
internal sealed partial class ElementGroup
{
    internal override ChainNode2 CreateView(ContainerNodeBase container, ArrangeContext context)
    {
        return new ConnectorLayoutNode(container, this);
    }

    /// <summary>
    /// True where the paragraph holds no inlines (with visibleOnly, none that shows: bookmarks
    /// do not count).
    /// </summary>
    internal bool IsEmpty(bool visibleOnly)
    {
        foreach (ContainerNode2 inline in GetInlines())
        {
            if (!visibleOnly || !(inline is BookmarkElement || inline is BookmarkEnd))
            {
                return false;
            }
        }
        return true;
    }
}
