/// <summary>
/// The node's part in the page layout: the paginator's view of the node, placed in the given
/// container. Each kind of node that is laid out on pages gives its own view; the others
/// (bookmarks, fields, hyperlinks, notes) are laid out by the view of the paragraph they are in.
/// </summary>
internal abstract partial class TreeNode
{
    internal virtual ChainNode2 CreateView(ContainerNodeBase container, ArrangeContext context)
    {
        throw new System.InvalidOperationException();
    }
}
