using System;

/// <summary>
/// The values of a row format (ListFormat); null where the format does not set them.
/// </summary>
internal sealed class RowValues : StateNode
{
    internal int? GridBefore;
    internal int? GridAfter;
    internal bool? RepeatHeader;
    internal bool? AllowBreak;
    /// <summary>Height of the row in points (0: as the content needs).</summary>
    internal double? Height;

    internal RowValues Copy()
    {
        return (RowValues)CopyState();
    }
}

/// <summary>
/// The format of a table row: grid columns skipped before and after its cells, whether it repeats
/// as a header row on each page, whether it may break across pages, its height. A value not set
/// here comes from the table's style.
/// </summary>
internal sealed class ListFormat : FormatBase
{
    private RowValues values = new RowValues();

    private T Get<T>(Func<RowValues, T?> field, T fallback) where T : struct
    {
        PropertyResolver<T?> resolver = (FormatBase format, out T? value, object[] args) =>
        {
            value = field(((ListFormat)format).values);
            return value.HasValue;
        };
        return tui(resolver, Array.Empty<object>()).GetValueOrDefault(fallback);
    }

    private void Change(Action<RowValues> change)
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
            values = (RowValues)previous.aevf().nat(values);
            values.alzk();
            previous.aevg();
        }
    }

    /// <summary>Grid columns skipped before the first cell.</summary>
    public int ajqd() { return Get(v => v.GridBefore, 0); }
    public void SetGridBefore(int value) { Change(v => v.GridBefore = value); }

    /// <summary>Grid columns skipped after the last cell.</summary>
    public int ajqg() { return Get(v => v.GridAfter, 0); }
    public void SetGridAfter(int value) { Change(v => v.GridAfter = value); }

    /// <summary>True for a header row repeated at the top of each page.</summary>
    public bool tmn() { return Get(v => v.RepeatHeader, false); }
    public void SetRepeatHeader(bool value) { Change(v => v.RepeatHeader = value); }

    /// <summary>True where the row may break across pages.</summary>
    public bool ajqc() { return Get(v => v.AllowBreak, true); }
    public void SetAllowBreak(bool value) { Change(v => v.AllowBreak = value); }

    public double GetHeight() { return Get(v => v.Height, 0d); }
    public void SetHeight(double value) { Change(v => v.Height = value); }

    /// <summary>
    /// A copy with the same style and values, in no document.
    /// </summary>
    public ListFormat ajqe()
    {
        ListFormat copy = new ListFormat();
        copy.values = values.Copy();
        return copy;
    }

    internal override FormatBase __n369c87a471c32213af35e42d(CloneContext context)
    {
        return ajqe();
    }

    public override void __n369c87a471c32213af35e42d()
    {
        base.__n369c87a471c32213af35e42d();
        values.aevg();
        values = new RowValues();
        __nc589e28db2bff07aaaeabc74();
    }

    internal override void __nc589e28db2bff07aaaeabc74()
    {
        if (ajro() != null)
        {
            StateNode previous = values;
            StatePool pool = values.aevf() ?? ajro().alqv().jxl();
            values = (RowValues)pool.nat(values);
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
        ListFormat other = obj as ListFormat;
        return other != null && (ReferenceEquals(this, other) || other.values.Equals(values));
    }

    public override int GetHashCode()
    {
        return values.GetHashCode();
    }

    ~ListFormat()
    {
        if (values != null)
            values.aevg();
    }
}
