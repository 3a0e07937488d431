/*
 * Turns flattened drawing paths into LayoutBuilder's vector items and rasterizes groups of those
 * items. Strokes and fills pass through ClipRegion: each pass starts with its parameterless call,
 * adds scaled point lists through aasb as Subject or Clip, runs aezp, and then reads the resulting
 * contours from ClipPaths. Because passes share that state, one pass must finish before the next
 * begins. AddPolyline maps points into page space with RotatePoint, drops redundant points,
 * collapses thin rectangles into lines and appends a LabelRun numbered from NextId to
 * Blocks.Items. CombineBounds and CombineByStyle split items into transitively connected groups,
 * and RenderToBitmap and RenderScaled draw groups into BitmapTile images.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.Linq;

internal partial class LayoutBuilder : IItemSink
{
    /// <summary>
    /// Each item, taken as a ClipGroup, absorbs every later item whose bounds it IsNear at zero
    /// tolerance; absorbed items are moved into its Children and removed from the collection.
    /// Count() is re-read on every test because the collection shrinks during the scan.
    /// </summary>
    protected void MergeAdjacent(BlockGroup collection)
    {
        for (int i = 0; i < collection.Count(); i++)
        {
            int j = i + 1;
            var fc = collection.GetItem(i) as ClipGroup;
            while (j < collection.Count())
            {
                if (fc.IsNear(collection.GetItem(j).GetBounds(), 0f))
                {
                    fc.Children().Insert(collection.GetItem(j), 0);
                    collection.RemoveAt(j);
                }
                else
                {
                    // j advances only when nothing was removed, because RemoveAt shifts the next
                    // candidate into slot j.
                    ++j;
                }
            }

            if (fc.Children().Count() > 0)
            {
                fc.UpdateBounds();
            }
        }
    }

    /// <summary>
    /// Produces at most one LabelRun, and nothing when there are fewer than two points or the
    /// chosen stroke or fill colour has zero alpha. RotatePoint results are written back into
    /// points, so the caller's array is changed.
    /// </summary>
    private void AddPolyline(PointF[] points, bool isStroke, ExportTarget target)
    {
        if (points.Length < 2)
        {
            return;
        }

        var color = isStroke ? target.GetStrokeColor() : target.GetFillColor();
        if (color.A == 0)
        {
            return;
        }

        var result = new PointF[points.Length];
        var isRectilinear = true;
        int count = 0;
        // When three consecutive points share an X (or a Y) and run in one direction, count is
        // stepped back so the current point overwrites the middle one. Example: (0,0),(0,5),(0,10)
        // keeps (0,0),(0,10), and count ends at 2.
        for (int i = 0; i < points.Length; i++, count++)
        {
            points[i] = this.RotatePoint(points[i].X, points[i].Y);
            bool collinear = i > 1
                && (points[i].X == points[i - 1].X && points[i].X == points[i - 2].X
                    && (points[i].Y >= points[i - 1].Y && points[i - 1].Y >= points[i - 2].Y
                        || points[i].Y <= points[i - 1].Y && points[i - 1].Y <= points[i - 2].Y)
                    || points[i].Y == points[i - 1].Y && points[i].Y == points[i - 2].Y
                    && (points[i].X >= points[i - 1].X && points[i - 1].X >= points[i - 2].X
                        || points[i].X <= points[i - 1].X && points[i - 1].X <= points[i - 2].X));
            if (collinear)
            {
                count--;
            }

            result[count] = points[i];
            // isRectilinear stays true only if every kept segment is within 0.02 of vertical or
            // horizontal; the first kept point has no segment and passes.
            isRectilinear &= count == 0
                || Math.Abs(result[count].X - result[count - 1].X) <= 0.02f
                || Math.Abs(result[count].Y - result[count - 1].Y) <= 0.02f;
        }

        // count is below points.Length exactly when collinear points were dropped, so the unused
        // tail is cut off.
        if (count != points.Length)
        {
            Array.Resize(ref result, count);
        }

        float lineWidth = target.GetScaledLineWidth();
        int lineCap = target.LineCap;
        // A closed, rectilinear five-point outline is a rectangle with opposite corners at
        // result[0] and result[2]. If either side is 2.5 or less, the rectangle becomes a
        // two-point stroke along its longer axis.
        if (result.Length == 5 && isRectilinear && result[0] == result[4])
        {
            float width = Math.Abs(result[0].X - result[2].X);
            float height = Math.Abs(result[0].Y - result[2].Y);
            float originalWidth = lineWidth;
            if (width <= 2.5f || height <= 2.5f)
            {
                // Example fill from (10,20) to (11,50): width 1 and height 30 give lineWidth 1 and
                // the line (10.5,20)-(10.5,50). A stroke with width 2 would get lineWidth 3 and
                // ends extended to 19 and 51.
                if (width <= height)
                {
                    lineWidth = isStroke ? width + lineWidth : width;
                    float x = Math.Min(result[0].X, result[2].X) + width / 2f;
                    float extend = isStroke ? originalWidth / 2f : 0f;
                    float top = Math.Min(result[0].Y, result[2].Y) - extend;
                    float bottom = Math.Max(result[0].Y, result[2].Y) + extend;
                    result = new[] { new PointF(x, top), new PointF(x, bottom) };
                }
                else
                {
                    lineWidth = isStroke ? height + lineWidth : height;
                    float y = Math.Min(result[0].Y, result[2].Y) + height / 2f;
                    float extend = isStroke ? originalWidth / 2f : 0f;
                    float left = Math.Min(result[0].X, result[2].X) - extend;
                    float right = Math.Max(result[0].X, result[2].X) + extend;
                    result = new[] { new PointF(left, y), new PointF(right, y) };
                }

                // Cap 0 maps to a flat cap in DrawElement, so the line stops exactly at the
                // computed ends.
                lineCap = 0;
                isStroke = true;
            }
        }

        var run = new LabelRun();
        run.Points = result;
        run.UpdateBounds();
        run.IsStroke = isStroke;
        run.Color = color;
        run.LineWidth = lineWidth;
        run.LineJoin = target.LineJoin;
        run.LineCap = lineCap;
        run.MiterLimit = target.MiterLimit;
        // A dash is recorded only for a non-empty DashArray. The pattern is cloned so that later
        // changes to the target's array leave this run unchanged.
        run.IsDashed = target.DashArray != null && target.DashArray.Length != 0;
        if (run.IsDashed)
        {
            run.DashOffset = target.DashOffset;
            run.DashPattern = (float[])target.DashArray.Clone();
        }

        run.IsRectilinear = isRectilinear;
        if (isRectilinear)
        {
            run.Normalize();
        }

        // NextId increases with every run, which gives runs an Order that follows their creation
        // sequence.
        run.Order = NextId++;
        Blocks.Items.Add(run);
    }

    /// <summary>
    /// 点转List
    /// </summary>
    /// <param name="lines"></param>
    /// <returns></returns>
    private List<ScaledPoint> ToScaledPoints(PointF[] lines)
    {
        // Converts to fixed point with four decimals by scaling by 10000 and truncating toward
        // zero. Example: (1.23456, -2.5) becomes (12345, -25000).
        List<ScaledPoint> ret = new List<ScaledPoint>(lines.Length);
        for (var i = 0; i < lines.Length; i++)
        {
            ret.Add(new ScaledPoint((long)(lines[i].X * 10000f), (long)(lines[i].Y * 10000f)));
        }
        return ret;
    }

    /// <summary>
    /// 列表转点
    /// </summary>
    /// <param name="points"></param>
    /// <returns></returns>
    private PointF[] ToPointArray(List<ScaledPoint> points)
    {
        // Reverses ToScaledPoints by dividing by 10000. Precision below four decimals does not
        // come back: 12345 becomes 1.2345.
        var conv = new PointF[points.Count];
        for (var j = 0; j < points.Count; j++)
        {
            conv[j].X = points[j].X / 10000f;
            conv[j].Y = points[j].Y / 10000f;
        }

        return conv;
    }

    /// <summary>
    /// 把点集合转坐标原点靠左推
    /// </summary>
    /// <param name="x">x坐标</param>
    /// <param name="y">y坐标</param>
    private PointF RotatePoint(float x, float y)
    {
        // Moves the point so that PageBounds' corner is the origin, then turns it for Rotation 90,
        // 180 or 270; any other value only translates. Example: with bounds (0,0,600,800) and
        // Rotation 90, (100,200) becomes (200,500).
        switch (Rotation)
        {
            case 90:
                return new PointF(y - PageBounds.Y, PageBounds.Width - (x - PageBounds.X));
            case 180:
                return new PointF(PageBounds.Width - x + PageBounds.X, PageBounds.Height - y + PageBounds.Y);
            case 270:
                return new PointF(PageBounds.Height - y + PageBounds.Y, x - PageBounds.X);
            default:
                return new PointF(x - PageBounds.X, y - PageBounds.Y);
        }
    }

    #region path handling

    /// <summary>
    /// 添加图元路径
    /// </summary>
    /// <param name="path"></param>
    private void AddOutlinePoints(GraphicsPath path, FlattenMode type)
    {
        // Sends each subpath with more than two points to ClipRegion.aasb under the given
        // FlattenMode. Shorter subpaths enclose no area and are skipped.
        var subPath = new GraphicsPath();
        var iterator = new GraphicsPathIterator(path);
        iterator.Rewind();
        while (iterator.NextSubpath(subPath, out _) > 0)
        {
            if (subPath.PointCount <= 2)
            {
                continue;
            }

            ClipRegion.aasb(this.ToScaledPoints(subPath.PathPoints), type);
        }

        iterator.Dispose();
    }

    private PointF[] BuildContour(PrintTitlesData contour)
    {
        // Appends the first row point to close the outer ring. This changes contour.rows, so
        // building the same contour twice appends the point again.
        contour.rows.Add(contour.rows[0]);
        if (contour.holes.Count > 0)
        {
            var outer = this.ToPointArray(contour.rows);
            var holes = new PointF[contour.holes.Count][];
            for (var i = 0; i < contour.holes.Count; i++)
            {
                holes[i] = this.ToPointArray(contour.holes[i]);
            }

            // With holes present, PolygonBuilder.MergeHoles combines the closed outer ring and the
            // hole rings into one point sequence.
            return PolygonBuilder.MergeHoles(outer, holes);
        }

        return this.ToPointArray(contour.rows);
    }

    /// <summary>
    /// 路径扩展辅助方法
    /// </summary>
    /// <param name="path"></param>
    /// <param name="dx"></param>
    /// <param name="dy"></param>
    /// <returns></returns>
    private GraphicsPath OffsetPath(GraphicsPath path, float dx, float dy)
    {
        // Translates a clone by (dx, dy) and leaves the input path untouched.
        var matrix = new System.Drawing.Drawing2D.Matrix(1, 0, 0, 1, dx, dy);
        var ret = (GraphicsPath)path.Clone();
        ret.Transform(matrix);
        return ret;
    }

    /// <summary>
    /// 路径扩展辅助
    /// </summary>
    /// <param name="path"></param>
    /// <returns></returns>
    private PointF[] GetOffsetOutline(GraphicsPath path, float expand)
    {
        // d is half the requested width, so expand 2 shifts copies by 1 unit.
        var d = expand / 2;
        ClipRegion.__n0eeeb508002f4ede77608d2d();
        // Adds the path itself and eight copies shifted by d toward the four axes and the four
        // diagonals, all as subjects.
        this.AddOutlinePoints(path, FlattenMode.Subject);

        this.AddOutlinePoints(this.OffsetPath(path, d, d), FlattenMode.Subject);
        this.AddOutlinePoints(this.OffsetPath(path, -d, -d), FlattenMode.Subject);
        this.AddOutlinePoints(this.OffsetPath(path, d, -d), FlattenMode.Subject);
        this.AddOutlinePoints(this.OffsetPath(path, -d, d), FlattenMode.Subject);

        this.AddOutlinePoints(this.OffsetPath(path, 0, d), FlattenMode.Subject);
        this.AddOutlinePoints(this.OffsetPath(path, 0, -d), FlattenMode.Subject);
        this.AddOutlinePoints(this.OffsetPath(path, d, 0), FlattenMode.Subject);
        this.AddOutlinePoints(this.OffsetPath(path, -d, 0), FlattenMode.Subject);

        // The union of the nine copies is written to ClipPaths, and it replaces the results of any
        // earlier pass.
        ClipRegion.aezp(ClipMode.Union, ClipPaths, FillRule.Positive, FillRule.Positive);

        // Only the first resulting contour is used; if the union is empty, the original unshifted
        // points are returned.
        var sequences = ClipPaths.Count == 0
            ? path.PathPoints
            : this.BuildContour(ClipPaths[0]);

        return sequences;
    }

    /// <summary>
    /// 绘制
    /// </summary>
    /// <param name="path"></param>
    private void ClipFill(ExportTarget path)
    {
        // Works only for a visible stroke colour and a non-empty target path. Each target subpath
        // is widened by the scaled line width and intersected with every CurrentPath subpath.
        var color = path.GetStrokeColor();
        if (color.IsEmpty || color.A == 0 || path.Path.PointCount == 0)
        {
            return;
        }

        // run through the subpaths
        var gpPath = new GraphicsPathIterator(path.Path);
        var graphicsPath = new GraphicsPath();
        var clipIterator = new GraphicsPathIterator(CurrentPath);
        var graphicsPath2 = new GraphicsPath();
        gpPath.Rewind();
        while (gpPath.NextSubpath(graphicsPath, out _) > 0)
        {
            // GetOffsetOutline starts a new ClipRegion pass on each call, so the outline is
            // recomputed for every target subpath.
            PointF[] pointCollection = this.GetOffsetOutline(graphicsPath, path.GetScaledLineWidth());
            // The inner iterator must be rewound because the previous outer subpath left it
            // exhausted.
            clipIterator.Rewind();
            while (clipIterator.NextSubpath(graphicsPath2, out _) > 0)
            {
                PointF[][] pieces = null;
                // Every piece returned by TryIntersect becomes a stroked LabelRun with the
                // target's stroke style.
                if (HitTester.TryIntersect(graphicsPath2.PathPoints, pointCollection, ref pieces))
                {
                    for (var i = 0; i < pieces.Length; i++)
                    {
                        this.AddPolyline(pieces[i], true, path);
                    }
                }
            }
        }

        gpPath.Dispose(); clipIterator.Dispose();
    }

    /// <summary>
    /// 添加路径
    /// </summary>
    /// <param name="text"></param>
    private void FillPath(ExportTarget text)
    {
        var color = text.GetFillColor();
        if (text.Path.PointCount == 0)
        {
            return;
        }

        // A PatternPaint passes this check even with an empty or transparent colour.
        if (!(text.Paint is PatternPaint) && (color.IsEmpty || color.A == 0))
        {
            return;
        }

        ClipRegion.__n0eeeb508002f4ede77608d2d();
        // The target path is added as Clip and CurrentPath as Subject, and the two are then
        // intersected.
        this.AddOutlinePoints(text.Path, FlattenMode.Clip);
        this.AddOutlinePoints(CurrentPath, FlattenMode.Subject);

        // CurrentPath's Alternate fill mode maps to EvenOdd and Winding maps to NonZero.
        var isNonZero = CurrentPath.FillMode == FillMode.Alternate ? FillRule.EvenOdd : FillRule.NonZero;
        ClipRegion.aezp(ClipMode.Intersection, ClipPaths, isNonZero, FillRule.Positive);
        foreach (var contour in ClipPaths)
        {
            var conv = this.BuildContour(contour);
            // For a PatternPaint with an empty colour, the contour is rendered through
            // RenderFillToBitmap; otherwise it becomes a vector fill run.
            if (text.Paint is PatternPaint && color.IsEmpty)
            {
                var intPoints = new byte[conv.Length];
                // The first point type is a start, the middle points are lines, and the last point
                // also closes the subpath, so the contour forms one closed figure.
                intPoints[0] = 0;
                intPoints[intPoints.Length - 1] = (byte)(PathPointType.Line | PathPointType.CloseSubpath);
                for (var i = 1; i < intPoints.Length - 1; ++i)
                {
                    intPoints[i] = (byte)PathPointType.Line;
                }

                var path = new GraphicsPath(conv, intPoints);
                this.RenderFillToBitmap(text, ((PatternPaint)text.Paint).Pattern, path, new System.Drawing.Drawing2D.Matrix());
            }
            else
            {
                this.AddPolyline(conv, false, text);
            }
        }
    }

    private void FlattenAndClip(ExportTarget target)
    {
        if (!Options.RenderVectors())
        {
            return;
        }

        // Flatten applies the matrix and replaces curves with line segments at flatness 0.025,
        // changing CurrentPath in place for every later reader.
        CurrentPath.Flatten(target.GetFlattenMatrix(), 0.025f);
        this.ClipFill(target);
    }

    private void FlattenAndFill(ExportTarget target)
    {
        if (!Options.RenderVectors())
        {
            return;
        }

        CurrentPath.Flatten(target.GetFlattenMatrix(), 0.025f);
        this.FillPath(target);
    }

    private void FlattenFillAndClip(ExportTarget target)
    {
        if (!Options.RenderVectors())
        {
            return;
        }

        CurrentPath.Flatten(target.GetFlattenMatrix(), 0.025f);
        // The fill is added before the stroke, so fill runs take smaller Order values than the
        // stroke runs over them.
        this.FillPath(target);
        this.ClipFill(target);
    }

    /// <summary>
    /// 添加路径
    /// </summary>
    /// <param name="text"></param>
    /// <param name="gpPath"></param>
    private void AddPolygons(ExportTarget text, GraphicsPath gpPath)
    {
        // Replaces text.Path with the intersection of the clip and gpPath. The clip is text.Path
        // when it has points, otherwise the annotations list.
        if (gpPath.PointCount == 0)
        {
            return;
        }

        var isNonZero = gpPath.FillMode == FillMode.Alternate ? FillRule.EvenOdd : FillRule.NonZero;
        ClipRegion.__n0eeeb508002f4ede77608d2d();
        if (text.Path.PointCount > 0)
        {
            this.AddOutlinePoints(text.Path, FlattenMode.Clip);
        }
        else
        {
            ClipRegion.aasb(annotations, FlattenMode.Clip);
        }

        // gpPath is flattened in place with the target's matrix before it is added as the subject.
        gpPath.Flatten(text.GetFlattenMatrix(), 0.025f);
        this.AddOutlinePoints(gpPath, FlattenMode.Subject);
        ClipRegion.aezp(ClipMode.Intersection, ClipPaths, isNonZero, FillRule.Positive);
        // The clip points were already copied into new ScaledPoint lists, so clearing text.Path
        // here is safe to do before refilling it with the result contours.
        text.Path.Reset();
        foreach (var contour in ClipPaths)
        {
            var conv = this.BuildContour(contour);
            text.Path.AddPolygon(conv);
        }
    }

    /// <summary>
    /// Produces a bitmap the size and resolution of srcImage in which only pixels inside the target
    /// path keep the source image; all other pixels are transparent. The caller owns the returned
    /// bitmap.
    /// </summary>
    private Image RenderImage(ImageCommand rpIPict, Image srcImage)
    {
        var target = rpIPict.GetTarget();
        var gpPath = (GraphicsPath)target.Path.Clone();
        var imageSize = rpIPict.GetImageSize();
        var m = new System.Drawing.Drawing2D.Matrix();
        // Removes the translation held in Transform[6] and Transform[7] before the linear part is
        // applied.
        m.Translate(-target.Transform[6], -target.Transform[7]);
        gpPath.Transform(m);
        var rpmr0c3 = target.Transform.TransformVector(new HomogeneousVector(1f, 0f, 1f));
        var rpmr1c3 = target.Transform.TransformVector(new HomogeneousVector(0f, 1f, 1f));
        // The second column is negated and the result is offset by the image height, so the path's
        // upward Y maps onto the image's downward rows.
        m = new System.Drawing.Drawing2D.Matrix(rpmr0c3[0], -rpmr1c3[0], rpmr0c3[1], -rpmr1c3[1],
            0, imageSize.Height);
        gpPath.Transform(m);
        m = new System.Drawing.Drawing2D.Matrix();
        // Scales from image-space units to source pixels.
        m.Scale(srcImage.Width / imageSize.Width,
            srcImage.Height / imageSize.Height);
        gpPath.Transform(m);

        var gpImageFitted = new Bitmap(srcImage.Width, srcImage.Height, PixelFormat.Format32bppArgb);
        gpImageFitted.SetResolution(srcImage.HorizontalResolution, srcImage.VerticalResolution);
        using (var gpImageGraphics = Graphics.FromImage(gpImageFitted))
        {
            gpImageGraphics.PageUnit = GraphicsUnit.Pixel;
            gpImageGraphics.CompositingQuality = CompositingQuality.HighQuality;
            // SourceCopy writes the source pixels, alpha included, only inside the clip; outside
            // the clip the transparent clear remains.
            gpImageGraphics.CompositingMode = CompositingMode.SourceCopy;
            gpImageGraphics.SmoothingMode = SmoothingMode.None;

            var rpImageAttr = new ImageAttributes();

            rpImageAttr.SetWrapMode(WrapMode.Tile);

            // clears the vicinity of any existing image data
            gpImageGraphics.Clear(Color.FromArgb(0, Color.Transparent));

            gpImageGraphics.Clip = new Region(gpPath);
            gpImageGraphics.DrawImage(srcImage,
                new Rectangle(0, 0, gpImageFitted.Width, gpImageFitted.Height),
                0, 0, srcImage.Width, srcImage.Height, GraphicsUnit.Pixel, rpImageAttr);
        }

        gpPath.Dispose();
        return gpImageFitted;
    }

    /// <summary>
    /// Colours match when R, G and B each differ by less than 4 and alpha is equal. Example:
    /// (100,100,100,255) matches (103,98,100,255) but not (104,100,100,255).
    /// </summary>
    private static bool ColorsMatch(Color a, Color b) => Math.Abs(a.R - b.R) < 4
                                                   && Math.Abs(a.G - b.G) < 4
                                                   && Math.Abs(a.B - b.B) < 4
                                                   && a.A == b.A;

    private void DrawElement(Graphics dc, LabelRun item)
    {
        // Cap codes: 1 is round, 2 is square and anything else is flat, and both ends share the
        // cap. Join codes: 1 is round, 2 is bevel and anything else is miter with the run's limit.
        if (item.IsStroke)
        {
            var pen = new Pen(item.Color, item.LineWidth);
            pen.DashStyle = DashStyle.Solid;
            switch (item.LineCap)
            {
                case 1:
                    pen.StartCap = LineCap.Round;
                    break;

                case 2:
                    pen.StartCap = LineCap.Square;
                    break;

                default:
                    pen.StartCap = LineCap.Flat;
                    break;
            }

            pen.EndCap = pen.StartCap;
            switch (item.LineJoin)
            {
                case 1:
                    pen.LineJoin = LineJoin.Round;
                    break;

                case 2:
                    pen.LineJoin = LineJoin.Bevel;
                    break;

                default:
                    pen.LineJoin = LineJoin.Miter;
                    pen.MiterLimit = item.MiterLimit;
                    break;
            }

            // DrawLines leaves the polyline open, so an outline is closed only if its last point
            // repeats its first.
            dc.DrawLines(pen, item.Points);
        }
        else
        {
            // 绘制内部
            var sb = new SolidBrush(item.Color);
            // FillPolygon closes the outline implicitly.
            dc.FillPolygon(sb, item.Points);
        }
    }

    private BitmapTile RenderToBitmap(BlockGroup files)
    {
        // Sizes the bitmap at 200 DPI with one extra point of margin. Example: a 72 x 36 group
        // gives 202 x 102 pixels, and a zero size returns null.
        var desWidth = (int)((files.Width + 1f) / 72f * 200f);
        var desHeight = (int)((files.Height + 1f) / 72f * 200f);
        if (desWidth == 0 || desHeight == 0)
        {
            return null;
        }

        var image = new Bitmap(desWidth, desHeight, PixelFormat.Format32bppArgb);
        image.SetResolution(200f, 200f);
        Graphics surface = Graphics.FromImage(image);
        surface.PageUnit = GraphicsUnit.Point;
        surface.CompositingQuality = CompositingQuality.HighSpeed;
        surface.CompositingMode = CompositingMode.SourceOver;
        // Maps x to x - files.X and y to files.Y - y, so files.Y is the top edge and Y flips into
        // image rows.
        surface.Transform = new System.Drawing.Drawing2D.Matrix(1f, 0f, 0f, -1f, -files.X, files.Y);

        // Items are sorted before drawing; each item must be a LabelRun for the foreach cast to
        // succeed.
        files.Sort();
        foreach (LabelRun path in files.Items)
        {
            this.DrawElement(surface, path);
        }

        // The tile takes the group's bounds and Order so it can stand in for the group.
        var newPageLevel = new BitmapTile(image);
        newPageLevel.SetBounds(files.GetBounds());
        newPageLevel.Order = files.Order;
        return newPageLevel;
    }

    private BitmapTile RenderScaled(BlockGroup files)
    {
        // The largest item Width, truncated, is used as the DPI. The group needs at least one
        // item, because Max throws on an empty sequence.
        var maxWidth = (int)files.Items.Max(s => s.Width);
        // Example: a group 144 wide with maxWidth 200 gives 144/72*200 = 400 pixels.
        var width = (int)(Math.Abs(files.Width) / 72f * maxWidth);
        var height = (int)(Math.Abs(files.Height) / 72f * maxWidth);
        if (width == 0 || height == 0)
        {
            return null;
        }

        var image = new Bitmap(width, height, PixelFormat.Format32bppArgb);
        image.SetResolution(maxWidth, maxWidth);
        using (var surface = Graphics.FromImage(image))
        {
            surface.PageUnit = GraphicsUnit.Pixel;
            surface.CompositingQuality = CompositingQuality.HighQuality;
            surface.CompositingMode = CompositingMode.SourceCopy;
            surface.SmoothingMode = SmoothingMode.None;
            var imageAttribute = new ImageAttributes();
            imageAttribute.SetWrapMode(WrapMode.Tile);

            files.Sort();

            foreach (BitmapTile isBitmapFill in files.Items)
            {
                // Each tile is placed relative to the group's left and top edges, with one point
                // added to its size. Example: at 200 DPI, a tile 36 right of files.X starts at
                // pixel 100.
                var rectangle = new Rectangle(
                    (int)((isBitmapFill.X - files.X) / 72f * maxWidth),
                    (int)((files.Y - isBitmapFill.Y) / 72f * maxWidth),
                    (int)(Math.Abs(isBitmapFill.Width + 1f) / 72f * maxWidth),
                    (int)(Math.Abs(isBitmapFill.Height + 1f) / 72f * maxWidth));
                surface.DrawImage(isBitmapFill.GetImage(), rectangle, 0, 0, isBitmapFill.GetImage().Width,
                    isBitmapFill.GetImage().Height, GraphicsUnit.Pixel, imageAttribute);
            }
        }

        var bitmapFill = new BitmapTile(image);
        bitmapFill.SetBounds(files.GetBounds());
        // The composite takes the smallest Order of its parts, so it sorts where its first part
        // would.
        bitmapFill.Order = files.Items.Min(s => s.Order);
        return bitmapFill;
    }
    #endregion

    /// <summary>
    /// Splits items into groups that are connected through IsNear at the given tolerance, and
    /// empties items as it does so. Example: if A is near B and B is near C, one group holds A, B
    /// and C even when A is not near C.
    /// </summary>
    protected BlockGroup CombineBounds(BlockGroup items, float tolerance)
    {
        var result = new BlockGroup();
        while (items.Count() > 0)
        {
            var group = new BlockGroup();
            result.Add(group);
            group.Add(items.GetItem(0));
            items.RemoveAt(0);
            // start..end marks the members added in the previous round, so each round tests only
            // the newest members against the remaining items.
            int start = 0;
            int end;
            do
            {
                end = group.Count();
                for (int k = start; k < end; k++)
                {
                    int i = 0;
                    var bounds = group.GetItem(k).GetBounds();
                    while (i < items.Count())
                    {
                        if (items.GetItem(i).IsNear(bounds, tolerance))
                        {
                            group.Add(items.GetItem(i));
                            items.RemoveAt(i);
                        }
                        else
                        {
                            i++;
                        }
                    }
                }

                // The loop ends when a round adds no members or no items remain.
                start = end;
            }
            while (start < group.Count() && items.Count() > 0);

            // Bounds are refreshed once, after the group is complete.
            group.UpdateBounds();
        }

        return result;
    }

    /// <summary>
    /// Works the same way as CombineBounds, but links items through LabelRun.IsSimilar instead of
    /// distance; every item must be a LabelRun.
    /// </summary>
    private BlockGroup CombineByStyle(BlockGroup items, float tolerance)
    {
        var result = new BlockGroup();
        while (items.Count() > 0)
        {
            var group = new BlockGroup();
            result.Add(group);
            group.Add(items.GetItem(0));
            items.RemoveAt(0);
            int start = 0;
            int end;
            do
            {
                end = group.Count();
                for (int k = start; k < end; k++)
                {
                    int i = 0;
                    var current = group.GetItem(k) as LabelRun;
                    while (i < items.Count())
                    {
                        var candidate = items.GetItem(i) as LabelRun;
                        // Each candidate is compared with one member at a time, so similarity can
                        // chain through intermediate members.
                        if (candidate.IsSimilar(current, tolerance))
                        {
                            group.Add(candidate);
                            items.RemoveAt(i);
                        }
                        else
                        {
                            i++;
                        }
                    }
                }

                start = end;
            }
            while (start < group.Count() && items.Count() > 0);

            group.UpdateBounds();
        }

        return result;
    }
}
