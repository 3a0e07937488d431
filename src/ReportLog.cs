using System.Text;

/// <summary>
/// The report of a text rendering: the renderers write what they do here, and the caller reads or
/// clears it.
/// </summary>
internal static class ReportLog
{
    private static readonly StringBuilder text = new StringBuilder();

    internal static void Write(string message)
    {
        lock (text)
        {
            text.Append(message);
        }
    }

    internal static string GetText()
    {
        lock (text)
        {
            return text.ToString();
        }
    }

    internal static void Clear()
    {
        lock (text)
        {
            text.Length = 0;
        }
    }
}
