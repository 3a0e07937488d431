/// <summary>
/// Base of the renderers that write into a RenderContext: the context and where the renderer
/// stands.
/// </summary>
internal abstract class RenderBase
{
    protected readonly RenderContext Context;
    protected RendererState State;

    protected RenderBase(RenderContext context)
    {
        Context = context;
        State = RendererState.Created;
    }

    internal RendererState GetState()
    {
        return State;
    }
}

/// <summary>
/// Where a renderer stands: created, ready to render pages.
/// </summary>
internal enum RendererState
{
    Created = 0,
    Ready
}
