/*
 * Keeps a named element of TemplateKind.Table that holds five format objects and an
 * EntryCollection of ChartSeries rules keyed by SeriesKind, and can chain to a parent element.
 * Each setter calls tui(null) on the replaced format and tui(this) on the new one. TryResolveStyle
 * answers a property from the format matching the requested type and walks up the parent chain
 * when that fails. TryResolveRule first tries rules picked from a cell's row and column position
 * and the table's look flags, in a fixed precedence, then defers to the parent. Clone copies
 * formats and rules, and DeepCopy also maps the parent through a CloneContext.
 */
using System;
using System.Linq;

internal sealed class TableElement : IChart, IQueryExecutor
{
    /// <summary>
    /// Edge flags are summed into the mask that TryRule writes into parameters[1], so each
    /// combination is distinct: LeftEdge + TopEdge + BottomEdge = 11.
    /// </summary>
    private const int LeftEdge = 1;
    private const int TopEdge = 2;
    private const int RightEdge = 4;
    private const int BottomEdge = 8;
    /// <summary>
    /// Has all eight low bits set, so it covers every edge flag, and the four corner rules pass it.
    /// </summary>
    private const int AllEdges = 255;

    private ViewSettings tableFormat;
    private CharacterFormat2 rowFormat;
    private BorderFormat borderFormat;
    private ListFormat paragraphFormat;
    private ImageGraphicsState shadingFormat;
    private EntryCollection cells;

    public TableElement(string name)
    {
        // The collection starts empty, so TryResolveRule goes straight to the parent until rules
        // are added.
        cells = new EntryCollection(this);
        SetTableFormat(new ViewSettings());
        SetRowFormat(new CharacterFormat2());
        SetBorderFormat(new BorderFormat());
        SetParagraphFormat(new ListFormat());
        SetShadingFormat(new ImageGraphicsState());
        SetName(name);
    }

    public TableElement GetParent()
    {
        // The parent is the stored base element, and the cast throws InvalidCastException if a
        // base element of another type was set.
        return (TableElement)GetBaseElement();
    }

    public void AddChild(TableElement element)
    {
        // Stores the argument as the base element, which GetParent then returns, so it becomes
        // this element's parent; DeepCopy passes null here when no parent copy exists.
        SetBaseElement(element);
    }

    public ViewSettings GetTableFormat()
    {
        return tableFormat;
    }

    public void SetTableFormat(ViewSettings format)
    {
        if (format == null)
            throw new ArgumentNullException();
        // Passing the current instance returns early, otherwise it would be detached by tui(null)
        // and then reattached.
        if (ReferenceEquals(format, tableFormat))
            return;
        // The old format is detached before the new one is attached and stored; the four setters
        // below follow the same steps.
        if (tableFormat != null)
            tableFormat.tui((IQueryExecutor)null);
        format.tui(this);
        tableFormat = format;
    }

    public CharacterFormat2 GetRowFormat()
    {
        return rowFormat;
    }

    public void SetRowFormat(CharacterFormat2 format)
    {
        if (format == null)
            throw new ArgumentNullException();
        if (ReferenceEquals(format, rowFormat))
            return;
        if (rowFormat != null)
            rowFormat.tui((IQueryExecutor)null);
        format.tui(this);
        rowFormat = format;
    }

    public BorderFormat GetBorderFormat()
    {
        return borderFormat;
    }

    public void SetBorderFormat(BorderFormat format)
    {
        if (format == null)
            throw new ArgumentNullException();
        if (ReferenceEquals(format, borderFormat))
            return;
        if (borderFormat != null)
            borderFormat.tui((IQueryExecutor)null);
        format.tui(this);
        borderFormat = format;
    }

    public ListFormat GetParagraphFormat()
    {
        return paragraphFormat;
    }

    public void SetParagraphFormat(ListFormat format)
    {
        if (format == null)
            throw new ArgumentNullException();
        if (ReferenceEquals(format, paragraphFormat))
            return;
        if (paragraphFormat != null)
            paragraphFormat.tui((IQueryExecutor)null);
        format.tui(this);
        paragraphFormat = format;
    }

    public ImageGraphicsState GetShadingFormat()
    {
        return shadingFormat;
    }

    public void SetShadingFormat(ImageGraphicsState format)
    {
        if (format == null)
            throw new ArgumentNullException();
        if (ReferenceEquals(format, shadingFormat))
            return;
        if (shadingFormat != null)
            shadingFormat.tui((IQueryExecutor)null);
        format.tui(this);
        shadingFormat = format;
    }

    public EntryCollection GetCells()
    {
        return cells;
    }

    public override TemplateKind GetItemType()
    {
        return TemplateKind.Table;
    }

    public override bool Equals(object obj)
    {
        // The type test also rejects null, so Equals(null) is false.
        if (!(obj is TableElement))
            return false;
        if (ReferenceEquals(this, obj))
            return true;

        TableElement other = (TableElement)obj;
        // None of these fields can be null, because the constructor sets all five and every setter
        // rejects null.
        if (!tableFormat.Equals(other.tableFormat) || !rowFormat.Equals(other.rowFormat) ||
            !borderFormat.Equals(other.borderFormat) || !paragraphFormat.Equals(other.paragraphFormat) ||
            !shadingFormat.Equals(other.shadingFormat))
            return false;

        // Rules are matched by kind, not by position, after the counts agree.
        ChartSeries[] items = cells.ToArray();
        if (items.Length != other.cells.Count())
            return false;

        foreach (ChartSeries item in items)
        {
            if (!other.cells.Contains(item.GetKind()) || !item.Equals(other.cells[item.GetKind()]))
                return false;
        }

        // Parents match when they are the same reference, including both null; otherwise this
        // parent must exist and equal the other's, which recurses up the chain.
        if (ReferenceEquals(GetParent(), other.GetParent()))
            return true;
        return GetParent() != null && GetParent().Equals(other.GetParent());
    }

    internal override IChart Clone()
    {
        // Unlike DeepCopy, no AddChild call is made, so no parent is assigned here.
        TableElement clone = new TableElement(GetName());
        // Each format is copied by its own copy method and attached through the setter, replacing
        // the default the constructor created.
        clone.SetTableFormat(GetTableFormat().alcc());
        clone.SetRowFormat(GetRowFormat().ajmt());
        clone.SetBorderFormat(GetBorderFormat().aivd());
        clone.SetParagraphFormat(GetParagraphFormat().ajqe());
        clone.SetShadingFormat(GetShadingFormat().Clone());
        foreach (ChartSeries series in GetCells())
            clone.GetCells().Add(series.Clone());
        return clone;
    }

    internal override IChart DeepCopy(CloneContext context)
    {
        // The parent's counterpart is taken from the context before the copy exists, and it stays
        // null for an element without a parent.
        IChart parentCopy = null;
        if (GetParent() != null)
            parentCopy = context.jym(GetParent());

        TableElement copy = new TableElement(GetName());
        // The copy is registered with the context before its formats and rules are copied.
        context.jyn().alqm().adlo(copy, true);
        copy.SetTableFormat((ViewSettings)GetTableFormat().__n369c87a471c32213af35e42d(context));
        copy.SetRowFormat((CharacterFormat2)GetRowFormat().__n369c87a471c32213af35e42d(context));
        copy.SetBorderFormat((BorderFormat)GetBorderFormat().__n369c87a471c32213af35e42d(context));
        copy.SetParagraphFormat((ListFormat)GetParagraphFormat().__n369c87a471c32213af35e42d(context));
        copy.SetShadingFormat((ImageGraphicsState)GetShadingFormat().__n369c87a471c32213af35e42d(context));
        foreach (ChartSeries series in GetCells())
            copy.GetCells().Add((ChartSeries)series.DeepCopy(context));
        // A counterpart that is not a TableElement becomes null through the as cast, leaving the
        // copy without a parent.
        copy.AddChild(parentCopy as TableElement);
        // Records the copy in the context's map, keyed by this original.
        context.ahza()[this] = copy;
        return copy;
    }

    internal override void Release()
    {
        // Base cleanup runs first, then the five formats and every rule.
        base.Release();
        tableFormat.__nc589e28db2bff07aaaeabc74();
        rowFormat.__nc589e28db2bff07aaaeabc74();
        borderFormat.__nc589e28db2bff07aaaeabc74();
        paragraphFormat.__nc589e28db2bff07aaaeabc74();
        shadingFormat.__nc589e28db2bff07aaaeabc74();
        foreach (ChartSeries series in cells)
            series.Release();
    }

    internal override bool TryResolveStyle<T1>(FormatBase format, PropertyResolver<T1> resolver, out T1 value, params object[] parameters)
    {
        // The out value must be set on every path, including the early false return.
        value = default(T1);
        FormatBase source;
        // The branch follows the runtime type of the requested format, and any type not matched by
        // the first four tests reads the ImageGraphicsState from GetShadingFormat.
        if (format is ViewSettings)
        {
            source = GetTableFormat();
        }
        else if (format is CharacterFormat2)
        {
            source = GetRowFormat();
        }
        else if (format is BorderFormat)
        {
            // A SingleBorderType in parameters[0] ends the lookup with false, here and without
            // asking the parent; parameters needs at least one element for border formats.
            if (parameters[0] is SautinSoft.Document.SingleBorderType)
                return false;
            source = GetBorderFormat();
        }
        else if (format is ListFormat)
        {
            source = GetParagraphFormat();
        }
        else
        {
            source = GetShadingFormat();
        }

        // On failure the request climbs the parent chain, so the nearest element whose format
        // resolves it wins, and the root returns false.
        if (resolver.Invoke(source, out value, parameters))
            return true;
        if (GetParent() != null)
            return GetParent().TryResolveStyle(format, resolver, out value, parameters);
        return false;
    }

    internal bool TryResolveRule<T1>(FormatBase format, PropertyResolver<T1> resolver, TableElement2 table, CellElement row, Cell5 cell, out T1 value, object[] parameters)
    {
        // An element with no rules skips to the parent lookup at the end.
        value = default(T1);
        if (GetCells().Count() > 0)
        {
            int rowIndex = table.altn().IndexOf(row);
            int lastRowIndex = table.altn().Count - 1;
            // With no cell, cellIndex -1 and lastCellIndex 0 make isFirstCell and isLastCell both
            // false, so only the first row and last row rules and row bands can match.
            int cellIndex = -1;
            int lastCellIndex = 0;
            if (cell != null)
            {
                cellIndex = row.oir().IndexOf(cell);
                lastCellIndex = row.oir().Count - 1;
            }

            int rowShift = 0;
            int columnShift = 0;
            // A rule is considered only when its look flag is switched on in the table's format.
            TableLook look = table.GetFormat().GetLook();
            bool firstRowOn = (look & TableLook.FirstRow) == TableLook.FirstRow;
            bool lastRowOn = (look & TableLook.LastRow) == TableLook.LastRow;
            bool firstColumnOn = (look & TableLook.FirstColumn) == TableLook.FirstColumn;
            bool lastColumnOn = (look & TableLook.LastColumn) == TableLook.LastColumn;
            bool rowBandsOn = (look & TableLook.RowBands) == TableLook.RowBands;
            bool columnBandsOn = (look & TableLook.ColumnBands) == TableLook.ColumnBands;

            bool isFirstCell = cellIndex == 0;
            bool isLastCell = cellIndex == lastCellIndex;
            bool isFirstRow = rowIndex == 0;
            bool isLastRow = rowIndex == lastRowIndex;

            // With a header row rule in effect, banding counts from the next row: bandRow becomes
            // rowIndex - 1, so the header row gets -1 and the banding test skips it.
            if (firstRowOn && (GetCells().Contains(SeriesKind.FirstRow) || GetCells().Contains(SeriesKind.TopLeftCell) || GetCells().Contains(SeriesKind.TopRightCell)))
                rowShift = -1;
            // The same shift for a first column rule, so column bands count from the second cell.
            if (firstColumnOn && (GetCells().Contains(SeriesKind.FirstColumn) || GetCells().Contains(SeriesKind.TopLeftCell) || GetCells().Contains(SeriesKind.BottomLeftCell)))
                columnShift = -1;

            // Rules are tried in a fixed order: four corners, first row, last row, first column,
            // last column, column bands, row bands. A rule that exists but fails to resolve does
            // not stop the search.
            if (isFirstCell && isFirstRow && firstColumnOn && firstRowOn && GetCells().Contains(SeriesKind.TopLeftCell))
            {
                columnShift = -1;
                rowShift = -1;
                if (TryRule(SeriesKind.TopLeftCell, AllEdges, format, resolver, out value, parameters))
                    return true;
            }

            if (isLastCell && isFirstRow && lastColumnOn && firstRowOn && GetCells().Contains(SeriesKind.TopRightCell))
            {
                rowShift = -1;
                if (TryRule(SeriesKind.TopRightCell, AllEdges, format, resolver, out value, parameters))
                    return true;
            }

            if (isFirstCell && isLastRow && firstColumnOn && lastRowOn && GetCells().Contains(SeriesKind.BottomLeftCell))
            {
                columnShift = -1;
                if (TryRule(SeriesKind.BottomLeftCell, AllEdges, format, resolver, out value, parameters))
                    return true;
            }

            if (isLastCell && isLastRow && lastColumnOn && lastRowOn && GetCells().Contains(SeriesKind.BottomRightCell))
            {
                if (TryRule(SeriesKind.BottomRightCell, AllEdges, format, resolver, out value, parameters))
                    return true;
            }

            if (isFirstRow && firstRowOn && GetCells().Contains(SeriesKind.FirstRow))
            {
                // The row is treated as one region: top and bottom are outer edges for every cell,
                // left only for the first cell and right only for the last. A middle cell gets 2 +
                // 8 = 10 and the first cell 11.
                int edges = (isFirstCell ? LeftEdge : 0) + (isLastCell ? RightEdge : 0) + TopEdge + BottomEdge;
                if (TryRule(SeriesKind.FirstRow, edges, format, resolver, out value, parameters))
                    return true;
            }

            if (isLastRow && lastRowOn && GetCells().Contains(SeriesKind.LastRow))
            {
                int edges = (isFirstCell ? LeftEdge : 0) + (isLastCell ? RightEdge : 0) + TopEdge + BottomEdge;
                if (TryRule(SeriesKind.LastRow, edges, format, resolver, out value, parameters))
                    return true;
            }

            if (isFirstCell && firstColumnOn && GetCells().Contains(SeriesKind.FirstColumn))
            {
                // Column rules mirror this, with left and right always set and top and bottom only
                // at the table's first and last rows.
                int edges = (isFirstRow ? TopEdge : 0) + (isLastRow ? BottomEdge : 0) + LeftEdge + RightEdge;
                if (TryRule(SeriesKind.FirstColumn, edges, format, resolver, out value, parameters))
                    return true;
            }

            if (isLastCell && lastColumnOn && GetCells().Contains(SeriesKind.LastColumn))
            {
                int edges = (isFirstRow ? TopEdge : 0) + (isLastRow ? BottomEdge : 0) + LeftEdge + RightEdge;
                if (TryRule(SeriesKind.LastColumn, edges, format, resolver, out value, parameters))
                    return true;
            }

            int bandColumn = cellIndex + columnShift;
            int bandRow = rowIndex + rowShift;

            if (columnBandsOn && bandColumn >= 0)
            {
                int bandSize = GetShadingFormat().alvy();
                // Positions repeat every two bands: with bandSize 2, bandColumn 2 gives 2 % 4 = 2,
                // which is at least bandSize, so position becomes 0 and EvenColumnBand is chosen.
                // The modulo needs a nonzero band size.
                int position = bandColumn % (bandSize * 2);
                SeriesKind kind = SeriesKind.OddColumnBand;
                if (position >= bandSize)
                {
                    position -= bandSize;
                    kind = SeriesKind.EvenColumnBand;
                }
                if (GetCells().Contains(kind))
                {
                    // Left and right mark the first and last column inside the band, while top and
                    // bottom come from the table's first and last rows.
                    int edges = (position == 0 ? LeftEdge : 0) + (isFirstRow ? TopEdge : 0) +
                                (position == bandSize - 1 ? RightEdge : 0) + (isLastRow ? BottomEdge : 0);
                    if (TryRule(kind, edges, format, resolver, out value, parameters))
                        return true;
                }
            }

            if (rowBandsOn && bandRow >= 0)
            {
                // Row bands take their size from alvq and use the same odd and even split as
                // columns.
                int bandSize = GetShadingFormat().alvq();
                int position = bandRow % (bandSize * 2);
                SeriesKind kind = SeriesKind.OddRowBand;
                if (position >= bandSize)
                {
                    position -= bandSize;
                    kind = SeriesKind.EvenRowBand;
                }
                if (GetCells().Contains(kind))
                {
                    // Example: bandSize 2 and bandRow 2 give EvenRowBand at position 0, so the
                    // mask has TopEdge but not BottomEdge, because 0 is not bandSize - 1.
                    int edges = (isFirstCell ? LeftEdge : 0) + (position == 0 ? TopEdge : 0) +
                                (isLastCell ? RightEdge : 0) + (position == bandSize - 1 ? BottomEdge : 0);
                    if (TryRule(kind, edges, format, resolver, out value, parameters))
                        return true;
                }
            }
        }

        // The parent gets the same table, row and cell, so its rules are placed by the same
        // positions.
        if (GetParent() != null)
            return GetParent().TryResolveRule(format, resolver, table, row, cell, out value, parameters);
        return false;
    }

    private bool TryRule<T1>(SeriesKind kind, int edges, FormatBase format, PropertyResolver<T1> resolver, out T1 value, object[] parameters)
    {
        // Callers check Contains first, so the indexer finds the rule.
        ChartSeries rule = GetCells()[kind];
        // The mask is written into the caller's array, so it stays in parameters[1] for later
        // attempts, including the parent's, until another TryRule overwrites it.
        if (IsSingleBorder(format, parameters))
            parameters[1] = edges;
        return rule.TryResolve(format, resolver, out value, parameters);
    }

    private static bool IsSingleBorder(FormatBase format, object[] parameters)
    {
        // Because of the && order, parameters[0] is read only for border formats, and TryRule then
        // needs a second slot for the mask.
        return format is BorderFormat && parameters[0] is SautinSoft.Document.SingleBorderType;
    }
}
