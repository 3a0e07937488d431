/// <summary>
/// Drawing of the geometry on a canvas (for the PDF and picture writers): the fill, or only the
/// outline.
/// </summary>
internal abstract partial class ElementBase
{
    internal abstract void Render(Canvas canvas, Matrix2D transform, bool outlineOnly);
}
