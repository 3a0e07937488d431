using System.Linq;

/// <summary>
/// The tests the line's layout picks nodes with.
/// </summary>
internal sealed partial class FieldLayoutPass
{
    /// <summary>An item that shows ink (not white space, a mark, or an object placed apart).</summary>
    private static bool IsVisibleItem(ChainNode2 node)
    {
        IListItem item = node as IListItem;
        return item != null && !item.IsBreakable() && !item.IsParagraphMark() && !item.IsModal && !item.IsEmpty();
    }

    /// <summary>A hyphen breaks the line only inside a paragraph.</summary>
    private static bool IsHyphenationAncestor(TreeNode node)
    {
        return node is ElementGroup;
    }

    /// <summary>An inline that shows something after a page break.</summary>
    private static bool IsVisibleInline(TreeNode node)
    {
        return !(node is BookmarkElement) && !(node is BookmarkEnd) && !(node is FrameElement && ((FrameElement)node).GetBreakKind() == BreakKind2.PageBreak);
    }

    private static bool IsParagraph(TreeNode node)
    {
        return node is ElementGroup;
    }

    private static bool IsSequenceFieldNode(ChainNode2 node)
    {
        return node is SequenceFieldNode;
    }

    /// <summary>A node placed after the node the line part started at (lineStart; null: the line's start).</summary>
    private static bool IsAfterLineStart(ChainNode2 node, ChainNode2 lineStart)
    {
        return node == lineStart || lineStart == null && node.GetPrevious() == null;
    }

    /// <summary>
    /// Tab positions are measured from the text column's edge: the line's bounds are taken
    /// through its line and paragraph.
    /// </summary>
    private static bool IsTabReference(ContainerNodeBase container)
    {
        return container is ContainerNode3 || container is ConnectorLayoutNode;
    }

    private static bool IsLeftTabReference(ContainerNodeBase container)
    {
        return IsTabReference(container);
    }

    private static bool IsCenterTabReference(ContainerNodeBase container)
    {
        return IsTabReference(container);
    }

    private static bool IsRightTabReference(ContainerNodeBase container)
    {
        return IsTabReference(container);
    }

    private static bool IsDecimalTabReference(ContainerNodeBase container)
    {
        return IsTabReference(container);
    }

    /// <summary>
    /// The first character after a decimal tab that is the decimal separator, or the first item
    /// after the last digit before white space where the number has none.
    /// </summary>
    private static bool IsDecimalAnchor(ChainNode2 node, ref bool separatorFound)
    {
        IndexedRun run = node as IndexedRun;
        if (run == null || separatorFound)
        {
            return false;
        }
        char character = ((Area)run.Source()).GetText()[run.GetIndex()];
        if (character == DecimalSeparator)
        {
            separatorFound = true;
            return true;
        }
        return run.IsSpace() && run.GetPrevious() is IndexedRun;
    }

    /// <summary>A line (of this paragraph) that holds content.</summary>
    private static bool IsContentLine(ChainNode2 node)
    {
        return node is ContainerNode3 && ((ContainerNode3)node).GetDirectChildren().Any(slot => ((FieldLayoutPass)slot).HasChildren());
    }

    private static bool IsNonEmptyLine(ChainNode2 node)
    {
        return IsContentLine(node);
    }

    /// <summary>The line a positional tab relative to the indent is measured in.</summary>
    private static bool IsContainerCell(ChainNode2 node)
    {
        return node is ContainerNode3;
    }

    private static bool IsCellReference(ContainerNodeBase container)
    {
        return IsTabReference(container);
    }

    /// <summary>The frame (text column) a positional tab relative to the margin is measured in.</summary>
    private static bool IsGroupNode(ChainNode2 node)
    {
        return node is Group;
    }

    /// <summary>The first item that shows ink: justification widens no space before it.</summary>
    private static bool IsFirstWord(ChainNode2 node)
    {
        return IsVisibleItem(node);
    }

    private static bool IsLayoutItem(ChainNode2 node)
    {
        return node is IListItem && !((IListItem)node).IsModal;
    }

    private static bool IsVisibleContent(ChainNode2 node)
    {
        return IsVisibleItem(node);
    }

    /// <summary>The items that give the line its height (objects placed apart do not).</summary>
    private static bool IsMeasurableItem(ChainNode2 node)
    {
        return node is IListItem && !((IListItem)node).IsModal;
    }

    /// <summary>An object placed apart that ends the line: it goes on to the next line.</summary>
    private static bool IsPopupEnd(ChainNode2 node)
    {
        return node is AnchoredPopup && node.GetNext() == null;
    }

    private static bool IsPopupTail(ChainNode2 node)
    {
        return IsPopupEnd(node);
    }

    private static bool IsFieldLayoutPass(ChainNode2 node)
    {
        return node is FieldLayoutPass;
    }

    /// <summary>A glyph of a page count or page reference field's result.</summary>
    private static bool IsPageDependentNode(ChainNode2 node)
    {
        TreeNode source = node.Source();
        TreeNode parent = source != null ? source.ajnl() : null;
        return parent is ElementWrapper && (((ElementWrapper)parent).GetFieldType() == SautinSoft.Document.FieldType.NumPages || ((ElementWrapper)parent).GetFieldType() == SautinSoft.Document.FieldType.PageRef || ((ElementWrapper)parent).GetFieldType() == SautinSoft.Document.FieldType.SectionPages);
    }

    /// <summary>White space and marks at the end of the line: painting stops there.</summary>
    private static bool IsTrailingNode(ChainNode2 node)
    {
        IListItem item = node as IListItem;
        return item != null && (item.IsBreakable() || item.IsParagraphMark());
    }

    /// <summary>
    /// The items the line draws: objects placed apart are drawn by the page, above or below the
    /// text, and page and section break marks only where formatting marks show.
    /// </summary>
    private static bool IsPaintableItem(ChainNode2 node)
    {
        if (node is AnchoredPopup)
        {
            return false;
        }
        TrackLayout mark = node as TrackLayout;
        return mark == null || mark.IsExpanded || mark.MarksShown;
    }

    /// <summary>The footnote recorded on the page for the same note.</summary>
    private static bool MatchesField(ChainNode2 node, AttributeNode field)
    {
        return node is SequenceFieldNode && ((SequenceFieldNode)node).GetEntry().Field == field;
    }

    private static bool MatchesField(LinkInfo link, AttributeNode field)
    {
        return link.Field == field;
    }

    /// <summary>The endnote counted already for this note (it keeps its number).</summary>
    private static bool MatchesEntry(SequenceEntry entry, AttributeNode field, NodeGroup section)
    {
        return entry.Field == field;
    }

    /// <summary>An endnote counted before in the same section (numbering restarts per section).</summary>
    private static bool MatchesPreviousEntry(SequenceEntry entry, AttributeNode field, NodeGroup section)
    {
        return entry.Section == section && entry.Field.GetNoteKind() == field.GetNoteKind();
    }
}
