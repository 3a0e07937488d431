/// <summary>
/// The document: its sections, styles, lists, bookmarks, notes and settings. The tree and its
/// members are in DocumentModel.2.cs.
/// </summary>
internal sealed partial class DocumentModel
{
}
