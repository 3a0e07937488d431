using System.Text;

/// <summary>
/// Options for reading plain text: the encoding of a text file (a byte order mark, where there
/// is one, decides instead).
/// </summary>
internal sealed class DefaultParseOptions : ContentHandler
{
    private Encoding encoding = Encoding.UTF8;

    public Encoding GetEncoding()
    {
        return encoding;
    }

    public void SetEncoding(Encoding value)
    {
        if (value == null)
            throw new System.ArgumentNullException();
        encoding = value;
    }

    internal override DocumentReaderBase CreateReader()
    {
        return new PlainTextReader();
    }
}
