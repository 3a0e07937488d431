using System.IO;

/// <summary>
/// Detects the character set of a text (the universal detector of the Ude package): feed the
/// stream, end the data, then read the charset name (null when none was found).
/// </summary>
internal sealed class DocumentReader
{
    private readonly Ude.CharsetDetector detector = new Ude.CharsetDetector();

    /// <summary>Feeds the whole stream.</summary>
    internal void __n7db8af5dafe7c61ac938d9fe(Stream stream)
    {
        detector.Feed(stream);
    }

    /// <summary>Ends the data, so the detector settles on its best guess.</summary>
    internal void __nffe46a57593ba4f42f9c3f22()
    {
        detector.DataEnd();
    }

    /// <summary>The detected charset's name, or null.</summary>
    internal string __n7db8af5dafe7c61ac938d9fe()
    {
        return detector.Charset;
    }
}
