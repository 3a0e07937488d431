/*
 * Draws a page or a shape tree into a GDI+ Bitmap by acting as the Canvas that page.Paint and
 * container.Render draw through. Each Render method creates the bitmap and the Graphics held in
 * myGraphics, then passes this object to the content, which calls the Emit overloads for glyphs,
 * polygons, paths, images and clipping. myGraphics is disposed when rendering returns, so Emit is
 * usable only during one of those calls. The private To... helpers convert points, rectangles,
 * matrices, paths, colors, brushes and pens to System.Drawing types, and myClipStack lets clips
 * nest.
 */
using System;
using System.Collections.Generic;
using System.Drawing;

internal sealed class Catalog : Canvas {
    private Graphics myGraphics;
    private Stack<Region> myClipStack;

    public static PointF[] ToPointFArray(Point3[] points) {
        PointF[] output = new PointF[points.Length];
        for (int pi = 0; pi < points.Length; ++pi) {
            output[pi] = new PointF(
                (float)points[pi].GetX(),
                (float)points[pi].GetY());
        }
        return output;
    }

    public Catalog() {
        myClipStack = new Stack<Region>();
    }

    /// <summary>
    /// Corners run top-left, top-right, bottom-right, bottom-left; with closePath a fifth point
    /// repeats the top-left corner.
    /// </summary>
    private static PointF[] ToPointFArray(LayoutRect rect, bool closePath) {
        PointF[] output = new PointF[closePath ? 5 : 4];
        output[0] = new PointF((float)rect.Left, (float)rect.Top);
        output[1] = new PointF((float)rect.GetRight(), (float)rect.Top);
        output[2] = new PointF((float)rect.GetRight(), (float)rect.GetBottom());
        output[3] = new PointF((float)rect.Left, (float)rect.GetBottom());
        if (closePath) {
            output[4] = new PointF((float)rect.Left, (float)rect.Top);
        }
        return output;
    }

    private static RectangleF ToRectangleF(LayoutRect rect) {
        RectangleF ret_val = new RectangleF((float)rect.Left, (float)rect.Top, (float)rect.Width, (float)rect.Height);
        return ret_val;
    }

    private static System.Drawing.Drawing2D.Matrix ToMatrix(Matrix2D matrix) {
        // The six values go in index order to the GDI+ constructor, whose parameters are m11, m12,
        // m21, m22, dx and dy.
        System.Drawing.Drawing2D.Matrix ret_val = new System.Drawing.Drawing2D.Matrix((float)matrix[0], (float)matrix[1], (float)matrix[2], (float)matrix[3], (float)matrix[4], (float)matrix[5]);
        return ret_val;
    }

    private static System.Drawing.Drawing2D.GraphicsPath ToPolygonPath(Point3[] pts) {
        System.Drawing.Drawing2D.GraphicsPath ret_val = new System.Drawing.Drawing2D.GraphicsPath();
        ret_val.AddPolygon(ToPointFArray(pts));
        return ret_val;
    }

    /// <summary>
    /// The current point, starting at (0, 0), is tracked because GDI+ line and Bezier calls need an
    /// explicit start; Close ends the figure without moving it, and unlisted segment kinds add
    /// nothing.
    /// </summary>
    private static System.Drawing.Drawing2D.GraphicsPath ToGraphicsPath(PathSegmentList path) {
        System.Drawing.Drawing2D.GraphicsPath output = new System.Drawing.Drawing2D.GraphicsPath();
        Point3 cur = new Point3(0, 0);
        foreach (Child pcmd in path) {
            switch (pcmd.Kind()) {
                case ValueKind.Move:
                    cur = (pcmd as FormulaWrapper).GetFormula();
                    output.StartFigure();
                    break;
                case ValueKind.Line:
                    Point3 to = (pcmd as LineSegment).GetEnd();
                    output.AddLine((float)cur.GetX(), (float)cur.GetY(),
                        (float)to.GetX(), (float)to.GetY());
                    cur = to;
                    break;
                case ValueKind.Close:
                    output.CloseFigure();
                    break;
                case ValueKind.Arc:
                    Thickness beziers = pcmd as Thickness;
                    // The arc is built around the origin and then shifted so its first point lands
                    // on the current point; each later group of three points becomes one cubic
                    // from the current point, and an empty result adds nothing.
                    Point3[] pts = ImageScaler.ArcToBeziers(new Point3(0, 0), new Size2(beziers.GetLeft(), beziers.GetTop()), beziers.GetRight(), beziers.GetBottom());
                    if (pts.Length != 0) {
                        Matrix2D moveToOrigin = new Matrix2D();
                        moveToOrigin.Translate(-pts[0].GetX() + cur.GetX(), -pts[0].GetY() + cur.GetY());
                        pts = moveToOrigin.TransformAll(pts);
                        for (int pi = 1; pi < pts.Length; pi += 3) {
                            output.AddBezier((float)cur.GetX(), (float)cur.GetY(),
                                (float)pts[pi].GetX(), (float)pts[pi].GetY(),
                                (float)pts[pi + 1].GetX(), (float)pts[pi + 1].GetY(),
                                (float)pts[pi + 2].GetX(), (float)pts[pi + 2].GetY());
                            cur = pts[pi + 2];
                        }
                    }
                    break;
                case ValueKind.Cubic:
                    Point3 c11 = (pcmd as CubicSegment).GetControl1();
                    Point3 c12 = (pcmd as CubicSegment).GetControl2();
                    Point3 dst1 = (pcmd as CubicSegment).GetEnd();
                    output.AddBezier((float)cur.GetX(), (float)cur.GetY(),
                        (float)c11.GetX(), (float)c11.GetY(),
                        (float)c12.GetX(), (float)c12.GetY(),
                        (float)dst1.GetX(), (float)dst1.GetY());
                    cur = dst1;
                    break;
                case ValueKind.Quadratic:
                    Point3 c2 = (pcmd as QuadSegment).GetControl();
                    Point3 dst2 = (pcmd as QuadSegment).GetEnd();
                    // A quadratic is added as a cubic whose first control point is the current
                    // point and whose second is the quadratic control point.
                    output.AddBezier((float)cur.GetX(), (float)cur.GetY(),
                        (float)cur.GetX(), (float)cur.GetY(),
                        (float)c2.GetX(), (float)c2.GetY(),
                        (float)dst2.GetX(), (float)dst2.GetY());
                    cur = dst2;
                    break;
            }
        }
        return output;
    }

    private static Color ToColor(Color2 col, Color2 scolor) {
        // An auto or empty color is replaced by scolor, which callers pass as black for drawing
        // and as a fallback when clearing.
        col = col.IsAuto() || col.IsEmpty()
            ? scolor
            : col;
        Color output = Color.FromArgb(col.GetAlpha(), col.GetRed(), col.GetGreen(), col.GetBlue());
        return output;
    }

    private static Brush ToBrush(BrushInfo brush, Color2 scolor) {
        // A GradientFill gives a solid brush from its GetColor, and a PictureBrush with a
        // non-empty stream gives a tiled texture; anything else falls through to Color.Empty,
        // whose zero alpha paints nothing.
        if (brush is GradientFill) {
            return new SolidBrush(ToColor((brush as GradientFill).GetColor(), scolor));
        }
        else if (brush is PictureBrush) {
            System.IO.MemoryStream iim = (brush as PictureBrush).GetPicture().OpenStream();
            if (iim.Length > 0) {
                return new TextureBrush(Image.FromStream(iim), System.Drawing.Drawing2D.WrapMode.Tile);
            }
        }
        return new SolidBrush(Color.Empty);
    }

    private static Pen ToPen(BorderStyle pen, Brush brush) {
        Pen output = new Pen(brush, (float)pen.Width);
        // Only the end cap follows the stroke; the start cap keeps the GDI+ default.
        switch (pen.GetStroke()) {
            case Pen2.Round:
                output.EndCap = System.Drawing.Drawing2D.LineCap.Round;
                break;
            case Pen2.Square:
                output.EndCap = System.Drawing.Drawing2D.LineCap.Square;
                break;
            default:
                output.EndCap = System.Drawing.Drawing2D.LineCap.Flat;
                break;
        }
        switch (pen.GetFill()) {
            case ArrowStyle.Dash:
                output.DashStyle = System.Drawing.Drawing2D.DashStyle.Dash;
                break;
            case ArrowStyle.DashDot:
                output.DashStyle = System.Drawing.Drawing2D.DashStyle.DashDot;
                break;
            case ArrowStyle.DashDotDot:
                output.DashStyle = System.Drawing.Drawing2D.DashStyle.DashDotDot;
                break;
            case ArrowStyle.Dot:
                output.DashStyle = System.Drawing.Drawing2D.DashStyle.Dot;
                break;
            default:
                output.DashStyle = System.Drawing.Drawing2D.DashStyle.Solid;
                break;
        }
        // Joins other than bevel and round keep the GDI+ default, miter.
        switch (pen.GetJoin()) {
            case LineJoin2.Bevel:
                output.LineJoin = System.Drawing.Drawing2D.LineJoin.Bevel;
                break;
            case LineJoin2.Round:
                output.LineJoin = System.Drawing.Drawing2D.LineJoin.Round;
                break;
        }
        return output;
    }

    void Canvas.Emit(int character, CharacterFormatting text, BindingHelper font, LayoutRect cell, Matrix2D transform) {
        // Cloning leaves the caller's matrix unchanged; the glyph is drawn at (0, 0) in a space
        // moved to the cell's left edge and up from the cell top by the ascent, then scaled by the
        // font size.
        transform = transform.Clone();
        transform.Translate(cell.Left, cell.Top - font.Ascent);
        transform.Scale(font.FontSize, font.FontSize);
        myGraphics.Transform = ToMatrix(transform);
        string ch;
        // Bits above the low 16 mean the code point does not fit in one char, for example 0x1F600
        // >> 16 is 1, so CodePointConverter builds the chars; smaller values are cast directly.
        if (character >> 16 != 0) {
            ch = new String(CodePointConverter.ToChars(character));
        } else {
            ch = ((char)character).ToString();
        }
        myGraphics.DrawString(ch, font.Font.GetFont(), new SolidBrush(ToColor(text.ilq.Value, Color2.Black)), new PointF(0, 0), StringFormat.GenericTypographic);
        myGraphics.ResetTransform();
    }

    void Canvas.Emit(Point3[] pts, BorderStyle pen, BrushInfo brush, Matrix2D transform) {
        pts = transform.TransformAll(pts);
        // The fill comes before the outline so the stroke stays on top; the pen's brush comes from
        // pen.GetOwner(), and each step is skipped when its argument is null.
        if (brush != null) {
            myGraphics.FillPolygon(ToBrush(brush, Color2.Black), ToPointFArray(pts));
        }
        if (pen != null) {
            myGraphics.DrawPolygon(ToPen(pen, ToBrush(pen.GetOwner(), Color2.Black)), ToPointFArray(pts));
        }
    }

    void Canvas.Emit(PathSegmentList path, BorderStyle pen, BrushInfo brush, Matrix2D transform) {
        System.Drawing.Drawing2D.GraphicsPath gp_path = ToGraphicsPath(path);
        transform = transform.Clone();
        // The caller's transform gets a scale of 1/Width and 1/Height of the path's context, so a
        // context 200 wide gives 0.005; a width or height that is zero or negative is replaced by
        // 1.
        transform.Scale(1.0 / (path.GetContext().Width > 0 ? path.GetContext().Width : 1), 1.0 / (path.GetContext().Height > 0 ? path.GetContext().Height : 1));
        gp_path.Transform(ToMatrix(transform));

        if (brush != null) {
            myGraphics.FillPath(ToBrush(brush, Color2.Black), gp_path);
        }
        if (pen != null) {
            myGraphics.DrawPath(ToPen(pen, ToBrush(pen.GetOwner(), Color2.Black)), gp_path);
        }
    }

    void Canvas.Emit(PictureData image, LayoutRect area, Matrix2D transform) {
        // The using block disposes the decoded Image after it is drawn under the caller's
        // transform, which is then reset.
        using (Image thumbnail = Image.FromStream(image.OpenStream())) {
            myGraphics.Transform = ToMatrix(transform);
            myGraphics.DrawImage(thumbnail, ToRectangleF(area));
            myGraphics.ResetTransform();
        }
    }

    void Canvas.Emit(TreeNode form) { }

    void Canvas.Emit(LayoutRect rect, Matrix2D transform) { }

    void Canvas.Emit(Point3[] points, Matrix2D transform) {
        // The current clip is cloned and pushed before intersecting, so the matching parameterless
        // Emit restores exactly the earlier region.
        myClipStack.Push(myGraphics.Clip.Clone());
        points = transform.TransformAll(points);
        myGraphics.SetClip(ToPolygonPath(points), System.Drawing.Drawing2D.CombineMode.Intersect);
    }

    void Canvas.Emit(PathSegmentList path, Matrix2D transform) {
        myClipStack.Push(myGraphics.Clip.Clone());
        System.Drawing.Drawing2D.GraphicsPath gp_path = ToGraphicsPath(path);
        transform = transform.Clone();
        transform.Scale(1.0 / path.GetContext().Width, 1.0 / path.GetContext().Height);
        gp_path.Transform(ToMatrix(transform));
        myGraphics.SetClip(gp_path, System.Drawing.Drawing2D.CombineMode.Intersect);
    }

    void Canvas.Emit() {
        // Each call must follow a clip Emit it matches; popping an empty Stack throws
        // InvalidOperationException.
        myGraphics.SetClip(myClipStack.Pop(), System.Drawing.Drawing2D.CombineMode.Replace);
    }

    public Bitmap RenderPageToBitmap(XmlElement2 page, int resolution, Color2 backcolor) {
        // Bounds are in points, 72 per inch, so a page 612 points wide at 96 dpi gives 612 / 72 *
        // 96 = 816 pixels, with any fraction truncated.
        int width = (int)(page.GetBounds().Width / 72.0 * resolution);
        int height = (int)(page.GetBounds().Height / 72.0 * resolution);
        Bitmap img = new Bitmap(width, height);
        img.SetResolution(resolution, resolution);
        PaintArgs args = new PaintArgs();
        BuildOptions options = new BuildOptions();
        options.SetPageMode(true);
        args.Options = options;
        args.Document = ((ChainNode2)page).GetRoot() as DocumentModel;
        args.Page = page;
        // myGraphics lives only until the finally block disposes it; the Bitmap is returned and
        // belongs to the caller.
        myGraphics = Graphics.FromImage(img);
        try {
            myGraphics.Clear(ToColor(backcolor, new Color2(0, 0, 0, 0)));

            // With PageUnit in points and the bitmap resolution set, one point maps to resolution
            // / 72 pixels, matching the size computed above.
            myGraphics.PageUnit = GraphicsUnit.Point;
            page.Paint(this, args, new Matrix2D());
        } finally {
            myGraphics.Dispose();
        }
        return img;
    }

    public Bitmap RenderDocumentToBitmap(ShapeBase2 container, int resolution, Color2 background_color) {
        Bitmap img;
        ExtentCollector meas = new ExtentCollector();
        PaintArgs args = new PaintArgs();
        BuildOptions options = new BuildOptions();
        options.SetPageMode(false);
        args.Options = options;
        args.Document = container.squ();
        // The content is measured before the bitmap exists because its size comes from the extent;
        // the added pixel covers truncation, so 100.5 points at 72 dpi gives 101 pixels.
        meas.Collect(container, args, new Matrix2D());
        LayoutRect bounds = meas.GetExtent();
        int width = (int)((bounds.Width / 72.0) * resolution) + 1;
        int height = (int)((bounds.Height / 72.0) * resolution) + 1;
        img = new Bitmap(width, height);
        img.SetResolution(resolution, resolution);
        myGraphics = Graphics.FromImage(img);
        try {
            myGraphics.Clear(ToColor(background_color, new Color2(0, 0, 0, 0)));

            myGraphics.PageUnit = GraphicsUnit.Point;
            {
                // Translating by the negated extent origin moves the top-left of the measured
                // content to the bitmap origin.
                Matrix2D translate = new Matrix2D(-1 * bounds.Left, -1 * bounds.Top);
                container.Render(this, args, container.GetLayout().GetSize(), translate);
            }
        } finally {
            myGraphics.Dispose();
        }
        return img;
    }
}
