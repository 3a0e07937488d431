using System.Diagnostics;

/// <summary>
/// Where ArchiveReader and its codecs report warnings and errors (the trace output).
/// </summary>
internal sealed class SharedBufferPool
{
    public void WarningHandler(string module, string message)
    {
        Trace.TraceWarning("{0}: {1}", module, message);
    }

    public void ErrorHandler(string module, string message)
    {
        Trace.TraceError("{0}: {1}", module, message);
    }
}
