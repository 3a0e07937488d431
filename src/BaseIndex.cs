using System.Collections;

/// <summary>
/// A table of keyed entries with 1-based ids (slot 0 stays empty), each held in a
/// RefCountedHandle with its use count. Before a write the table is compacted: the entries kept
/// get dense written indices in their handles' flags (-1 for the others), and adfo their number.
/// Entries below adfr are kept even when unused.
/// </summary>
internal class BaseIndex
{
    protected internal ArrayList adfn = new ArrayList();

    private readonly Hashtable idByKey = new Hashtable();

    /// <summary>The number of leading entries kept whatever their use.</summary>
    protected internal int adfr;

    /// <summary>The number of entries kept by the last compaction.</summary>
    protected internal int adfo;

    public BaseIndex()
    {
        adfn.Add(null);
    }

    /// <summary>The number of slots, the empty slot 0 included.</summary>
    public int aloh()
    {
        return adfn.Count;
    }

    /// <summary>The key of entry id, or null.</summary>
    public object aloj(int id)
    {
        RefCountedHandle handle = id > 0 && id < adfn.Count ? adfn[id] as RefCountedHandle : null;
        return handle == null ? null : handle.GetTarget();
    }

    /// <summary>The id of the entry with an equal key, or -1.</summary>
    public int aloi(object key)
    {
        object id = idByKey[key];
        return id == null ? -1 : (int)id;
    }

    /// <summary>Puts key in slot id, replacing what it held.</summary>
    public void alol(int id, object key)
    {
        while (adfn.Count <= id)
        {
            adfn.Add(null);
        }
        RefCountedHandle old = adfn[id] as RefCountedHandle;
        if (old != null && old.GetTarget() != null && (int)(idByKey[old.GetTarget()] ?? -1) == id)
        {
            idByKey.Remove(old.GetTarget());
        }
        adfn[id] = new RefCountedHandle(key);
        if (!idByKey.ContainsKey(key))
        {
            idByKey[key] = id;
        }
    }

    /// <summary>Adds key as a new entry and returns its id.</summary>
    public int adft(object key)
    {
        int id = adfn.Count;
        alol(id, key);
        return id;
    }

    /// <summary>One more use of entry id.</summary>
    public void Acquire(int id)
    {
        RefCountedHandle handle = id > 0 && id < adfn.Count ? adfn[id] as RefCountedHandle : null;
        if (handle != null)
        {
            handle.IncrementCount();
        }
    }

    /// <summary>One use fewer of entry id.</summary>
    public void Release(int id)
    {
        RefCountedHandle handle = id > 0 && id < adfn.Count ? adfn[id] as RefCountedHandle : null;
        if (handle != null)
        {
            handle.DecrementCount();
        }
    }

    /// <summary>The written index of entry id (its handle's flags), or -1.</summary>
    public int __nee5e0ea615cd51030783acb2(int id)
    {
        RefCountedHandle handle = id > 0 && id < adfn.Count ? adfn[id] as RefCountedHandle : null;
        return handle == null ? -1 : handle.GetFlags();
    }

    /// <summary>The ids of the kept entries in written order, or null when none is kept.</summary>
    public int[] alog()
    {
        if (adfo <= 0)
        {
            return null;
        }
        int[] ids = new int[adfo];
        for (int i = 1; i < adfn.Count; i++)
        {
            RefCountedHandle handle = adfn[i] as RefCountedHandle;
            if (handle != null && handle.GetFlags() >= 0 && handle.GetFlags() < adfo)
            {
                ids[handle.GetFlags()] = i;
            }
        }
        return ids;
    }
}
