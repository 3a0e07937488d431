/// <summary>
/// Where a bookmark ends.
/// </summary>
internal sealed class BookmarkEnd : ContainerNode2
{
    private readonly string name;

    public BookmarkEnd(DocumentModel document, string name)
        : base(document)
    {
        // A null name is stored as empty, so GetName never returns null.
        this.name = name ?? string.Empty;
    }

    public override ElementKind2 GetKind()
    {
        return ElementKind2.BookmarkEnd;
    }

    public string GetName()
    {
        return name;
    }

    protected override TreeNode CloneCore(bool deep)
    {
        // The clone keeps the name; deep is not used.
        return new BookmarkEnd(squ(), name);
    }

    internal override TreeNode __ne5aa651c5b7af1a1f44d3cd4(CloneContext context, bool deep)
    {
        // The same, but in the document given by context.jyn().
        return new BookmarkEnd(context.jyn(), name);
    }
}
