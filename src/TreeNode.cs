/*
 * Provides lazy walks over the node tree: along the chain returned by ajnl(), down through the
 * child collections of nodes that implement IChildContainer, and both ways along the sibling
 * chain. The downward walks hand off to NodeCollection.GetDescendants and GetFilteredDescendants,
 * which call back into sqw and squ, so recursion alternates between node and collection.
 * ElementWalker builds a ColumnFormatter for every list-item paragraph in a document up front,
 * then serves as its own one-pass enumerator. Disposing it clears each formatter's list and the
 * label on each formatter's context.
 */
using System;
using System.Collections.Generic;
using System.Linq;

#nullable enable

internal abstract partial class TreeNode : IQueryExecutor
{
    /// <summary>
    /// Optionally starts with this node, then follows ajnl() until it returns null.
    /// </summary>
    public IEnumerable<TreeNode> squ(bool includeSelf)
    {
        if (includeSelf)
            yield return this;

        var ancestor = ajnl();

        while (ancestor is not null)
        {
            yield return ancestor;
            ancestor = ancestor.ajnl();
        }
    }

    /// <summary>
    /// A node that is not an IChildContainer yields nothing; for a container, each child collection
    /// is walked in the order GetChildCollections returns them.
    /// </summary>
    public IEnumerable<TreeNode> sqw(bool deep)
    {
        if (this is not IChildContainer container)
            yield break;

        foreach (var collection in container.GetChildCollections())
        {
            foreach (var node in collection.GetDescendants(deep))
                yield return node;
        }
    }

    public IEnumerable<TreeNode> squ(bool deep, ElementKind2[] kinds)
    {
        if (this is not IChildContainer container)
            yield break;

        foreach (var collection in container.GetChildCollections())
        {
            foreach (var node in collection.GetFilteredDescendants(deep, kinds))
                yield return node;
        }
    }

    /// <summary>
    /// Starts at this node or its ajnk() result and follows ajnk() until null, so results come
    /// nearest first.
    /// </summary>
    public IEnumerable<TreeNode> GetPreviousSiblings(bool includeSelf)
    {
        TreeNode? node = includeSelf ? this : ajnk();

        while (node is not null)
        {
            yield return node;
            node = node.ajnk();
        }
    }

    public IEnumerable<TreeNode> GetNextSiblings(bool includeSelf)
    {
        TreeNode? node = includeSelf ? this : sqv();

        while (node is not null)
        {
            yield return node;
            node = node.sqv();
        }
    }
}

/// <summary>
/// The enumerable and the enumerator are the same object, and GetEnumerator returns this without
/// calling Reset.
/// </summary>
internal sealed class ElementWalker : IEnumerable<ColumnFormatter>, IEnumerator<ColumnFormatter>
{
    private readonly List<ColumnFormatter> formatters;
    private readonly bool flag;
    private int index;
    private ColumnFormatter? current;
    private bool disposed;

    public ElementWalker(DocumentModel document, bool flag)
    {
        formatters = new List<ColumnFormatter>();
        disposed = false;
        this.flag = flag;

        Reset();

        // One dictionary pair is shared by every formatter built from the groups' children, while
        // each anchor part gets a fresh pair.
        var templates = new Dictionary<ListTemplate, int?[]>[] {
            new Dictionary<ListTemplate, int?[]>(),
            new Dictionary<ListTemplate, int?[]>() };

        foreach (NodeGroup group in document.alqi())
        {
            Collect(group.GetChildren(), templates);

            foreach (BodyPart part in group.GetAnchor())
            {
                Collect(part.akez(), new Dictionary<ListTemplate, int?[]>[] {
                    new Dictionary<ListTemplate, int?[]>(),
                    new Dictionary<ListTemplate, int?[]>() });
            }
        }
    }

    /// <summary>
    /// Pre-increments index from -1, so the first call exposes formatters[0]; e.g. with 2
    /// formatters, calls return true, true, then false with Current set to null.
    /// </summary>
    public bool MoveNext() => ((index += 1) >= formatters.Count) ? (current = null, false).Item2 : (current = formatters[index], true).Item2;

    public void Reset()
    {
        index = -1;
        current = null;
    }

    public ColumnFormatter Current => current!;
    object System.Collections.IEnumerator.Current => current!;

    void Dispose(bool disposing)
    {
        // A second call returns early; only the disposing path clears formatter state, and the
        // finalizer path just marks the walker disposed.
        if (disposed) return;

        if (disposing)
            foreach (var formatter in formatters)
            {
                formatter.GetFormatters().Clear();
                formatter.GetContext().SetListLabel(null);
            }

        disposed = true;
    }

    void IDisposable.Dispose()
    {
        Dispose(true);
        GC.SuppressFinalize(this);
    }

    IEnumerator<ColumnFormatter> IEnumerable<ColumnFormatter>.GetEnumerator() => this;
    System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator() => this;

    void Collect(GroupList list, Dictionary<ListTemplate, int?[]>[] templates)
    {
        // Searches the whole subtree for Paragraph-kind nodes and keeps only ElementGroups whose
        // list format marks them as list items.
        foreach (ElementGroup group in list.GetFilteredDescendants(true, new[] { ElementKind2.Paragraph }).Where(static node => node is ElementGroup paragraph && paragraph.GetListFormat().IsListItem()))
        {
            // A formatter already on the paragraph has its formatters cleared before the new one
            // replaces it.
            if (group.GetListLabel() is not null) group.GetListLabel()!.GetFormatters().Clear();

            var formatter = new ColumnFormatter(group, templates, flag);

            group.SetListLabel(formatter);
            formatters.Add(formatter);
        }
    }

    ~ElementWalker() => Dispose(false);
}
