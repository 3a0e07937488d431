using System.Collections.Generic;
using System.Threading;

/// <summary>
/// A table: its rows, the widths of its grid columns and its table format (whose style gives the
/// table's conditional formatting).
/// </summary>
internal sealed class TableElement2 : ChainNode, IChildContainer, NodeKey
{
    private readonly ScopedCollection rows;
    private readonly List<TableGridColumn> columns = new List<TableGridColumn>();
    private readonly ThreadLocal<double[]> columnWidths = new ThreadLocal<double[]>();
    private ImageGraphicsState format;
    private readonly TablePlacement placement = new TablePlacement();

    public TableElement2(DocumentModel document)
        : base(document)
    {
        rows = new ScopedCollection(this);
        SetFormat(new ImageGraphicsState());
    }

    public TableElement2(DocumentModel document, IEnumerable<CellElement> content)
        : this(document)
    {
        foreach (CellElement row in content)
            rows.Add(row);
    }

    public override ElementKind2 GetKind()
    {
        return ElementKind2.Table;
    }

    /// <summary>
    /// The rows of the table.
    /// </summary>
    public ScopedCollection altn()
    {
        return rows;
    }

    /// <summary>
    /// The columns of the table's grid.
    /// </summary>
    public List<TableGridColumn> adyp()
    {
        return columns;
    }

    /// <summary>
    /// The column widths the layout computed for the table (per thread, as layouts may run at
    /// once).
    /// </summary>
    internal ThreadLocal<double[]> altl()
    {
        return columnWidths;
    }

    /// <summary>
    /// Where the table is placed where it floats.
    /// </summary>
    public TablePlacement altp()
    {
        return placement;
    }

    /// <summary>The distances text keeps from the floating table.</summary>
    Padding NodeKey.CreateParagraph()
    {
        return placement.GetDistance();
    }

    /// <summary>Text flows beside a floating table.</summary>
    Alignment2 NodeKey.CreateAlignment()
    {
        return Alignment2.Square;
    }

    Direction2 NodeKey.CreateList()
    {
        return Direction2.Both;
    }

    public ImageGraphicsState GetFormat()
    {
        return format;
    }

    public void SetFormat(ImageGraphicsState value)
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

    IEnumerable<NodeCollection> IChildContainer.GetChildCollections()
    {
        return new NodeCollection[] { rows };
    }

    /// <summary>
    /// A copy of the table with its format and grid (and, deep, its rows).
    /// </summary>
    public TableElement2 adyp(bool deep)
    {
        return (TableElement2)CloneCore(deep);
    }

    protected override TreeNode CloneCore(bool deep)
    {
        TableElement2 copy = new TableElement2(squ());
        copy.SetFormat(format.Clone());
        copy.columns.AddRange(columns);
        if (deep)
        {
            foreach (CellElement row in rows)
                copy.rows.Add(row.oir(true));
        }
        return copy;
    }

    internal override TreeNode __ne5aa651c5b7af1a1f44d3cd4(CloneContext context, bool deep)
    {
        TableElement2 copy = new TableElement2(context.jyn());
        copy.SetFormat((ImageGraphicsState)format.__n369c87a471c32213af35e42d(context));
        copy.columns.AddRange(columns);
        if (deep)
        {
            foreach (CellElement row in rows)
                copy.rows.Add((CellElement)row.__ne5aa651c5b7af1a1f44d3cd4(context, true));
        }
        return copy;
    }

    /// <summary>
    /// The value the table's style gives a format of the given row and cell (its conditional
    /// formatting: first row, banded rows, …), if the style sets it.
    /// </summary>
    internal bool adyp<T>(FormatBase target, PropertyResolver<T> resolver, CellElement row, Cell5 cell, out T value, object[] arguments)
    {
        value = default(T);
        TableElement style = format.ImageData();
        return style != null && row != null && style.TryResolveRule(target, resolver, this, row, cell, out value, arguments);
    }

    /// <summary>
    /// The table laid out in its area.
    /// </summary>
    internal override ChainNode2 CreateView(ContainerNodeBase container, ArrangeContext context)
    {
        return new TableFramer(container, this);
    }
}
