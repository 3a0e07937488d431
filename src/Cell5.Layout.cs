/// <summary>
/// The cell's part in the page layout (the paginator's view of it).
/// </summary>
internal sealed partial class Cell5
{
    internal override ChainNode2 CreateView(ContainerNodeBase container, ArrangeContext context)
    {
        TextNodeCollector collector = new TextNodeCollector(container, this);
        collector.rzb(1);
        return collector;
    }
}
