/*
 * Wraps a Dictionary behind IDictionary, adding a read-only flag fixed at construction and a
 * ValidateEntry hook for subclasses. Add and the indexer setter check, in this order, for a null
 * key or value (ArgumentNullException), the read-only flag (NotSupportedException) and the hook
 * (ArgumentException). Clear and Remove check only the flag, and reads pass straight through to
 * the inner dictionary.
 */
using System;
using System.Collections;
using System.Collections.Generic;

internal abstract class FlaggedDictionary<TKey, TValue> : IDictionary<TKey, TValue>
{
    private bool isReadOnly;

    private Dictionary<TKey, TValue> items;

    protected FlaggedDictionary(bool readOnly, IEqualityComparer<TKey> comparer)
    {
        this.items = new Dictionary<TKey, TValue>(comparer);
        this.isReadOnly = readOnly;
    }

    /// <summary>
    /// Fills the inner dictionary directly, skipping the null, read-only and ValidateEntry checks,
    /// so even a read-only instance can start with entries. Every key maps to the same value, and a
    /// repeated key makes Dictionary.Add throw.
    /// </summary>
    protected FlaggedDictionary(bool readOnly, TKey[] keys, TValue value, IEqualityComparer<TKey> comparer)
        : this(readOnly, comparer)
    {
        foreach (TKey key in keys)
        {
            this.items.Add(key, value);
        }
    }

    /// <summary>
    /// Determines whether the given key-value pair may be stored in this dictionary.
    /// </summary>
    protected virtual bool ValidateEntry(TKey key, TValue value)
    {
        // The default accepts everything; an override returning false makes Add and the indexer
        // setter throw before the dictionary changes.
        return true;
    }

    public int Count
    {
        get
        {
            return this.items.Count;
        }
    }

    public TValue this[TKey key]
    {
        // A missing key throws from the inner dictionary; TryGetValue is the lookup that does not
        // throw.
        get
        {
            return this.items[key];
        }

        // Unlike Add, the setter overwrites an existing key instead of throwing. When TValue is a
        // value type, the null test on value is always false.
        set
        {
            if (key == null || value == null)
            {
                throw new ArgumentNullException();
            }

            if (this.isReadOnly)
            {
                throw new NotSupportedException(StringTable.GetString2(1267768654));
            }

            if (!this.ValidateEntry(key, value))
            {
                throw new ArgumentException(StringTable.GetString2(1267768697));
            }

            this.items[key] = value;
        }
    }

    public ICollection<TKey> Keys
    {
        get
        {
            return this.items.Keys;
        }
    }

    public ICollection<TValue> Values
    {
        get
        {
            return this.items.Values;
        }
    }

    bool ICollection<KeyValuePair<TKey, TValue>>.IsReadOnly
    {
        get
        {
            return this.isReadOnly;
        }
    }

    public void Add(KeyValuePair<TKey, TValue> item)
    {
        this.Add(item.Key, item.Value);
    }

    public void Add(TKey key, TValue value)
    {
        if (key == null || value == null)
        {
            throw new ArgumentNullException();
        }

        if (this.isReadOnly)
        {
            throw new NotSupportedException(StringTable.GetString2(1267768654));
        }

        if (!this.ValidateEntry(key, value))
        {
            throw new ArgumentException(StringTable.GetString2(1267768697));
        }

        this.items.Add(key, value);
    }

    public void Clear()
    {
        if (this.isReadOnly)
        {
            throw new NotSupportedException(StringTable.GetString2(1267768654));
        }

        this.items.Clear();
    }

    public bool ContainsKey(TKey key)
    {
        return this.items.ContainsKey(key);
    }

    bool ICollection<KeyValuePair<TKey, TValue>>.Contains(KeyValuePair<TKey, TValue> item)
    {
        return ((ICollection<KeyValuePair<TKey, TValue>>)this.items).Contains(item);
    }

    /// <summary>
    /// Writes entries in enumeration order, starting at arrayIndex; the read-only flag does not
    /// apply here because the dictionary itself is unchanged.
    /// </summary>
    public void CopyTo(KeyValuePair<TKey, TValue>[] array, int arrayIndex)
    {
        int index = arrayIndex;
        foreach (KeyValuePair<TKey, TValue> entry in this)
        {
            array[index++] = entry;
        }
    }

    public IEnumerator<KeyValuePair<TKey, TValue>> GetEnumerator()
    {
        return this.items.GetEnumerator();
    }

    IEnumerator IEnumerable.GetEnumerator()
    {
        return this.items.GetEnumerator();
    }

    public bool Remove(TKey key)
    {
        if (this.isReadOnly)
        {
            throw new NotSupportedException(StringTable.GetString2(1267768654));
        }

        return this.items.Remove(key);
    }

    /// <summary>
    /// Removes by key alone, so the pair's value is never compared.
    /// </summary>
    bool ICollection<KeyValuePair<TKey, TValue>>.Remove(KeyValuePair<TKey, TValue> item)
    {
        return this.Remove(item.Key);
    }

    public bool TryGetValue(TKey key, out TValue value)
    {
        return this.items.TryGetValue(key, out value);
    }
}
