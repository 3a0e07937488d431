/// <summary>
/// The options of the RTF writer (the Word options: see WordExportOptions).
/// </summary>
internal sealed class RtfWriterOptions : WordExportOptions
{
    internal override DocumentWriterBase CreateNode()
    {
        return new RtfDocumentWriter();
    }

    public override string Label()
    {
        return "application/rtf";
    }
}
