/// <summary>
/// The options of the Word (DOCX) writer (the Word options: see WordExportOptions).
/// </summary>
internal sealed class DocxExportOptions : WordExportOptions
{
    internal override DocumentWriterBase CreateNode()
    {
        return new DocxWriter();
    }

    public override string Label()
    {
        return "application/vnd.openxmlformats-officedocument.wordprocessingml.document";
    }
}
