using System.IO;

/// <summary>
/// The handlers of the formats by file extension, and a new handler (options) for each format.
/// </summary>
internal abstract partial class ContentHandler
{
    public static RtfExportOptions CreateFallbackHandler()
    {
        return new RtfExportOptions();
    }

    public static DefaultParseOptions CreateArchiveHandler()
    {
        return new DefaultParseOptions();
    }

    public static RenderOptions CreateCirHandler()
    {
        return new RenderOptions();
    }
}
