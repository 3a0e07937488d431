/// <summary>
/// How text wraps around the shape where it floats (its region on the page, SlicePlanner).
/// </summary>
internal abstract partial class ShapeBase2 : NodeKey
{
    /// <summary>The distances kept between the shape and the text.</summary>
    Padding NodeKey.CreateParagraph()
    {
        ImageLayout layout = GetLayout() as ImageLayout;
        return layout != null ? layout.GetWrapDistance() : new Padding(0d, 0d, 0d, 0d);
    }

    /// <summary>How text wraps around the shape.</summary>
    Alignment2 NodeKey.CreateAlignment()
    {
        ImageLayout layout = GetLayout() as ImageLayout;
        return layout != null ? layout.GetWrapping() : Alignment2.TopAndBottom;
    }

    /// <summary>Text flows on both sides of the shape.</summary>
    Direction2 NodeKey.CreateList()
    {
        return Direction2.Both;
    }

    /// <summary>
    /// True where the shape stands on its own (not in a group shape).
    /// </summary>
    internal bool aigg()
    {
        return !(ajnl() is ShapeGroup);
    }

    /// <summary>
    /// The group shape the shape is in, or null.
    /// </summary>
    internal ShapeGroup aigf()
    {
        return ajnl() as ShapeGroup;
    }

    /// <summary>
    /// Applies the shape's own transform to matrix, for a shape of the size: its rotation about
    /// its centre where rotate is set. (The model keeps no flips, so flip changes nothing.)
    /// </summary>
    internal void lta(Matrix2D matrix, Size2 size, bool rotate, bool flip)
    {
        if (rotate && aigi() != 0d)
        {
            matrix.RotateAround(aigi(), new Point3(size.Width / 2d, size.Height / 2d));
        }
    }
}
