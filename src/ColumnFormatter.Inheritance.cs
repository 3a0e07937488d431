/// <summary>
/// The label runs of a list item, and how their formats inherit: a value the label's format does
/// not set comes from the paragraph mark's format.
/// </summary>
internal sealed partial class ColumnFormatter
{
    private readonly ChildElementCollection children;

    T IQueryExecutor.Execute<T>(FormatBase format, PropertyResolver<T> resolver, object[] arguments)
    {
        return group.akfz().tui(resolver, arguments);
    }

    bool? IQueryExecutor.Execute(FormatBase format, PropertyResolver<bool?> resolver, object[] arguments)
    {
        return group.akfz().tui(resolver, arguments);
    }
}
