/*
 * Keeps an ordered list of tree nodes together with a doubly linked sibling chain across those
 * nodes and a back-reference (sqs) from each node to the collection holding it. Add, Insert,
 * Remove, RemoveAt and Clear all route through InsertItem and RemoveItem, so the links, sqs and
 * the backing list from GetItems() change together. Nodes are checked against the kinds given at
 * construction. GetDescendants and GetFilteredDescendants walk the items and, when asked, recurse
 * into each node's children through TreeNode.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;

abstract partial class NodeCollection : IList
{
    private readonly TreeNode owner;
    /// <summary>
    /// Kinds a node must have to be added; Accepts searches this array, so an empty array rejects
    /// every node.
    /// </summary>
    private readonly ElementKind2[] allowedTypes;

    protected NodeCollection(TreeNode owner, ElementKind2[] allowedTypes)
    {
        this.owner = owner;
        this.allowedTypes = allowedTypes;
    }

    internal TreeNode? GetOwner() => owner;

    public IEnumerable<ElementKind2> GetAllowedTypes() => allowedTypes;

    [IndexerName("Node")]
    public TreeNode this[int index] => (TreeNode)GetItems()[index]!;

    object IList.this[int index]
    {
        get => GetItems()[index];
        set
        {
            var node = (TreeNode)value;
            // The replaced node loses its sqs back-reference before the new node takes its slot.
            if (!Accepts(node.GetKind()))
                throw new NotSupportedException(StringTable.GetString2(1267802790));

            if (this[index] != null) this[index].sqs = null;
            GetItems()[index] = node;
        }
    }

    internal bool Accepts(ElementKind2 kind) => GetAllowedTypes().Contains(kind);

    bool ICollection.IsSynchronized => GetItems().IsSynchronized;
    bool IList.IsFixedSize => false;
    bool IList.IsReadOnly => false;
    object ICollection.SyncRoot => GetItems().SyncRoot;
    public int Count => GetItems().Count;

    /// <summary>
    /// Builds a result bounded by two resolvers over this collection, one in Start mode and one in
    /// End mode.
    /// </summary>
    public SyntaxQueryResult CreateView() => new(new ReferenceResolver(this, MatchOutcome.Start), new ReferenceResolver(this, MatchOutcome.End));

    public void RemoveAt(int index) => RemoveItem(index);

    void IList.RemoveAt(int index) => RemoveItem(index);

    void IList.Remove(object item)
    {
        var index = GetItems().IndexOf((TreeNode)item);
        if (index > -1) RemoveItem(index);
    }

    void IList.Insert(int index, object item) => InsertItem(index, (TreeNode)item);

    int IList.Add(object item)
    {
        // Appends by inserting at Count, so the node lands at the old Count, which equals Count -
        // 1 afterwards; e.g. with 3 items it goes to index 3 and 3 is returned.
        InsertItem(Count, (TreeNode)item);
        return Count - 1;
    }

    /// <summary>
    /// Splices the node out of the sibling chain by pointing its ajnk() and sqv() neighbours at
    /// each other. It then clears the node's own links and sqs, so the node can be inserted again,
    /// since InsertItem rejects nodes whose sqs is set.
    /// </summary>
    protected virtual void RemoveItem(int index)
    {
        var node = this[index];

        if (node.ajnk() is not null)
            node.ajnk()!.SetNextSibling(node.sqv());

        if (node.sqv() is not null)
            node.sqv()!.SetPreviousSibling(node.ajnk());

        node.sqs = null;
        node.SetPreviousSibling(null);
        node.SetNextSibling(null);

        GetItems().RemoveAt(index);
    }

    protected virtual void InsertItem(int index, TreeNode node)
    {
        // All three checks run before any link changes, so a rejected node leaves the collection
        // untouched: already held by a collection, a squ() result differing from the owner's, or a
        // kind not allowed.
        if (node.sqs is not null) throw new ArgumentException(StringTable.GetString2(1267802729));
        if (GetOwner() is not null && node.squ() != GetOwner()!.squ()) throw new ArgumentException(StringTable.GetString2(1267802693));
        if (!Accepts(node.GetKind())) throw new NotSupportedException(StringTable.GetString2(1267802645));

        // With an empty list no links are set and the node becomes the only item.
        if (Count > 0)
        {
            // The new node takes over the existing item's previous neighbour and becomes that
            // item's previous; e.g. inserting at 1 into [A, B] links A, node, B.
            if (index < Count)
            {
                var next = this[index];

                node.SetPreviousSibling(next!.ajnk());
                node.SetNextSibling(next);

                if (next!.ajnk() != null)
                    next!.ajnk()!.SetNextSibling(node);

                next!.SetPreviousSibling(node);
            }
            else if (index == Count)
            {
                var last = GetLast()!;
                last.SetNextSibling(node);
                node.SetPreviousSibling(last);
            }
        }

        // The back-reference is set before the list insert; RemoveItem clears it again.
        node.sqs = this;
        GetItems().Insert(index, node);
    }

    /// <summary>
    /// Picks the first item for a Start-mode reference and the last otherwise, then calls
    /// WrapInGroup with a value from its sqt() result (ujg() for the first, ujh() for the last).
    /// The collection must not be empty, since GetFirst and GetLast return null when Count is 0.
    /// </summary>
    internal virtual SyntaxQueryResult __n06b31eb3e27fffe0927e86ba(TreeNode node, ReferenceResolver reference)
    {
        SyntaxQueryResult result;

        if (reference.GetRefMode() == MatchOutcome.Start)
        {
            var first = GetFirst()!;
            result = first.WrapInGroup(node, first.sqt()!.ujg());
        }
        else
        {
            var last = GetLast()!;
            result = last.WrapInGroup(node, last.sqt()!.ujh());
        }

        return result;
    }

    internal TreeNode? GetFirst() => Count > 0 ? (TreeNode?)GetItems()[0] : null;
    internal TreeNode? GetLast() => Count > 0 ? (TreeNode?)GetItems()[Count - 1] : null;

    /// <summary>
    /// Yields each item followed by its descendants when deep is true, giving a pre-order walk;
    /// with deep false only the direct items come back.
    /// </summary>
    internal IEnumerable<TreeNode> GetDescendants(bool deep)
    {
        foreach (var node in this)
        {
            yield return node;

            if (deep)
            {
                foreach (var descendant in node.sqw(deep))
                    yield return descendant;
            }
        }
    }

    /// <summary>
    /// A node whose kind is not listed is skipped, but its children are still searched when deep is
    /// true.
    /// </summary>
    internal IEnumerable<TreeNode> GetFilteredDescendants(bool deep, ElementKind2[] kinds)
    {
        foreach (var node in this)
        {
            if (kinds.Contains(node.GetKind()))
                yield return node;

            if (deep)
            {
                foreach (var descendant in node.squ(deep, kinds))
                    yield return descendant;
            }
        }
    }

    int IList.IndexOf(object item) => GetItems().IndexOf((TreeNode)item);
    bool IList.Contains(object item) => GetItems().Contains((TreeNode)item);

    /// <summary>
    /// Removes from the front one item at a time, so each node is unlinked and has its sqs cleared.
    /// </summary>
    public void Clear()
    {
        while (Count > 0) RemoveItem(0);
    }

    void ICollection.CopyTo(System.Array array, int index) => GetItems().CopyTo((TreeNode[])array, index);
    public void CopyTo(TreeNode[] array, int index) => GetItems().CopyTo(array, index);

    IEnumerator System.Collections.IEnumerable.GetEnumerator() => GetItems().GetEnumerator()!;
    public IEnumerator<TreeNode> GetEnumerator() => (IEnumerator<TreeNode>)GetItems().GetEnumerator()!;
}
