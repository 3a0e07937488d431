/// <summary>
/// A workbook that formulas refer to from outside (a SUPBOOK of another file): its name and the
/// names of its sheets.
/// </summary>
internal sealed class TextSource
{
    private readonly string name;

    private readonly string[] sheets;

    public TextSource(string name, string[] sheets)
    {
        this.name = name;
        this.sheets = sheets;
    }

    /// <summary>The prefix that names the workbook before a sheet name: its name in brackets.</summary>
    public string ost()
    {
        return "[" + name + "]";
    }

    /// <summary>The name of sheet index (1-based), or empty text when there is none.</summary>
    public string aiyg(int index)
    {
        return index >= 1 && index <= sheets.Length ? sheets[index - 1] : string.Empty;
    }

    /// <summary>
    /// The SUPBOOK record of an external workbook: the sheet count, the encoded file name and the
    /// sheet names, each as a BIFF8 string (2-byte length, option byte, UTF-16 characters).
    /// </summary>
    public void Write(RecordWriter writer)
    {
        int body = 2 + 3 + name.Length * 2;
        foreach (string sheet in sheets)
        {
            body += 3 + sheet.Length * 2;
        }
        RecordBuilder record = writer.hrl((uint)(4 + body));
        record.aehp(0x1AE, body);
        record.aehq(sheets.Length);
        WriteString(record, name);
        foreach (string sheet in sheets)
        {
            WriteString(record, sheet);
        }
        writer.ahmm(record);
    }

    private static void WriteString(RecordBuilder record, string text)
    {
        record.aehq(text.Length);
        record.aehp((byte)1);
        record.aehq(text);
    }
}
