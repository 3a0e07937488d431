using System.Collections.Generic;

/// <summary>
/// A row of a table: its cells and its row format.
/// </summary>
internal sealed class CellElement : TreeNode, IChildContainer
{
    private readonly ElementRecorder cells;
    private ListFormat format;

    public CellElement(DocumentModel document)
        : base(document)
    {
        cells = new ElementRecorder(this);
        SetFormat(new ListFormat());
    }

    public CellElement(DocumentModel document, IEnumerable<Cell5> content)
        : this(document)
    {
        foreach (Cell5 cell in content)
            cells.Add(cell);
    }

    public override ElementKind2 GetKind()
    {
        return ElementKind2.Row;
    }

    /// <summary>
    /// The cells of the row.
    /// </summary>
    public ElementRecorder oir()
    {
        return cells;
    }

    /// <summary>
    /// The table the row is in, or null.
    /// </summary>
    public TableElement2 aivx()
    {
        return ajnl() as TableElement2;
    }

    /// <summary>
    /// The rows the row is one of, or null.
    /// </summary>
    public ScopedCollection aivy()
    {
        return sqs as ScopedCollection;
    }

    /// <summary>
    /// The row format.
    /// </summary>
    public ListFormat aivz()
    {
        return format;
    }

    public void SetFormat(ListFormat value)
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
        return new NodeCollection[] { cells };
    }

    /// <summary>
    /// A copy of the row with a copy of its format (and, deep, of its cells).
    /// </summary>
    public CellElement oir(bool deep)
    {
        return (CellElement)CloneCore(deep);
    }

    protected override TreeNode CloneCore(bool deep)
    {
        CellElement copy = new CellElement(squ());
        copy.SetFormat(format.ajqe());
        if (deep)
        {
            foreach (Cell5 cell in cells)
                copy.cells.Add(cell.Clone(true));
        }
        return copy;
    }

    internal override TreeNode __ne5aa651c5b7af1a1f44d3cd4(CloneContext context, bool deep)
    {
        CellElement copy = new CellElement(context.jyn());
        copy.SetFormat((ListFormat)format.__n369c87a471c32213af35e42d(context));
        if (deep)
        {
            foreach (Cell5 cell in cells)
                copy.cells.Add((Cell5)cell.__ne5aa651c5b7af1a1f44d3cd4(context, true));
        }
        return copy;
    }

    /// <summary>
    /// A row takes cells into itself; a row goes before or after it; a block goes into a new cell
    /// at the row's start or end; anything else is placed by the table.
    /// </summary>
    internal override SyntaxQueryResult WrapInGroup(TreeNode node, ReferenceResolver resolver)
    {
        if (node is CellElement)
            return base.WrapInGroup(node, resolver);
        if (node is Cell5 || node is ChainNode || node is ContainerNode2)
            return cells.__n06b31eb3e27fffe0927e86ba(node, new ReferenceResolver(cells, resolver.GetRefMode() == MatchOutcome.Start ? MatchOutcome.Start : MatchOutcome.End));
        return squ(node, resolver);
    }

    /// <summary>
    /// A row format value the row does not set comes from its table's style.
    /// </summary>
    internal override T ResolveFormat<T>(FormatBase format, PropertyResolver<T> resolver, object[] arguments)
    {
        T value;
        TableElement2 table = aivx();
        if (table != null && table.adyp(format, resolver, this, null, out value, arguments))
            return value;
        return default(T);
    }

    /// <summary>
    /// The row laid out in its table.
    /// </summary>
    internal override ChainNode2 CreateView(ContainerNodeBase container, ArrangeContext context)
    {
        return new TableRowLayout(container, this);
    }
}
