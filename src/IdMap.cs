/*
 * Keeps a two-way mapping between objects and integer indices in two hashtables that every
 * insertion updates together. GetOrAdd hands out sequential indices starting at the constructor's
 * capacity. Set stores a value at an explicit index and moves the next free index past it.
 * UpdateRange widens the tracked span on each insertion, and MinIndex, MaxIndex and Length report
 * that span.
 */
using System;
using System.Collections;

internal sealed class IdMap
{
	/// <summary>
	/// capacity is the first index GetOrAdd hands out; for example, IdMap(10) yields 10, 11, 12 and
	/// so on.
	/// </summary>
	public IdMap(int capacity)
	{
		this.capacity = capacity;
		this.Initialize();
	}

	public IdMap() : this(0)
	{
	}

	private void Initialize()
	{
		this.low = 0;
		this.high = 0;
		this.length = 0;
		this.nextIndex = this.capacity;
		this.indexByObject = new Hashtable();
		this.objectByIndex = new Hashtable();
	}

	public int Length()
	{
		return this.length;
	}

	public int MinIndex()
	{
		return this.low;
	}

	public int MaxIndex()
	{
		return this.low + this.length - 1;
	}

	/// <summary>
	/// Returns null for indices below zero or at or past nextIndex, and also for unfilled indices
	/// inside that range.
	/// </summary>
	private object Get(int index)
	{
		bool flag = index >= 0 && index < this.nextIndex;
		object result;
		if (flag)
		{
			result = this.objectByIndex[index];
		}
		else
		{
			result = null;
		}
		return result;
	}

	/// <summary>
	/// Returns -1 when the object has no index; as a Hashtable key, a null value throws.
	/// </summary>
	public int GetIndex(object value)
	{
		object obj = this.indexByObject[value];
		bool flag = obj != null;
		int result;
		if (flag)
		{
			result = (int)obj;
		}
		else
		{
			result = -1;
		}
		return result;
	}

	/// <summary>
	/// The span only grows. On an empty map, Set(5) gives low = high = 5 and length 1; a later
	/// GetOrAdd at index 6 raises length to 2. Length counts gaps as well as filled indices.
	/// </summary>
	private void UpdateRange(int index)
	{
		bool flag = index < this.low || this.length == 0;
		if (flag)
		{
			this.low = index;
		}
		bool flag2 = index > this.high || this.length == 0;
		if (flag2)
		{
			this.high = index;
		}
		bool flag3 = this.length < this.high - this.low + 1;
		if (flag3)
		{
			this.length = this.high - this.low + 1;
		}
	}

	public int GetOrAdd(object value)
	{
		int num = this.GetIndex(value);
		bool flag = num != -1;
		int result;
		if (flag)
		{
			result = num;
		}
		else
		{
			num = this.nextIndex;
			this.nextIndex++;
			this.UpdateRange(num);
			this.objectByIndex[num] = value;
			this.indexByObject[value] = num;
			result = num;
		}
		return result;
	}

	/// <summary>
	/// A negative index throws; an index at or past nextIndex moves nextIndex to index + 1.
	/// </summary>
	public void Set(int index, object value)
	{
		bool flag = index < 0;
		if (flag)
		{
			throw new Exception(StringTable.GetString2(1268171746));
		}
		bool flag2 = index >= this.nextIndex;
		if (flag2)
		{
			this.nextIndex = index + 1;
		}
		this.UpdateRange(index);
		this.objectByIndex[index] = value;
		this.indexByObject[value] = index;
	}

	public object this[int index]
	{
		get
		{
			object result = this.Get(index);
			return result;
		}
		set
		{
			this.Set(index, value);
		}
	}

	private Hashtable indexByObject;

	private Hashtable objectByIndex;

	protected int capacity;

	protected int nextIndex;

	private int low;

	private int high;

	private int length;
}
