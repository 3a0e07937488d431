using System;

/// <summary>
/// The values a table format sets itself (ImageGraphicsState); each is null where the format does
/// not set it.
/// </summary>
internal sealed class TableLayout : StateNode
{
    /// <summary>Alignment of the table between the margins.</summary>
    internal Alignment3? hqc;
    /// <summary>Columns fit their content.</summary>
    internal bool? hqd;
    /// <summary>Background colour.</summary>
    internal Color2? hqe;
    /// <summary>Rows in a band of the style's banded rows.</summary>
    internal int? hqf;
    /// <summary>Default inner margins of the cells.</summary>
    internal Padding? hqg;
    /// <summary>Indent from the left margin (points).</summary>
    internal double? hqh;
    /// <summary>Space between cells (points).</summary>
    internal double? hqi;
    /// <summary>Preferred width.</summary>
    internal CellSize? hqj;
    /// <summary>Columns in a band of the style's banded columns.</summary>
    internal int? hqk;
    /// <summary>Where the cells' content sits between top and bottom.</summary>
    internal TableCellVerticalAlignment? hql;
    /// <summary>Which conditional formats of the style the table shows.</summary>
    internal TableLook? Look;

    internal TableLayout hqm()
    {
        return (TableLayout)CopyState();
    }
}

/// <summary>
/// The getters of the table format: the values in effect (set here, in the table style or its
/// base styles), else the values Word uses.
/// </summary>
internal sealed partial class ImageGraphicsState
{
    private T Get<T>(PropertyResolver<T?> resolver, T fallback) where T : struct
    {
        return this.tui(resolver, new object[0]).GetValueOrDefault(fallback);
    }

    public Alignment3 alvn()
    {
        return Get(new PropertyResolver<Alignment3?>(ResolveAlignment), Alignment3.Left);
    }

    /// <summary>Background colour; empty where none is set.</summary>
    public Color2 alvp()
    {
        return Get(new PropertyResolver<Color2?>(ResolveColor), Color2.Empty);
    }

    /// <summary>Rows in a band (1 where none is set).</summary>
    public int alvq()
    {
        return Get(new PropertyResolver<int?>(ResolveColumnSpan), 1);
    }

    /// <summary>Default inner margins of the cells (5.4 points left and right where none are set).</summary>
    public Padding alvr()
    {
        object[] args = new object[] { new Padding(null) };
        this.tui(new PropertyResolver<Padding>(ResolvePadding), args);
        Padding padding = (Padding)args[0];
        padding.udj(new Padding(5.4d, 0d, 5.4d, 0d));
        return padding;
    }

    /// <summary>Indent from the left margin.</summary>
    public double alvs()
    {
        return Get(new PropertyResolver<double?>(ResolveLineWidth), 0d);
    }

    /// <summary>Space between cells.</summary>
    public double aegx()
    {
        return Get(new PropertyResolver<double?>(ResolveLineWidthOffset), 0d);
    }

    /// <summary>Preferred width; automatic where none is set.</summary>
    public CellSize alvt()
    {
        return Get(new PropertyResolver<CellSize?>(ResolveCellSize), new CellSize(0d, DimensionUnit.Auto));
    }

    /// <summary>Columns in a band (1 where none is set).</summary>
    public int alvy()
    {
        return Get(new PropertyResolver<int?>(ResolveRowSpan), 1);
    }

    public TableCellVerticalAlignment alvu()
    {
        return Get(new PropertyResolver<TableCellVerticalAlignment?>(ResolveVerticalAlignment), TableCellVerticalAlignment.Top);
    }

    private static bool ResolveLook(FormatBase target, out TableLook? value, object[] args)
    {
        value = ((ImageGraphicsState)target).state.Look;
        return value.HasValue;
    }

    /// <summary>
    /// Which conditional formats of its style the table shows: the first row, the first column
    /// and banded rows where none is set.
    /// </summary>
    public TableLook GetLook()
    {
        return Get(new PropertyResolver<TableLook?>(ResolveLook), TableLook.FirstRow | TableLook.FirstColumn | TableLook.RowBands);
    }

    public void SetLook(TableLook value)
    {
        if (state.aevf() == null)
        {
            state.Look = value;
        }
        else
        {
            StateNode previous = state;
            state = state.hqm();
            state.Look = value;
            state = (TableLayout)previous.aevf().nat(state);
            state.alzk();
            previous.aevg();
        }
    }
}
