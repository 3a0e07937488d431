/// <summary>
/// Drawing of the shape on a canvas (for the PDF and picture writers), at the given size and
/// transform.
/// </summary>
internal abstract partial class ShapeBase2
{
    internal abstract void Render(Canvas canvas, PaintArgs args, Size2 size, Matrix2D transform);
}
