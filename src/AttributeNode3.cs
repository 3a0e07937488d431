/*
 * Holds an optional target term and an optional name reference, built either directly or from a
 * one- or two-element sequence, and writes back only the parts that are set, target first.
 */
using System;

internal sealed class AttributeNode3 : Expression
{
    internal TermNode Target;
    internal NameReference Value;

    public AttributeNode3(TermNode target, NameReference value)
    {
        this.Target = target;
        this.Value = value;
    }

    public AttributeNode3(TermNode target, string value)
    {
        this.Target = target;
        this.Value = new NameReference(value);
    }

    /// <summary>
    /// Two elements fill both fields in order. A single element fills Target when it converts to an
    /// ArgumentList and fills Value otherwise, leaving the other field null. Any other count throws
    /// with the count appended.
    /// </summary>
    public AttributeNode3(ArgumentList sequence)
    {
        if (sequence.GetCount() == 2)
        {
            this.Target = TermNode.FromObject(sequence[0]);
            this.Value = NameReference.From(sequence[1]);
        }
        else if (sequence.GetCount() == 1)
        {
            if (sequence[0].ToAsn1Object() is ArgumentList)
            {
                this.Target = TermNode.FromObject(sequence[0]);
            }
            else
            {
                this.Value = NameReference.From(sequence[0]);
            }
        }
        else
        {
            throw new ArgumentException(StringTable.GetString2(1267941224) + sequence.GetCount().ToString());
        }
    }

    public override Node2 ToAsn1Object()
    {
        NodeCollection2 collection = new NodeCollection2(Array.Empty<Expression>());
        if (this.Target != null)
        {
            collection.Add(new Expression[] { this.Target });
        }

        if (this.Value != null)
        {
            collection.Add(new Expression[] { this.Value });
        }

        return new NodeWrapper(collection);
    }
}
