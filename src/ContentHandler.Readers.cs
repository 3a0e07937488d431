using System.IO;

/// <summary>
/// The handlers whose readers (the RTF reader RtfImporter, the DOCX reader NodeCollector) are not
/// in the build yet, and the choice of a handler by file extension, which needs them.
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

    public static LegacyParseOptions CreateTextHandler()
    {
        return new LegacyParseOptions();
    }
}
