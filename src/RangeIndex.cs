/// <summary>
/// Maps ranges to integer ids, where a range is a sheet value plus a first and last bound held in a
/// CellKey through the base class. Keys whose sheet equals spans.aide() point into items and are
/// resolved through its id and name lookups; keys on any other sheet keep first and last as given
/// and take their text from spans. Lookups either return an existing id or register the key,
/// Compact numbers the keys to keep, and WriteTable writes every entry as sheet, first and last.
/// </summary>
internal sealed class RangeIndex : BaseIndex, IRangeIndex
{
    private ItemList2 items;
    private SpanTree spans;

    public RangeIndex(ItemList2 items)
    {
        this.items = items;
        spans = new SpanTree();
    }

    public SpanTree GetIndex()
    {
        return spans;
    }

    public int InsertRange(int id, int sheet, int first, int last)
    {
        // Ranges on the sheet from spans.aide() go to AddSpan, which converts the bounds through
        // items first.
        if (sheet == spans.aide())
        {
            return AddSpan(id, first, last);
        }
        CellKey key = new CellKey(first, last, sheet);
        // A positive id is chosen by the caller, so the lookup is skipped and the key is stored
        // under that id; with id 0 or less an existing match from aloi is reused and adft is
        // called only when none is found.
        int result = id > 0 ? -1 : aloi(key);
        if (result < 1)
        {
            if (id > 0)
            {
                alol(id, key);
                result = id;
            }
            else
            {
                result = adft(key);
            }
        }
        return result;
    }

    public int AddSpan(int id, int first, int last)
    {
        // Bounds go through items.TryGetId and are then ordered so low is at most high; when first
        // equals last only one conversion is made.
        int low = items.TryGetId(first);
        int high = low;
        if (first != last)
        {
            high = items.TryGetId(last);
        }
        if (high < low)
        {
            int swap = high;
            high = low;
            low = swap;
        }
        alol(id, new CellKey(low, high, spans.aide()));
        return id;
    }

    public int LookupName(string name)
    {
        return LookupNamePair(name, name);
    }

    public int LookupNamePair(string first, string last)
    {
        // An unknown name on either end, a negative id, gives -1 without touching the index; a
        // single name uses the same id for both ends.
        int low = items.GetIdByName(first);
        if (low < 0)
        {
            return -1;
        }
        int high = low;
        if (first != last)
        {
            high = items.GetIdByName(last);
        }
        if (high < 0)
        {
            return -1;
        }
        return LookupSpanRange(low, high);
    }

    public int LookupSpanRange(int first, int last)
    {
        // Ends are swapped so (5, 2) and (2, 5) build the same key and match one stored entry.
        if (last < first)
        {
            int swap = last;
            last = first;
            first = swap;
        }
        CellKey key = new CellKey(first, last, spans.aide());
        int found = aloi(key);
        return found > 0 ? found : adft(key);
    }

    public int LookupSpan(int id)
    {
        return LookupSpanRange(id, id);
    }

    public int FindKey(int id)
    {
        return FindKeyPairByIds(id, id);
    }

    public int FindKeyPairByIds(int first, int last)
    {
        // Ids are turned into names and looked up again, so the result comes from LookupNamePair,
        // including its -1 for unknown names.
        return LookupNamePair(items.GetNameAt(first), items.GetNameAt(last));
    }

    public int ResolveSpan(int id)
    {
        return __nee5e0ea615cd51030783acb2(id);
    }

    public bool TryGetSpanInfo(int id, out int sheet, out int first, out int last)
    {
        CellKey key = (CellKey)aloj(id);
        if (key == null)
        {
            first = -1;
            last = -1;
            sheet = -1;
            return false;
        }
        sheet = key.Sheet();
        if (sheet == spans.aide())
        {
            first = items.GetIdOf(key.Row());
            last = items.GetIdOf(key.Column());
            // Item ranges map the stored values again through items.GetIdOf; success needs both
            // results positive, or both stored values equal to -1.
            return first > 0 && last > 0 || key.Row() == -1 && key.Column() == -1;
        }
        // Ranges on other sheets return their stored values unchanged and always succeed.
        first = key.Row();
        last = key.Column();
        return true;
    }

    public bool TryGetSpanById(int id, out int sheet, out int first, out int last)
    {
        CellKey key = (CellKey)aloj(id);
        if (key == null)
        {
            first = -1;
            last = -1;
            sheet = -1;
            return false;
        }
        sheet = key.Sheet();
        first = key.Row();
        last = key.Column();
        // Unlike TryGetSpanInfo, the stored values are returned without mapping and both must be
        // positive.
        return first > 0 && last > 0;
    }

    public bool TryGetText(int sheet, int first, int last, out string text)
    {
        try
        {
            // Any exception from the text source ends in false with empty text instead of
            // propagating.
            TextSource source = spans.lfr(sheet);
            string prefix = source.ost();
            string part = source.aiyg(first);
            // An empty part for either end means the text cannot be built, so false is returned.
            if (part == string.Empty)
            {
                text = string.Empty;
                return false;
            }
            text = prefix + part;
            if (first != last)
            {
                part = source.aiyg(last);
                if (part == string.Empty)
                {
                    text = string.Empty;
                    return false;
                }
                text = text + StringTable.GetString2(1267861826) + part;
            }
            string quote = StringTable.GetString2(1267902276);
            // Each quote string in the text is replaced with another table string before the whole
            // is wrapped in quotes.
            text = quote + text.Replace(quote, StringTable.GetString2(1268173075)) + quote;
            return true;
        }
        catch
        {
            text = string.Empty;
            return false;
        }
    }

    public bool TryGetName(int id, out string name)
    {
        try
        {
            int sheet, first, last;
            if (!TryGetSpanInfo(id, out sheet, out first, out last))
            {
                name = string.Empty;
                return false;
            }
            // Ranges on other sheets take their text from TryGetText; item ranges are built from
            // item names below.
            if (sheet != spans.aide())
            {
                return TryGetText(sheet, first, last, out name);
            }
            string quote = StringTable.GetString2(1267902276);
            string escaped = StringTable.GetString2(1268173075);
            string part = items.GetNameAt(first);
            if (part == string.Empty)
            {
                name = string.Empty;
                return false;
            }
            name = quote + part.Replace(quote, escaped) + quote;
            if (first != last)
            {
                part = items.GetNameAt(last);
                if (part == string.Empty)
                {
                    name = string.Empty;
                    return false;
                }
                // For a pair the second name follows a separator, gets the same replacement, and a
                // single closing quote ends the string.
                name = name + StringTable.GetString2(1268173066) + part.Replace(quote, escaped) + quote;
            }
            return true;
        }
        catch
        {
            name = string.Empty;
            return false;
        }
    }

    public int IdOf(string name)
    {
        return items.GetIdByName(name);
    }

    public int ValueOf(int id)
    {
        return items.GetIdOf(id);
    }

    public string GetKey(int id)
    {
        return items.GetNameAt(id);
    }

    public int GetSize(int id)
    {
        return items.MeasureWidth(id);
    }

    public int FindWithin(string text, int id)
    {
        return items.MeasureText(text, id);
    }

    public string GetNameOf(int id)
    {
        return items.GetFormattedText(id);
    }

    public int GetLimit()
    {
        // Item ids run from 1 to GetCount, as GetCell checks, so the limit is one past the last
        // id.
        return items.GetCount() + 1;
    }

    private int MeasureHeight(int id)
    {
        return items.MeasureHeight(id);
    }

    public int ResolveHeight(int id)
    {
        int height = MeasureHeight(id);
        // A height of zero or less gives -1; otherwise the single-item range for that value is
        // looked up or registered.
        return height > 0 ? LookupSpan(height) : -1;
    }

    /// <summary>
    /// Fills Tag and Mark of a key, item keys through ValueOf and others by copying; returns false
    /// for null keys and for keys whose mapping went negative while a stored bound was positive,
    /// and leaves Tag at most Mark.
    /// </summary>
    private bool Normalize(CellKey key)
    {
        if (key == null)
        {
            return false;
        }
        if (key.Sheet() == spans.aide())
        {
            key.SetTag(ValueOf(key.Row()));
            key.SetMark(ValueOf(key.Column()));
        }
        else
        {
            key.SetTag(key.Row());
            key.SetMark(key.Column());
        }
        if ((key.Tag() < 0 || key.Mark() < 0) && (key.Row() > 0 || key.Column() > 0))
        {
            return false;
        }
        if (key.Tag() > key.Mark())
        {
            int tag = key.Tag();
            key.SetTag(key.Mark());
            key.SetMark(tag);
        }
        return true;
    }

    public bool IsInternal(int id)
    {
        // Id 0, or an empty index, counts as internal without reading a key.
        if (id == 0 || aloh() == 0)
        {
            return true;
        }
        CellKey key = (CellKey)aloj(id);
        return key.Sheet() == spans.aide();
    }

    /// <summary>
    /// Numbers the handles to keep from 0 upward in their current order and marks the rest with -1;
    /// a handle is kept when its count is positive or its position is below adfr, and its key
    /// normalizes. Counts 2, 0, 1 with adfr 0 give flags 0, -1, 1 and set adfo to 2.
    /// </summary>
    public void Compact()
    {
        int count = aloh();
        int next = 0;
        for (int i = 0; i < count; i++)
        {
            RefCountedHandle handle = adfn[i] as RefCountedHandle;
            if (handle == null)
            {
                continue;
            }
            if ((handle.GetCount() > 0 || i < adfr) && Normalize(handle.GetTarget() as CellKey))
            {
                handle.SetFlags(next);
                next++;
            }
            else
            {
                handle.SetFlags(-1);
            }
        }
        adfo = next;
    }

    public void WriteTable(RecordWriter writer, BiffVersion version)
    {
        int[] ids = alog();
        int count = 0;
        if (ids != null)
        {
            count = ids.Length;
        }
        // The count is written first and each entry adds three values, the sheet, first and last,
        // so both sizes grow by 6 per entry.
        RecordBuilder record = writer.hrl(6 + 6 * count);
        record.aehp(23, 2 + 6 * count);
        record.aehq(count);
        for (int i = 0; i < count; i++)
        {
            int sheet, first, last;
            TryGetSpanInfo(ids[i], out sheet, out first, out last);
            record.aehq(sheet);
            // Bounds are written one lower, so a stored 1 becomes 0, while -1 is written
            // unchanged.
            if (first != -1)
            {
                first--;
            }
            if (last != -1)
            {
                last--;
            }
            record.aehq(first);
            record.aehq(last);
        }
        writer.ahmm(record);
    }

    public EvalResult GetCell(int id, int row, int column, out object value)
    {
        // Ids outside 1 to GetCount, rows outside 0 to 65535 and columns outside 0 to 255 give
        // RefError with a null value.
        if (id < 1 || id > items.GetCount() || row < 0 || row > 65535 || column < 0 || column > 255)
        {
            value = null;
            return EvalResult.RefError;
        }
        return items[id].wnf(row, column, out value);
    }

    public bool TryGetCellInfo(int id, out int firstRow, out int firstColumn, out int lastRow, out int lastColumn)
    {
        // An invalid id yields false with all four bounds set to zero.
        if (id < 1 || id > items.GetCount())
        {
            firstRow = 0;
            firstColumn = 0;
            lastRow = 0;
            lastColumn = 0;
            return false;
        }
        return items[id].wne(out firstRow, out firstColumn, out lastRow, out lastColumn);
    }

    public bool IsReady()
    {
        return items.IsProtected();
    }
}
