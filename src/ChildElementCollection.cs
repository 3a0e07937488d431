internal sealed partial class ChildElementCollection : TypedList<ContainerNode2>
{
    /// <summary>
    /// Kinds the collection accepts when the constructor is given no kinds; filled once by the
    /// static constructor.
    /// </summary>
    private static readonly ElementKind2[] defaultKinds;

    static ChildElementCollection()
    {
        ChildElementCollection.defaultKinds = new ElementKind2[]
        {
            ElementKind2.TextRange,
            ElementKind2.BookmarkStart,
            ElementKind2.BookmarkEnd,
            ElementKind2.Field,
            ElementKind2.Comment,
            ElementKind2.Picture,
            ElementKind2.CustomShape,
            ElementKind2.ShapeGroup,
            ElementKind2.Break,
            ElementKind2.Note,
            ElementKind2.PositionalTab
        };
    }
    /// <summary>
    /// An empty kinds array falls back to defaultKinds, so new ChildElementCollection(owner)
    /// accepts text ranges, bookmark marks, fields, comments, pictures, shapes, breaks, notes and
    /// positional tabs.
    /// </summary>
    internal ChildElementCollection(TreeNode owner, params ElementKind2[] kinds) : base(owner, (kinds.Length == 0) ? ChildElementCollection.defaultKinds : kinds)
    {
    }
    /// <summary>
    /// Undoes what InsertItem registered, detaching the item from the document's bookmark table and
    /// its note from alqt, before the base list drops it.
    /// </summary>
    protected override void RemoveItem(int index)
    {
        ContainerNode2 item = base[index];
        Bookmark bookmark;
        DocumentModel document;
        bool isBookmarkStart = item is BookmarkElement;
        if (isBookmarkStart)
        {
            BookmarkElement start = (BookmarkElement)item;
            document = this.GetOwner().squ();
            bookmark = document.GetBookmarks().Find(start.GetName());
            bool found = bookmark != null;
            if (found)
            {
                // Only the start is cleared; the bookmark is removed from the document only when
                // ahmq() then returns null, so a bookmark that is still held survives.
                bookmark.SetStart(null);
                bool orphaned = bookmark.ahmq() == null;
                if (orphaned)
                {
                    document.GetBookmarks().Remove(bookmark);
                }
            }
        }
        else
        {
            bool isBookmarkEnd = item is BookmarkEnd;
            if (isBookmarkEnd)
            {
                BookmarkEnd end = (BookmarkEnd)item;
                DocumentModel endDocument = this.GetOwner().squ();
                Bookmark endBookmark = endDocument.GetBookmarks().Find(end.GetName());
                bool found = endBookmark != null;
                if (found)
                {
                    // Mirror of the start case: only the end is cleared, and the bookmark is
                    // removed only when ahmp() then returns null.
                    endBookmark.SetEnd(null);
                    bool orphaned = endBookmark.ahmp() == null;
                    if (orphaned)
                    {
                        endDocument.GetBookmarks().Remove(endBookmark);
                    }
                }
            }
        }
        // A note is passed to item.squ().alqt().mmr and the item's reference is cleared, pairing
        // with the mmq call made on insert.
        bool hasNote = item.GetNote() != null;
        if (hasNote)
        {
            item.squ().alqt().mmr(item.GetNote());
            item.SetNote(null);
        }
        // The base removal runs last, after the bookkeeping that looks the item up through its
        // owner and document.
        base.RemoveItem(index);
    }
    /// <summary>
    /// Registers the item before it joins the list. A bookmark start or end is attached to the
    /// document's bookmark of the same name, which is created and added when none exists yet, so a
    /// start and an end inserted in either order meet in one Bookmark.
    /// </summary>
    protected override void InsertItem(int index, TreeNode node)
    {
        ContainerNode2 item = (ContainerNode2)node;
        bool isBookmarkStart = item is BookmarkElement;
        if (isBookmarkStart)
        {
            BookmarkElement start = (BookmarkElement)item;
            DocumentModel document = this.GetOwner().squ();
            Bookmark bookmark = document.GetBookmarks().Find(start.GetName());
            bool missing = bookmark == null;
            if (missing)
            {
                bookmark = new Bookmark(start.GetName());
                document.GetBookmarks().Add(bookmark);
            }
            bookmark.SetStart(start);
        }
        else
        {
            bool isBookmarkEnd = item is BookmarkEnd;
            if (isBookmarkEnd)
            {
                BookmarkEnd end = (BookmarkEnd)item;
                DocumentModel endDocument = this.GetOwner().squ();
                Bookmark endBookmark = endDocument.GetBookmarks().Find(end.GetName());
                bool missing = endBookmark == null;
                if (missing)
                {
                    endBookmark = new Bookmark(end.GetName());
                    endDocument.GetBookmarks().Add(endBookmark);
                }
                endBookmark.SetEnd(end);
            }
            else
            {
                // A shape whose layout is a DocumentContext is given a new ImageSource built from
                // the layout's size through lta.
                bool hasDocumentSource = item is ShapeBase2 && ((item as ShapeBase2).GetLayout() is DocumentContext);
                if (hasDocumentSource)
                {
                    ShapeBase2 shape = (ShapeBase2)item;
                    shape.lta(new ImageSource(shape.GetLayout().GetSize()));
                }
            }
        }
        bool hasNote = item.GetNote() != null;
        if (hasNote)
        {
            // The note is registered through mmq; RemoveItem undoes this with mmr.
            item.squ().alqt().mmq(item.GetNote());
        }
        base.InsertItem(index, node);
    }
    /// <summary>
    /// With items present, the base implementation decides. When the list is empty, a
    /// ContainerNode2 is detached from any previous collection (squ with null), added directly, and
    /// its sqt result returned; any other node goes to the owner's WrapInGroup with the same
    /// position.
    /// </summary>
    internal override SyntaxQueryResult __n06b31eb3e27fffe0927e86ba(TreeNode node, ReferenceResolver position)
    {
        bool hasItems = base.Count > 0;
        SyntaxQueryResult result;
        if (hasItems)
        {
            result = base.__n06b31eb3e27fffe0927e86ba(node, position);
        }
        else
        {
            bool isBlock = node is ContainerNode2;
            if (isBlock)
            {
                node.squ((NodeCollection)null);
                base.Add((ContainerNode2)node);
                result = node.sqt();
            }
            else
            {
                result = this.GetOwner().WrapInGroup(node, position);
            }
        }
        return result;
    }
}
