/// <summary>
/// The options of a writer (text, HTML, PDF, …); each writer has its own kind of options.
/// </summary>
internal abstract class ExportOptions
{
}
