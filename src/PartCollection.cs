/*
 * Keeps an ordered list of parts, fills it by reading a fetched record in steps of 8, and applies
 * each part in turn to a record builder.
 */
using System.Collections;

internal sealed class PartCollection
{
	private ArrayList items;
	public PartCollection()
	{
		items = new ArrayList();
	}
	public int Count()
	{
		return items.Count;
	}
	private int ComputeByteSize()
	{
		// Assumes 8 per part, the same stride LoadItems reads with.
		int set = 8 * (int) (Count());
		return set;
	}
	[System.Runtime.CompilerServices.IndexerName("Part")]
	public PartItem this[int index]
	{
		get
		{
			return items[index] as PartItem;
		}
	}
	public int ApplyAll(RecordBuilder rectangle)
	{
		for (int i = 0; i < Count(); i++)
		{
			this[i].Apply(rectangle);
		}
		return 1;
	}
	public void Add(PartItem bitSet)
	{
		items.Add(bitSet);
	}
	public void RemoveItem(int index)
	{
		// Out-of-range indices are ignored rather than throwing.
		if (index >= 0 && index < items.Count)
		{
			items.RemoveAt(index);
		}
	}
	public int LoadItems(RecordWriter point, uint count, uint len)
	{
		if (len != 0)
		{
			RecordBuilder rect;
			point.Fetch(count, len, out rect);
			// Each part covers 8 units of the record, so len 20 yields 2 parts at offsets 0 and 8,
			// and the remaining 4 are not read.
			int size = (int) len / 8;
			for (int i = 0; i < size; i++)
			{
				PartItem bs = new PartItem(0);
				bs.Apply(rect, (uint)(i * 8));
				Add(bs);
			}
			rect = null;
		}
		return 1;
	}
	public int GetByteSize()
	{
		int size = ComputeByteSize();
		return size;
	}
}
