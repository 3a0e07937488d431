/*
 * Keeps objects in a list in the order first added, skipping any the list already contains, so
 * each add scans the whole list.
 */
using System;
using System.Collections;

/// <summary>
/// A set of objects by their equality, enumerated in the order first added.
/// </summary>
internal sealed class ValueList2 : ISequenceCollection
{
	private readonly IList items = Platform.CreateArrayList();

	public ValueList2()
	{
	}

	public ValueList2(IEnumerable items)
	{
		AddRange(items);
	}

	public void Add(object item)
	{
		// Duplicates are dropped without notice: adding a, b, a leaves two items, a then b.
		if (!items.Contains(item))
		{
			items.Add(item);
		}
	}

	public void AddRange(IEnumerable items)
	{
		foreach (object item in items)
		{
			Add(item);
		}
	}

	public void AddSequence(IEnumerable items)
	{
		// Behaves the same as AddRange.
		AddRange(items);
	}

	public bool Contains(object item)
	{
		return items.Contains(item);
	}

	public int Count
	{
		get { return items.Count; }
	}

	public bool IsSynchronized
	{
		get { return false; }
	}

	public object SyncRoot
	{
		// The set itself is the lock object, since IsSynchronized is false.
		get { return this; }
	}

	public void CopyTo(Array array, int index)
	{
		items.CopyTo(array, index);
	}

	public IEnumerator GetEnumerator()
	{
		return items.GetEnumerator();
	}
}
