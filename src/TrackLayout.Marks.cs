/// <summary>
/// Whether the mark shows: page and section break marks are formatting marks.
/// </summary>
internal sealed partial class TrackLayout
{
    private bool marksShown;

    /// <summary>True where formatting marks are drawn (the layout options show them).</summary>
    public bool MarksShown
    {
        get
        {
            return marksShown;
        }
    }

    /// <summary>
    /// Lets the mark show: page and section break marks are drawn only where the options show
    /// formatting marks.
    /// </summary>
    private void AttachDynamicHandlers()
    {
        marksShown = true;
    }

    /// <summary>
    /// Tabs are where the text after them starts anew.
    /// </summary>
    public override bool IsLineStart()
    {
        return IsExpanded;
    }

    public override bool IsBreakMark()
    {
        return IsCollapsed;
    }

    public override bool IsEmpty()
    {
        return !IsExpanded && GetBounds().Width == 0d;
    }
}

internal sealed partial class TrackLayout
{
    private sealed partial class DelegateCache
    {
        /// <summary>The item before the mark in its line.</summary>
        public bool IsPrimaryMatch(ChainNode2 node)
        {
            return node is IListItem && !((IListItem)node).IsModal;
        }

        /// <summary>The paragraph the mark is in.</summary>
        public bool IsSecondaryMatch(ChainNode2 node)
        {
            return node is ConnectorLayoutNode;
        }
    }
}
