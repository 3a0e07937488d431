/// <summary>
/// The section's part in the page layout (the paginator's view of it).
/// </summary>
internal sealed partial class NodeGroup
{
	internal override ChainNode2 CreateView(ContainerNodeBase container, ArrangeContext context)
	{
		ChainNode2 view = new GroupView(container, this);
		return view;
	}
}
