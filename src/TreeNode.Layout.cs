/// <summary>
/// The node's part in the page layout: the paginator's view of the node, placed in the given
/// container. Each kind of node that is laid out on pages gives its own view.
/// </summary>
internal abstract partial class TreeNode
{
    internal abstract ChainNode2 CreateView(ContainerNodeBase container, ArrangeContext context);
}
