using System;

/// <summary>
/// The values of a cell format (BorderFormat); null where the format does not set them.
/// </summary>
internal sealed class CellValues : StateNode
{
    internal Color2? Shading;
    internal Padding? Padding;
    /// <summary>Preferred width.</summary>
    internal CellSize? Width;
    /// <summary>Where the content sits between the cell's top and bottom.</summary>
    internal TableCellVerticalAlignment? VerticalAlignment;
    /// <summary>How the content's text runs.</summary>
    internal CellTextDirection? TextDirection;

    internal CellValues Copy()
    {
        return (CellValues)CopyState();
    }
}

/// <summary>
/// The format of a table cell: its borders, shading, inner margins and width. A value not set
/// here comes from the table's style (its conditional formats for the cell's place).
/// </summary>
internal sealed class BorderFormat : FormatBase
{
    private CellValues values = new CellValues();
    private BorderCollection borders;

    public BorderFormat()
    {
        SetBorders(new BorderCollection(ElementKind3.All));
    }

    private void SetBorders(BorderCollection value)
    {
        borders = value;
        borders.tqs = this;
    }

    /// <summary>
    /// The borders set on the cell itself.
    /// </summary>
    public BorderCollection GetBorders()
    {
        return borders;
    }

    private T Get<T>(Func<CellValues, T?> field, T fallback) where T : struct
    {
        PropertyResolver<T?> resolver = (FormatBase format, out T? value, object[] args) =>
        {
            value = field(((BorderFormat)format).values);
            return value.HasValue;
        };
        return tui(resolver, Array.Empty<object>()).GetValueOrDefault(fallback);
    }

    private void Change(Action<CellValues> change)
    {
        if (values.aevf() == null)
        {
            change(values);
        }
        else
        {
            StateNode previous = values;
            values = values.Copy();
            change(values);
            values = (CellValues)previous.aevf().nat(values);
            values.alzk();
            previous.aevg();
        }
    }

    /// <summary>
    /// The border of one side in effect: set on the cell, else by the table's style; none where no
    /// one sets it.
    /// </summary>
    public Alignment4 GetBorder(SautinSoft.Document.SingleBorderType side)
    {
        PropertyResolver<Alignment4?> resolver = (FormatBase format, out Alignment4? value, object[] args) =>
        {
            value = ((BorderFormat)format).borders.GetBorder(side);
            return value.HasValue;
        };
        return tui(resolver, new object[] { side }).GetValueOrDefault(Alignment4.Empty);
    }

    public Color2 GetShading() { return Get(v => v.Shading, Color2.Empty); }
    public void SetShading(Color2 value) { Change(v => v.Shading = value); }

    public Padding GetPadding() { return Get(v => v.Padding, new Padding(null)); }
    public void SetPadding(Padding value) { Change(v => v.Padding = value); }

    public TableCellVerticalAlignment GetVerticalAlignment() { return Get(v => v.VerticalAlignment, TableCellVerticalAlignment.Top); }
    public void SetVerticalAlignment(TableCellVerticalAlignment value) { Change(v => v.VerticalAlignment = value); }

    public CellSize GetWidth() { return Get(v => v.Width, new CellSize(0d, DimensionUnit.Auto)); }
    public void SetWidth(CellSize value) { Change(v => v.Width = value); }

    public CellTextDirection GetTextDirection() { return Get(v => v.TextDirection, CellTextDirection.Horizontal); }
    public void SetTextDirection(CellTextDirection value) { Change(v => v.TextDirection = value); }

    /// <summary>
    /// The values in effect, all set: the margins (a side the cell leaves unset comes from the
    /// table's default cell margins, else 5.4 points left and right), width, vertical alignment,
    /// text direction and shading.
    /// </summary>
    internal CellValues ocw(bool useTableDefaults)
    {
        Padding padding = GetPadding();
        if (useTableDefaults && padding.ajub())
        {
            Cell5 cell = tui() as Cell5;
            TableElement2 table = cell != null ? cell.GetProvider() : null;
            if (table != null)
            {
                Padding defaults = table.GetFormat().GetStateForThread(false).hqg.GetValueOrDefault(new Padding(null));
                padding.udj(defaults);
            }
            padding.udj(new Padding(5.4d, 0d, 5.4d, 0d));
        }
        CellValues result = new CellValues();
        result.Padding = padding;
        result.Width = GetWidth();
        result.VerticalAlignment = GetVerticalAlignment();
        result.TextDirection = GetTextDirection();
        result.Shading = GetShading();
        return result;
    }

    /// <summary>
    /// The borders in effect: left, top, right, bottom, inside horizontal, inside vertical and the
    /// two diagonals.
    /// </summary>
    internal Alignment4[] aive(bool resolve)
    {
        Alignment4[] result = new Alignment4[8];
        for (int i = 0; i < result.Length; i++)
        {
            result[i] = resolve ? GetBorder((SautinSoft.Document.SingleBorderType)i) : borders.GetBorder((SautinSoft.Document.SingleBorderType)i).GetValueOrDefault(Alignment4.Empty);
        }
        return result;
    }

    /// <summary>
    /// A copy with the same values and borders, in no document.
    /// </summary>
    public BorderFormat aivd()
    {
        BorderFormat copy = new BorderFormat();
        copy.values = values.Copy();
        copy.SetBorders(borders.ajri());
        return copy;
    }

    internal override FormatBase __n369c87a471c32213af35e42d(CloneContext context)
    {
        return aivd();
    }

    public override void __n369c87a471c32213af35e42d()
    {
        base.__n369c87a471c32213af35e42d();
        borders.ajrh();
        values.aevg();
        values = new CellValues();
        __nc589e28db2bff07aaaeabc74();
    }

    internal override void __nc589e28db2bff07aaaeabc74()
    {
        if (ajro() != null)
        {
            StateNode previous = values;
            StatePool pool = values.aevf() ?? ajro().alqv().jxk();
            values = (CellValues)pool.nat(values);
            values.alzk();
            if (previous.aevf() != null)
                previous.aevg();
        }
        else
        {
            values.aevg();
            values = values.Copy();
        }
    }

    public override bool Equals(object obj)
    {
        BorderFormat other = obj as BorderFormat;
        if (other == null)
            return false;
        if (ReferenceEquals(this, other))
            return true;
        if (!other.values.Equals(values))
            return false;
        foreach (SautinSoft.Document.SingleBorderType side in borders.GetBorderTypes())
        {
            if (!Equals(borders.GetBorder(side), other.borders.GetBorder(side)))
                return false;
        }
        return true;
    }

    public override int GetHashCode()
    {
        return values.GetHashCode();
    }

    ~BorderFormat()
    {
        if (values != null)
            values.aevg();
    }
}
