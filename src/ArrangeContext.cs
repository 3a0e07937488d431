using System.Collections.Generic;

/// <summary>
/// The state layout passes along: where in the document it is (Node, Nodes, CharIndex), what it
/// lays out on (Document, Page, Section, Frame), the floating objects' wrap regions, the fields
/// seen so far and the switches that tell a node how to lay itself out. A node that lays out
/// content of its own works on a copy (Clone) so that its settings do not leak to its siblings.
/// </summary>
internal sealed class ArrangeContext
{
    public DocumentModel Document;

    public BuildOptions Options;

    /// <summary>The page laid out.</summary>
    public XmlElement2 Page;

    /// <summary>The section laid out (its document node).</summary>
    public NodeGroup Section;

    /// <summary>The section's view on the page.</summary>
    public GroupView SectionView;

    /// <summary>The table cell (or other frame) the content is laid out in, or null.</summary>
    public ChainNode2 Frame;

    /// <summary>The wrap regions of the floating objects on the page, or null where none wrap text.</summary>
    public SlicePlanner Regions;

    /// <summary>Fields, comments and bookmarks recorded for the passes that come after the layout.</summary>
    public FieldCache FieldCache;

    /// <summary>The cross references (caption numbers) seen on the pages laid out.</summary>
    public List<LinkInfo> Links;

    /// <summary>The numbered (sequence) fields counted so far.</summary>
    public List<SequenceEntry> Sequences;

    /// <summary>The collection the next node is taken from.</summary>
    public NodeCollection Nodes;

    /// <summary>The next document node to lay out (null at the end of Nodes).</summary>
    public TreeNode Node;

    /// <summary>The next character of Node where it is a text run.</summary>
    public int CharIndex;

    /// <summary>The position of the next item in its line.</summary>
    public int Position;

    /// <summary>Where a repeated layout of a line has to stop, or null.</summary>
    public StopPosition StopAt;

    public LayoutFlags2 Flags;

    /// <summary>Lines may grow as wide as their content (list labels, measuring).</summary>
    public bool UnlimitedWidth;

    /// <summary>Blocks are not stopped at the bottom of the area (measuring).</summary>
    public bool UnboundedHeight;

    /// <summary>A paragraph grows to the width of its widest line.</summary>
    public bool ExpandToContent;

    /// <summary>A paragraph starts with no width (measuring the content's own width).</summary>
    public bool CollapseWidth;

    /// <summary>Blocks are broken into pages (page breaks, keep rules and widow control apply).</summary>
    public bool PaginateBlocks;

    /// <summary>Page and column breaks end the line (not inside list labels).</summary>
    public bool AllowPageBreaks;

    /// <summary>A line stops at its first break opportunity after a tab.</summary>
    public bool StopAtFirstBreak;

    /// <summary>Sequence fields are numbered.</summary>
    public bool UpdateSequences;

    /// <summary>The block is placed even where it does not fit (the first one of an area).</summary>
    public bool ForceFit;

    /// <summary>A page break before the block was done already.</summary>
    public bool BreakApplied;

    /// <summary>The last pass over the page: nothing may move on to another line any more.</summary>
    public bool IsFinal;

    public ArrangeContext()
    {
        AllowPageBreaks = true;
    }

    /// <summary>
    /// A copy with the same values, for a node that lays out its own content.
    /// </summary>
    public ArrangeContext Clone()
    {
        return (ArrangeContext)MemberwiseClone();
    }
}
