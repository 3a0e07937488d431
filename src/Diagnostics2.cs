using System.Diagnostics;

/// <summary>
/// The message log of the image code: ajrl() gives the log, whose one method writes a message at
/// a level (0 debug, 1 information, 2 warning, 3 error) to the trace output.
/// </summary>
internal sealed class Diagnostics2
{
    private static readonly Diagnostics2 log = new Diagnostics2();

    public static Diagnostics2 ajrl()
    {
        return log;
    }

    public void __nba92aa84de3a14bb27c00d8b(int level, string message)
    {
        if (level >= 3)
        {
            Trace.TraceError(message);
        }
        else if (level == 2)
        {
            Trace.TraceWarning(message);
        }
        else
        {
            Trace.TraceInformation(message);
        }
    }
}
