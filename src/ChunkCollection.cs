/*
 * Keeps a sheet's data validation entries together with the header record written before them.
 * While loading, ProcessRecord is fed records: type 434 sets the header fields and detaches any
 * shape it names, and each type 446 adds one DataValidation. WriteEntries writes that header and
 * then every entry. The Release methods shift or trim each entry's ranges and drop entries left
 * empty.
 */
using System.Collections;

internal sealed class ChunkCollection
{
    /// <summary>
    /// DataValidation entries in load order, and that order is kept when empty entries are dropped.
    /// </summary>
    private ArrayList items;
    private WriteContext context;
    private int sheetIndex;
    /// <summary>
    /// Header fields read from record 434 and written back unchanged by WriteHeader.
    /// </summary>
    private ushort flags;
    private uint left;
    private uint top;
    private ChunkOwner worksheet;

    internal ChunkCollection(int sheetIndex, WriteContext context, ChunkOwner worksheet)
    {
        this.sheetIndex = sheetIndex;
        this.context = context;
        items = new ArrayList();
        this.worksheet = worksheet;
    }

    public int GetCount()
    {
        return items.Count;
    }

    internal int ProcessRecord(ushort recordType, RecordWriter reader, bool flag)
    {
        // A result of -1 means the record was not taken: an unknown type, a missing record or a
        // failed read.
        int result = -1;
        if (recordType == 434)
        {
            RecordBuilder record = reader[0];
            if (record != null)
            {
                flags = record.alwn(0);
                left = record.alwf(2u);
                top = record.alwf(6u);
                uint objectId = record.alwf(10u);
                // uint.MaxValue means no linked shape. Any other id removes that shape from the
                // worksheet's items, and WriteHeader always writes uint.MaxValue here.
                if (objectId != uint.MaxValue)
                {
                    object shape = worksheet.GetItems().FindById((ushort)objectId);
                    if (shape != null)
                    {
                        worksheet.GetItems().Remove((Device)shape);
                    }
                }
                result = 1;
            }
        }
        else if (recordType == 446)
        {
            DataValidation validation = new DataValidation();
            result = validation.Read(reader, context, flag);
            // Only a read that returns 1 keeps the entry, and any other result is reported as -1.
            if (result == 1)
            {
                items.Add(validation);
            }
            else
            {
                result = -1;
            }
        }
        return result;
    }

    /// <summary>
    /// 22 bytes in total: a 2-byte type and 2-byte length, then 18 bytes of body.
    /// </summary>
    private int WriteHeader(RecordWriter writer)
    {
        RecordBuilder builder = new RecordBuilder(22);
        builder.aehp((ushort)434);
        builder.aehq(18);
        builder.aehp(flags);
        builder.aehq(left);
        builder.aehq(top);
        builder.aehq(uint.MaxValue);
        builder.aehq((uint)GetCount());
        writer.ahmm(builder);
        return 22;
    }

    internal int WriteEntries(RecordWriter writer, BiffVersion version, bool flag)
    {
        // Phase 'B' is set for the writes, and the finally block restores 'A' even when a write
        // throws.
        context.SetPhase('B');
        int written;
        try
        {
            int count = GetCount();
            written = 0;
            // An empty collection writes nothing, not even the header, and returns 0.
            if (count > 0)
            {
                written = WriteHeader(writer);
                for (int i = 0; i < count; i++)
                {
                    DataValidation validation = (DataValidation)items[i];
                    int size = validation.Write(version, writer, context, sheetIndex, flag);
                    // Sizes of zero or less are not added, so the total counts the 22 header bytes
                    // plus only positive sizes.
                    if (size > 0)
                    {
                        written += size;
                    }
                }
            }
        }
        finally
        {
            context.SetPhase('A');
        }
        return written;
    }

    internal void ReleaseFrom(int row)
    {
        // Passes the row as both the first and last row, with -1 for the columns, so
        // ReleaseFrom(5) becomes ReleaseWithin(5, -1, 5, -1).
        Release(row, -1);
    }

    internal void ReleaseTo(int column)
    {
        Release(-1, column);
    }

    private void Release(int row, int column)
    {
        ReleaseWithin(row, column, row, column);
    }

    internal void ReleaseWithin(int firstRow, int firstColumn, int lastRow, int lastColumn)
    {
        int count = GetCount();
        if (count <= 0)
        {
            return;
        }
        bool removed = false;
        // Shifts from the last entry to the first and only marks empty entries null here, so
        // indices stay valid during the loop.
        for (int i = count - 1; i >= 0; i--)
        {
            DataValidation validation = (DataValidation)items[i];
            validation.Shift(firstRow, firstColumn, lastRow, lastColumn);
            if (validation.IsEmpty())
            {
                items[i] = null;
                removed = true;
            }
        }
        if (removed)
        {
            // Copies the remaining entries, in their original order, into a new list and clears
            // the old slots.
            ArrayList remaining = new ArrayList();
            for (int i = 0; i < count; i++)
            {
                if (items[i] != null)
                {
                    remaining.Add(items[i]);
                    items[i] = null;
                }
            }
            items = remaining;
        }
    }

    /// <summary>
    /// Same as ReleaseWithin, but also passes the row and column shift amounts to each entry.
    /// </summary>
    internal void ReleaseWithinAll(int firstRow, int firstColumn, int lastRow, int lastColumn, int rowShift, int columnShift)
    {
        int count = GetCount();
        if (count <= 0)
        {
            return;
        }
        bool removed = false;
        for (int i = count - 1; i >= 0; i--)
        {
            DataValidation validation = (DataValidation)items[i];
            validation.Shift(firstRow, firstColumn, lastRow, lastColumn, rowShift, columnShift);
            if (validation.IsEmpty())
            {
                items[i] = null;
                removed = true;
            }
        }
        if (removed)
        {
            ArrayList remaining = new ArrayList();
            for (int i = 0; i < count; i++)
            {
                if (items[i] != null)
                {
                    remaining.Add(items[i]);
                    items[i] = null;
                }
            }
            items = remaining;
        }
    }
}
