using System;
using System.Text;

/// <summary>
/// The options of the text writer: the encoding of the file and the text put after each
/// paragraph.
/// </summary>
internal sealed class TextExportOptions : ExportOptions
{
    private Encoding encoding = Encoding.UTF8;
    private string format = Environment.NewLine;
    private int lineLength;

    public Encoding GetEncoding()
    {
        return encoding;
    }

    public void SetEncoding(Encoding value)
    {
        encoding = value ?? throw new ArgumentNullException();
    }

    /// <summary>
    /// The text put after each paragraph.
    /// </summary>
    public string GetFormat()
    {
        return format;
    }

    public void SetFormat(string value)
    {
        format = value ?? string.Empty;
    }

    /// <summary>
    /// The longest a line of the text may be (0: as long as the paragraph); longer lines are
    /// broken between words.
    /// </summary>
    public int GetLineLength()
    {
        return lineLength;
    }

    public void SetLineLength(int value)
    {
        lineLength = Math.Max(0, value);
    }

    internal override DocumentWriterBase CreateNode()
    {
        return new ArmorWriter();
    }

    public override string Label()
    {
        return "text/plain";
    }
}
