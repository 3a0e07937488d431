using System;
using System.Collections;
using System.Collections.Generic;
using System.Text;

/// <summary>
/// A range of the document, from one position to another: its nodes, and its text.
/// </summary>
internal sealed partial class SyntaxQueryResult
{
    private readonly ReferenceResolver start;
    private readonly ReferenceResolver end;

    public SyntaxQueryResult(ReferenceResolver start, ReferenceResolver end)
    {
        this.start = start;
        this.end = end;
    }

    public ReferenceResolver ujg()
    {
        return start;
    }

    public ReferenceResolver ujh()
    {
        return end;
    }

    /// <summary>
    /// The first node the range covers (in document order), or null for an empty range.
    /// </summary>
    internal TreeNode GetStartNode()
    {
        if (start.GetParent() == null)
        {
            TreeNode target = start.GetTarget();
            // The root (the document) sits in no collection: its range starts at its first node.
            if (target.ajnm() == null && target is IChildContainer)
            {
                foreach (NodeCollection children in ((IChildContainer)target).GetChildCollections())
                {
                    if (children.Count > 0)
                        return children[0];
                }
                return null;
            }
            return target;
        }
        NodeCollection collection = start.GetParent();
        if (collection.Count == 0)
            return null;
        return start.GetRefMode() == MatchOutcome.End ? collection[collection.Count - 1] : collection[0];
    }

    /// <summary>
    /// The last node the range covers: the deepest last node under the node the range ends at, or
    /// null for an empty range.
    /// </summary>
    internal TreeNode GetEndNode()
    {
        TreeNode node;
        if (end.GetParent() == null)
        {
            node = end.GetTarget();
            if (end.GetRefMode() == MatchOutcome.InsideText)
                return node;
        }
        else
        {
            NodeCollection collection = end.GetParent();
            if (collection.Count == 0)
                return null;
            node = end.GetRefMode() == MatchOutcome.Start ? collection[0] : collection[collection.Count - 1];
        }
        while (true)
        {
            // A shape is a leaf of the walk (its text is read apart from the walk), so the range
            // ends at the shape, not inside it.
            IChildContainer container = node is Shape2 ? null : node as IChildContainer;
            TreeNode last = null;
            if (container != null)
            {
                foreach (NodeCollection collection in container.GetChildCollections())
                {
                    if (collection.Count > 0)
                        last = collection[collection.Count - 1];
                }
            }
            if (last == null)
                return node;
            node = last;
        }
    }

    /// <summary>
    /// The nodes the range covers at the level where its two ends meet, in order.
    /// </summary>
    internal IEnumerable<TreeNode> ajuz()
    {
        TreeNode first = GetStartNode();
        TreeNode last = end.GetParent() == null ? end.GetTarget() : (end.GetParent().Count == 0 ? null : end.GetParent()[end.GetRefMode() == MatchOutcome.Start ? 0 : end.GetParent().Count - 1]);
        if (first == null || last == null)
            yield break;
        // Climb from the last node until it sits in a collection that also holds an ancestor of
        // (or) the first node.
        for (TreeNode high = last; high != null; high = high.ajnl())
        {
            NodeCollection collection = high.ajnm();
            if (collection == null)
            {
                if (ReferenceEquals(high, first))
                    yield return high;
                continue;
            }
            TreeNode low = first;
            while (low != null && !ReferenceEquals(low.ajnm(), collection))
                low = low.ajnl();
            if (low == null)
                continue;
            int from = ((IList)collection).IndexOf(low);
            int to = ((IList)collection).IndexOf(high);
            for (int i = from; i <= to; i++)
                yield return collection[i];
            yield break;
        }
    }

    /// <summary>
    /// Copies of the range's nodes for the target document of the context.
    /// </summary>
    internal IEnumerable<TreeNode> ujg(CloneContext context)
    {
        foreach (TreeNode node in ajuz())
            yield return node.__ne5aa651c5b7af1a1f44d3cd4(context, true);
    }

    /// <summary>
    /// The text of the range: its runs and breaks in reading order, separator after each
    /// paragraph, then (unless skipped) the text of shapes, notes and headers and footers.
    /// </summary>
    public string ToText(object separator, bool skipAnchored, bool skipShapes, bool skipAttributes, bool maskAttributes)
    {
        StringBuilder text = new StringBuilder();
        foreach (object[] part in GetTextParts(separator, skipAnchored, skipShapes, skipAttributes, maskAttributes))
            text.Append(part[0]);
        return text.ToString();
    }

    public override string ToString()
    {
        return ToText(Environment.NewLine, true, true, true, false);
    }
}
