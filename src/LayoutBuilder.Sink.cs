using System;
using System.Drawing;

/// <summary>
/// What the content interpreter hands the layout besides glyphs and paths: the start and end of
/// text objects (text used as a clip), pictures and shadings.
/// </summary>
internal partial class LayoutBuilder
{
    /// <summary>
    /// Prepares the page once its bounds, size and rotation are set: the page's outline becomes
    /// the clip that a path is cut to when no clip path is in force.
    /// </summary>
    public void Initialize()
    {
        annotations = ToScaledPoints(new PointF[]
        {
            new PointF(PageBounds.Left, PageBounds.Top),
            new PointF(PageBounds.Right, PageBounds.Top),
            new PointF(PageBounds.Right, PageBounds.Bottom),
            new PointF(PageBounds.Left, PageBounds.Bottom),
        });
        CurrentPath.Reset();
        TextPath.Reset();
        // White unless a shape filling the page gives the page another colour.
        BackgroundColor = Color.White;
    }

    /// <summary>A text object begins: glyph outlines of a clipping text start afresh.</summary>
    void IItemSink.AcceptTarget(ExportTarget target)
    {
        TextPath.Reset();
    }

    /// <summary>A text object ends: the outlines of clipping text (modes 4 to 7) become the clip.</summary>
    void IItemSink.Emit(ExportTarget target)
    {
        if (TextPath.PointCount > 0)
        {
            AddPolygons(target, TextPath);
            TextPath.Reset();
        }
    }

    /// <summary>
    /// A picture: drawn within the clip into a bitmap of its own samples and placed as a tile
    /// where the unit square of its matrix lies on the (rotated) page.
    /// </summary>
    void IItemSink.AcceptHeader(ImageCommand command)
    {
        ImageDecoder decoder = command.ahuj();
        if (decoder == null)
            return;
        ExportTarget state = command.GetTarget();
        Image image;
        try
        {
            image = decoder.Render(state);
        }
        catch (Exception)
        {
            return;
        }
        if (image == null)
            return;
        if (state.Path.PointCount > 0)
            image = RenderImage(command, image);

        AffineMatrix matrix = state.Transform;
        PointF origin = matrix.Transform(0f, 0f);
        PointF right = matrix.Transform(1f, 0f);
        PointF up = matrix.Transform(0f, 1f);
        PointF corner = matrix.Transform(1f, 1f);
        origin = RotatePoint(origin.X, origin.Y);
        right = RotatePoint(right.X, right.Y);
        up = RotatePoint(up.X, up.Y);
        corner = RotatePoint(corner.X, corner.Y);

        // The tile keeps the picture's own width and height, centred where its corners lie, and
        // its turn is the angle of the picture's bottom edge.
        float width = (float)Math.Sqrt((right.X - origin.X) * (right.X - origin.X) + (right.Y - origin.Y) * (right.Y - origin.Y));
        float height = (float)Math.Sqrt((up.X - origin.X) * (up.X - origin.X) + (up.Y - origin.Y) * (up.Y - origin.Y));
        if (width == 0f || height == 0f)
            return;
        float centerX = (origin.X + corner.X) / 2f;
        float centerY = (origin.Y + corner.Y) / 2f;
        float angle = (float)(Math.Atan2(right.Y - origin.Y, right.X - origin.X) * 180d / Math.PI);
        if (angle < 0f)
            angle += 360f;

        BitmapTile tile = new BitmapTile(image);
        tile.SetBounds(new RectangleF(centerX - width / 2f, centerY + height / 2f, width, -height));
        tile.Angle = angle;
        tile.Order = NextId++;
        MiddleContainer.Add(tile);
    }

    /// <summary>A shading painted over the clip: rendered into a tile of its own.</summary>
    void IItemSink.AcceptBitmap(Bitmap2 bitmap)
    {
        ExportTarget state = bitmap.hbj();
        FillElement shading = bitmap.ahjx() as FillElement;
        if (shading == null || state.Path.PointCount == 0)
            return;
        RenderFillToBitmap(state, shading, state.Path, state.GetFlattenMatrix());
    }
}
