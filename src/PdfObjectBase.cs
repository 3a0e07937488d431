/// <summary>
/// An annotation or a form field of a page: an indirect object covering a rectangle of the page
/// (PDF coordinates: Top is the lower edge's y where the height is negative).
/// </summary>
internal abstract class PdfObjectBase : GraphicsState
{
    /// <summary>The area of the page the object covers.</summary>
    protected readonly LayoutRect Bounds;

    protected PdfObjectBase(int objectNumber, LayoutRect bounds) : base(objectNumber)
    {
        Bounds = bounds;
    }

    /// <summary>
    /// The object's rectangle as a PDF array (lower left, upper right).
    /// </summary>
    protected string FormatRectangle()
    {
        double left = System.Math.Min(Bounds.Left, Bounds.GetRight());
        double right = System.Math.Max(Bounds.Left, Bounds.GetRight());
        double bottom = System.Math.Min(Bounds.Top, Bounds.GetBottom());
        double top = System.Math.Max(Bounds.Top, Bounds.GetBottom());
        return "[" + Number(left) + " " + Number(bottom) + " " + Number(right) + " " + Number(top) + "]";
    }
}
