/*
 * Keeps a sequence of elements alongside a dictionary that maps each element to itself, so
 * membership tests, listing and counting go through the dictionary while ToAsn1Object hands back
 * the sequence unchanged. The constructors fill both together, and CreateFrom picks a construction
 * path from the runtime type of its argument.
 */
using System;
using System.Collections;

internal sealed class NodeSet : Expression
{
    internal readonly ArgumentList Sequence;

    /// <summary>
    /// Under the IDictionary contract, Add rejects a key that is already present, so a repeated
    /// element stops any constructor with an exception.
    /// </summary>
    internal readonly IDictionary Index = Platform.alzg();

    private NodeSet(ArgumentList seq)
    {
        this.Sequence = seq;
        foreach (object obj in seq)
        {
            bool flag = !(obj is Expression2);
            if (flag)
            {
                throw new ArgumentException(StringTable.GetString2(1267969467));
            }
            this.Index.Add(obj, obj);
        }
    }

    public NodeSet(params ResourceKey[] oids)
    {
        Expression[] items = oids;
        this.Sequence = new NodeWrapper(items);
        foreach (ResourceKey key in oids)
        {
            this.Index.Add(key, key);
        }
    }

    [Obsolete]
    public NodeSet(ArrayList acOids) : this((IEnumerable)acOids)
    {
    }

    public NodeSet(IEnumerable aSeqOids)
    {
        this.Index = Platform.alzg();
        NodeCollection2 collection = new NodeCollection2(Array.Empty<Expression>());
        // The foreach casts every element to Node2, so an element of any other type throws
        // InvalidCastException partway through the loop.
        foreach (Node2 node in aSeqOids)
        {
            collection.Add(new Expression[] { node });
            this.Index.Add(node, node);
        }
        this.Sequence = new NodeWrapper(collection);
    }

    public static NodeSet Create(ExternalRef atO, bool isExplicit)
    {
        NodeSet result = NodeSet.CreateFrom(ArgumentList.GetInstance(atO, isExplicit));
        return result;
    }

    public static NodeSet CreateFrom(object ac_ob)
    {
        bool flag = ac_ob is NodeSet;
        NodeSet result;
        if (flag)
        {
            // An existing NodeSet is returned as the same instance, not copied.
            result = (NodeSet)ac_ob;
        }
        else
        {
            bool flag2 = ac_ob is ArgumentList;
            if (flag2)
            {
                result = new NodeSet((ArgumentList)ac_ob);
            }
            else
            {
                bool flag3 = ac_ob is X509Extension;
                if (flag3)
                {
                    // An extension is unwrapped first, and its contents then pass through the same
                    // type checks.
                    result = NodeSet.CreateFrom(X509Extension.lnj((X509Extension)ac_ob));
                }
                else
                {
                    throw new ArgumentException(StringTable.GetString2(1267969405) + ac_ob.GetType().Name);
                }
            }
        }
        return result;
    }

    public bool Contains(ResourceKey oid)
    {
        // Relies on a missing key reading back as null rather than throwing.
        bool result = this.Index[oid] != null;
        return result;
    }

    public ArrayList ToArrayList()
    {
        // Both list methods read the dictionary values, so their order follows dictionary
        // enumeration and not the order of the sequence.
        ArrayList result = new ArrayList(this.Index.Values);
        return result;
    }

    public IList GetItems()
    {
        IList result = Platform.CreateArrayList(this.Index.Values);
        return result;
    }

    public int Count()
    {
        int count = this.Index.Count;
        return count;
    }

    public override Node2 ToAsn1Object()
    {
        Node2 rootNode = this.Sequence;
        return rootNode;
    }
}
