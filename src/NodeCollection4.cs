/*
 * Holds an owner node's ordered children and keeps each child's sibling links in step with its
 * list position. Every append, prepend, insert, replace and remove rewires mae (predecessor) and
 * lzw (successor) on the neighbours. These methods also set mad to the owner, or clear all three
 * links on a node that leaves. A node that would become its own neighbour raises
 * InvalidProgramException. Name lookups search the subtree depth first, and the enumerators
 * flatten the sequences each child yields.
 */
using System;
using System.Collections.Generic;
using System.Linq;


internal sealed partial class NodeCollection4 : IList<NavigableNode>
{
    /// <summary>
    /// Backing list whose order defines the sibling chain; it must only be changed through the
    /// methods below so the links stay consistent.
    /// </summary>
    private readonly List<NavigableNode> jiu;
    /// <summary>
    /// Owner assigned to mad on every node placed in the list.
    /// </summary>
    private readonly NavigableNode jit;
    public NodeCollection4(NavigableNode owner)
    {
        jiu = new List<NavigableNode>();
        jit = owner;
    }


    /// <summary>
    /// Finds the position by reference identity, not Equals. A missing node throws
    /// ArgumentOutOfRangeException whose message includes node.mam(false).ResolvedText.
    /// </summary>
    public int this[NavigableNode node]
    {
        get
        {
            int index = IndexOfNode(node);
            if (index == -1)
            {
                throw new ArgumentOutOfRangeException(StringTable.GetString2(1268180521),
                    StringTable.GetString2(1268180518)
                    + node.mam(false).ResolvedText +
                    StringTable.GetString2(1268180497));
            }

            return index;
        }
    }


    /// <summary>
    /// Lowercases the name, then compares each child to that string with Equals and returns the
    /// first match or null. A match depends on how NavigableNode.Equals treats a string argument.
    /// </summary>
    public NavigableNode FindChildByName(string name)
    {
        name = name.ToLower();
        for (int i = 0; i < jiu.Count; i++)
        {
            if (jiu[i].Equals(name))
            {
                return jiu[i];
            }
        }

        return null;
    }


    public int Count
    {
        get
        {
            return jiu.Count;
        }
    }


    public bool IsReadOnly
    {
        get
        {
            return false;
        }
    }


    /// <summary>
    /// Assignment goes through ReplaceAt so the neighbours and the outgoing node are relinked.
    /// </summary>
    public NavigableNode this[int index]
    {
        get
        {
            return jiu[index];
        }
        set
        {
            ReplaceAt(index, value);
        }
    }


    public void Add(NavigableNode node)
    {
        AppendNode(node);
    }


    /// <summary>
    /// Calls man, mam and mao with null on each child before emptying the list.
    /// </summary>
    public void Clear()
    {
        foreach (NavigableNode node in jiu)
        {
            node.man(null);
            node.mam(null);
            node.mao(null);
        }

        jiu.Clear();
    }


    public bool Contains(NavigableNode node)
    {
        return jiu.Contains(node);
    }


    public void CopyTo(NavigableNode[] array, int arrayIndex)
    {
        jiu.CopyTo(array, arrayIndex);
    }


    IEnumerator<NavigableNode> IEnumerable<NavigableNode>.GetEnumerator()
    {
        return jiu.GetEnumerator();
    }


    System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
    {
        return jiu.GetEnumerator();
    }


    public int IndexOf(NavigableNode node)
    {
        return jiu.IndexOf(node);
    }


    /// <summary>
    /// Neighbours are captured before the insert. For [A,B], Insert(1,X) sets A.lzw=X, B.mae=X,
    /// X.mae=A and X.lzw=B. With index equal to Count there is no next, so the node ends the chain.
    /// </summary>
    public void Insert(int index, NavigableNode node)
    {
        NavigableNode next = null;
        NavigableNode previous = null;
        if (index > 0)
        {
            previous = jiu[index - 1];
        }

        if (index < jiu.Count)
        {
            next = jiu[index];
        }

        jiu.Insert(index, node);
        if (previous != null)
        {
            if (ReferenceEquals(node, previous))
            {
                throw new InvalidProgramException(StringTable.GetString2(1268180969));
            }

            previous.lzw = node;
        }

        if (next != null)
        {
            next.mae = node;
        }

        node.mae = previous;
        if (ReferenceEquals(next, node))
        {
            throw new InvalidProgramException(StringTable.GetString2(1268180969));
        }

        node.lzw = next;
        node.mad = jit;
    }


    /// <summary>
    /// Looks the node up with List.IndexOf (Equals semantics), then unlinks it through RemoveAt;
    /// returns false when absent.
    /// </summary>
    public bool Remove(NavigableNode node)
    {
        int index = jiu.IndexOf(node);
        if (index < 0)
        {
            return false;
        }

        RemoveAt(index);
        return true;
    }


    /// <summary>
    /// For [A,X,B], RemoveAt(1) links A.lzw=B and B.mae=A, then clears X's mae, lzw and mad.
    /// Removing an end element leaves the new end's outer link null.
    /// </summary>
    public void RemoveAt(int index)
    {
        NavigableNode next = null;
        NavigableNode previous = null;
        NavigableNode removed = jiu[index];
        if (index > 0)
        {
            previous = jiu[index - 1];
        }

        if (index < jiu.Count - 1)
        {
            next = jiu[index + 1];
        }

        jiu.RemoveAt(index);
        if (previous != null)
        {
            if (ReferenceEquals(next, previous))
            {
                throw new InvalidProgramException(StringTable.GetString2(1268180969));
            }

            previous.lzw = next;
        }

        if (next != null)
        {
            next.mae = previous;
        }

        removed.mae = null;
        removed.lzw = null;
        removed.mad = null;
    }
    /// <summary>
    /// Preorder depth-first search: it tests whether each node's lowercased aiiy() contains name,
    /// then recurses into aiif() when mao() is true. The name is not lowercased here, so callers
    /// pass it in lowercase.
    /// </summary>
    public static NavigableNode SearchDescendantsByName(NodeCollection4 collection, string name)
    {
        foreach (NavigableNode node in collection)
        {
            if (node.aiiy().ToLower().Contains(name))
            {
                return node;
            }

            if (node.mao())
            {
                NavigableNode found = SearchDescendantsByName(node.aiif(), name);
                if (found != null)
                {
                    return found;
                }
            }
        }

        return null;
    }
    /// <summary>
    /// The current last element becomes the predecessor, and lzw is cleared because the new node
    /// ends the chain.
    /// </summary>
    public void AppendNode(NavigableNode node)
    {
        NavigableNode last = null;
        if (jiu.Count > 0)
        {
            last = jiu[jiu.Count - 1];
        }

        jiu.Add(node);
        node.mae = last;
        node.lzw = null;
        node.mad = jit;
        if (last != null)
        {
            if (ReferenceEquals(last, node))
            {
                throw new InvalidProgramException(StringTable.GetString2(1268180969));
            }

            last.lzw = node;
        }
    }


    public NavigableNode FindByName(string name)
    {
        return SearchDescendantsByName(this, name);
    }


    /// <summary>
    /// Reference-identity lookup, unlike IndexOf, which uses Equals.
    /// </summary>
    public int IndexOfNode(NavigableNode node)
    {
        for (int i = 0; i < jiu.Count; i++)
        {
            if (ReferenceEquals(node, jiu[i]))
            {
                return i;
            }
        }

        return -1;
    }


    /// <summary>
    /// The old first element becomes the successor and gets its mae pointed back at the new head.
    /// </summary>
    public void PrependNode(NavigableNode node)
    {
        NavigableNode first = null;
        if (jiu.Count > 0)
        {
            first = jiu[0];
        }

        jiu.Insert(0, node);
        if (ReferenceEquals(node, first))
        {
            throw new InvalidProgramException(StringTable.GetString2(1268180969));
        }

        node.lzw = first;
        node.mae = null;
        node.mad = jit;
        if (first != null)
        {
            first.mae = node;
        }
    }
    /// <summary>
    /// The new node takes over the outgoing node's neighbours and owner. The outgoing node's links
    /// are then cleared so it no longer points into this chain.
    /// </summary>
    public void ReplaceAt(int index, NavigableNode node)
    {
        NavigableNode next = null;
        NavigableNode previous = null;
        NavigableNode replaced = jiu[index];
        if (index > 0)
        {
            previous = jiu[index - 1];
        }

        if (index < jiu.Count - 1)
        {
            next = jiu[index + 1];
        }

        jiu[index] = node;
        if (previous != null)
        {
            if (ReferenceEquals(node, previous))
            {
                throw new InvalidProgramException(StringTable.GetString2(1268180969));
            }

            previous.lzw = node;
        }

        if (next != null)
        {
            next.mae = node;
        }

        node.mae = previous;
        if (ReferenceEquals(next, node))
        {
            throw new InvalidProgramException(StringTable.GetString2(1268180969));
        }

        node.lzw = next;


        node.mad = jit;
        replaced.mae = null;
        replaced.lzw = null;
        replaced.mad = null;
    }
    /// <summary>
    /// Returns true whenever RemoveAt does not throw; an out-of-range index surfaces as
    /// ArgumentOutOfRangeException from the list.
    /// </summary>
    public bool RemoveIndex(int index)
    {
        RemoveAt(index);
        return true;
    }
    
    /// <summary>
    /// Lazily concatenates aijl() of each child in list order. Changing the list during enumeration
    /// makes the List enumerator throw InvalidOperationException.
    /// </summary>
    public IEnumerable<NavigableNode> GetDescendants()
    {
        foreach (NavigableNode node in jiu)
        {
            foreach (NavigableNode descendant in node.aijl())
            {
                yield return descendant;
            }
        }
    }
    /// <summary>
    /// Concatenates aijh(name) of each child in list order.
    /// </summary>
    public IEnumerable<NavigableNode> GetDescendantsByName(string name)
    {
        foreach (NavigableNode node in jiu)
        {
            foreach (NavigableNode descendant in node.aijh(name))
            {
                yield return descendant;
            }
        }
    }
    /// <summary>
    /// Yields the aiif() items of each child, one level below the children of this collection.
    /// </summary>
    public IEnumerable<NavigableNode> GetChildNodes()
    {
        foreach (NavigableNode node in jiu)
        {
            foreach (NavigableNode child in node.aiif())
            {
                yield return child;
            }
        }
    }
    /// <summary>
    /// Concatenates aiju(name) of each child in list order.
    /// </summary>
    public IEnumerable<NavigableNode> GetChildNodesNamed(string name)
    {
        foreach (NavigableNode node in jiu)
        {
            foreach (NavigableNode child in node.aiju(name))
            {
                yield return child;
            }
        }
    }
    /// <summary>
    /// Produces the same sequence as GetChildNodes.
    /// </summary>
    public IEnumerable<NavigableNode> GetNestedNodes()
    {
        foreach (NavigableNode node in jiu)
        {
            foreach (NavigableNode child in node.aiif())
            {
                yield return child;
            }
        }
    }
}
