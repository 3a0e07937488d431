/// <summary>
/// Callback that returns an object for a column number and a ValueKey.
/// </summary>
internal delegate object ColumnValueSelector(int column, ValueKey key);
