using System.Collections.Generic;

/// <summary>
/// A node inside a paragraph (an inline): a run of text, a special character, a field, a
/// hyperlink, a bookmark mark, a note, a shape. It carries a character format, and may carry a
/// tracked change (its note).
/// </summary>
internal abstract partial class ContainerNode2
{
    private NoteInfo note;
    private ViewSettings source;

    protected ContainerNode2(DocumentModel document)
        : base(document)
    {
    }

    /// <summary>
    /// The character format of the inline, or null for an inline that has none (a bookmark mark).
    /// </summary>
    public virtual ViewSettings GetFormatting()
    {
        return null;
    }

    /// <summary>
    /// The tracked change on the inline, or null.
    /// </summary>
    public NoteInfo GetNote()
    {
        return note;
    }

    public void SetNote(NoteInfo value)
    {
        note = value;
    }

    /// <summary>
    /// A character format the inline's format inherits from before its paragraph's (the label of
    /// a list item takes the paragraph style's character format this way), or null.
    /// </summary>
    internal void SetSource(ViewSettings value)
    {
        source = value;
    }

    /// <summary>
    /// False for an inline that only stands for another node.
    /// </summary>
    internal virtual bool IsTerminal
    {
        get { return true; }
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
    /// A copy of the inline in the same document (deep copies its children too).
    /// </summary>
    public ContainerNode2 Clone(bool deep)
    {
        return (ContainerNode2)CloneCore(deep);
    }

    /// <summary>
    /// The paragraph the inline sits in (through hyperlinks, fields and shapes' text), or null.
    /// </summary>
    internal ElementGroup GetParentParagraph()
    {
        foreach (TreeNode node in squ(false))
        {
            if (node is ElementGroup)
                return (ElementGroup)node;
        }
        return null;
    }

    /// <summary>
    /// A value the inline's character format does not set comes from the format given by
    /// SetSource, then from the paragraph's style, then from the document's default character
    /// format.
    /// </summary>
    internal override T ResolveFormat<T>(FormatBase format, PropertyResolver<T> resolver, object[] arguments)
    {
        T value;
        if (format is ViewSettings)
        {
            if (source != null && !ReferenceEquals(source, format) && resolver(source, out value, arguments))
                return value;
            ElementGroup paragraph = GetParentParagraph();
            if (paragraph != null)
                return paragraph.ResolveCharacterFormat(format, resolver, arguments);
            DocumentModel document = squ();
            if (document != null && !ReferenceEquals(document.alqj(), format) && resolver(document.alqj(), out value, arguments))
                return value;
        }
        return default(T);
    }

    /// <summary>
    /// An inline takes no node in it: nodes inserted at it go before or after it, or, for blocks,
    /// before or after its paragraph.
    /// </summary>
    internal override SyntaxQueryResult WrapInGroup(TreeNode node, ReferenceResolver resolver)
    {
        if (node is ContainerNode2)
            return base.WrapInGroup(node, resolver);
        return squ(node, resolver);
    }
}
