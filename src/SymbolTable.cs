/*
 * Interns TrackedString entries, counts how often each is in use, and serializes the used ones
 * into size-limited records. AcquireEntry, RetainEntry and ReleaseEntry adjust totalReferences,
 * uniqueCount and per-id reference counts taken from each entry's tracked definitions.
 * AssignIndices must run before WriteTable, because it gives each in-use entry a consecutive mark
 * and WriteTable writes only entries marked 0 or more. Every eighth written entry also gets a
 * bucket in a separate writer, whose records are appended to the main writer at the end.
 */
using System;
using System.Collections;

internal sealed class SymbolTable
{
    public SymbolTable()
    {
        this.indexByEntry = new Hashtable();
        this.referenceCounts = new Hashtable();
        this.entries = new ArrayList();
        // Number of written entries between bucket records.
        this.bucketSize = 8;
    }
    public int EntryCount()
    {
        int count = this.entries.Count;
        return count;
    }
    /// <summary>
    /// A missing id starts at 1 here and at -1 in DecrementReference, so each count is a running
    /// balance that can go negative.
    /// </summary>
    private void IncrementReference(int id)
    {
        object obj = this.referenceCounts[id];
        bool flag = obj == null;
        if (flag)
        {
            this.referenceCounts[id] = 1;
        }
        else
        {
            this.referenceCounts[id] = (int)obj + 1;
        }
    }
    private void DecrementReference(int id)
    {
        object obj = this.referenceCounts[id];
        bool flag = obj == null;
        if (flag)
        {
            this.referenceCounts[id] = -1;
        }
        else
        {
            this.referenceCounts[id] = (int)obj - 1;
        }
    }
    /// <summary>
    /// Ids that were never counted, or whose balance is 0 or below, report false.
    /// </summary>
    public bool IsReferenced(int id)
    {
        object obj = this.referenceCounts[id];
        bool flag = obj == null;
        bool result;
        if (flag)
        {
            result = false;
        }
        else
        {
            result = ((int)obj > 0);
        }
        return result;
    }
    private int IndexOf(TrackedString entry)
    {
        // The Hashtable lookup relies on TrackedString's Equals and GetHashCode, so equal entries
        // share one index.
        object obj = this.indexByEntry[entry];
        bool flag = obj == null;
        int result;
        if (flag)
        {
            result = -1;
        }
        else
        {
            result = (int)obj;
        }
        return result;
    }
    public int InternString(string text)
    {
        TrackedString entry = new TrackedString(text);
        int result = this.AcquireEntry(entry);
        return result;
    }
    /// <summary>
    /// Always appends a new slot, but an entry already indexed keeps its first index, so IndexOf
    /// still returns the older slot.
    /// </summary>
    internal int AppendEntry(TrackedString entry)
    {
        int num = this.entries.Add(entry);
        bool flag = !this.indexByEntry.ContainsKey(entry);
        if (flag)
        {
            this.indexByEntry.Add(entry, num);
        }
        int result = num;
        return result;
    }
    /// <summary>
    /// Each tracked definition raises the count of the id given by its GetValue; RemoveReferences
    /// lowers the same ids, so the two must stay paired.
    /// </summary>
    private void AddReferences(TrackedString entry)
    {
        bool flag = entry == null;
        if (!flag)
        {
            int num = entry.GetTrackedCount();
            bool flag2 = num <= 0;
            if (!flag2)
            {
                for (int i = 0; i < num; i++)
                {
                    this.IncrementReference(entry.GetTracker()[i].GetValue());
                }
            }
        }
    }
    private void RemoveReferences(TrackedString entry)
    {
        bool flag = entry == null;
        if (!flag)
        {
            bool flag2 = entry.GetTrackedCount() <= 0;
            if (!flag2)
            {
                int num = entry.GetTrackedCount();
                bool flag3 = num <= 0;
                if (!flag3)
                {
                    for (int i = 0; i < num; i++)
                    {
                        this.DecrementReference(entry.GetTracker()[i].GetValue());
                    }
                }
            }
        }
    }
    /// <summary>
    /// An entry already present resolves to the stored instance and the argument is discarded; a
    /// new one has its position reset and is appended. totalReferences grows on every call.
    /// </summary>
    public int AcquireEntry(TrackedString entry)
    {
        int num = this.IndexOf(entry);
        bool flag = num < 0;
        if (flag)
        {
            this.totalReferences++;
            entry.ResetPosition();
            num = this.entries.Add(entry);
            this.indexByEntry.Add(entry, num);
        }
        else
        {
            this.totalReferences++;
            entry = (TrackedString)this.entries[num];
        }
        // Per-id references and uniqueCount rise only when the position is 0 before Advance, and
        // ReleaseEntry lowers them only when it is 1 before StepBack, so they count entries in use
        // rather than calls.
        bool flag2 = entry.GetPosition() == 0;
        if (flag2)
        {
            this.AddReferences(entry);
            this.uniqueCount++;
        }
        entry.Advance();
        int result = num;
        return result;
    }
    public void ReleaseEntry(int id)
    {
        // An id outside the list throws from the ArrayList indexer; a null slot is ignored.
        TrackedString entry = (TrackedString)this.entries[id];
        bool flag = entry != null;
        if (flag)
        {
            this.totalReferences--;
            bool flag2 = entry.GetPosition() == 1;
            if (flag2)
            {
                this.uniqueCount--;
                this.RemoveReferences(entry);
            }
            entry.StepBack();
        }
    }
    /// <summary>
    /// Does the same bookkeeping as AcquireEntry but by id; for a null slot it changes nothing and
    /// returns false.
    /// </summary>
    public bool RetainEntry(int id)
    {
        TrackedString entry = (TrackedString)this.entries[id];
        bool flag = entry != null;
        if (flag)
        {
            bool flag2 = entry.GetPosition() == 0;
            if (flag2)
            {
                this.uniqueCount++;
                this.AddReferences(entry);
            }
            this.totalReferences++;
            entry.Advance();
        }
        bool result = entry != null;
        return result;
    }
    public TrackedString this[int index]
    {
        get
        {
            // Out-of-range indices give null instead of throwing.
            bool flag = index >= 0 && index < this.EntryCount();
            TrackedString result;
            if (flag)
            {
                result = (TrackedString)this.entries[index];
            }
            else
            {
                result = null;
            }
            return result;
        }
    }
    public void ReplaceEntry(int oldId, int newId)
    {
        // Equal ids are a no-op; otherwise the old entry is released before the new one is
        // retained.
        bool flag = oldId == newId;
        if (!flag)
        {
            this.ReleaseEntry(oldId);
            this.RetainEntry(newId);
        }
    }
    /// <summary>
    /// Resets the per-call writing state; extWriter collects bucket records apart from writer and
    /// is dropped before returning.
    /// </summary>
    public int WriteTable(RecordWriter writer, uint position, int recordSize, ContextMap contextMap)
    {
        RecordBuilder record = null;
        int num = 1;
        this.isFirstTableRecord = true;
        this.isFirstExtRecord = true;
        this.extWriter = new RecordWriter();
        this.extRecord = null;
        this.maxRecordSize = recordSize;
        bool flag = this.EntryCount() > 0;
        if (flag)
        {
            int num2 = 0;
            // num2 counts only written entries, so the bucket spacing and the index passed to
            // WriteEntry skip unmarked slots.
            for (int i = 0; i < this.EntryCount(); i++)
            {
                TrackedString entry = (TrackedString)this.entries[i];
                bool flag2 = entry != null;
                if (flag2)
                {
                    bool flag3 = entry.GetMark() >= 0;
                    if (flag3)
                    {
                        num = this.WriteEntry((uint)num2, entry, ref record, writer, ref position, contextMap);
                        num2++;
                    }
                    bool flag4 = num == -1;
                    if (flag4)
                    {
                        break;
                    }
                }
            }
            // Every record is closed the same way: alwl stores aehq() minus 4 into it and ahmm
            // hands it to its writer. A final record whose aehq() is 4 or less is not emitted.
            bool flag5 = record != null;
            if (flag5)
            {
                bool flag6 = record.aehq() > 4u;
                if (flag6)
                {
                    record.alwl((ushort)(record.aehq() - 4u), 2);
                    writer.ahmm(record);
                }
            }
        }
        bool flag7 = num == 1 && this.extRecord != null && this.extRecord.aehq() > 4u;
        if (flag7)
        {
            this.extRecord.alwl((ushort)(this.extRecord.aehq() - 4u), 2);
            this.extWriter.ahmm(this.extRecord);
        }
        bool flag8 = num == 1;
        if (flag8)
        {
            // The bucket records are appended to the main writer only after all table records.
            writer.hrl(this.extWriter);
        }
        this.extWriter = null;
        this.extRecord = null;
        return num;
    }
    /// <summary>
    /// In-use entries get marks 0, 1, 2 and so on in list order, and unused ones get -1: positions
    /// 2, 0, 1 give marks 0, -1, 1.
    /// </summary>
    public void AssignIndices()
    {
        int num = 0;
        bool flag = this.EntryCount() <= 0;
        if (!flag)
        {
            for (int i = 0; i < this.EntryCount(); i++)
            {
                TrackedString entry = (TrackedString)this.entries[i];
                bool flag2 = entry != null;
                if (flag2)
                {
                    bool flag3 = entry.GetPosition() > 0;
                    if (flag3)
                    {
                        entry.SetMark(num);
                        num++;
                    }
                    else
                    {
                        entry.SetMark(-1);
                    }
                }
            }
        }
    }
    /// <summary>
    /// Returns the mark set by AssignIndices; an out-of-range id or a null slot throws.
    /// </summary>
    public int GetEntryId(int id)
    {
        TrackedString entry = this[id];
        bool flag = entry != null;
        int result;
        if (flag)
        {
            result = entry.GetMark();
        }
        else
        {
            throw new Exception("Invalid object Id");
        }
        return result;
    }
    private int GetMaxRecordSize()
    {
        int result = this.maxRecordSize;
        return result;
    }
    private void SetMaxRecordSize(int size)
    {
        this.maxRecordSize = size;
    }
    /// <summary>
    /// Opens an ext record when none is open, giving the first one a distinct header that includes
    /// bucketSize. Each bucket adds the position, the record offset and a zero; when aehq() plus 8
    /// would pass the capacity, the record is closed and the bucket goes into a fresh one.
    /// </summary>
    private int AddBucket(ref RecordBuilder record, RecordWriter writer, uint position, ushort recordOffset)
    {
        bool flag = record == null;
        if (flag)
        {
            record = writer.hrl((uint)(this.GetMaxRecordSize() + 4));
            bool flag2 = this.isFirstExtRecord;
            if (flag2)
            {
                record.aehq(255);
                record.aehq(0);
                record.aehp(this.bucketSize);
                this.isFirstExtRecord = false;
            }
            else
            {
                record.aehq(60);
                record.aehq(0);
            }
        }
        bool flag3 = (long)(ulong)(record.aehq() + 8u) > this.GetMaxRecordSize() + 4;
        int result;
        if (flag3)
        {
            record.alwl((ushort)(record.aehq() - 4u), 2);
            writer.ahmm(record);
            record = null;
            result = this.AddBucket(ref record, writer, position, recordOffset);
        }
        else
        {
            record.aehq(position);
            record.aehp(recordOffset);
            record.aehq(0);
            result = 1;
        }
        return result;
    }
    /// <summary>
    /// Closes the current record if there is one, opens a new one with the table header, adds the
    /// new record's aehq() to position and returns the space left.
    /// </summary>
    private int StartRecord(ref RecordBuilder record, RecordWriter writer, ref uint position)
    {
        bool flag = record != null;
        if (flag)
        {
            record.alwl((ushort)(record.aehq() - 4u), 2);
            writer.ahmm(record);
        }
        record = writer.hrl((uint)(this.GetMaxRecordSize() + 4));
        // Because the flag is passed by ref, only the very first table record carries
        // totalReferences and uniqueCount; later ones get the short header.
        this.WriteRecordHeader(record, ref this.isFirstTableRecord);
        position += record.aehq();
        int result = (int)((long)this.GetMaxRecordSize() - (long)((ulong)record.aehq()));
        return result;
    }
    private int WriteEntry(uint index, TrackedString entry, ref RecordBuilder record, RecordWriter writer, ref uint position, ContextMap contextMap)
    {
        int num = 0;
        bool flag = record == null;
        if (flag)
        {
            num = this.StartRecord(ref record, writer, ref position);
        }
        else
        {
            num = (int)((long)this.GetMaxRecordSize() - (long)((ulong)record.aehq()));
        }
        // An entry header takes 3 bytes (length and flags byte), or 5 with the tracked-count flag
        // 8. A new record is started unless the header plus one 2-byte character fits.
        int num2 = 3;
        byte b = 1;
        bool flag2 = entry.GetTrackedCount() > 0;
        if (flag2)
        {
            num2 += 2;
            b |= 8;
        }
        bool flag3 = num < num2 + 2;
        if (flag3)
        {
            num = this.StartRecord(ref record, writer, ref position);
        }
        // The bucket is added after any record switch, so it points at where this entry's header
        // begins.
        bool flag4 = index % (uint)this.bucketSize == 0U;
        if (flag4)
        {
            this.AddBucket(ref this.extRecord, this.extWriter, position, (ushort)record.aehq());
        }
        // The length counts UTF-16 code units; flag value 1 in b makes every character take two
        // bytes here.
        int num3 = entry.GetText().Length;
        record.aehp((ushort)num3);
        record.aehp(b);
        bool flag5 = (b & 8) > 0;
        if (flag5)
        {
            record.aehp((ushort)entry.GetTrackedCount());
        }
        position += (uint)num2;
        num -= num2;
        string text = entry.GetText();
        int i;
        // Text that does not fit is split across records, with each continuation chunk preceded by
        // one flag byte. With 10 characters and 12 bytes left, 6 characters (12 bytes) go in, a
        // new record starts, and then one flag byte and the remaining 4 characters (8 bytes)
        // follow.
        for (i = 0; num3 > 0; )
        {
            bool flag6 = i > 0;
            if (flag6)
            {
                record.aehp((byte)(b & 1));
                position += 1U;
                num--;
            }
            bool flag7 = num >= num3 << (int)(b & 1);
            if (flag7)
            {
                bool flag8 = (b & 1) > 0;
                if (flag8)
                {
                    record.aehq((i == 0) ? text : text.Substring(i));
                }
                else
                {
                    record.alvz((i == 0) ? text : text.Substring(i));
                }
                position += (uint)(num3 << (int)(b & 1));
                num -= num3 << (int)(b & 1);
                num3 = 0;
                break;
            }
            int num4 = num >> (int)(b & 1);
            bool flag9 = num4 > 0;
            if (flag9)
            {
                record.aehq(text.Substring(i, num4));
                position += (uint)(num4 << (int)(b & 1));
                num -= num4 << (int)(b & 1);
                num3 -= num4;
                i += num4;
            }
            num = this.StartRecord(ref record, writer, ref position);
        }
        bool flag10 = (b & 8) > 0;
        if (flag10)
        {
            int num5 = entry.GetTrackedCount();
            for (i = 0; i < num5; i++)
            {
                // Each tracked pair takes 4 bytes (its position, then the contextMap.ahuq
                // translation of its value) and is never split across records.
                bool flag11 = num < 4;
                if (flag11)
                {
                    num = this.StartRecord(ref record, writer, ref position);
                }
                SymbolDefinition definition = entry.GetTracker()[i];
                record.aehp((ushort)definition.GetPosition());
                int num6 = definition.GetValue();
                int num7 = contextMap.ahuq(num6);
                record.aehp((ushort)num7);
                num -= 4;
                position += 4U;
            }
        }
        return 1;
    }
    private int WriteRecordHeader(RecordBuilder record, ref bool isFirst)
    {
        bool flag = isFirst;
        if (flag)
        {
            record.aehq(252);
            record.aehq(0);
            record.aehq((uint)this.totalReferences);
            record.aehq((uint)this.uniqueCount);
            isFirst = false;
        }
        else
        {
            record.aehq(60);
            record.aehq(0);
        }
        return 1;
    }
    private Hashtable indexByEntry;
    private ArrayList entries;
    private int totalReferences;
    private int uniqueCount;
    private int maxRecordSize;
    private bool isFirstTableRecord;
    private bool isFirstExtRecord;
    private ushort bucketSize;
    private RecordWriter extWriter;
    private RecordBuilder extRecord;
    private Hashtable referenceCounts;
}
