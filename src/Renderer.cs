using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.IO;
using System.Linq;

/// <summary>
/// Draws a shape of the document into a bitmap (for writers that show shapes as pictures): its
/// picture, or its geometry filled and outlined, with the text of its text box line under line;
/// a group draws its shapes in their places. (Catalog draws shapes through the page layout's
/// canvas; it needs the paginator's shape rendering, which is not in the build.)
/// </summary>
internal sealed class Renderer
{
    public Bitmap RenderBitmap(ShapeBase2 shape, int dpi, Color2 background)
    {
        Size2 size = shape.GetLayout().GetSize();
        int width = Math.Max(1, (int)Math.Ceiling(size.Width / 72d * dpi));
        int height = Math.Max(1, (int)Math.Ceiling(size.Height / 72d * dpi));
        Bitmap bitmap = new Bitmap(width, height);
        bitmap.SetResolution(dpi, dpi);
        using (Graphics graphics = Graphics.FromImage(bitmap))
        {
            graphics.Clear(ToColor(background, Color.Transparent));
            graphics.PageUnit = GraphicsUnit.Point;
            graphics.SmoothingMode = SmoothingMode.AntiAlias;
            Draw(graphics, shape, new RectangleF(0f, 0f, (float)size.Width, (float)size.Height));
        }
        return bitmap;
    }

    private static Color ToColor(Color2 color, Color fallback)
    {
        return color.IsEmpty() || color.IsAuto() ? fallback : Color.FromArgb(color.GetAlpha(), color.GetRed(), color.GetGreen(), color.GetBlue());
    }

    private static void Draw(Graphics graphics, ShapeBase2 shape, RectangleF area)
    {
        GraphicsState saved = graphics.Save();
        double angle = shape.aigi();
        if (angle % 360d != 0d)
        {
            graphics.TranslateTransform(area.X + area.Width / 2f, area.Y + area.Height / 2f);
            graphics.RotateTransform((float)angle);
            graphics.TranslateTransform(-(area.X + area.Width / 2f), -(area.Y + area.Height / 2f));
        }
        if (shape is PictureShape)
            DrawPicture(graphics, (PictureShape)shape, area);
        else if (shape is ShapeGroup)
            DrawGroup(graphics, (ShapeGroup)shape, area);
        else if (shape is Shape2)
            DrawShape(graphics, (Shape2)shape, area);
        graphics.Restore(saved);
    }

    private static void DrawPicture(Graphics graphics, PictureShape picture, RectangleF area)
    {
        using (MemoryStream stream = picture.GetImageData().OpenStream())
        {
            if (stream.Length == 0)
                return;
            using (Image image = Image.FromStream(stream))
                graphics.DrawImage(image, area);
        }
    }

    /// <summary>The shapes of a group, each placed within the group's own coordinates.</summary>
    private static void DrawGroup(Graphics graphics, ShapeGroup group, RectangleF area)
    {
        Size2 inner = group.GetChildSize();
        float scaleX = inner.Width > 0d ? area.Width / (float)inner.Width : 1f;
        float scaleY = inner.Height > 0d ? area.Height / (float)inner.Height : 1f;
        foreach (ShapeBase2 child in group.GetShapes().OfType<ShapeBase2>())
        {
            Size2 size = child.GetLayout().GetSize();
            DocumentContext place = child.GetLayout() as DocumentContext;
            float x = place == null ? 0f : (float)place.kuc().GetX();
            float y = place == null ? 0f : (float)place.kuc().GetY();
            Draw(graphics, child, new RectangleF(area.X + x * scaleX, area.Y + y * scaleY, (float)size.Width * scaleX, (float)size.Height * scaleY));
        }
    }

    private static void DrawShape(Graphics graphics, Shape2 shape, RectangleF area)
    {
        GraphicsPath outline = new GraphicsPath();
        foreach (PathSegmentList path in shape.GetFill().GetPaths())
            AddPath(outline, path, area);
        if (outline.PointCount == 0)
            outline.AddRectangle(area);

        BrushInfo fill = shape.aigk();
        if (!fill.IsNone())
        {
            using (Brush brush = new SolidBrush(ToColor(fill.GetColor(), Color.White)))
                graphics.FillPath(brush, outline);
        }
        BorderStyle pen = shape.GetOutline();
        if (!pen.GetOwner().IsNone() && pen.Width > 0d)
        {
            using (Pen stroke = new Pen(ToColor(pen.GetOwner().GetColor(), Color.Black), (float)pen.Width))
                graphics.DrawPath(stroke, outline);
        }

        // The text of the box: each paragraph on lines of its own, from the top inner margin.
        Padding margins = shape.GetGeometry().abib();
        float left = area.X + (float)margins.Left;
        float top = area.Y + (float)margins.Top;
        float right = area.Right - (float)margins.GetRight();
        foreach (ElementGroup paragraph in shape.GetGeometry().alkf().OfType<ElementGroup>())
        {
            float x = left;
            float lineHeight = 0f;
            foreach (Area run in paragraph.GetInlines().OfType<Area>())
            {
                CharacterFormatting format = run.GetFormatting().Resolve(false, false);
                float size = (float)Math.Max(1d, format.imj.GetValueOrDefault(format.imd.GetValueOrDefault(11d)));
                FontStyle style = (format.ilr.GetValueOrDefault() ? FontStyle.Bold : FontStyle.Regular) | (format.imc.GetValueOrDefault() ? FontStyle.Italic : FontStyle.Regular);
                using (Font font = new Font(string.IsNullOrEmpty(format.ilv) ? FontFamily.GenericSansSerif.Name : format.ilv, size, style, GraphicsUnit.Point))
                using (Brush brush = new SolidBrush(ToColor(format.ilu.GetValueOrDefault(Color2.Black), Color.Black)))
                {
                    SizeF measured = graphics.MeasureString(run.GetText(), font, PointF.Empty, StringFormat.GenericTypographic);
                    graphics.DrawString(run.GetText(), font, brush, new RectangleF(x, top, Math.Max(1f, right - x), area.Bottom - top), StringFormat.GenericTypographic);
                    x += measured.Width;
                    lineHeight = Math.Max(lineHeight, font.GetHeight(graphics));
                }
            }
            top += lineHeight > 0f ? lineHeight : 12f;
        }
    }

    /// <summary>A geometry path, given in its own size, scaled onto the area.</summary>
    private static void AddPath(GraphicsPath output, PathSegmentList path, RectangleF area)
    {
        Size2 context = path.GetContext();
        float scaleX = context.Width > 0d ? area.Width / (float)context.Width : 1f;
        float scaleY = context.Height > 0d ? area.Height / (float)context.Height : 1f;
        Func<Point3, PointF> map = p => new PointF(area.X + (float)p.GetX() * scaleX, area.Y + (float)p.GetY() * scaleY);
        PointF current = new PointF(area.X, area.Y);
        foreach (Child segment in path)
        {
            switch (segment.Kind())
            {
                case ValueKind.Move:
                    current = map(((FormulaWrapper)segment).GetFormula());
                    output.StartFigure();
                    break;
                case ValueKind.Line:
                    PointF end = map(((LineSegment)segment).GetEnd());
                    output.AddLine(current, end);
                    current = end;
                    break;
                case ValueKind.Cubic:
                    CubicSegment cubic = (CubicSegment)segment;
                    PointF cubicEnd = map(cubic.GetEnd());
                    output.AddBezier(current, map(cubic.GetControl1()), map(cubic.GetControl2()), cubicEnd);
                    current = cubicEnd;
                    break;
                case ValueKind.Quadratic:
                    QuadSegment quad = (QuadSegment)segment;
                    PointF control = map(quad.GetControl());
                    PointF quadEnd = map(quad.GetEnd());
                    output.AddBezier(current, new PointF(current.X + 2f / 3f * (control.X - current.X), current.Y + 2f / 3f * (control.Y - current.Y)),
                        new PointF(quadEnd.X + 2f / 3f * (control.X - quadEnd.X), quadEnd.Y + 2f / 3f * (control.Y - quadEnd.Y)), quadEnd);
                    current = quadEnd;
                    break;
                case ValueKind.Close:
                    output.CloseFigure();
                    break;
            }
        }
    }
}
