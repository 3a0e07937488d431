using System;
using System.Collections;

/// <summary>
/// A set: each item at most once.
/// </summary>
internal interface ISequenceCollection : ICollection, IEnumerable
{
    void AddRange(IEnumerable items);
    void Add(Object item);
    void AddSequence(IEnumerable items);
    bool Contains(Object item);
}
