/// <summary>
/// The header's or footer's part in the page layout (the paginator's view of it).
/// </summary>
internal sealed partial class BodyPart
{
	internal override ChainNode2 CreateView(ContainerNodeBase gs, ArrangeContext gd)
	{
		ChainNode2 result = new NodeWalker(gs, this);
		return result;
	}
}
