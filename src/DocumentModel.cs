/// <summary>
/// The document: its sections, styles, lists, bookmarks, notes and settings. The tree and its
/// members are in DocumentModel.Core.cs.
/// </summary>
internal sealed partial class DocumentModel
{
    private static CombinationSearcher systemFonts;

    /// <summary>
    /// The fonts of the system (and the program's own), shared by all documents; loaded on first
    /// use.
    /// </summary>
    internal static CombinationSearcher adoc()
    {
        if (systemFonts == null)
            systemFonts = new SystemFontCatalog();
        return systemFonts;
    }
}
