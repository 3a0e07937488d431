/*
 * Maps objects to positions in insertion order and back, with every public index shifted by
 * baseIndex. With baseIndex 1, for example, the first item is reported as index 1. The hashtable
 * stores raw, unshifted positions; lookups add baseIndex, and GetItem subtracts it and returns
 * null for out-of-range indexes.
 */
using System;
using System.Collections;

internal class IndexedTable
{
    private System.Collections.Hashtable indexByItem;

    private System.Collections.ArrayList items;

    protected int baseIndex;

    public IndexedTable(int baseIndex)
    {
        this.baseIndex = baseIndex;
        Initialize();
    }

    public IndexedTable()
        : this(0)
    {
    }

    public object this[int index] => GetItem(index);

    private void Initialize()
    {
        indexByItem = new System.Collections.Hashtable();
        items = new System.Collections.ArrayList();
    }

    public int GetCount()
    {
        int result = items.Count;
        return result;
    }

    private object GetItem(int index)
    {
        index -= baseIndex;
        object result;
        if (index >= 0 && index < GetCount())
        {
            result = items[index];
        }
        else
        {
            result = null;
        }
        return result;
    }

    public int IndexOf(object item)
    {
        object stored = indexByItem[item];
        int result;
        if (stored != null)
        {
            result = (int)stored + baseIndex;
        }
        else
        {
            result = -1;
        }
        return result;
    }

    public int GetOrAddIndex(object item)
    {
        int index = IndexOf(item);
        int result;
        if (index != -1)
        {
            result = index;
        }
        else
        {
            // Only items not already present are appended, so the same item is never stored twice.
            // ArrayList.Add returns the raw position.
            index = items.Add(item);
            indexByItem[item] = index;
            result = index + baseIndex;
        }
        return result;
    }

    public void SetItemAt(int index, object item)
    {
        index -= baseIndex;
        // An index equal to the count appends; an index below zero or past the count throws.
        if (index >= 0 && index <= GetCount())
        {
            if (index == GetCount())
            {
                items.Add(item);
            }
            else
            {
                items[index] = item;
            }
            indexByItem[item] = index;
            return;
        }
        throw new System.Exception(StringTable.GetString2(1268171268));
    }
}
