using System.Collections.Generic;

/// <summary>
/// What a layout run records for the passes after it: the page-number fields whose results wait
/// for the page count (with the section a section-pages field counts in), the hyperlinks laid out
/// and the page each bookmark landed on.
/// </summary>
internal sealed class FieldCache
{
    private readonly Dictionary<TreeNode, NodeGroup> pendingFields = new Dictionary<TreeNode, NodeGroup>();
    private readonly Dictionary<Comment, object> comments = new Dictionary<Comment, object>();
    private readonly Dictionary<string, int> bookmarkPages = new Dictionary<string, int>();

    public Dictionary<TreeNode, NodeGroup> GetPendingFields()
    {
        return pendingFields;
    }

    public Dictionary<Comment, object> GetComments()
    {
        return comments;
    }

    public Dictionary<string, int> GetBookmarkPages()
    {
        return bookmarkPages;
    }
}
