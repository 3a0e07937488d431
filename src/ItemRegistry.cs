/*
 * Keeps NameEntry records findable both by name and by numeric id, through two hashtables that Add
 * always fills together. The indexer and GetById return the stored entry, or null on a miss.
 * GetNameById and GetIdByName turn any failure into an empty string or -1.
 */
using System;
using System.Collections;

internal sealed class ItemRegistry
{
    private Hashtable entriesByName;

    private Hashtable entriesById;

    public ItemRegistry()
    {
        entriesByName = new Hashtable();
        entriesById = new Hashtable();
    }

    [System.Runtime.CompilerServices.IndexerName("Item")]
    public NameEntry this[string name]
    {
        get
        {
            NameEntry entry = (NameEntry)entriesByName[name];
            return entry;
        }
    }

    public NameEntry GetById(int id)
    {
        NameEntry entry = (NameEntry)entriesById[id];
        return entry;
    }

    public void Add(string name, int id, int first, int second, int third, int fourth)
    {
        Add(name, id, first, second, third, fourth, null);
    }

    public void Add(string name, int id, int first, int second, int third, int fourth, int[] values)
    {
        NameEntry entry = new NameEntry(name, id, first, second, third, fourth, values);
        // A repeated name or id replaces the earlier entry in that table only, so the other table
        // can still point at the older entry.
        entriesByName[name] = entry;
        entriesById[id] = entry;
    }

    public string GetNameById(int id)
    {
        try
        {
            // A missing id gives null here, and the exception that follows becomes the empty
            // string.
            return GetById(id).GetName();
        }
        catch
        {
            return string.Empty;
        }
    }

    public int GetIdByName(string name)
    {
        try
        {
            return this[name].GetId();
        }
        catch
        {
            return -1;
        }
    }
}
