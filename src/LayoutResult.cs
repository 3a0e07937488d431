/*
 * Abstract base for results built from a required KeySource, two optional keys and an inversion
 * flag; subclasses supply the byte form and the set operations. Equals and GetHashCode look only
 * at the two keys, not at Source or IsInverted. EnsureInitialized creates Cache lazily under a
 * double-checked lock.
 */
using System;

internal abstract class LayoutResult
{
    internal readonly KeySource Source;
    internal readonly KeyValue FirstKey;
    internal readonly KeyValue SecondKey;
    internal readonly bool IsInverted;
    public abstract byte[] ToBytes();
    public abstract LayoutResult UnionWith(LayoutResult other);
    public abstract LayoutResult IntersectWith(LayoutResult other);
    public abstract LayoutResult Complement();
    public abstract LayoutResult Reverse();
    public abstract LayoutResult ApplyTo(BigNumber factor);
    /// <summary>
    /// Null until EnsureInitialized runs. Tag changes only through SetTag.
    /// </summary>
    internal IElementFormatter Cache = null;
    internal FontListBase Tag = null;
    protected internal LayoutResult(KeySource source, KeyValue firstKey, KeyValue secondKey, bool isInverted)
    {
        // Source is the only argument checked, so both keys may be null.
        if (source == null)
        {
            throw new ArgumentNullException(StringTable.GetString2(1267735947));
        }

        Source = source;
        FirstKey = firstKey;
        SecondKey = secondKey;
        IsInverted = isInverted;
    }

    public KeySource GetSourceKey()
    {
        KeySource result = Source;
        return result;
    }

    public KeyValue GetFirstKey()
    {
        KeyValue result = FirstKey;
        return result;
    }

    public KeyValue GetSecondKey()
    {
        KeyValue result = SecondKey;
        return result;
    }

    public bool IsEmpty()
    {
        bool result = FirstKey == null && SecondKey == null;
        return result;
    }

    public bool HasFlag()
    {
        bool result = IsInverted;
        return result;
    }

    public override bool Equals(object obj)
    {
        if (obj == this)
        {
            return true;
        }

        LayoutResult other = obj as LayoutResult;
        if (other == null)
        {
            return false;
        }

        // Two results with both keys null are equal whatever their Source or flag.
        if (IsEmpty())
        {
            return other.IsEmpty();
        }

        return FirstKey.Equals(other.FirstKey) && SecondKey.Equals(other.SecondKey);
    }

    public override int GetHashCode()
    {
        int hash;
        if (IsEmpty())
        {
            // Empty results hash to 0, matching Equals. Others XOR the key hashes, so swapped keys
            // give the same hash.
            hash = 0;
        }
        else
        {
            hash = (FirstKey.GetHashCode() ^ SecondKey.GetHashCode());
        }

        return hash;
    }

    internal void SetTag(FontListBase tag)
    {
        Tag = tag;
    }

    internal virtual void EnsureInitialized()
    {
        if (Cache == null)
        {
            // The second check under a lock on this instance lets concurrent callers create only
            // one MaskCombiner.
            lock (this)
            {
                if (Cache == null)
                {
                    Cache = new MaskCombiner();
                }
            }
        }
    }
}
