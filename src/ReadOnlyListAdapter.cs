/*
 * Exposes an IList through ReadOnlyListBase by forwarding each read to it. The list is held by
 * reference, so later changes to it show through the adapter.
 */
using System;
using System.Collections;

internal sealed class ReadOnlyListAdapter : ReadOnlyListBase
{
    private readonly IList list;

    public ReadOnlyListAdapter(IList list)
    {
        this.list = list;
    }

    public override bool Contains(object value)
    {
        return list.Contains(value);
    }

    public override void CopyTo(Array array, int index)
    {
        list.CopyTo(array, index);
    }

    public override int Count
    {
        get { return list.Count; }
    }

    public override IEnumerator GetEnumerator()
    {
        return list.GetEnumerator();
    }

    public override int IndexOf(object value)
    {
        return list.IndexOf(value);
    }

    public override bool IsSynchronized
    {
        get { return list.IsSynchronized; }
    }

    public override object SyncRoot
    {
        get { return list.SyncRoot; }
    }

    protected override object GetItem(int index)
    {
        // Index checks are left to the wrapped list.
        return list[index];
    }
}
