using System;
using System.Collections;

/// <summary>
/// Base of read-only lists: the reading members are left to the subclass, and every change
/// throws NotSupportedException.
/// </summary>
internal abstract class ReadOnlyListBase : IList
{
    public abstract bool Contains(object value);

    public abstract void CopyTo(Array array, int index);

    public abstract int Count { get; }

    public abstract IEnumerator GetEnumerator();

    public abstract int IndexOf(object value);

    public abstract bool IsSynchronized { get; }

    public abstract object SyncRoot { get; }

    /// <summary>
    /// The indexer adds no range check; GetItem decides what an index outside 0 to Count-1 does.
    /// </summary>
    protected abstract object GetItem(int index);

    public virtual object this[int index]
    {
        get { return GetItem(index); }
        // Setting always throws, matching the true IsReadOnly below.
        set { throw new NotSupportedException(); }
    }

    /// <summary>
    /// Both flags stay true, so callers that check them before changing the list skip the throwing
    /// members.
    /// </summary>
    public virtual bool IsFixedSize
    {
        get { return true; }
    }

    public virtual bool IsReadOnly
    {
        get { return true; }
    }

    public virtual int Add(object value)
    {
        throw new NotSupportedException();
    }

    public virtual void Clear()
    {
        throw new NotSupportedException();
    }

    public virtual void Insert(int index, object value)
    {
        throw new NotSupportedException();
    }

    public virtual void Remove(object value)
    {
        throw new NotSupportedException();
    }

    public virtual void RemoveAt(int index)
    {
        throw new NotSupportedException();
    }
}
