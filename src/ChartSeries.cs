/// <summary>
/// A conditional part of a table style (TableElement): the formats that apply to one region of
/// the table only, such as the first row or the odd row bands (SeriesKind). It owns its five
/// formats; the table style it belongs to is its own owner, and gives it its document.
/// </summary>
internal sealed class ChartSeries : IQueryExecutor
{
    private readonly SeriesKind kind;
    private IQueryExecutor executor;
    private ViewSettings font;
    private CharacterFormat2 paragraphFormat;
    private BorderFormat cellFormat;
    private ImageGraphicsState tableFormat;
    private ListFormat rowFormat;

    public ChartSeries(SeriesKind kind)
    {
        this.kind = kind;
        SetFont(new ViewSettings());
        SetParagraphFormat(new CharacterFormat2());
        SetCellFormat(new BorderFormat());
        SetTableFormat(new ImageGraphicsState());
        SetRowFormat(new ListFormat());
    }

    public SeriesKind GetKind()
    {
        return kind;
    }

    /// <summary>
    /// Attaches the series to the table style (or other owner) it belongs to.
    /// </summary>
    internal void tui(IQueryExecutor owner)
    {
        executor = owner;
    }

    /// <summary>
    /// The character format of the region.
    /// </summary>
    public ViewSettings GetFont()
    {
        return font;
    }

    /// <summary>
    /// Each setter hands the new format to this series and releases the previous one, as
    /// TableElement does.
    /// </summary>
    public void SetFont(ViewSettings format)
    {
        font = Take(font, format);
    }

    public CharacterFormat2 GetParagraphFormat()
    {
        return paragraphFormat;
    }

    public void SetParagraphFormat(CharacterFormat2 format)
    {
        paragraphFormat = Take(paragraphFormat, format);
    }

    public BorderFormat GetCellFormat()
    {
        return cellFormat;
    }

    public void SetCellFormat(BorderFormat format)
    {
        cellFormat = Take(cellFormat, format);
    }

    public ImageGraphicsState GetTableFormat()
    {
        return tableFormat;
    }

    public void SetTableFormat(ImageGraphicsState format)
    {
        tableFormat = Take(tableFormat, format);
    }

    public ListFormat GetRowFormat()
    {
        return rowFormat;
    }

    public void SetRowFormat(ListFormat format)
    {
        rowFormat = Take(rowFormat, format);
    }

    private T Take<T>(T current, T format) where T : FormatBase
    {
        if (format == null)
            throw new System.ArgumentNullException();
        if (ReferenceEquals(format, current))
            return current;
        if (current != null)
            current.tui((IQueryExecutor)null);
        format.tui(this);
        return format;
    }

    internal ChartSeries Clone()
    {
        ChartSeries copy = new ChartSeries(kind);
        copy.SetFont(font.alcc());
        copy.SetParagraphFormat(paragraphFormat.ajmt());
        copy.SetCellFormat(cellFormat.aivd());
        copy.SetTableFormat(tableFormat.Clone());
        copy.SetRowFormat(rowFormat.ajqe());
        return copy;
    }

    /// <summary>
    /// A copy whose formats are copied into the target document of the context.
    /// </summary>
    internal ChartSeries DeepCopy(CloneContext context)
    {
        ChartSeries copy = new ChartSeries(kind);
        copy.SetFont((ViewSettings)font.__n369c87a471c32213af35e42d(context));
        copy.SetParagraphFormat((CharacterFormat2)paragraphFormat.__n369c87a471c32213af35e42d(context));
        copy.SetCellFormat((BorderFormat)cellFormat.__n369c87a471c32213af35e42d(context));
        copy.SetTableFormat((ImageGraphicsState)tableFormat.__n369c87a471c32213af35e42d(context));
        copy.SetRowFormat((ListFormat)rowFormat.__n369c87a471c32213af35e42d(context));
        return copy;
    }

    /// <summary>
    /// Re-binds the five formats after the document of the table style changed.
    /// </summary>
    internal void Release()
    {
        font.__nc589e28db2bff07aaaeabc74();
        paragraphFormat.__nc589e28db2bff07aaaeabc74();
        cellFormat.__nc589e28db2bff07aaaeabc74();
        tableFormat.__nc589e28db2bff07aaaeabc74();
        rowFormat.__nc589e28db2bff07aaaeabc74();
    }

    /// <summary>
    /// Runs the resolver on this series' format of the same kind as the requested one; a
    /// requested format of another kind is answered by the table format.
    /// </summary>
    internal bool TryResolve<T1>(FormatBase format, PropertyResolver<T1> resolver, out T1 value, object[] parameters)
    {
        FormatBase source;
        if (format is ViewSettings)
            source = font;
        else if (format is CharacterFormat2)
            source = paragraphFormat;
        else if (format is BorderFormat)
            source = cellFormat;
        else if (format is ListFormat)
            source = rowFormat;
        else
            source = tableFormat;
        return resolver(source, out value, parameters);
    }

    public override bool Equals(object obj)
    {
        ChartSeries other = obj as ChartSeries;
        if (other == null)
            return false;
        return kind == other.kind && font.Equals(other.font) && paragraphFormat.Equals(other.paragraphFormat) &&
               cellFormat.Equals(other.cellFormat) && tableFormat.Equals(other.tableFormat) && rowFormat.Equals(other.rowFormat);
    }

    public override int GetHashCode()
    {
        return (int)kind;
    }

    public DocumentModel Prepare()
    {
        return executor != null ? executor.Prepare() : null;
    }

    public T1 Execute<T1>(FormatBase format, PropertyResolver<T1> resolver, object[] arguments)
    {
        T1 value;
        TryResolve(format, resolver, out value, arguments);
        return value;
    }

    public bool? Execute(FormatBase format, PropertyResolver<bool?> resolver, object[] arguments)
    {
        bool? value;
        TryResolve(format, resolver, out value, arguments);
        return value;
    }
}
