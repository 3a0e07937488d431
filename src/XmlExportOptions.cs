/// <summary>
/// The options of the XML writer: it writes the document's structure and text as UTF-8 XML and
/// has no settings of its own.
/// </summary>
internal sealed class XmlExportOptions : ExportOptions
{
    internal override DocumentWriterBase CreateNode()
    {
        return new XmlDocumentWriter();
    }

    public override string Label()
    {
        return "application/xml";
    }
}
