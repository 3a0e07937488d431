/// <summary>
/// Drawing of the custom paths (for the PDF and picture writers).
/// </summary>
internal sealed partial class GeometryCollection
{
    /// <summary>
    /// Each path takes the first route that applies: bare geometry when outlineOnly is set, a unit
    /// square when both fill and outline owner are none, a direct emit when no arrowheads apply,
    /// and otherwise arrowheads plus a trimmed path.
    /// </summary>
    internal override void Render(Canvas canvas, Matrix2D transform, bool outlineOnly) {
        foreach (PathSegmentList path in paths) {
            if (outlineOnly) {
                canvas.Emit(path, transform);
                continue;
            }
            // When kol's outline owner and kol.aigk() are both none, a square from (0,0) to (1,1)
            // is emitted in place of the path.
            if (kol.GetOutline().GetOwner().IsNone() && kol.aigk().IsNone()) {
                Point3[] square = new Point3[]{new Point3(0d, 0d), new Point3(0d, 1d), new Point3(1d, 1d), new Point3(1d, 0d)};
                canvas.Emit(square, kol.GetOutline(), kol.aigk(), transform);
                continue;
            }
            BrushInfo fill = kol.aigk();
            // The path's line-cap value picks the fill. None drops it. For a GradientFill, any
            // value but Normal makes a new GradientFill in a shaded colour, e.g. Darken uses 0.5
            // and LightenLess uses 1.25, and kol's own fill is left unchanged.
            if (path.GetLineCap() == ElementKind.None) {
                fill = null;
            } else if (fill is GradientFill && path.GetLineCap() != ElementKind.Normal) {
                Color2 baseColor = ((GradientFill)fill).GetColor();
                GradientFill shaded = new GradientFill(kol);
                fill = shaded;
                switch (path.GetLineCap()) {
                case ElementKind.Darken:
                    shaded.SetColor(MathUtil.Shade(baseColor, 0.5));
                    break;
                case ElementKind.DarkenLess:
                    shaded.SetColor(MathUtil.Shade(baseColor, 0.75));
                    break;
                case ElementKind.Lighten:
                    shaded.SetColor(MathUtil.Shade(baseColor, 1.5));
                    break;
                case ElementKind.LightenLess:
                    shaded.SetColor(MathUtil.Shade(baseColor, 1.25));
                    break;
                }
            }
            // Arrowheads apply only to auto-close paths whose outline has a nonzero dash or
            // start-arrow value. Otherwise the outline is passed only for auto-close paths.
            bool hasArrows = path.GetAutoClose() && (kol.GetOutline().GetDash() != 0 || kol.GetOutline().GetStartArrow() != 0);
            if (!hasArrows) {
                canvas.Emit(path, path.GetAutoClose() ? kol.GetOutline() : null, fill, transform);
                continue;
            }
            Size2 size = path.GetContext();
            Matrix2D unitTransform = transform;
            double scaleX = 1d / (size.Width <= 0d ? 1d : size.Width);
            double scaleY = 1d / (size.Height <= 0d ? 1d : size.Height);
            unitTransform.Scale(scaleX, scaleY);
            // Points are flattened and mapped into output coordinates here, which is why the final
            // emit uses an identity matrix.
            Point3[] points = transform.TransformAll(ImageScaler.Flatten(path));
            if (points.Length == 0) {
                return;
            }
            double startInset = 0d;
            double endInset = 0d;
            // A nonzero GetDash adds the arrowhead at the start, and a nonzero GetStartArrow adds
            // the one at the end. Each CreateArrowHead call returns an inset through its out
            // parameter.
            if (kol.GetOutline().GetDash() != 0) {
                PathSegmentList startArrow = ImageScaler.CreateArrowHead(true, kol.GetOutline(), out startInset);
                Matrix2D startTransform = ImageScaler.GetStartArrowTransform(points, startInset);
                Matrix2D scaledStart = startTransform;
                Size2 startSize = startArrow.GetContext();
                scaledStart.Scale(startSize.Width, startSize.Height);
                canvas.Emit(startArrow, (BorderStyle)null, kol.GetOutline().GetOwner(), startTransform);
            }
            if (kol.GetOutline().GetStartArrow() != 0) {
                PathSegmentList endArrow = ImageScaler.CreateArrowHead(false, kol.GetOutline(), out endInset);
                Matrix2D endTransform = ImageScaler.GetEndArrowTransform(points, endInset);
                Matrix2D scaledEnd = endTransform;
                Size2 endSize = endArrow.GetContext();
                scaledEnd.Scale(endSize.Width, endSize.Height);
                canvas.Emit(endArrow, (BorderStyle)null, kol.GetOutline().GetOwner(), endTransform);
            }
            // Each end is cut back by its inset; a zero inset leaves that end as it is.
            if (startInset != 0d) {
                points = ImageScaler.TrimStart(points, startInset);
            }
            if (endInset != 0d) {
                points = ImageScaler.TrimEnd(points, endInset);
            }
            if (points.Length == 0) {
                return;
            }
            // The new path is closed only if the original ended with a CloseSegment. It gets a 1×1
            // size, auto-close and the original's line cap.
            bool closed = System.Linq.Enumerable.LastOrDefault<Child>(path) is CloseSegment;
            PathSegmentList trimmed = new PathSegmentList(new Size2(1d, 1d), points, closed);
            trimmed.SetAutoClose(true);
            trimmed.SetLineCap(path.GetLineCap());
            canvas.Emit(trimmed, kol.GetOutline(), fill, new Matrix2D());
        }
    }
}
