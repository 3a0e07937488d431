using System;
using System.Collections.Generic;
using System.Reflection;
using System.Threading;

/// <summary>
/// The values a format sets itself (a character, paragraph, table or list-level format). A node
/// is either private to one format, or shared: interned in the document's pool (aevf()) and
/// counted, so equal formats of a document hold one node. A shared node is never changed; a
/// setter copies it, changes the copy and interns that (StatePool.nat).
/// </summary>
internal abstract class StateNode
{
    private static readonly Dictionary<Type, FieldInfo[]> fieldsByType = new Dictionary<Type, FieldInfo[]>();

    private StatePool pool;
    private int references;

    /// <summary>
    /// The pool that holds this node, or null while the node is private.
    /// </summary>
    internal StatePool aevf()
    {
        return pool;
    }

    internal void SetPool(StatePool value)
    {
        pool = value;
    }

    /// <summary>
    /// Counts one more holder of a shared node.
    /// </summary>
    internal void alzk()
    {
        if (pool != null)
            Interlocked.Increment(ref references);
    }

    /// <summary>
    /// Drops one holder; the last one takes the node out of its pool.
    /// </summary>
    internal void aevg()
    {
        StatePool owner = pool;
        if (owner != null && Interlocked.Decrement(ref references) <= 0)
            owner.Remove(this);
    }

    /// <summary>
    /// A private copy with the same values.
    /// </summary>
    internal StateNode CopyState()
    {
        StateNode copy = (StateNode)MemberwiseClone();
        copy.pool = null;
        copy.references = 0;
        return copy;
    }

    /// <summary>
    /// The value fields of the node's kind (all instance fields declared below StateNode).
    /// </summary>
    private FieldInfo[] GetValueFields()
    {
        Type type = GetType();
        lock (fieldsByType)
        {
            FieldInfo[] fields;
            if (!fieldsByType.TryGetValue(type, out fields))
            {
                List<FieldInfo> list = new List<FieldInfo>();
                for (Type t = type; t != typeof(StateNode); t = t.BaseType)
                    list.AddRange(t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly));
                fields = list.ToArray();
                fieldsByType.Add(type, fields);
            }
            return fields;
        }
    }

    public override bool Equals(object obj)
    {
        if (ReferenceEquals(this, obj))
            return true;
        if (obj == null || obj.GetType() != GetType())
            return false;
        foreach (FieldInfo field in GetValueFields())
        {
            if (!Equals(field.GetValue(this), field.GetValue(obj)))
                return false;
        }
        return true;
    }

    public override int GetHashCode()
    {
        int hash = GetType().GetHashCode();
        foreach (FieldInfo field in GetValueFields())
        {
            object value = field.GetValue(this);
            hash = hash * 31 + (value == null ? 0 : value.GetHashCode());
        }
        return hash;
    }
}

/// <summary>
/// Interns the value nodes of one kind of format in a document: nat returns the node already
/// held with the same values, or takes the given one in.
/// </summary>
internal sealed class StatePool
{
    private readonly Dictionary<StateNode, StateNode> nodes = new Dictionary<StateNode, StateNode>();

    internal StateNode nat(StateNode node)
    {
        lock (nodes)
        {
            StateNode held;
            if (nodes.TryGetValue(node, out held))
                return held;
            if (node.aevf() != null)
                node = node.CopyState();
            node.SetPool(this);
            nodes.Add(node, node);
            return node;
        }
    }

    internal void Remove(StateNode node)
    {
        lock (nodes)
        {
            StateNode held;
            if (nodes.TryGetValue(node, out held) && ReferenceEquals(held, node))
                nodes.Remove(node);
        }
    }

    internal int Count
    {
        get
        {
            lock (nodes)
                return nodes.Count;
        }
    }
}

/// <summary>
/// The pools of a document (DocumentModel.alqv()), one for each kind of format values.
/// </summary>
internal sealed class StatePools
{
    private readonly StatePool characterPool = new StatePool();
    private readonly StatePool paragraphPool = new StatePool();
    private readonly StatePool listLevelPool = new StatePool();
    private readonly StatePool cellPool = new StatePool();
    private readonly StatePool rowPool = new StatePool();
    private readonly StatePool tablePool = new StatePool();

    /// <summary>Character format values (CharacterFormatting).</summary>
    internal StatePool jxh()
    {
        return characterPool;
    }

    /// <summary>Paragraph format values.</summary>
    internal StatePool jxi()
    {
        return paragraphPool;
    }

    /// <summary>List level values (StyleValues).</summary>
    internal StatePool jxj()
    {
        return listLevelPool;
    }

    /// <summary>Table cell format values.</summary>
    internal StatePool jxk()
    {
        return cellPool;
    }

    /// <summary>Table row format values.</summary>
    internal StatePool jxl()
    {
        return rowPool;
    }

    /// <summary>Table format values (TableLayout).</summary>
    internal StatePool jxm()
    {
        return tablePool;
    }
}
