/// <summary>
/// Keeps an ordered list of Item objects for one owner, addressed by 1-based positions, and keeps
/// each item's stored position in step through lqp after adds and RemoveAt. Items arrive from
/// AddItem or from ReadRecord, which parses a binary record and builds the item's range through the
/// owner, which must then be a Cell2. ReadSharedRecord can later attach a string to the most
/// recently added item, and WriteItems emits one or two records per item. A RangeParser filter
/// narrows counting, removal and lookup; a null filter means every item.
/// </summary>
sealed class ItemCollection
{
	private System.Collections.ArrayList items;
	private object owner;

	public ItemCollection(object owner)
	{
		this.owner = owner;
		this.items = new System.Collections.ArrayList();
	}

	public int Count()
	{
		int count = this.items.Count;
		return count;
	}

	protected Item ItemAt(int index)
	{
		// Positions run from 1 to Count; anything else, including 0, yields null rather than
		// throwing.
		return (index > 0 && index <= this.Count()) ? (Item)this.items[index - 1] : null;
	}

	[System.Runtime.CompilerServices.IndexerName("Entry")]
	public Item this[int index] => this.ItemAt(index);

	public void RemoveAt(int index)
	{
		Item item = this[index];
		// A null from the indexer means an out-of-range index, which leaves the collection
		// unchanged.
		if(item != null)
		{
			item.__nc091ccff81e3d60985d926c3(null);
			this.items.RemoveAt(index - 1);
			// Later items shift down by one and get their new positions: removing position 2 of 4
			// renumbers the old 3 and 4 as 2 and 3.
			for(int i = index;i <= this.Count();i++)
				this[i].lqp(i);
		}
	}

	public void Clear()
	{
		// Only the list is replaced; lqp is not called on the dropped items.
		this.items = new System.Collections.ArrayList();
	}

	public void RemoveWhere(RangeParser list)
	{
		if(list == null)
			this.Clear();
		else
			for(int i = this.Count();i > 0;i--)
			{
				if(list.__n97244e0ee6c7c9b3a5ae3e9c(this[i].__nc091ccff81e3d60985d926c3()))
					this.RemoveAt(i);
			}
	}

	public int CountMatching(RangeParser list)
	{
		int count = 0;
		if(list == null)
			count = this.Count();
		else
			for(int i = 1;i <= this.Count();i++)
			{
				if(list.__n97244e0ee6c7c9b3a5ae3e9c(this[i].__nc091ccff81e3d60985d926c3()))
					count++;
			}
		return count;
	}

	public Item AddItem(RangeParser list, string first, string second, string third, string fourth)
	{
		Item item = new Item(this,list,first,second,third,fourth);
		// ArrayList.Add returns a 0-based index, so the first item added gets position 1.
		int position = this.items.Add(item);
		item.lqp(position+1);
		return item;
	}

	//get the nth item that matches the list
	public Item FindMatch(RangeParser list, int nth)
	{
		Item match = null;
		if(list == null)
			match = this[nth];
		else
			for(int i = 1;i <= this.Count();i++)
			{
				if(list.__n97244e0ee6c7c9b3a5ae3e9c(this[i].__nc091ccff81e3d60985d926c3()))
				{
					// nth counts down per match, so nth=2 returns the second match; an nth of 0 or
					// below goes negative on the first match and yields null, as does running out
					// of items.
					nth--;
					if(nth == 0)
					{
						match = this[i];
						break;
					}
					else
					{
						if(nth < 0)
						{
							match = null;
							break;
						}
					}
				}
			}
		return match;
	}

	public void WriteItems(RecordWriter writer, BiffVersion version)
	{
		for(int i = 1;i <= this.Count();i++)
		{
			writer.ahmm(this[i].lqq(version));
			// The second record is written only when the string that ReadSharedRecord fills is
			// non-empty.
			if(this[i].__na86a8f2cbf0b0f6b9e026f25() != string.Empty)
				writer.ahmm(this[i].aifw(version));
		}
	}
	
	//get the owner object
	public object GetOwner()
	{
		object result = this.owner;
		return result;
	}
	//parse data from byte array
	public void ReadRecord(RecordBuilder reader)
	{
		string name = string.Empty;
		string rightToLeft = string.Empty;
		string text = string.Empty;
		string info = string.Empty;

		int offset, length;
		uint flags;
		int infoLength;
		SegmentKind kind;
		int marker;

		// These four 16-bit values are 0-based and become the 1-based range at the end; the
		// variable part starts at offset 32.
		int word0 = reader.alwn(0);
		int word2 = reader.alwn(2);
		int word4 = reader.alwn(4);
		int word6 =reader.alwn(6);
		flags=reader.alwf(28);

		offset = 32;
		// Both bits of 20 must be set. Each string here has a 4-byte count that includes a 2-byte
		// terminator: a count of 6 reads 10 bytes and advances 4+10+2=16.
		if((flags & 20)==20)
		{
			CheckRange(reader, offset, 4);
			length=(int)reader.alwf((uint)offset)-1;
			CheckRange(reader, (long)offset+4, (long)length*2);
			name=reader.aehr((uint)(offset+4), (uint)(length*2));
			offset+=4+length*2+2;
		}
		if((flags & 128)==128)
		{
			CheckRange(reader, offset, 4);
			length=(int)reader.alwf((uint)offset)-1;
			CheckRange(reader, (long)offset+4, (long)length*2);
			rightToLeft=reader.aehr((uint)(offset+4), (uint)(length*2));
			offset+=4+length*2+2;
		}

		kind=SegmentKind.Plain;
		if((flags & 256)==256)
		{
			kind=SegmentKind.Special;
			CheckRange(reader, offset, 4);
			length=(int)reader.alwf((uint)offset)-1; 
			CheckRange(reader, (long)offset+4, (long)length*2);
			text=reader.aehr((uint)(offset+4), (uint)(length*2));
			offset+=4+length*2+2;
		}
		else
		{
			if((flags & 1)==1)
			{
				CheckRange(reader, offset, 4);
				marker=(int)reader.alwf((uint)offset);
				if(marker==2045430240)
				{
					offset+=16;
					kind=SegmentKind.Line3D;
					CheckRange(reader, offset, 4);
					length=(int)reader.alwf((uint)offset);
					offset+=4;
					if(length>0)
					{
						// This length is a byte count with terminator: 12 gives 5 two-byte units,
						// reads 10 bytes and advances 12.
						length=length/2-1;
						CheckRange(reader, offset, (long)length*2);
						text=reader.aehr((uint)offset, (uint)(length*2));
						offset+=length*2+2;
					}
				}
				else
				{
					if(marker==771)
					{
						//list
						offset+=16;
						CheckRange(reader, offset, 6);
						// Text read from this first block may be replaced by the second block
						// below.
						int prefixCount = (int)reader.alwc((uint)offset);
						offset+=2;
						length=(int)reader.alwf((uint)offset);
						offset+=4;
						if(length>0)
						{
							CheckRange(reader, offset, length);
							text=reader.alwk((uint)offset, (uint)(length-1));
							offset+=length;
						}
						offset+=24;
						CheckRange(reader, offset, 4);
						length=(int)reader.alwf((uint)offset);
						offset+=4;
						if(length>0)
						{
							CheckRange(reader, offset, 6);
							length=(int)reader.alwf((uint)offset);
							offset+=6;
							if(length>0)
							{
								CheckRange(reader, offset, length);
								text=reader.aehr((uint)offset, (uint)length);
							}
							offset+=length;
						}
						// A count of 2 puts two copies of the looked-up string before the text.
						for(;prefixCount>0;prefixCount--)
							text=StringTable.GetString2(1268174799)+text;
						kind=SegmentKind.List;
					}
				}
			}
		}
		if((flags & 8)==8)
		{
			CheckRange(reader, offset, 4);
			infoLength=(int)reader.alwf((uint)offset)-1;
			CheckRange(reader, (long)offset+4, (long)infoLength*2);
			info=reader.aehr((uint)(offset+4), (uint)(infoLength*2));
		}
		// The owner is cast to Cell2; the arguments interleave the values read at offsets 0, 4, 2
		// and 6.
		Item item = new Item(this, ((Cell2)this.owner).__nf069bc66c85369ed707abe4d().__n97244e0ee6c7c9b3a5ae3e9c(word0+1,word4+1, word2+1, word6+1), kind, text,info,rightToLeft, string.Empty, name); 
		int position = this.items.Add(item);
		item.lqp(position+1);
	}

	private static void CheckRange(RecordBuilder reader, long offset, long count)
	{
		// Sums are taken as long so a huge record length cannot wrap; a failed check throws before
		// any item is added.
		if(offset < 0 || count < 0 || offset + count > (long)reader.aehq())
			throw new System.IO.InvalidDataException();
	}

	public void ReadSharedRecord(RecordBuilder reader)
	{
		// Only the newest item, and only while its string is empty, can take the text, so a repeat
		// record is ignored.
		if(this.Count() <= 0)
			return;
		Item last = this[this.Count()];
		if(last.__na86a8f2cbf0b0f6b9e026f25() != string.Empty)
			return;
		int startRow = reader.alwn(2);
		int endRow = reader.alwn(4);
		int startColumn = reader.alwn(6);
		int endColumn = reader.alwn(8);
		// The record's 0-based bounds must match the item's 1-based start and counts: rows 4 to 6
		// match Row 5 with 3 rows.
		if(last.__nc091ccff81e3d60985d926c3().Row == startRow + 1 && last.__nc091ccff81e3d60985d926c3().GetRowCount() == endRow - startRow + 1
			&& last.__nc091ccff81e3d60985d926c3().Column == startColumn + 1 && last.__nc091ccff81e3d60985d926c3().GetColumnCount() == endColumn - startColumn + 1)
		{
			// Text starts at offset 10 and stops 2 bytes before the end; records of 12 bytes or
			// fewer set nothing.
			int length=(int)reader.aehq()-12; 
			if(length>0)
				last.__na86a8f2cbf0b0f6b9e026f25(reader.aehr(10, (uint)length));
		}
	}
}
