/*
 * Holds IPropertyBag items reachable by position, by name or by key, value and index lookups, adds
 * new ones, and can be enumerated.
 */
using System;
using System.Collections;

internal interface IPropertyCollection : IEnumerable
{
    /// <summary>
    /// Names the indexer Item in metadata, which is also the default name such an indexer gets.
    /// </summary>
    [System.Runtime.CompilerServices.IndexerName("Item")]
    IPropertyBag this[int index]
    {
        get;
    }
    IPropertyBag GetByName(string name);
    IPropertyBag Add();
    IPropertyBag Find(Object key, Object value, int index);
    IPropertyBag FindPair(Object key, Object value);
    IPropertyBag FindIndexed(Object key, int index);
    IPropertyBag FindItem(Object key);
    IPropertyBag Lookup(Object key, int index);
    IPropertyBag LookupItem(Object key);
    IEnumerator GetEnumerator();
}
