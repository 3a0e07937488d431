/// <summary>
/// Keeps an ordered, 1-based list of Cell2 items and indexes them three ways: by position, name and
/// id. The three Hashtables must stay in step. Inserting an item shifts later items up, removing
/// one shifts them down, and a move rotates the items in between. The list also tracks the active
/// item, a zero-based first-tab index and a selected count. It prepares the items for writing
/// (encoding, offsets, sizes) and then emits their records through a RecordWriter.
/// </summary>
internal sealed class ItemList2 : IPropertyCollection, System.Collections.IEnumerable
{
	private DocumentHost host;

	/// <summary>
	/// Count of this map is the item count, so every key from 1 to Count must be present, with no
	/// gaps.
	/// </summary>
	private System.Collections.Hashtable itemsByPosition;

	private System.Collections.Hashtable itemsById;

	private System.Collections.Hashtable itemsByName;

	/// <summary>
	/// Last id handed out by NextId; ids start at 1 and grow even after removals.
	/// </summary>
	private int lastId;

	internal Cell2 activeItem;

	internal RangeIndex observer;

	/// <summary>
	/// Set by ApplyEncoding and read back through GetDirtyCount.
	/// </summary>
	private int selectedCount;

	/// <summary>
	/// Zero-based, that is position minus one, and written into the item view record.
	/// </summary>
	private int firstTab;

	public ItemList2(DocumentHost owner)
	{
		host = owner;

		itemsByPosition = new System.Collections.Hashtable();

		itemsByName = new System.Collections.Hashtable();

		itemsById = new System.Collections.Hashtable();

		lastId = 0;

		activeItem = null;

		observer = new RangeIndex(this);
	}

	public RangeIndex GetObserver()
	{
		RangeIndex result = observer;
		return result;
	}

	internal bool IsNameAvailable(int position, string name)
	{
		// An invalid name throws instead of returning false.
		bool flag = name.Length > 31;
		if (flag)
		{
			throw new System.Exception(StringTable.GetString2(1268166760));
		}
		bool flag2 = name.IndexOf('[') >= 0 || name.IndexOf(':') >= 0 || name.IndexOf('*') >= 0 || name.IndexOf('?') >= 0 || name.IndexOf('/') >= 0 || name.IndexOf('\\') >= 0 || !(name.IndexOf(']') < 0);
		if (flag2)
		{
			throw new System.Exception(StringTable.GetString2(1268166708));
		}

		// The name lookup is an exact, case-sensitive key match. A taken name still counts as
		// available when it belongs to the item at the given position, so an item can keep its own
		// name.
		bool flag3 = FindByName(name) == null;
		bool result;
		if (flag3)
		{
			result = true;
		}
		else
		{
			result = FindByName(name).GetPosition() == position;
		}
		return result;
	}

	/// <summary>
	/// Tries DefaultItemName plus Count+1, then keeps counting up until a name is free. For
	/// example, with 3 items and "X4" taken, it yields "X5". Position 0 never matches an item, so
	/// any taken name is treated as unavailable.
	/// </summary>
	private string NextDefaultName()
	{
		int num = GetCount();
		int num2;
		bool flag;
		do
		{
			int position = 0;
			string text = host.DefaultItemName;
			num2 = (num = num + 1);
			flag = !IsNameAvailable(position, text + num2.ToString());
		}
		while (flag);
		string result = host.DefaultItemName + num.ToString();
		return result;
	}

	public void SelectPosition(int position)
	{
		// Positions outside 1..Count are ignored silently.
		bool flag = position > 0 && !(position > GetCount());
		if (flag)
		{
			firstTab = position - 1;
		}
	}

	[System.Runtime.CompilerServices.IndexerName("Item")]
	public Cell2 this[int position]
	{
		get
		{
			bool flag = position < 1 || position > GetCount();
			if (flag)
			{
				throw new System.Exception(StringTable.GetString2(1268166679));
			}
			Cell2 result = (Cell2)itemsByPosition[position];
			return result;
		}
	}

	public Cell2 FindByName(string name)
	{
		Cell2 result = (Cell2)itemsByName[name];
		return result;
	}

	IPropertyBag IPropertyCollection.this[int position]
	{
		get
		{
			bool flag = position < 1 || position > GetCount();
			if (flag)
			{
				throw new System.Exception(string.Format(StringTable.GetString2(1268167165), position));
			}
			IPropertyBag result = (Cell2)itemsByPosition[position];
			return result;
		}
	}

	IPropertyBag IPropertyCollection.GetByName(string name)
	{
		IPropertyBag result = (Cell2)itemsByName[name];
		return result;
	}

	internal Cell2 FindById(int id)
	{
		Cell2 result = (Cell2)itemsById[id];
		return result;
	}

	[System.Runtime.CompilerServices.SpecialName]
	public int GetCount()
	{
		int count = itemsByPosition.Count;
		return count;
	}

	private int NextId()
	{
		int value = lastId + 1;
		lastId = value;
		int result = value;
		return result;
	}

	private Cell2 CreateAt(int position)
	{
		Cell2 cell;
		// Position Count+1 is allowed and means append.
		bool flag = position > GetCount() + 1 || position < 1;
		if (flag)
		{
			throw new System.Exception(StringTable.GetString2(1268167135));
		}
		string text = NextDefaultName();
		bool flag2 = position < GetCount() + 1;
		if (flag2)
		{
			// Shifts from the end downward so no item is overwritten. Inserting at 2 among 3 items
			// moves 3 to 4, then 2 to 3. The slot nulled at position is filled by the new cell
			// below.
			for (int i = GetCount() + 1; i > position; i--)
			{
				cell = (Cell2)itemsByPosition[i - 1];
				itemsByPosition[i] = cell;
				cell.SetPosition(i);
				itemsByPosition[i - 1] = null;
			}
		}
		cell = new Cell2(host, position, text, NextId());
		itemsByPosition[position] = cell;
		itemsByName[cell.GetName()] = cell;
		itemsById[cell.GetId()] = cell;
		// Only the very first item of the list is selected automatically.
		bool flag4 = GetCount() == 1;
		if (flag4)
		{
			cell.Select();
		}
		Cell2 result = cell;
		return result;
	}

	private int CountVisibleSelected()
	{
		int num = 0;
		for (int i = 1; i <= GetCount(); i++)
		{
			bool flag = this[i].GetState() == CellState.Visible && this[i].IsSelected();
			if (flag)
			{
				num++;
			}
		}
		int result = num;
		return result;
	}

	private int FindFirstVisibleSelected()
	{
		for (int num = 1; num <= GetCount(); num++)
		{
			bool flag = this[num].GetState() == CellState.Visible && this[num].IsSelected();
			if (flag)
			{
				return num;
			}
		}
		return 0;
	}

	private int FindFirstVisible()
	{
		for (int num = 1; num <= GetCount(); num++)
		{
			bool flag = this[num].GetState() == CellState.Visible;
			if (flag)
			{
				return num;
			}
		}
		return 0;
	}

	internal void Deactivate(int position)
	{
		Cell2 cell = this[position];
		bool flag = firstTab == position - 1;
		if (flag)
		{
			// FindFirstVisible returns 0 when nothing is visible, so the decrement runs only for a
			// real 1-based position.
			int num = FindFirstVisible();
			bool flag2 = num > 0;
			if (flag2)
			{
				num--;
			}
			firstTab = num;
		}
		bool flag3 = cell == activeItem;
		if (flag3)
		{
			activeItem = null;
		}
		// The deactivated cell is deselected. Selection then passes to the first visible selected
		// item, or failing that to the first visible item, which is also unhidden.
		bool flag4 = cell.IsSelected() || activeItem == null;
		if (flag4)
		{
			int num = 0;
			cell.Deselect();
			bool flag5 = CountVisibleSelected() > 0;
			if (flag5)
			{
				num = FindFirstVisibleSelected();
			}
			bool flag6 = num == 0;
			if (flag6)
			{
				num = FindFirstVisible();
			}
			bool flag7 = num > 0;
			if (flag7)
			{
				this[num].SetHidden(false);
				this[num].Select();
			}
		}
	}

	internal void Release(int position)
	{
		Cell2 cell = this[position];
		bool flag = firstTab == 0 && FindFirstVisible() == position;
		if (flag)
		{
			firstTab = position - 1;
		}
		bool flag2 = activeItem == null;
		if (flag2)
		{
			cell.Select();
		}
	}

	internal void RemoveAt(int position)
	{
		bool flag = position > GetCount() || position < 1;
		if (flag)
		{
			throw new System.Exception(StringTable.GetString2(1268167135));
		}
		Cell2 cell = this[position];
		bool flag2 = cell == activeItem;
		if (flag2)
		{
			activeItem = null;
		}
		// The count is captured before removal because GetCount drops by one once the position key
		// is removed.
		int num = GetCount();
		itemsByPosition.Remove(cell.GetPosition());
		itemsByName.Remove(cell.GetName());
		itemsById.Remove(cell.GetId());
		cell = null;
		// With 4 items, removing 2 moves 3 to 2 and 4 to 3, then drops key 4, so Count becomes 3.
		for (int num2 = position + 1; num2 <= num; num2++)
		{
			cell = (Cell2)itemsByPosition[num2];
			itemsByPosition[num2 - 1] = cell;
			cell.SetPosition(num2 - 1);
			itemsByPosition.Remove(num2);
		}
		// When the active item was removed, the first remaining item becomes active.
		bool flag4 = activeItem == null && GetCount() > 0;
		if (flag4)
		{
			activeItem = this[1];
		}
		bool flag5 = firstTab >= GetCount();
		if (flag5)
		{
			firstTab = 0;
		}
	}

	IPropertyBag IPropertyCollection.Add()
	{
		IPropertyBag result = AddItem();
		return result;
	}

	public Cell2 AddItem()
	{
		Cell2 result = CreateAt(GetCount() + 1);
		return result;
	}

	IPropertyBag IPropertyCollection.FindIndexed(object before, int count)
	{
		IPropertyBag result = ((IPropertyCollection)this).Find(before, null, count);
		return result;
	}

	IPropertyBag IPropertyCollection.FindItem(object before)
	{
		IPropertyBag result = ((IPropertyCollection)this).Find(before, null, 1);
		return result;
	}

	IPropertyBag IPropertyCollection.Lookup(object after, int count)
	{
		IPropertyBag result = ((IPropertyCollection)this).Find(null, after, count);
		return result;
	}

	IPropertyBag IPropertyCollection.LookupItem(object after)
	{
		IPropertyBag result = ((IPropertyCollection)this).Find(null, after, 1);
		return result;
	}

	/// <summary>
	/// Accepts null, an item, an int position or a string name. An unknown name yields null, a
	/// position out of range throws, and any other type throws.
	/// </summary>
	internal IPropertyBag ResolveItem(object item)
	{
		bool flag = item == null;
		IPropertyBag result;
		if (flag)
		{
			result = null;
		}
		else
		{
			bool flag2 = item is IPropertyBag;
			if (flag2)
			{
				result = (IPropertyBag)item;
			}
			else
			{
				bool flag3 = item is int;
				if (flag3)
				{
					result = this[(int)item];
				}
				else
				{
					bool flag4 = item is string;
					if (flag4)
					{
						result = FindByName((string)item);
					}
					else
					{
						throw new System.Exception(StringTable.GetString2(1268167109));
					}
				}
			}
		}
		return result;
	}

	IPropertyBag IPropertyCollection.FindPair(object before, object after)
	{
		IPropertyBag result = ((IPropertyCollection)this).Find(before, after, 1);
		return result;
	}

	/// <summary>
	/// Inserts count new items at consecutive positions and returns the last one, or null when
	/// count is 0. Because `before` is applied after `after`, it wins when both are given. When
	/// neither is given, the items are appended. For example, after = the item at 2 with count 3
	/// creates items at 3, 4 and 5.
	/// </summary>
	IPropertyBag IPropertyCollection.Find(object before, object after, int count)
	{
		int num = 0;
		IPropertyBag afterItem = ResolveItem(after);
		IPropertyBag beforeItem = ResolveItem(before);
		bool flag = afterItem != null;
		if (flag)
		{
			num = afterItem.GetPosition() + 1;
		}
		bool flag2 = beforeItem != null;
		if (flag2)
		{
			num = beforeItem.GetPosition();
		}
		bool flag3 = num == 0;
		if (flag3)
		{
			num = GetCount() + 1;
		}
		IPropertyBag created = null;
		for (int num2 = 0; num2 < count; num2++)
		{
			created = CreateAt(num + num2);
		}
		IPropertyBag result = created;
		return result;
	}

	internal void MoveItem(int from, int to)
	{
		bool flag = from == to;
		if (!flag)
		{
			bool flag2 = from > GetCount() || from < 1 || to > GetCount() || to < 1;
			if (flag2)
			{
				throw new System.Exception(StringTable.GetString2(1268167135));
			}
			// The moved cell is captured first because its slot is overwritten by the shift.
			// Moving from 2 to 4 moves 3 to 2 and 4 to 3, then puts the cell at 4.
			Cell2 cell = this[from];
			bool flag3 = from < to;
			if (flag3)
			{
				for (int num = from + 1; num <= to; num++)
				{
					itemsByPosition[num - 1] = itemsByPosition[num];
					this[num - 1].SetPosition(num - 1);
				}
			}
			else
			{
				for (int num = from - 1; num >= to; num--)
				{
					itemsByPosition[num + 1] = itemsByPosition[num];
					this[num + 1].SetPosition(num + 1);
				}
			}
			itemsByPosition[to] = cell;
			cell.SetPosition(to);
		}
	}

	internal void RenameItem(int position, string oldName, string newName)
	{
		// Only the name map is re-keyed; the Cell2 itself is not touched here.
		Cell2 value = (Cell2)itemsByName[oldName];
		itemsByName.Remove(oldName);
		itemsByName[newName] = value;
	}

	internal int GetIdByName(string name)
	{
		Cell2 cell = (Cell2)itemsByName[name];
		bool flag = cell != null;
		int result;
		if (flag)
		{
			result = cell.GetId();
		}
		else
		{
			result = -1;
		}
		return result;
	}

	internal int GetIdByPosition(int position)
	{
		Cell2 cell = (Cell2)itemsByPosition[position];
		bool flag = cell != null;
		int result;
		if (flag)
		{
			result = cell.GetId();
		}
		else
		{
			result = -1;
		}
		return result;
	}

	internal void RefreshAll()
	{
		for (int i = 1; i <= GetCount(); i++)
		{
			this[i].Deselect();
		}
	}

	internal void ApplyEncoding(BiffVersion version)
	{
		// Counts the selected items while encoding each one. If the list is empty, one item is
		// added first so there is always something to write.
		selectedCount = 0;
		bool flag = GetCount() == 0;
		if (flag)
		{
			AddItem();
		}
		for (int i = 1; i <= itemsByPosition.Count; i++)
		{
			Cell2 cell = this[i];
			bool flag2 = cell.IsSelected();
			if (flag2)
			{
				selectedCount++;
			}
			cell.ApplyEncoding(version);
		}
		// The index is compacted for every version except Biff5, matching WriteItem, which writes
		// the index only for those versions.
		bool flag4 = version != BiffVersion.Biff5;
		if (flag4)
		{
			observer.Compact();
		}
	}

	internal void SetEncoding(BiffVersion version)
	{
		selectedCount = 0;
		for (int i = 1; i <= itemsByPosition.Count; i++)
		{
			this[i].SetEncoding(version);
		}
	}

	/// <summary>
	/// Each item's offset is the running total of the preceding record sizes. Starting at 100 with
	/// sizes 20 and 30, the offsets are 100, 120 and then 150.
	/// </summary>
	internal void SetWidths(BiffVersion version, uint offset)
	{
		for (int i = 1; i <= itemsByPosition.Count; i++)
		{
			this[i].SetOffset(version, offset);
			offset += (uint)this[i].GetRecordSize();
		}
	}

	internal void ApplyStyle(CellStyle2 style)
	{
		for (int i = 1; i <= itemsByPosition.Count; i++)
		{
			this[i].ApplyStyle(style);
		}
	}

	internal int GetDirtyCount()
	{
		int result = selectedCount;
		return result;
	}

	internal int FindIdByName(string name)
	{
		Cell2 cell = FindByName(name);
		bool flag = cell == null;
		int result;
		if (flag)
		{
			result = -1;
		}
		else
		{
			result = cell.GetId();
		}
		return result;
	}

	/// <summary>
	/// An out-of-range position throws in the indexer, and that exception is turned into -1 here.
	/// </summary>
	internal int TryGetId(int position)
	{
		int result;
		try
		{
			result = this[position].GetId();
		}
		catch
		{
			result = -1;
		}
		return result;
	}

	/// <summary>
	/// Looks the item up by id and returns its position, or -1 when no item has that id.
	/// </summary>
	internal int GetIdOf(int id)
	{
		Cell2 cell = FindById(id);
		bool flag = cell == null;
		int result;
		if (flag)
		{
			result = -1;
		}
		else
		{
			result = cell.GetPosition();
		}
		return result;
	}

	internal string GetNameAt(int position)
	{
		// Out-of-range positions throw in the indexer, so Empty comes back only when the stored
		// cell is null.
		Cell2 cell = this[position];
		bool flag = cell == null;
		string result;
		if (flag)
		{
			result = string.Empty;
		}
		else
		{
			result = cell.GetName();
		}
		return result;
	}

	private void WriteIndex(RecordWriter writer, BiffVersion version)
	{
		GetObserver().GetIndex().Write(writer, version, GetCount());
	}

	private void WriteCount(RecordWriter writer, BiffVersion version)
	{
		RecordBuilder record = writer.hrl(6);
		record.aehp(22, 2);
		// The value written is Count+1, not Count.
		record.aehq(GetCount() + 1);
		writer.ahmm(record);
	}

	internal void WriteItemView(RecordWriter writer, BiffVersion version)
	{
		RecordBuilder record = writer.hrl(22);
		record.aehp(61, 18);
		record.aehq(0);
		record.aehq(0);
		record.aehq(9660);
		record.aehq(5490);
		record.aehq(56);
		// activeItem must be set before this runs. Its position is written zero-based.
		record.aehq(activeItem.GetPosition() - 1);
		record.aehq(firstTab);
		record.aehq(GetDirtyCount());
		record.aehq(600);
		writer.ahmm(record);
	}

	/// <summary>
	/// The item at `position` is replaced by a fixed short record instead of its own records.
	/// WriteItem passes -1, which matches no item, so every item writes its own records. A record
	/// of the same form, with 4 as its last byte, always closes the sequence.
	/// </summary>
	public void WriteItemRecords(int position, RecordWriter writer, BiffVersion version)
	{
		int num = 2;
		WriteCount(writer, version);
		for (int num2 = 1; num2 <= GetCount(); num2++)
		{
			bool flag = num2 != position;
			if (flag)
			{
				this[num2].WriteRecords(writer, version);
			}
			else
			{
				byte b = 1;
				byte b2 = 2;
				RecordBuilder record = writer.hrl(num + 4);
				record.aehp(23, num);
				record.aehp(b);
				record.aehp(b2);
				writer.ahmm(record);
			}
		}
		byte b3 = 1;
		byte b4 = 4;
		RecordBuilder record2 = writer.hrl(num + 4);
		record2.aehp(23, num);
		record2.aehp(b3);
		record2.aehp(b4);
		writer.ahmm(record2);
	}

	public void WriteItem(RecordWriter writer, BiffVersion version)
	{
		// Biff5 writes every item's records inline, while other versions write the observer's
		// index and table instead.
		bool flag = version == BiffVersion.Biff5;
		if (flag)
		{
			WriteItemRecords(-1, writer, version);
		}
		else
		{
			WriteIndex(writer, version);
			observer.WriteTable(writer, version);
		}
	}

	internal void WriteRows(RecordWriter writer, BiffVersion version, int row)
	{
		for (int i = 0; i < GetCount(); i++)
		{
			this[i + 1].WriteRows(writer, version);
		}
	}

	internal void WriteStrings(RecordWriter writer, BiffVersion version)
	{
		TextMeasurer measurer = host.Measurer;
		// Entry 0 is written first, then one entry per item id in position order, then each item's
		// strings.
		measurer.WriteEntry(writer, version, 0);
		for (int i = 0; i < GetCount(); i++)
		{
			measurer.WriteEntry(writer, version, this[i + 1].GetId());
		}
		for (int j = 0; j < GetCount(); j++)
		{
			this[j + 1].WriteStrings(writer, version);
		}
	}

	/// <summary>
	/// Sizes come from name lengths. Biff5 counts 11 plus one byte per character; other versions
	/// count 12 plus two bytes per character. For names "A1" and "Data", Biff5 gives 13+15=28 and
	/// other versions give 16+20=36. An empty list first gains one item.
	/// </summary>
	internal uint ComputeRecordSize(BiffVersion version)
	{
		uint num = 0u;
		bool flag = GetCount() == 0;
		if (flag)
		{
			AddItem();
		}
		bool flag2 = version == BiffVersion.Biff5;
		if (flag2)
		{
			uint num2 = 11u;
			for (int i = 0; i < GetCount(); i++)
			{
				num += num2 + (uint)this[i + 1].GetName().Length;
			}
		}
		else
		{
			uint num3 = 12u;
			for (int j = 0; j < GetCount(); j++)
			{
				num += num3 + (uint)(this[j + 1].GetName().Length * 2);
			}
		}
		uint result = num;
		return result;
	}

	internal int MeasureWidth(int value)
	{
		int result = host.Measurer.MeasureWidth(value);
		return result;
	}

	internal int MeasureText(string text, int value)
	{
		int result = host.Measurer.MeasureText(text, value);
		return result;
	}

	internal int MeasureHeight(int value)
	{
		int result = host.Measurer.MeasureHeight(value);
		return result;
	}

	internal string GetFormattedText(int value)
	{
		string result = host.Measurer.GetFormattedText(value);
		return result;
	}

	public System.Collections.IEnumerator GetEnumerator()
	{
		System.Collections.IEnumerator result = new ItemEnumerator(this);
		return result;
	}

	public bool IsProtected()
	{
		// Any nonzero Protection value on the host counts as protected.
		bool result = host.Protection != 0;
		return result;
	}
}
