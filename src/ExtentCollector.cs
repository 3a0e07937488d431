using System;
using System.Collections.Generic;

/// <summary>
/// A canvas that draws nothing but measures: it gathers the extent of everything drawn on it (the
/// ink of a shape, with half the pen width around outlines) and the outlines themselves, from which
/// the wrap polygons of a tightly wrapped shape are made.
/// </summary>
internal sealed class ExtentCollector : Canvas
{
    private readonly List<Point3[]> outlines = new List<Point3[]>();
    private bool any;
    private double left, top, right, bottom;

    /// <summary>
    /// Draws the shape at its own size on this canvas.
    /// </summary>
    public void Collect(ShapeBase2 shape, PaintArgs args, Matrix2D transform)
    {
        if (args.Document == null)
        {
            args.Document = shape.squ();
        }
        shape.Render(this, args, shape.GetLayout().GetSize(), transform);
    }

    /// <summary>
    /// The extent of everything drawn so far (an empty rectangle at the origin for nothing).
    /// </summary>
    public LayoutRect GetExtent()
    {
        return any ? new LayoutRect(left, top, right - left, bottom - top) : new LayoutRect(0d, 0d, 0d, 0d);
    }

    /// <summary>
    /// The outlines drawn, moved by offset: the polygons text wraps around.
    /// </summary>
    public Point3[][] BuildGrid(Matrix2D offset)
    {
        Point3[][] grid = new Point3[outlines.Count][];
        for (int i = 0; i < outlines.Count; i++)
        {
            grid[i] = offset.TransformAll(outlines[i]);
        }
        return grid;
    }

    private void Add(Point3[] points, double margin, bool outline)
    {
        if (points.Length == 0)
        {
            return;
        }
        LayoutRect box = ImageScaler.GetBounds(points, margin);
        if (!any)
        {
            left = box.Left;
            top = box.Top;
            right = box.GetRight();
            bottom = box.GetBottom();
            any = true;
        }
        else
        {
            left = Math.Min(left, box.Left);
            top = Math.Min(top, box.Top);
            right = Math.Max(right, box.GetRight());
            bottom = Math.Max(bottom, box.GetBottom());
        }
        if (outline && points.Length > 2)
        {
            outlines.Add(points);
        }
    }

    private static Point3[] Corners(LayoutRect bounds, Matrix2D transform)
    {
        return transform.TransformAll(new Point3[]
        {
            new Point3(bounds.Left, bounds.Top), new Point3(bounds.GetRight(), bounds.Top),
            new Point3(bounds.GetRight(), bounds.GetBottom()), new Point3(bounds.Left, bounds.GetBottom())
        });
    }

    /// <summary>A glyph covers its advance from its ascent to its descent.</summary>
    void Canvas.Emit(int index, CharacterFormatting formatting, BindingHelper binding, LayoutRect bounds, Matrix2D transform)
    {
        Add(Corners(new LayoutRect(bounds.Left, bounds.Top - binding.Ascent, bounds.Width, binding.Ascent - binding.Descent), transform), 0d, false);
    }

    void Canvas.Emit(Point3[] points, BorderStyle border, BrushInfo brush, Matrix2D transform)
    {
        Add(transform.TransformAll(points), border != null ? border.Width / 2d : 0d, brush != null);
    }

    void Canvas.Emit(PathSegmentList path, BorderStyle border, BrushInfo brush, Matrix2D transform)
    {
        Matrix2D matrix = transform.Clone();
        Size2 size = path.GetContext();
        matrix.Scale(1d / (size.Width <= 0d ? 1d : size.Width), 1d / (size.Height <= 0d ? 1d : size.Height));
        Add(matrix.TransformAll(ImageScaler.Flatten(path)), border != null ? border.Width / 2d : 0d, true);
    }

    void Canvas.Emit(PictureData picture, LayoutRect bounds, Matrix2D transform)
    {
        Point3[] corners = Corners(bounds, transform);
        Add(corners, 0d, false);
        outlines.Add(corners);
    }

    /// <summary>The start of an element's content changes no extent.</summary>
    void Canvas.Emit(TreeNode node)
    {
    }

    /// <summary>The end of an element's content changes no extent.</summary>
    void Canvas.Emit(LayoutRect bounds, Matrix2D transform)
    {
    }

    /// <summary>A clip only narrows what shows; the extent is that of what is drawn.</summary>
    void Canvas.Emit(Point3[] points, Matrix2D transform)
    {
    }

    void Canvas.Emit(PathSegmentList path, Matrix2D transform)
    {
    }

    void Canvas.Emit()
    {
    }
}
