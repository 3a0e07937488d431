/// <summary>
/// Where a bookmark starts. Inserting it registers the bookmark in the document.
/// </summary>
internal sealed class BookmarkElement : ContainerNode2
{
    private readonly string name;

    public BookmarkElement(DocumentModel document, string name)
        : base(document)
    {
        // A null name is stored as an empty string, so GetName does not return null.
        this.name = name ?? string.Empty;
    }

    public override ElementKind2 GetKind()
    {
        return ElementKind2.BookmarkStart;
    }

    public string GetName()
    {
        return name;
    }

    protected override TreeNode CloneCore(bool deep)
    {
        // Only the name is copied, and the deep flag is not used.
        return new BookmarkElement(squ(), name);
    }

    internal override TreeNode __ne5aa651c5b7af1a1f44d3cd4(CloneContext context, bool deep)
    {
        // The copy belongs to the document the clone context gives, not this element's document.
        return new BookmarkElement(context.jyn(), name);
    }
}
