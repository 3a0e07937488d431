using System.Collections.Generic;

/// <summary>
/// The workbooks formulas refer to (the SUPBOOK list): index 0 is this workbook itself, the others
/// are external workbooks.
/// </summary>
internal sealed class SpanTree
{
    private readonly List<TextSource> books = new List<TextSource>();

    /// <summary>The index of this workbook's own entry.</summary>
    public int aide()
    {
        return 0;
    }

    /// <summary>Adds an external workbook and returns its index.</summary>
    public int Add(TextSource book)
    {
        books.Add(book);
        return books.Count;
    }

    /// <summary>The external workbook at index (from 1).</summary>
    public TextSource lfr(int index)
    {
        return books[index - 1];
    }

    /// <summary>
    /// The SUPBOOK records: this workbook's own (its sheet count and the 0x0401 marker), then one
    /// for each external workbook.
    /// </summary>
    public void Write(RecordWriter writer, BiffVersion version, int sheetCount)
    {
        RecordBuilder record = writer.hrl(8);
        record.aehp(0x1AE, 4);
        record.aehq(sheetCount);
        record.aehq(0x0401);
        writer.ahmm(record);
        foreach (TextSource book in books)
        {
            book.Write(writer);
        }
    }
}
