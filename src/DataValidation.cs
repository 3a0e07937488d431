using System.Collections.Generic;

/// <summary>
/// One data validation of a sheet ([MS-XLS] DV record, 0x1BE): its options (the kind of value,
/// the error style, the operator and flags), its prompt and error titles and texts, its two
/// formulas (kept as their tokens, and read into formulas where they can be) and the cell ranges
/// it applies to. Rows and columns removed or moved change its ranges; with none left it is empty.
/// </summary>
internal sealed class DataValidation
{
    private const int Record = 0x1BE;

    private uint options;

    private readonly string[] texts = new string[4];

    private readonly byte[][] tokens = new byte[2][];

    private readonly Formula[] formulas = new Formula[2];

    /// <summary>The ranges: first row, last row, first column, last column.</summary>
    private readonly List<int[]> ranges = new List<int[]>();

    public uint GetOptions()
    {
        return options;
    }

    /// <summary>The prompt title, error title, prompt and error text (0 to 3).</summary>
    public string GetText(int index)
    {
        return texts[index];
    }

    /// <summary>The first (0) or second (1) formula, or null where its tokens could not be read.</summary>
    public Formula GetFormula(int index)
    {
        return formulas[index];
    }

    public int GetRangeCount()
    {
        return ranges.Count;
    }

    public bool IsEmpty()
    {
        return ranges.Count == 0;
    }

    /// <summary>Reads the DV record (decode: its body is encrypted); 1, or -1 for a short one.</summary>
    internal int Read(RecordWriter reader, WriteContext context, bool decode)
    {
        if (reader == null || reader.hrm() < 1 || reader[0].aehq() < 12)
        {
            return -1;
        }
        RecordBuilder record = reader[0];
        if (decode)
        {
            ChunkHelper.Decode(record);
        }
        options = record.alwf(0);
        int position = 4;
        for (int i = 0; i < texts.Length; i++)
        {
            texts[i] = record.aehq(ref position, false, true);
        }
        for (int i = 0; i < tokens.Length; i++)
        {
            int size = record.alwn(position);
            tokens[i] = new byte[size];
            for (int j = 0; j < size; j++)
            {
                tokens[i][j] = record.alwo(position + 4 + j);
            }
            int start = position + 4;
            formulas[i] = size == 0 || context == null ? null : context.Decode(record, ref start, size, (int)BiffVersion.Biff8);
            position += 4 + size;
        }
        int count = record.alwn(position);
        position += 2;
        for (int i = 0; i < count; i++)
        {
            ranges.Add(new int[] { record.alwn(position), record.alwn(position + 2), record.alwn(position + 4), record.alwn(position + 6) });
            position += 8;
        }
        return 1;
    }

    /// <summary>
    /// Writes the DV record (BIFF8 only; encode: its body is encrypted) and returns its bytes, 0
    /// when there is nothing to write.
    /// </summary>
    internal int Write(BiffVersion version, RecordWriter writer, WriteContext context, int sheet, bool encode)
    {
        if (version != BiffVersion.Biff8 || IsEmpty())
        {
            return 0;
        }
        int body = 4 + 4 * 2 + 2 + ranges.Count * 8;
        foreach (string text in texts)
        {
            body += 3 + (text ?? string.Empty).Length * 2;
        }
        foreach (byte[] formula in tokens)
        {
            body += formula == null ? 0 : formula.Length;
        }
        RecordBuilder record = new RecordBuilder(4 + body);
        record.aehp(Record, body);
        record.aehq(options);
        foreach (string text in texts)
        {
            string value = text ?? string.Empty;
            record.aehq(value.Length);
            record.aehp((byte)1);
            record.aehq(value);
        }
        foreach (byte[] formula in tokens)
        {
            byte[] bytes = formula ?? new byte[0];
            record.aehq(bytes.Length);
            record.aehq(0);
            foreach (byte b in bytes)
            {
                record.aehp(b);
            }
        }
        record.aehq(ranges.Count);
        foreach (int[] range in ranges)
        {
            foreach (int value in range)
            {
                record.aehq(value);
            }
        }
        if (encode)
        {
            ChunkHelper.Encode(record);
        }
        writer.ahmm(record);
        return 4 + body;
    }

    /// <summary>
    /// Rows or columns are removed: with the columns -1, rows firstRow..lastRow go and the ranges
    /// below move up; with the rows -1, columns firstColumn..lastColumn go and those to the right
    /// move left; with both given, the block's cells go and ranges that lie in it are dropped.
    /// </summary>
    public void Shift(int firstRow, int firstColumn, int lastRow, int lastColumn)
    {
        for (int i = ranges.Count - 1; i >= 0; i--)
        {
            int[] range = ranges[i];
            bool keep;
            if (firstColumn < 0 && firstRow >= 0)
            {
                keep = Cut(range, 0, firstRow, lastRow);
            }
            else if (firstRow < 0 && firstColumn >= 0)
            {
                keep = Cut(range, 2, firstColumn, lastColumn);
            }
            else
            {
                keep = !(range[0] >= firstRow && range[1] <= lastRow && range[2] >= firstColumn && range[3] <= lastColumn);
            }
            if (!keep)
            {
                ranges.RemoveAt(i);
            }
        }
    }

    /// <summary>
    /// Rows or columns are inserted: the ranges that lie in the block (rows firstRow..lastRow,
    /// columns firstColumn..lastColumn) move by rowShift rows and columnShift columns.
    /// </summary>
    public void Shift(int firstRow, int firstColumn, int lastRow, int lastColumn, int rowShift, int columnShift)
    {
        foreach (int[] range in ranges)
        {
            if (range[0] >= firstRow && range[1] <= lastRow && range[2] >= firstColumn && range[3] <= lastColumn)
            {
                range[0] += rowShift;
                range[1] += rowShift;
                range[2] += columnShift;
                range[3] += columnShift;
            }
        }
    }

    /// <summary>
    /// Removes first..last from the span of range at index (rows 0, columns 2): the part after
    /// moves back. False when nothing of the span is left.
    /// </summary>
    private static bool Cut(int[] range, int index, int first, int last)
    {
        int count = last - first + 1;
        int start = range[index];
        int end = range[index + 1];
        int removed = System.Math.Max(0, System.Math.Min(end, last) - System.Math.Max(start, first) + 1);
        if (removed == end - start + 1)
        {
            return false;
        }
        range[index] = start > last ? start - count : System.Math.Min(start, first);
        range[index + 1] = end > last ? end - count : end - removed;
        return true;
    }
}
