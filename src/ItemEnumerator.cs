using System.Collections;

/// <summary>
/// Walks the sheets of an ItemList2 in tab order (positions 1 to the count).
/// </summary>
internal sealed class ItemEnumerator : IEnumerator
{
    private readonly ItemList2 items;

    private int position;

    public ItemEnumerator(ItemList2 items)
    {
        this.items = items;
    }

    public object Current
    {
        get { return items[position]; }
    }

    public bool MoveNext()
    {
        if (position >= items.GetCount())
        {
            return false;
        }
        position++;
        return true;
    }

    public void Reset()
    {
        position = 0;
    }
}
