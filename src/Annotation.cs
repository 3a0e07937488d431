/*
 * Keeps an ordered list of Expression elements behind an abstract Node2. Factories turn an
 * ExternalRef or any object into an Annotation, and the class supplies element access, hashing,
 * equality and sorting over that list. CreateSet either returns the wrapped object itself or
 * builds a SetWrapper around it, depending on the explicit flag and the inner object's type.
 * SortElements reorders the list by each element's encoded bytes. ElementCursor hands out the
 * elements one at a time, up to a count taken when it is created.
 */
using System;
using System.Collections;

internal abstract partial class Annotation : Node2, IEnumerable
{
    private readonly IList elements;

    protected internal Annotation(int capacity)
    {
        elements = Platform.CreateArrayList(capacity);
    }

    /// <summary>
    /// Null passes through as null; any other object that is not an Annotation throws
    /// ArgumentException naming its runtime type.
    /// </summary>
    public static Annotation CastToSet(object obj)
    {
        if (obj == null || obj is Annotation)
        {
            return (Annotation)obj;
        }
        throw new ArgumentException(StringTable.GetString2(1267937342) + obj.GetType().FullName, StringTable.GetString2(1267937751));
    }

    /// <summary>
    /// With explicitly set, the reference must itself be explicit, and its inner object is cast
    /// directly. Without it, an explicit reference has its inner Expression wrapped in a single
    /// SetWrapper, an inner Annotation is returned as it is, and an ArgumentList is copied item by
    /// item into a new collection.
    /// </summary>
    public static Annotation CreateSet(ExternalRef obj, bool explicitly)
    {
        Node2 inner = obj.GetObject();

        if (explicitly)
        {
            if (!obj.IsExplicit())
            {
                throw new ArgumentException(StringTable.GetString2(1267937293));
            }
            return (Annotation)inner;
        }

        if (obj.IsExplicit())
        {
            return new SetWrapper((Expression)inner);
        }

        if (inner is Annotation)
        {
            return (Annotation)inner;
        }

        if (inner is ArgumentList)
        {
            NodeCollection2 collection = new NodeCollection2(Array.Empty<Expression>());
            ArgumentList list = (ArgumentList)inner;
            // Each item is added as its own one-element array, so the list's order is kept.
            foreach (Expression item in list)
            {
                collection.Add(new Expression[] { item });
            }
            return new SetWrapper(collection, false);
        }

        throw new ArgumentException(StringTable.GetString2(1267937342) + obj.GetType().FullName, StringTable.GetString2(1267937740));
    }

    public virtual IEnumerator GetEnumerator()
    {
        return elements.GetEnumerator();
    }

    public IEnumerator OpenEnumerator()
    {
        return GetEnumerator();
    }

    public virtual Expression this[int index]
    {
        get { return (Expression)elements[index]; }
    }

    public Expression GetElementAt(int index)
    {
        return this[index];
    }

    public int GetLength()
    {
        return ElementCount();
    }

    public virtual int ElementCount()
    {
        return elements.Count;
    }

    public virtual Expression[] ToElementArray()
    {
        Expression[] result = new Expression[ElementCount()];
        for (int i = 0; i < ElementCount(); ++i)
        {
            result[i] = this[i];
        }
        return result;
    }

    public IParentProvider GetCursor()
    {
        return new ElementCursor(this);
    }

    /// <summary>
    /// Starts from the count, then for each element multiplies by 17 and XORs in that element's
    /// hash, so order matters; a null element hashes as DescriptorDefaults.Empty2. With two
    /// elements hashing to h1 and h2, the result is ((2*17)^h1)*17^h2.
    /// </summary>
    protected override int ComputeHashCode()
    {
        int hash = ElementCount();

        foreach (object item in this)
        {
            hash *= 17;
            if (item == null)
            {
                hash ^= DescriptorDefaults.Empty2.GetHashCode();
            }
            else
            {
                hash ^= item.GetHashCode();
            }
        }

        return hash;
    }

    /// <summary>
    /// Counts are compared first because the pairwise loop stops as soon as either enumerator ends.
    /// Elements are compared through ToAsn1Object, with null mapped to Empty2 on both sides.
    /// </summary>
    protected override bool ContentEquals(Node2 other)
    {
        Annotation that = other as Annotation;

        if (that == null)
            return false;

        if (ElementCount() != that.ElementCount())
            return false;

        IEnumerator mine = GetEnumerator();
        IEnumerator theirs = that.GetEnumerator();

        while (mine.MoveNext() && theirs.MoveNext())
        {
            Node2 left = GetCurrentOrEmpty(mine).ToAsn1Object();
            Node2 right = GetCurrentOrEmpty(theirs).ToAsn1Object();

            if (!left.Equals(right))
                return false;
        }

        return true;
    }

    private Expression GetCurrentOrEmpty(IEnumerator e)
    {
        Expression current = (Expression)e.Current;
        return current == null ? DescriptorDefaults.Empty2 : current;
    }

    /// <summary>
    /// Compares byte by byte, and a prefix counts as smaller or equal. {1,2} against {1,2,3} finds
    /// two equal bytes, and len equals a.Length, so it returns true; {1,2,3} against {1,2} returns
    /// false. Equal arrays return true, so equal neighbours are not swapped.
    /// </summary>
    private bool LessThanOrEqual(byte[] a, byte[] b)
    {
        int len = Math.Min(a.Length, b.Length);
        for (int i = 0; i != len; ++i)
        {
            if (a[i] != b[i])
            {
                return a[i] < b[i];
            }
        }
        return len == a.Length;
    }

    /// <summary>
    /// Bubble sort on GetEncoded bytes. Everything past the last swap of a pass is already in
    /// order, so lastSwap shortens the next pass, and a pass with no swaps ends the loop.
    /// </summary>
    protected internal void SortElements()
    {
        if (elements.Count > 1)
        {
            bool swapped = true;
            int lastSwap = elements.Count - 1;

            while (swapped)
            {
                int index = 0;
                int swapIndex = 0;
                byte[] a = ((Expression)elements[0]).GetEncoded();

                swapped = false;

                while (index != lastSwap)
                {
                    byte[] b = ((Expression)elements[index + 1]).GetEncoded();

                    // After a swap, a still holds the larger encoding, which now sits at index +
                    // 1, so the next comparison stays correct.
                    if (LessThanOrEqual(a, b))
                    {
                        a = b;
                    }
                    else
                    {
                        object tmp = elements[index];
                        elements[index] = elements[index + 1];
                        elements[index + 1] = tmp;

                        swapped = true;
                        swapIndex = index;
                    }

                    index++;
                }

                lastSwap = swapIndex;
            }
        }
    }

    protected internal void AddElement(Expression item)
    {
        elements.Add(item);
    }

    public override string ToString()
    {
        return TextFormatter.Format(elements);
    }

    private sealed partial class ElementCursor : IParentProvider, IStreamProvider
    {
        private readonly Annotation set;
        private readonly int max;
        private int index;

        /// <summary>
        /// The count is read once here, so elements added afterwards are never returned by this
        /// cursor.
        /// </summary>
        public ElementCursor(Annotation set)
        {
            this.set = set;
            this.max = set.ElementCount();
        }

        /// <summary>
        /// The next element, or null after the last.
        /// </summary>
        public IStreamProvider GetParent()
        {
            if (index == max)
            {
                return null;
            }
            return set[index++];
        }

        public Node2 GetStreamSource()
        {
            return set;
        }
    }
}
