using System.IO;

/// <summary>
/// The handlers of the formats by file extension, and a new handler (options) for each format.
/// </summary>
internal abstract partial class ContentHandler
{
    /// <summary>
    /// Matching ignores case because the extension is lowered first; unmatched extensions return
    /// the given default, which may be null.
    /// </summary>
    internal static ContentHandler ResolveHandler(string fileName, ContentHandler defaultHandler)
    {
        string extension = Path.GetExtension(fileName).ToLowerInvariant();
        if (extension == StringTable.GetString2(1267947560))
        {
            return CreateArchiveHandler();
        }
        if (extension == StringTable.GetString2(1267947594))
        {
            return CreateTextHandler();
        }
        if (extension == StringTable.GetString2(1267947617))
        {
            return CreateCirHandler();
        }
        // Two different extensions share the fallback handler.
        if (extension == StringTable.GetString2(1267947580) || extension == StringTable.GetString2(1267829280))
        {
            return CreateFallbackHandler();
        }
        return defaultHandler;
    }

    public static IReaderOptions CreateBitmapHandler()
    {
        return new IReaderOptions();
    }

    public static RtfExportOptions CreateFallbackHandler()
    {
        return new RtfExportOptions();
    }

    public static LegacyParseOptions CreateTextHandler()
    {
        return new LegacyParseOptions();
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
