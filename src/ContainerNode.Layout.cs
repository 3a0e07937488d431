/// <summary>
/// A layout container whose children are footnote parts (ElementNode) holding notes.
/// </summary>
internal abstract partial class ContainerNode
{
    protected ContainerNode(ContainerNodeBase container) : base(container)
    {
    }
}
