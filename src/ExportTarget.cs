using System;
using System.Drawing;
using System.Drawing.Drawing2D;

/// <summary>
/// The graphics state of a page's content: the transform, the clip, the colours, the line and
/// text parameters. LayerPainter keeps it and hands it on with every item.
/// </summary>
internal sealed class ExportTarget
{
    /// <summary>The current transformation matrix, from user space to device space.</summary>
    public AffineMatrix Transform = new AffineMatrix();

    /// <summary>The clip as a GDI+ region, in device space.</summary>
    public Region aerx = new Region();

    /// <summary>The clip as flattened polygons in device space; empty until a clip is set.</summary>
    public GraphicsPath Path = new GraphicsPath();

    public ColorSpace2 FillSpace = ColorSpace2.zuf(ColorTables.DeviceGray);
    public ColorSpace2 StrokeSpace = ColorSpace2.zuf(ColorTables.DeviceGray);
    public Color FillColor = Color.Black;
    public Color StrokeColor = Color.Black;
    public float FillAlpha = 1f;
    public float StrokeAlpha = 1f;

    /// <summary>The fill's paint where it is not a plain colour: a PatternPaint.</summary>
    public object Paint;

    public float LineWidth = 1f;
    public int LineCap;
    public int LineJoin;
    public float MiterLimit = 10f;
    public float[] DashArray;
    public float DashOffset;

    public FontBase Font;
    public float FontSize;
    public float CharSpacing;
    public float WordSpacing;
    public float HorizontalScaling = 100f;
    public float Leading;
    public int RenderMode;
    public float Rise;

    /// <summary>Half the line width: the size given to a rectangle side of zero.</summary>
    public float DefaultSize
    {
        get { return LineWidth / 2f; }
    }

    public Color GetFillColor()
    {
        return Color.FromArgb((int)Math.Round(Math.Max(0f, Math.Min(1f, FillAlpha)) * FillColor.A), FillColor);
    }

    public Color GetStrokeColor()
    {
        return Color.FromArgb((int)Math.Round(Math.Max(0f, Math.Min(1f, StrokeAlpha)) * StrokeColor.A), StrokeColor);
    }

    /// <summary>True when the fill is a pattern, which is drawn as an image.</summary>
    public bool alyy()
    {
        return Paint is PatternPaint;
    }

    /// <summary>The transform as a GDI+ matrix.</summary>
    public System.Drawing.Drawing2D.Matrix GetFlattenMatrix()
    {
        return Transform.ToMatrix();
    }

    /// <summary>The line width in device space.</summary>
    public float GetScaledLineWidth()
    {
        return LineWidth * (float)Math.Sqrt(Math.Abs(Transform[0] * Transform[4] - Transform[1] * Transform[3]));
    }

    public ExportTarget Clone()
    {
        ExportTarget copy = (ExportTarget)MemberwiseClone();
        copy.aerx = aerx.Clone();
        copy.Path = (GraphicsPath)Path.Clone();
        copy.DashArray = DashArray == null ? null : (float[])DashArray.Clone();
        return copy;
    }
}
