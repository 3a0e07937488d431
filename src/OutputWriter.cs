/// <summary>
/// Writes the shared objects of a text rendering once its pages are laid out: the fonts, and the
/// page tree with the catalog.
/// </summary>
internal sealed class OutputWriter
{
    private readonly RenderContext context;

    internal OutputWriter(RenderContext context)
    {
        this.context = context;
    }

    internal void Write(TextPainter painter)
    {
        painter.WriteFonts();
    }

    internal void Write(TemplateSet templates)
    {
        templates.WriteTree();
    }
}
