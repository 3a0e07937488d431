/*
 * Walks a range's items by 1-based position, reading each through the range's IWritableRange
 * indexer. The item count is read once at construction, so later changes to the item count are not
 * seen.
 */
using System;
using System.Collections;

internal sealed class CollectionEnumerator : IEnumerator {
    private RangeParser range;
    private int index;
    private int count;

    public CollectionEnumerator(RangeParser range) {
        this.range = range;
        index = 0;
        count = ((ChildList)range).GetItems().GetCount();
    }

    public object Current {
        get {
            // Before the first MoveNext, or after MoveNext has returned false, Current throws.
            if (index <= 0) {
                throw new InvalidOperationException();
            }
            if (index > count) {
                throw new InvalidOperationException();
            }
            return ((IWritableRange)range)[index];
        }
    }

    public bool MoveNext() {
        index++;
        if (index > count) {
            index = count + 1;
            return false;
        }
        return true;
    }

    public void Reset() {
        index = 0;
    }
}
