/*
 * Static factories for IFileHandler instances, each backed by a new DocumentHost, plus access to
 * one process-wide ProviderContext.
 */
using System.IO;

internal sealed class ListSeparatorConfig
{
    private ListSeparatorConfig()
    {
    }

    /// <summary>
    /// One instance shared by every caller of GetCurrent.
    /// </summary>
    private static ProviderContext sharedContext = new ProviderContext();

    /// <summary>
    /// The only factory that calls Initialize, and it returns the host without any check.
    /// </summary>
    public static IFileHandler Create()
    {
        DocumentHost host = new DocumentHost();
        host.Initialize();
        return host;
    }

    /// <summary>
    /// Returns null when Check rejects the name, so callers must test the result. The pair and
    /// stream variants below follow the same rule, using CheckWithKey or the stream overload.
    /// </summary>
    public static IFileHandler CreateFromName(string name)
    {
        DocumentHost host = new DocumentHost();
        if (!host.Check(name))
        {
            return null;
        }
        return host;
    }

    public static IFileHandler CreateFromPair(string name, string key)
    {
        DocumentHost host = new DocumentHost();
        if (!host.CheckWithKey(name, key))
        {
            return null;
        }
        return host;
    }

    public static IFileHandler CreateFromStream(Stream stream)
    {
        DocumentHost host = new DocumentHost();
        if (!host.Check(stream))
        {
            return null;
        }
        return host;
    }

    public static IFileHandler CreateFromStreamPair(Stream stream, string key)
    {
        DocumentHost host = new DocumentHost();
        if (!host.CheckWithKey(stream, key))
        {
            return null;
        }
        return host;
    }

    public static ProviderContext GetCurrent()
    {
        return sharedContext;
    }
}
