using System.Collections.Generic;

/// <summary>
/// Lays a document out in pages: section by section, each page as full as its content allows,
/// again where a floating object or the footnotes change its room (a few times at most). The
/// pages are chained from first (Elements).
/// </summary>
internal sealed partial class ElementCollector
{
    /// <summary>Layout runs over one page at most, until its floating objects and notes settle.</summary>
    private const int MaxPasses = 5;

    private readonly DocumentModel document;
    private readonly BuildOptions options;
    private readonly int pageLimit;
    private XmlElement2 first;

    /// <summary>
    /// pageLimit: the number of pages to lay out at most (0 or less: all).
    /// </summary>
    public ElementCollector(DocumentModel document, BuildOptions options, int pageLimit)
    {
        this.document = document;
        this.options = options ?? new BuildOptions();
        this.pageLimit = pageLimit;
    }

    /// <summary>
    /// Lays the document out (BackgroundLoader runs it on a thread of its own).
    /// </summary>
    public void ajhq()
    {
        ArrangeContext context = new ArrangeContext();
        context.Document = document;
        context.Options = options;
        context.FieldCache = new FieldCache();
        context.Links = new List<LinkInfo>();
        context.Sequences = new List<SequenceEntry>();
        context.PaginateBlocks = true;
        context.UpdateSequences = true;
        XmlElement2 last = null;
        int number = 0;
        foreach (NodeGroup section in document.alqi())
        {
            bool firstOfSection = true;
            while (pageLimit <= 0 || number < pageLimit)
            {
                number++;
                XmlElement2 page = new XmlElement2(document, section, number, firstOfSection);
                if (last != null)
                {
                    last.AttachTo(page);
                }
                else
                {
                    first = page;
                }
                last = page;
                context.Regions = new SlicePlanner(page);
                ArrangeResult result = ArrangePage(page, context);
                firstOfSection = false;
                RecordNotes(page, context);
                if (result != ArrangeResult.PageFull || !HasContent(page))
                {
                    break;
                }
            }
        }
        ResolveLinks(context.FieldCache);
        ResolveFields(context.FieldCache, number);
    }

    /// <summary>
    /// Gives the fields that wait for the whole layout their results: the page count, the pages
    /// of the field's section, the page a bookmark is on (the lines that hold them are laid out
    /// again when they are drawn).
    /// </summary>
    private void ResolveFields(FieldCache cache, int pageCount)
    {
        Dictionary<NodeGroup, int> sectionPages = new Dictionary<NodeGroup, int>();
        for (XmlElement2 page = first; page != null; page = page.GetNextSibling() as XmlElement2)
        {
            int count;
            sectionPages.TryGetValue(page.GetSection(), out count);
            sectionPages[page.GetSection()] = count + 1;
        }
        foreach (KeyValuePair<TreeNode, NodeGroup> pending in cache.GetPendingFields())
        {
            ElementWrapper field = pending.Key as ElementWrapper;
            if (field == null)
            {
                continue;
            }
            BulletKind style = pending.Value != null ? pending.Value.GetStyleSheet().GetNumberStyle() : BulletKind.Decimal;
            switch (field.GetFieldType())
            {
                case SautinSoft.Document.FieldType.NumPages:
                    FieldFormatter.Format(field, pageCount, BulletKind.Decimal);
                    break;
                case SautinSoft.Document.FieldType.SectionPages:
                {
                    int count;
                    if (pending.Value != null && sectionPages.TryGetValue(pending.Value, out count))
                    {
                        FieldFormatter.Format(field, count, style);
                    }
                    break;
                }
                case SautinSoft.Document.FieldType.PageRef:
                {
                    string[] parts = field.GetCode().Trim().Split(new[] { ' ', '\t' }, System.StringSplitOptions.RemoveEmptyEntries);
                    int page;
                    if (parts.Length > 1 && cache.GetBookmarkPages().TryGetValue(parts[1], out page))
                    {
                        FieldFormatter.Format(field, page, BulletKind.Decimal);
                    }
                    break;
                }
            }
        }
    }

    /// <summary>
    /// Local hyperlinks learn the page their bookmark landed on.
    /// </summary>
    private static void ResolveLinks(FieldCache cache)
    {
        foreach (Comment link in cache.GetComments().Keys)
        {
            int page;
            if (link.IsLocal() && link.GetAddress() != null && cache.GetBookmarkPages().TryGetValue(link.GetAddress(), out page))
            {
                link.PageNumber = page;
            }
        }
    }

    /// <summary>
    /// Lays the page out until neither new floating objects nor the notes' room change it.
    /// </summary>
    private static ArrangeResult ArrangePage(XmlElement2 page, ArrangeContext context)
    {
        ArrangeResult result = ArrangeResult.Changed;
        for (int pass = 0; pass < MaxPasses; pass++)
        {
            int regions = context.Regions.Count;
            ArrangeContext passContext = context.Clone();
            passContext.IsFinal = pass == MaxPasses - 1;
            result = page.Arrange(passContext);
            context.CharIndex = 0;
            if (result != ArrangeResult.Changed && context.Regions.Count == regions)
            {
                break;
            }
        }
        return result == ArrangeResult.Changed ? ArrangeResult.PageFull : result;
    }

    /// <summary>
    /// The footnotes laid out on the page keep their numbers when a later page is laid out.
    /// </summary>
    private static void RecordNotes(XmlElement2 page, ArrangeContext context)
    {
        foreach (SequenceFieldNode note in page.GetBody().GetSequenceNodes(false))
        {
            AttributeNode field = note.GetEntry().Field;
            if (!context.Links.Exists(link => link.Field == field))
            {
                LinkInfo link = new LinkInfo();
                link.Field = field;
                link.Status = FlagValue.Set;
                context.Links.Add(link);
            }
        }
    }

    /// <summary>
    /// True where the section placed something on the page (a page that takes nothing would
    /// repeat for ever).
    /// </summary>
    private static bool HasContent(XmlElement2 page)
    {
        foreach (ChainNode2 node in page.GetDescendants(false))
        {
            if (node is Group && !(node is NodeWalker) && ((Group)node).HasChildren())
            {
                return true;
            }
        }
        return false;
    }
}
