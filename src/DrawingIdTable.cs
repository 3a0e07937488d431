/*
 * Keeps a list of PartItem entries keyed by a ushort id, hands out ids and slot numbers from them,
 * and writes itself as one record. AcquireSlot finds or appends an entry and numbers slots in
 * blocks of 1024 per entry position. maxSlot, slotCount and lastId accumulate totals that the
 * writer emits ahead of the entries.
 */
using System;

internal sealed class DrawingIdTable : DrawingGroupRecord
{
    private PartCollection entries;

    private uint maxSlot;

    private uint slotCount;

    private uint lastId;

    public DrawingIdTable()
    {
        entries = new PartCollection();
    }

    public override int __ncde6289b8bb4943e94595a36()
    {
        int size = 0;
        // An empty table reports size 0, which makes the writer skip the record entirely.
        if (GetEntryCount() > 0)
        {
            size = 24 + entries.GetByteSize();
        }
        int result = size;
        return result;
    }

    public int GetEntryCount()
    {
        int result = entries.Count();
        return result;
    }

    internal void RemoveEntry(ushort id)
    {
        if (GetEntryCount() > 0 && id != 0)
        {
            for (int i = 0; i < GetEntryCount(); i++)
            {
                if (entries[i].adgf() == id)
                {
                    entries.RemoveItem(i);
                    // Only the first entry with that id is removed. lastId is lowered with it but
                    // stops at zero instead of wrapping.
                    if (lastId != 0)
                    {
                        lastId--;
                    }
                    break;
                }
            }
        }
    }

    private int FindEntry(ushort id)
    {
        int count = GetEntryCount();
        for (int i = 0; i < count; i++)
        {
            // Entries whose adgg() value has reached 1024 are skipped, so AcquireSlot appends a
            // fresh entry for the same id once a block is full.
            if (entries[i].adgf() == id && entries[i].adgg() < 1024)
            {
                int result = i;
                return result;
            }
        }
        return -1;
    }

    internal override int __ncde6289b8bb4943e94595a36(RecordBuilder builder)
    {
        int size = msz();
        if (size > 0)
        {
            // The length given excludes the 8-byte record header. The fields that follow are
            // maxSlot + 1, entry count + 1, slotCount and lastId.
            RecordReader2.zbt(builder, 0, 0, 61446, (uint)(size - 8));
            builder.aehq(maxSlot + 1);
            builder.aehp(GetEntryCount() + 1);
            builder.aehq(slotCount);
            builder.aehq(lastId);
            entries.ApplyAll(builder);
        }
        return 1;
    }

    internal override int __ncde6289b8bb4943e94595a36(RecordReader2 header, RecordWriter writer, uint offset, uint length)
    {
        msx = new RecordReader2(header);
        // Skips the first 16 bytes of the given range before loading entries from the rest.
        int result = entries.LoadItems(writer, offset + 16u, length - 16u);
        return result;
    }

    public int AllocateId(ref ushort id)
    {
        lastId++;
        id = (ushort)lastId;
        return 1;
    }

    public uint AcquireSlot(ushort id)
    {
        int index = FindEntry(id);
        uint slot;
        if (index < 0)
        {
            PartItem entry = new PartItem(id);
            index = GetEntryCount();
            entries.Add(entry);
        }
        // For example, the entry at position 1 with adgg() of 5 gives slot (1 + 1) * 1024 + 5 =
        // 2053.
        slot = (uint)((index + 1) * 1024) + entries[index].adgg();
        PartItem current = entries[index];
        uint used = current.adgg();
        current.adgf(used + 1);
        if (slot > maxSlot)
        {
            maxSlot = slot;
        }
        slotCount++;
        uint result = slot;
        return result;
    }
}
