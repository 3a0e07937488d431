using System;
using System.Diagnostics;
using System.Runtime.ExceptionServices;

/// <summary>
/// Reports an exception of the image code to the trace output and lets it propagate.
/// </summary>
internal static class Logger
{
    public static void vww(Exception exception)
    {
        Trace.TraceError(exception.ToString());
        ExceptionDispatchInfo.Capture(exception).Throw();
    }
}
