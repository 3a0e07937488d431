using System;

/// <summary>
/// An item laid out in a line (a FieldLayoutPass): a glyph, a tab or break mark, an inline object,
/// a form field, the paragraph mark or an anchored object. It carries the character format it is
/// drawn with and the font bound for it. Its bounds are relative to the line's baseline: the top is
/// minus its ascent.
/// </summary>
internal abstract class IListItem : ChainNode2
{
    private readonly ViewSettings settings;
    private readonly int position;
    private CharacterFormatting formatting;

    /// <summary>The font the item is measured and drawn with.</summary>
    public BindingHelper Metrics;

    protected IListItem(ContainerNodeBase container, ViewSettings settings, int position) : base(container)
    {
        this.settings = settings;
        this.position = position;
    }

    /// <summary>The position of the item in its line when it was laid out.</summary>
    public int GetPosition()
    {
        return position;
    }

    /// <summary>
    /// The character format in effect for the item (resolved through its styles).
    /// </summary>
    public CharacterFormatting GetFormatting()
    {
        if (formatting == null)
        {
            formatting = settings != null ? settings.Resolve(false, true) : new ViewSettings().Resolve(false, false);
        }
        return formatting;
    }

    /// <summary>
    /// The font the item is measured with (that of the character it shows).
    /// </summary>
    public BindingHelper GetMetrics()
    {
        if (Metrics == null)
        {
            Metrics = GetMetrics(GetCodePoint());
        }
        return Metrics;
    }

    /// <summary>
    /// The font of the item's format that draws the character: the East Asian font for ideographs,
    /// the complex-script font for right-to-left scripts, the high-ANSI font above Latin-1 and the
    /// ASCII font otherwise, each falling back to the system's fonts. Superscript and subscript
    /// text is set at two thirds of the size and raised or lowered (BaselineShift; the format's own
    /// raised or lowered position is GetOffset).
    /// </summary>
    public BindingHelper GetMetrics(int codePoint)
    {
        CharacterFormatting format = GetFormatting();
        FontMetrics font;
        string family;
        if (CodePointConverter.IsIdeographic(codePoint))
        {
            font = format.imt;
            family = format.ilx;
        }
        else if (codePoint >= 0x0590 && codePoint < 0x0900)
        {
            font = format.imu;
            family = format.ily;
        }
        else if (codePoint > 0xFF)
        {
            font = format.ims;
            family = format.ilw;
        }
        else
        {
            font = format.imr;
            family = format.ilv;
        }
        if (font == null)
        {
            font = BindingHelper.osi(family ?? format.ilv, format, true, true, DocumentModel.adoc());
        }
        if (font == null)
        {
            font = BindingHelper.osi(DefaultFamily, format, true, true, DocumentModel.adoc());
        }
        double size = format.imj.GetValueOrDefault(10d);
        double shift = 0d;
        if (format.imn.GetValueOrDefault())
        {
            shift += size / 3d;
            size = size * 2d / 3d;
        }
        else if (format.imo.GetValueOrDefault())
        {
            shift -= size / 6d;
            size = size * 2d / 3d;
        }
        return new BindingHelper(font, size, shift);
    }

    /// <summary>The family used where a format names no font the system has.</summary>
    private const string DefaultFamily = "Times New Roman";

    /// <summary>
    /// The character whose font measures the item (a space for items that show no character).
    /// </summary>
    protected virtual int GetCodePoint()
    {
        return ' ';
    }

    /// <summary>
    /// The bounds of what the item shows (without the space it keeps after itself).
    /// </summary>
    public virtual LayoutRect GetContentBounds()
    {
        return GetBounds();
    }

    /// <summary>
    /// The left edge for the next item: the right edge of the item before it in the line.
    /// </summary>
    protected double GetStart()
    {
        foreach (ChainNode2 node in GetPrecedingNodes(false))
        {
            IListItem item = node as IListItem;
            if (item != null && !item.IsModal)
            {
                return item.GetBounds().GetRight();
            }
        }
        return 0d;
    }

    /// <summary>
    /// The width the line has for its items.
    /// </summary>
    protected double GetAvailableWidth()
    {
        ContainerNodeBase line = GetContainer();
        return line != null ? line.GetBounds().Width : double.MaxValue;
    }

    /// <summary>An item that stands apart from the text flow (an anchored object).</summary>
    public virtual bool IsModal
    {
        get
        {
            return false;
        }
    }

    /// <summary>A mark that stretches to a stop (a tab).</summary>
    public virtual bool IsExpanded
    {
        get
        {
            return false;
        }
    }

    /// <summary>A mark that takes no width of its own (a break).</summary>
    public virtual bool IsCollapsed
    {
        get
        {
            return false;
        }
    }

    /// <summary>A space: a line may break after it and justification widens it.</summary>
    public virtual bool IsSpace()
    {
        return false;
    }

    /// <summary>A break opportunity that the end of a line drops (white space).</summary>
    public virtual bool IsBreakable()
    {
        return IsSpace();
    }

    /// <summary>Shows nothing.</summary>
    public virtual bool IsEmpty()
    {
        return GetBounds().Width == 0d;
    }

    /// <summary>A line, page or column break.</summary>
    public virtual bool IsBreakMark()
    {
        return false;
    }

    /// <summary>The mark that ends the paragraph.</summary>
    public virtual bool IsParagraphMark()
    {
        return false;
    }

    /// <summary>An item that text after it starts from anew (a tab): justification stops there.</summary>
    public virtual bool IsLineStart()
    {
        return false;
    }

    /// <summary>
    /// The item shows the reference mark of a footnote or endnote.
    /// </summary>
    public bool HasTarget()
    {
        TreeNode source = Source();
        return source != null && source.ajnl() is AttributeNode;
    }

    /// <summary>
    /// How far the format raises the item (lowers it where negative), in points.
    /// </summary>
    protected double GetOffset()
    {
        return GetFormatting().imi.GetValueOrDefault() / 2d;
    }

    /// <summary>
    /// The baseline of the line the item is in, from the line's top.
    /// </summary>
    protected double GetBaseline()
    {
        FieldLayoutPass line = GetContainer() as FieldLayoutPass;
        return line != null ? line.GetLineHeight() : -GetBounds().Top;
    }
}
