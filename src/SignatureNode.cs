/*
 * Wraps a required list of primary items and an optional list of secondary items, built from a
 * one- or two-element sequence or from a single primary item, and converts the stored elements to
 * typed arrays on request.
 */
using System;

internal sealed class SignatureNode : Expression
{
    private ArgumentList primaryItems;
    private ArgumentList secondaryItems;

    public SignatureNode(ArgumentList sequence)
    {
        if (sequence.GetCount() < 1 || sequence.GetCount() > 2)
        {
            throw new ArgumentException(StringTable.GetString2(1267941224) + sequence.GetCount().ToString());
        }

        this.primaryItems = ArgumentList.GetInstance(sequence[0]);
        if (sequence.GetCount() > 1)
        {
            this.secondaryItems = ArgumentList.GetInstance(sequence[1]);
        }
    }

    public SignatureNode(PrimaryItem item)
    {
        this.primaryItems = new NodeWrapper((Expression)item);
    }

    /// <summary>
    /// Null passes through as null, and an existing instance is returned as is. Only an
    /// ArgumentList is parsed; other types throw with their type name in the message.
    /// </summary>
    public static SignatureNode FromObject(object obj)
    {
        SignatureNode result;
        if (obj == null || obj is SignatureNode)
        {
            result = (SignatureNode)obj;
        }
        else if (obj is ArgumentList)
        {
            result = new SignatureNode((ArgumentList)obj);
        }
        else
        {
            throw new ArgumentException(StringTable.GetString2(1267926576) + obj.GetType().Name + StringTable.GetString2(1267862275));
        }

        return result;
    }

    /// <summary>
    /// Builds a new array on each call, converting every stored element through
    /// PrimaryItem.FromObject.
    /// </summary>
    public PrimaryItem[] GetPrimaryItems()
    {
        PrimaryItem[] result = new PrimaryItem[this.primaryItems.GetCount()];
        for (int i = 0; i < result.Length; i++)
        {
            result[i] = PrimaryItem.FromObject(this.primaryItems[i]);
        }

        return result;
    }

    public SecondaryItem[] GetSecondaryItems()
    {
        // Absent secondary items yield null, not an empty array.
        if (this.secondaryItems == null)
        {
            return null;
        }

        SecondaryItem[] result = new SecondaryItem[this.secondaryItems.GetCount()];
        for (int i = 0; i < result.Length; i++)
        {
            result[i] = SecondaryItem.FromObject(this.secondaryItems[i]);
        }

        return result;
    }

    /// <summary>
    /// Writes the primary list first and the secondary list only when present, the same layout the
    /// sequence constructor accepts.
    /// </summary>
    public override Node2 ToAsn1Object()
    {
        NodeCollection2 collection = new NodeCollection2(new Expression[] { this.primaryItems });
        if (this.secondaryItems != null)
        {
            collection.Add(new Expression[] { this.secondaryItems });
        }

        return new NodeWrapper(collection);
    }
}
