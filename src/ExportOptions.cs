/// <summary>
/// The options of a writer (text, HTML, PDF, …); each writer has its own kind of options.
/// </summary>
internal abstract class ExportOptions
{
    /// <summary>
    /// A writer that writes a document with these options.
    /// </summary>
    internal abstract DocumentWriterBase CreateNode();

    /// <summary>
    /// The media type of what the writer writes.
    /// </summary>
    public abstract string Label();
}
