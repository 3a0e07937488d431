/// <summary>
/// Marks a table format (ImageGraphicsState).
/// </summary>
internal interface ITableFormat
{
}
