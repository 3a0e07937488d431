using System.Collections.Generic;

/// <summary>
/// A paragraph: its inlines, its paragraph and list formats, the character format of its mark
/// (the paragraph end), and the labels of its list item once numbered.
/// </summary>
internal sealed partial class ElementGroup
{
    private readonly ChildElementCollection inlines;
    private CharacterFormat2 paragraphFormat;
    private ListState listFormat;
    private ViewSettings markFormat;
    private NoteInfo note;
    private ColumnFormatter listLabel;

    public ElementGroup(DocumentModel document)
        : base(document)
    {
        inlines = new ChildElementCollection(this);
        wbe(new CharacterFormat2());
        wbe(new ListState());
        wbe(new ViewSettings());
    }

    public ElementGroup(DocumentModel document, IEnumerable<ContainerNode2> content)
        : this(document)
    {
        foreach (ContainerNode2 inline in content)
            inlines.Add(inline);
    }

    public override ElementKind2 GetKind()
    {
        return ElementKind2.Paragraph;
    }

    public ChildElementCollection GetInlines()
    {
        return inlines;
    }

    public CharacterFormat2 GetParagraphFormat()
    {
        return paragraphFormat;
    }

    public void wbe(CharacterFormat2 value)
    {
        paragraphFormat = Take(paragraphFormat, value);
    }

    public ListState GetListFormat()
    {
        return listFormat;
    }

    public void wbe(ListState value)
    {
        listFormat = Take(listFormat, value);
    }

    /// <summary>
    /// The character format of the paragraph mark.
    /// </summary>
    public ViewSettings akfz()
    {
        return markFormat;
    }

    public void wbe(ViewSettings value)
    {
        markFormat = Take(markFormat, value);
    }

    private T Take<T>(T current, T value) where T : FormatBase
    {
        if (value == null)
            throw new System.ArgumentNullException();
        if (ReferenceEquals(value, current))
            return current;
        if (current != null)
            current.tui((IQueryExecutor)null);
        value.tui(this);
        return value;
    }

    /// <summary>
    /// The paragraph style, or null.
    /// </summary>
    public ListLevelDefinition GetParagraph()
    {
        return paragraphFormat.GetStyle();
    }

    /// <summary>
    /// The tracked change on the paragraph (its mark), or null.
    /// </summary>
    public NoteInfo akgd()
    {
        return note;
    }

    public void wbe(NoteInfo value)
    {
        note = value;
    }

    public bool IsInserted()
    {
        return note != null && note.GetKind() == RevisionKind.Inserted;
    }

    public bool IsDeleted()
    {
        return note != null && note.GetKind() == RevisionKind.Deleted;
    }

    public bool IsMovedFrom()
    {
        return note != null && note.GetKind() == RevisionKind.MovedFrom;
    }

    public bool IsMovedTo()
    {
        return note != null && note.GetKind() == RevisionKind.MovedTo;
    }

    /// <summary>
    /// The label of the paragraph's list item, made when the lists of the document are numbered
    /// (ElementWalker), or null.
    /// </summary>
    public ColumnFormatter GetListLabel()
    {
        return listLabel;
    }

    internal void SetListLabel(ColumnFormatter value)
    {
        listLabel = value;
    }

    /// <summary>
    /// The next paragraph in reading order (within this paragraph's section where withinGroup is
    /// true), or null.
    /// </summary>
    internal ElementGroup GetNextGroup(bool withinGroup)
    {
        foreach (ChainNode node in EnumerateForward(false, withinGroup))
        {
            if (node is ElementGroup)
                return (ElementGroup)node;
        }
        return null;
    }

    internal ElementGroup GetPreviousGroup(bool withinGroup)
    {
        foreach (ChainNode node in EnumerateBackward(false, withinGroup))
        {
            if (node is ElementGroup)
                return (ElementGroup)node;
        }
        return null;
    }

    IEnumerable<NodeCollection> IChildContainer.GetChildCollections()
    {
        return new NodeCollection[] { inlines };
    }

    /// <summary>
    /// A copy of the paragraph with copies of its formats (and, deep, of its inlines).
    /// </summary>
    public ElementGroup wbe(bool deep)
    {
        return (ElementGroup)CloneCore(deep);
    }

    protected override TreeNode CloneCore(bool deep)
    {
        ElementGroup copy = new ElementGroup(squ());
        copy.wbe(paragraphFormat.ajmt());
        copy.wbe(listFormat.aius());
        copy.wbe(markFormat.alcc());
        copy.note = note;
        if (deep)
        {
            foreach (ContainerNode2 inline in inlines)
                copy.inlines.Add(inline.Clone(true));
        }
        return copy;
    }

    internal override TreeNode __ne5aa651c5b7af1a1f44d3cd4(CloneContext context, bool deep)
    {
        ElementGroup copy = new ElementGroup(context.jyn());
        copy.wbe((CharacterFormat2)paragraphFormat.__n369c87a471c32213af35e42d(context));
        copy.wbe((ListState)listFormat.__n369c87a471c32213af35e42d(context));
        copy.wbe((ViewSettings)markFormat.__n369c87a471c32213af35e42d(context));
        copy.note = note;
        if (deep)
        {
            foreach (ContainerNode2 inline in inlines)
                copy.inlines.Add((ContainerNode2)inline.__ne5aa651c5b7af1a1f44d3cd4(context, true));
        }
        return copy;
    }

    /// <summary>
    /// Where the paragraph's own formats do not set a value: a paragraph value comes from the
    /// style of the table the paragraph is in, then from the document's default paragraph format;
    /// a character value (of the mark or of an inline) as CharacterFormatOf says.
    /// </summary>
    internal override T ResolveFormat<T>(FormatBase format, PropertyResolver<T> resolver, object[] arguments)
    {
        T value;
        if (format is CharacterFormat2)
        {
            if (ResolveInTable(format, resolver, arguments, out value))
                return value;
            DocumentModel document = squ();
            if (document != null && !ReferenceEquals(document.alqk(), format) && resolver(document.alqk(), out value, arguments))
                return value;
            return default(T);
        }
        if (format is ViewSettings)
            return ResolveCharacterFormat(format, resolver, arguments);
        return default(T);
    }

    /// <summary>
    /// A character value an inline or the mark of this paragraph does not set: from the
    /// paragraph style's character format (and its base styles), then from the style of the table
    /// the paragraph is in, then from the document's default character format.
    /// </summary>
    internal T ResolveCharacterFormat<T>(FormatBase format, PropertyResolver<T> resolver, object[] arguments)
    {
        T value;
        ListLevelDefinition style = GetParagraph();
        if (style != null && style.TryResolveStyle(format, resolver, out value, arguments))
            return value;
        if (ResolveInTable(format, resolver, arguments, out value))
            return value;
        DocumentModel document = squ();
        if (document != null && !ReferenceEquals(document.alqj(), format) && resolver(document.alqj(), out value, arguments))
            return value;
        return default(T);
    }

    /// <summary>
    /// The value the cell the paragraph is in gives (its table's style), if any.
    /// </summary>
    private bool ResolveInTable<T>(FormatBase format, PropertyResolver<T> resolver, object[] arguments, out T value)
    {
        value = default(T);
        for (TreeNode node = ajnl(); node != null; node = node.ajnl())
        {
            Cell5 cell = node as Cell5;
            if (cell != null)
            {
                TableElement2 table = cell.GetProvider();
                return table != null && table.adyp(format, resolver, cell.GetOwner(), cell, out value, arguments);
            }
        }
        return false;
    }
}
