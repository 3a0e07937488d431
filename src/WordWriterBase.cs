using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.Globalization;
using System.IO;
using System.Linq;

/// <summary>
/// What the Word writers (DocxWriter and RtfDocumentWriter) share: where floating shapes stand,
/// which shapes are text boxes and which are written as pictures, the grid of a table, and the
/// units of both formats.
/// </summary>
internal abstract class WordWriterBase
{
    /// <summary>Drawn shapes are written as pictures rendered at this resolution.</summary>
    private const int DrawingResolution = 200;

    /// <summary>
    /// Gives write a floating shape with its place (x and y in points from what its layout
    /// measures from) and size; of a group that holds text or pictures, each of its shapes at its
    /// place in the group.
    /// </summary>
    protected static void SplitGroup(ShapeBase2 shape, double x, double y, Size2 size, Action<ShapeBase2, double, double, Size2> write)
    {
        ShapeGroup group = shape as ShapeGroup;
        if (group == null || !HoldsTextOrPicture(group))
        {
            write(shape, x, y, size);
            return;
        }
        double scaleX = group.GetChildSize().Width > 0d ? size.Width / group.GetChildSize().Width : 1d;
        double scaleY = group.GetChildSize().Height > 0d ? size.Height / group.GetChildSize().Height : 1d;
        foreach (ShapeBase2 child in group.GetShapes())
        {
            DocumentContext place = child.GetLayout() as DocumentContext;
            Point3 at = place != null ? place.kuc() : new Point3(0d, 0d);
            Size2 childSize = child.GetLayout().GetSize();
            SplitGroup(child, x + at.GetX() * scaleX, y + at.GetY() * scaleY, new Size2(childSize.Width * scaleX, childSize.Height * scaleY), write);
        }
    }

    private static bool HoldsTextOrPicture(ShapeBase2 shape)
    {
        if (shape is ShapeGroup)
            return ((ShapeGroup)shape).GetShapes().Cast<ShapeBase2>().Any(HoldsTextOrPicture);
        return shape is PictureShape || TextOf(shape) != null;
    }

    /// <summary>The paragraphs of a text box (a shape other than a picture that holds text); else null.</summary>
    protected static GroupList TextOf(ShapeBase2 shape)
    {
        Shape2 box = shape as Shape2;
        return box != null && !(shape is PictureShape) && box.GetGeometry().alkf().Count > 0 ? box.GetGeometry().alkf() : null;
    }

    /// <summary>
    /// The bytes of a shape written as a picture: a picture's own, or a drawn shape rendered as a
    /// PNG picture; size and rotation are then the rendering's, which is turned already and
    /// measured with its outline.
    /// </summary>
    protected static byte[] PictureOf(ShapeBase2 shape, ref Size2 size, ref double rotation)
    {
        if (shape is PictureShape)
            return ((PictureShape)shape).GetImageData().GetData();
        using (Bitmap bitmap = new Catalog().RenderDocumentToBitmap(shape, DrawingResolution, Color2.Empty))
        using (MemoryStream png = new MemoryStream())
        {
            bitmap.Save(png, ImageFormat.Png);
            rotation = 0d;
            size = new Size2(bitmap.Width * 72d / DrawingResolution, bitmap.Height * 72d / DrawingResolution);
            return png.ToArray();
        }
    }

    /// <summary>
    /// The widths of the table's grid columns: the table's own grid where it fits the rows, else
    /// the widths of the cells that span one column, and what the spanning cells leave to the
    /// columns no single cell gives.
    /// </summary>
    protected static double[] GridOf(TableElement2 table)
    {
        int count = 0;
        foreach (CellElement row in table.altn())
            count = Math.Max(count, row.aivz().ajqd() + row.aivz().ajqg() + row.oir().Cast<Cell5>().Sum(cell => Math.Max(1, cell.ColumnSpan)));
        if (table.adyp().Count == count)
            return table.adyp().Select(column => column.swc()).ToArray();
        double[] widths = new double[count];
        for (int pass = 0; pass < 2; pass++)
        {
            foreach (CellElement row in table.altn())
            {
                int column = row.aivz().ajqd();
                foreach (Cell5 cell in row.oir())
                {
                    int span = Math.Max(1, cell.ColumnSpan);
                    CellSize width = cell.GetFill().GetWidth();
                    if (width.GetUnit() == DimensionUnit.Point)
                    {
                        if (pass == 0 && span == 1 && widths[column] == 0d)
                            widths[column] = width.GetValue();
                        int unknown = widths.Skip(column).Take(span).Count(w => w == 0d);
                        if (pass == 1 && unknown > 0)
                        {
                            double share = Math.Max(0d, width.GetValue() - widths.Skip(column).Take(span).Sum()) / unknown;
                            for (int c = column; c < column + span; c++)
                                widths[c] = widths[c] == 0d ? share : widths[c];
                        }
                    }
                    column += span;
                }
            }
        }
        return widths;
    }

    /// <summary>Whether the colour is one to write: set, and not automatic.</summary>
    protected static bool Visible(Color2? color)
    {
        return color.HasValue && !color.Value.IsEmpty() && !color.Value.IsAuto();
    }

    /// <summary>Points in twips (a twentieth of a point), whole.</summary>
    protected static string Twips(double points)
    {
        return Math.Round(UnitConverter.FromPoints(points, UnitKind.Twip)).ToString(CultureInfo.InvariantCulture);
    }

    /// <summary>Points in English metric units (12700 a point), whole.</summary>
    protected static string Emu(double points)
    {
        return Math.Round(UnitConverter.FromPoints(points, UnitKind.Emu)).ToString(CultureInfo.InvariantCulture);
    }
}
