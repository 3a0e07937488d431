/*
 * Walks TreeNode objects from a start node to an end node, one step per call, and reports how the
 * depth changed at each step. The constructor accepts the pair only when
 * NodePositionComparer.IsSamePosition holds for them; otherwise it throws in strict mode or leaves
 * an empty cursor. Each advance method sets current to null after stepping onto end. A later call,
 * or a walk that climbs out without meeting end, throws InvalidOperationException.
 */
using System;
using System.Linq;

internal sealed class NodeCursor
{
    private TreeNode current;
    private TreeNode end;

    /// <summary>
    /// In non-strict mode, a null or mismatched pair gives a cursor whose current is null, so the
    /// first advance throws.
    /// </summary>
    public NodeCursor(TreeNode start, TreeNode end, bool strict)
    {
        if (start == null || end == null)
        {
            if (strict)
            {
                throw new ArgumentNullException();
            }
            this.current = null;
            this.end = null;
        }
        else if (!NodePositionComparer.IsSamePosition(start, end))
        {
            if (strict)
            {
                throw new InvalidOperationException(StringTable.GetString2(1267768366));
            }
            this.current = null;
            this.end = null;
        }
        else
        {
            this.current = start;
            this.end = end;
        }
    }

    public TreeNode GetCurrentNode()
    {
        return current;
    }

    /// <summary>
    /// Returns 1 when it descends into the first node of the first child collection. Otherwise it
    /// moves to the node sqv returns, climbing through ajnl one level at a time while that is null.
    /// It returns minus the number of climbs: 0 for a direct move, -2 after two climbs. Reaching
    /// end returns the climbs so far and clears current.
    /// </summary>
    public int AdvanceCounted()
    {
        IChildContainer container = current as IChildContainer;
        if (container != null)
        {
            NodeCollection children = container.GetChildCollections().First();
            if (children.Count > 0)
            {
                current = children[0];
                return 1;
            }
        }

        int depth = 0;
        while (current != null)
        {
            if (ReferenceEquals(current, end))
            {
                current = null;
                return depth;
            }

            TreeNode next = current.sqv();
            if (next != null)
            {
                current = next;
                break;
            }

            depth--;
            current = current.ajnl();
        }

        if (current == null)
        {
            throw new InvalidOperationException(StringTable.GetString2(1267768366));
        }

        return depth;
    }

    /// <summary>
    /// Same walk as AdvanceCounted, but it never descends, so child nodes are skipped.
    /// </summary>
    public int AdvanceDepth()
    {
        int depth = 0;
        while (current != null)
        {
            if (ReferenceEquals(current, end))
            {
                current = null;
                return depth;
            }

            TreeNode next = current.sqv();
            if (next != null)
            {
                current = next;
                break;
            }

            depth--;
            current = current.ajnl();
        }

        if (current == null)
        {
            throw new InvalidOperationException(StringTable.GetString2(1267768366));
        }

        return depth;
    }

    /// <summary>
    /// Like AdvanceCounted, except when it climbs to a parent holding more than one child
    /// collection. It then looks for the next non-empty collection after the one ajnm returns and
    /// jumps to that collection's first node. depth + 1 cancels the decrement for that climb, so a
    /// jump found on the first climb returns 0.
    /// </summary>
    public int RetreatCounted()
    {
        IChildContainer container = current as IChildContainer;
        if (container != null)
        {
            NodeCollection children = container.GetChildCollections().First();
            if (children.Count > 0)
            {
                current = children[0];
                return 1;
            }
        }

        int depth = 0;
        while (current != null)
        {
            if (ReferenceEquals(current, end))
            {
                current = null;
                return depth;
            }

            TreeNode next = current.sqv();
            if (next != null)
            {
                current = next;
                break;
            }

            TreeNode parent = current.ajnl();
            depth--;

            IChildContainer parentContainer = parent as IChildContainer;
            if (parentContainer.GetChildCollections().Count() > 1)
            {
                NodeCollection owner = current.ajnm();
                NodeCollection[] collections = parentContainer.GetChildCollections().ToArray();

                int index = 0;
                // If owner is not among the parent's collections, index ends at the array length
                // and the loop below finds nothing.
                while (index < collections.Length && !ReferenceEquals(collections[index], owner))
                {
                    index++;
                }

                for (index++; index < collections.Length; index++)
                {
                    if (collections[index].Count > 0)
                    {
                        current = collections[index][0];
                        return depth + 1;
                    }
                }
            }

            current = parent;
        }

        if (current == null)
        {
            throw new InvalidOperationException(StringTable.GetString2(1267768366));
        }

        return depth;
    }
}
