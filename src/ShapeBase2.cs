/// <summary>
/// A shape or a picture among the inlines of a paragraph (or in a group shape): how it is placed
/// (its anchor), its fill, its rotation and a character format for its mark.
/// </summary>
internal abstract partial class ShapeBase2 : ContainerNode2, Shape
{
    private Anchor layout;
    private BrushInfo fill;
    private double rotation;
    private ViewSettings format;

    protected ShapeBase2(DocumentModel document, Anchor layout)
        : base(document)
    {
        if (layout == null)
            throw new System.ArgumentNullException();
        this.layout = layout;
        fill = new BrushInfo(this);
        fill.hje(Color2.White);
        lta(new ViewSettings());
    }

    /// <summary>
    /// How the shape is placed.
    /// </summary>
    public Anchor GetLayout()
    {
        return layout;
    }

    public void lta(Anchor value)
    {
        if (value == null)
            throw new System.ArgumentNullException();
        layout = value;
    }

    /// <summary>
    /// The fill of the shape.
    /// </summary>
    public BrushInfo aigk()
    {
        return fill;
    }

    void Shape.__n7680a2256923b6065e7e33d1(BrushInfo value)
    {
        fill = value;
    }

    internal void lta(BrushInfo value)
    {
        fill = value.__n0d6518fb510ff3b012c20d58(this);
    }

    /// <summary>
    /// The rotation of the shape in degrees, clockwise.
    /// </summary>
    public double aigi()
    {
        return rotation;
    }

    public void lta(double value)
    {
        rotation = value;
    }

    public override ViewSettings GetFormatting()
    {
        return format;
    }

    public void lta(ViewSettings value)
    {
        if (value == null)
            throw new System.ArgumentNullException();
        if (ReferenceEquals(value, format))
            return;
        if (format != null)
            format.tui((IQueryExecutor)null);
        value.tui(this);
        format = value;
    }

    /// <summary>
    /// Takes the settings of another shape of the same document (its anchor is the copy's own).
    /// </summary>
    protected virtual void CopyFrom(ShapeBase2 source)
    {
        rotation = source.rotation;
        lta(source.fill);
        lta(source.format.alcc());
        SetNote(source.GetNote());
    }

    /// <summary>
    /// Takes the settings of a shape of another document, its formats mapped by the context.
    /// </summary>
    protected virtual void CopyFromShifted(ShapeBase2 source, CloneContext context)
    {
        rotation = source.rotation;
        lta(source.fill);
        lta((ViewSettings)source.format.__n369c87a471c32213af35e42d(context));
        SetNote(source.GetNote());
    }

    /// <summary>
    /// A floating shape is placed apart from the text (AnchoredPopup); an inline one is laid out
    /// like a character.
    /// </summary>
    internal override ChainNode2 CreateView(ContainerNodeBase container, ArrangeContext context)
    {
        if (GetLayout() is ImageLayout)
        {
            return new AnchoredPopup(container, this, context);
        }
        return new InlineObjectNode(container, this, context);
    }
}
