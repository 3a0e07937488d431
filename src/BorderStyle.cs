/// <summary>
/// Keeps the settings of a line style (fill, stroke, join, width, dash, two caps, a start arrow and
/// two offsets) as plain get/set pairs, together with a BrushInfo that is created with a reference
/// back to this object. The constructors give every field a default, and Clone builds a default
/// instance and then overwrites each setting, so the two must be kept in step.
/// </summary>
internal sealed class BorderStyle : Shape
{
    private BrushInfo brush;
    private ArrowStyle fill;
    private Pen2 stroke;
    private LineJoin2 join;
    private double width;
    private DashStyle2 dash;
    private Scale startCap;
    private Scale endCap;
    private DashStyle2 startArrow;
    private Scale startOffset;
    private Scale endOffset;

    internal BorderStyle(Color2 color)
    {
        // The brush is built first because the next line reaches it through GetOwner to apply the
        // color.
        brush = new BrushInfo(this);
        GetOwner().hje(color);
        SetFill(ArrowStyle.None);
        SetStroke(Pen2.Solid);
        SetJoin(LineJoin2.Round);
        Width = 0.5;
        SetDash(DashStyle2.Solid);
        SetStartCap(Scale.Medium);
        SetEndCap(Scale.Medium);
        SetStartArrow(DashStyle2.Solid);
        SetStartOffset(Scale.Medium);
        SetEndOffset(Scale.Medium);
    }

    /// <summary>
    /// Defaults the color to Color2.Black; all other settings come from the main constructor.
    /// </summary>
    internal BorderStyle() : this(Color2.Black)
    {
    }

    public BrushInfo GetOwner()
    {
        return brush;
    }

    /// <summary>
    /// Explicit Shape implementation that replaces the brush after construction, bypassing the
    /// constructor's BrushInfo.
    /// </summary>
    void Shape.__n7680a2256923b6065e7e33d1(BrushInfo value)
    {
        brush = value;
    }

    public ArrowStyle GetFill()
    {
        return fill;
    }

    public void SetFill(ArrowStyle value)
    {
        fill = value;
    }

    public Pen2 GetStroke()
    {
        return stroke;
    }

    public void SetStroke(Pen2 value)
    {
        stroke = value;
    }

    public LineJoin2 GetJoin()
    {
        return join;
    }

    public void SetJoin(LineJoin2 value)
    {
        join = value;
    }

    public double Width
    {
        get { return width; }
        set { width = value; }
    }

    public DashStyle2 GetDash()
    {
        return dash;
    }

    public void SetDash(DashStyle2 value)
    {
        dash = value;
    }

    public Scale GetStartCap()
    {
        return startCap;
    }

    public void SetStartCap(Scale value)
    {
        startCap = value;
    }

    public Scale GetEndCap()
    {
        return endCap;
    }

    public void SetEndCap(Scale value)
    {
        endCap = value;
    }

    public DashStyle2 GetStartArrow()
    {
        return startArrow;
    }

    public void SetStartArrow(DashStyle2 value)
    {
        startArrow = value;
    }

    public Scale GetStartOffset()
    {
        return startOffset;
    }

    public void SetStartOffset(Scale value)
    {
        startOffset = value;
    }

    public Scale GetEndOffset()
    {
        return endOffset;
    }

    public void SetEndOffset(Scale value)
    {
        endOffset = value;
    }

    internal BorderStyle Clone()
    {
        BorderStyle copy = new BorderStyle();
        // Replaces the brush the default constructor gave the copy with the result of calling this
        // instance's brush with the copy.
        copy.brush = GetOwner().__n0d6518fb510ff3b012c20d58(copy);
        // Every field other than the brush is copied one at a time; a field added to the class
        // needs a line here too, or clones keep the constructor default for it.
        copy.SetFill(GetFill());
        copy.SetStroke(GetStroke());
        copy.SetJoin(GetJoin());
        copy.Width = Width;
        copy.SetDash(GetDash());
        copy.SetStartCap(GetStartCap());
        copy.SetEndCap(GetEndCap());
        copy.SetStartArrow(GetStartArrow());
        copy.SetStartOffset(GetStartOffset());
        copy.SetEndOffset(GetEndOffset());
        return copy;
    }
}
