/// <summary>
/// Adapts a SourceReader to IParentProvider and IStreamProvider. The parent comes straight from the
/// reader, and each GetStreamSource call wraps iym() in a new SetWrapper, passing false.
/// </summary>
internal sealed class ShapeFactoryAdapter : IParentProvider, IStreamProvider
{
    private readonly SourceReader context = null;

    internal ShapeFactoryAdapter(SourceReader context)
    {
        this.context = context;
    }

    public IStreamProvider GetParent()
    {
        return context.__n6776d609ad09e1c65cc6f2d5();
    }

    public Node2 GetStreamSource()
    {
        return new SetWrapper(context.iym(), false);
    }
}
