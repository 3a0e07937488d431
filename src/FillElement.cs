using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;

/// <summary>
/// A shading, as the sh operator or a shading pattern names it.
/// </summary>
internal abstract class PatternInfo
{
    /// <summary>
    /// The shading that a dictionary or stream describes, by its ShadingType. matrix maps the
    /// shading's space to device space.
    /// </summary>
    public static FillElement Create(ColorImage value, System.Drawing.Drawing2D.Matrix matrix)
    {
        Host shading = (Host)PageSource.Resolve(value);
        PdfNumber type = shading.GetNumber(ColorTables.ShadingType);
        switch (type == null ? 0 : type.IntValue())
        {
            case 2: return new LinearFillElement(shading, matrix);
            case 3: return new RadialFillElement(shading, matrix);
            default: return new FillElement(shading, matrix);
        }
    }
}

/// <summary>
/// A shading's colour space, function, domain and extension, its bounding box and background.
/// Only the axial and radial kinds are painted; the other kinds paint nothing.
/// </summary>
internal class FillElement : PatternInfo
{
    private readonly System.Drawing.Drawing2D.Matrix matrix;
    private readonly ColorSpace2 space;
    private readonly MappingBase function;
    private readonly float[] domain = { 0f, 1f };
    protected readonly bool[] extend = { false, false };

    /// <summary>The bounding box, in the shading's space; Empty where there is none.</summary>
    public RectangleF klx = RectangleF.Empty;

    /// <summary>The background colour; Empty where there is none.</summary>
    public Color klw = Color.Empty;

    public FillElement(Host shading, System.Drawing.Drawing2D.Matrix matrix)
    {
        this.matrix = matrix;
        space = ColorSpace2.zuf(shading.aihm(ColorTables.fnu));
        ColorImage functionEntry = shading.aihm(ColorTables.Function);
        function = functionEntry == null ? null : MappingBase.Create(functionEntry);
        ArrayObject domainArray = shading.GetArray(ColorTables.Domain);
        if (domainArray != null && domainArray.Count() >= 2) domain = domainArray.ToFloats();
        ArrayObject extendArray = shading.GetArray(ColorTables.Extend);
        if (extendArray != null && extendArray.Count() >= 2)
        {
            extend[0] = extendArray[0] is BooleanObject && ((BooleanObject)extendArray[0]).jbx();
            extend[1] = extendArray[1] is BooleanObject && ((BooleanObject)extendArray[1]).jbx();
        }
        ArrayObject box = shading.GetArray(ColorTables.BBox);
        if (box != null && box.Count() >= 4)
        {
            float[] v = box.ToFloats();
            klx = RectangleF.FromLTRB(Math.Min(v[0], v[2]), Math.Min(v[1], v[3]), Math.Max(v[0], v[2]), Math.Max(v[1], v[3]));
        }
        ArrayObject background = shading.GetArray(ColorTables.Background);
        if (background != null && background.Count() == space.zuf())
        {
            klw = space.__n74b89686aa75220d497e28b3(background.ToFloats());
        }
    }

    /// <summary>The matrix from the shading's space to device space.</summary>
    public System.Drawing.Drawing2D.Matrix hfv()
    {
        return matrix.Clone();
    }

    /// <summary>The colour at t, from 0 at the start of the domain to 1 at its end.</summary>
    protected Color ColorAt(float t)
    {
        float x = domain[0] + t * (domain[1] - domain[0]);
        float[] components = function == null ? new float[] { x } : function.Evaluate(new[] { x });
        return space.__n74b89686aa75220d497e28b3(components);
    }

    /// <summary>
    /// Stops for a blend that runs from 0 to 1: each (position, colour) in order.
    /// </summary>
    protected static ColorBlend ToBlend(List<KeyValuePair<float, Color>> stops)
    {
        ColorBlend blend = new ColorBlend(stops.Count);
        for (int i = 0; i < stops.Count; i++)
        {
            blend.Positions[i] = stops[i].Key;
            blend.Colors[i] = stops[i].Value;
        }
        return blend;
    }
}

/// <summary>
/// An axial shading (type 2): colours along the axis from (x0, y0) to (x1, y1).
/// </summary>
internal sealed class LinearFillElement : FillElement
{
    /// <summary>The axis: x0, y0, x1, y1.</summary>
    public float[] obv;

    public LinearFillElement(Host shading, System.Drawing.Drawing2D.Matrix matrix) : base(shading, matrix)
    {
        obv = shading.GetArray(ColorTables.Coords).ToFloats();
    }

    /// <summary>
    /// The blend for a brush whose line runs past the axis by before and after axis lengths:
    /// steps colours along the axis, and past its ends the end colours where the shading extends,
    /// else nothing.
    /// </summary>
    public ColorBlend obz(int steps, float before, float after)
    {
        float total = 1f + before + after;
        float start = before / total;
        float end = (before + 1f) / total;
        float gap = Math.Min(1e-5f, Math.Min(start, 1f - end) / 2f);
        List<KeyValuePair<float, Color>> stops = new List<KeyValuePair<float, Color>>();
        Color first = extend[0] ? ColorAt(0f) : Color.Transparent;
        Color last = extend[1] ? ColorAt(1f) : Color.Transparent;
        if (start > 0f)
        {
            stops.Add(new KeyValuePair<float, Color>(0f, first));
            stops.Add(new KeyValuePair<float, Color>(start - gap, first));
        }
        for (int i = 0; i <= steps; i++)
        {
            stops.Add(new KeyValuePair<float, Color>(start + (end - start) * i / steps, ColorAt((float)i / steps)));
        }
        if (end < 1f)
        {
            stops.Add(new KeyValuePair<float, Color>(end + gap, last));
            stops.Add(new KeyValuePair<float, Color>(1f, last));
        }
        return ToBlend(stops);
    }
}

/// <summary>
/// A radial shading (type 3): colours between the circle (x0, y0, r0) and the circle
/// (x1, y1, r1).
/// </summary>
internal sealed class RadialFillElement : FillElement
{
    /// <summary>The circles: x0, y0, r0, x1, y1, r1.</summary>
    public float[] sjb;

    public RadialFillElement(Host shading, System.Drawing.Drawing2D.Matrix matrix) : base(shading, matrix)
    {
        sjb = shading.GetArray(ColorTables.Coords).ToFloats();
    }

    /// <summary>
    /// The blend for a path gradient over the larger circle, from its edge (position 0) to its
    /// centre (1): steps colours from the larger circle in to the smaller one, which lies inner
    /// radii (of the distance between the circles) from the centre; inside the smaller circle
    /// its colour where the shading extends, else nothing. outer is the colour beyond the
    /// larger circle where the shading extends, else Empty.
    /// </summary>
    public ColorBlend sjf(int steps, float inner, out Color outer)
    {
        if (float.IsNaN(inner) || float.IsInfinity(inner) || inner < 0f) inner = 0f;
        List<KeyValuePair<float, Color>> stops = new List<KeyValuePair<float, Color>>();
        for (int i = steps; i >= 0; i--)
        {
            float t = (float)i / steps;
            stops.Add(new KeyValuePair<float, Color>(1f - (inner + t) / (inner + 1f), ColorAt(t)));
        }
        float last = stops[stops.Count - 1].Key;
        if (last < 1f)
        {
            Color center = extend[0] ? ColorAt(0f) : Color.Transparent;
            stops.Add(new KeyValuePair<float, Color>(last + Math.Min(1e-5f, (1f - last) / 2f), center));
            stops.Add(new KeyValuePair<float, Color>(1f, center));
        }
        outer = extend[1] ? ColorAt(1f) : Color.Empty;
        return ToBlend(stops);
    }
}

/// <summary>
/// A fill by a pattern. A shading pattern holds its shading; a tiling pattern holds none.
/// </summary>
internal sealed class PatternPaint
{
    public FillElement Pattern;

    public PatternPaint(FillElement pattern)
    {
        Pattern = pattern;
    }
}
