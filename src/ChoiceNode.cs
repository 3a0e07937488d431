/*
 * Represents a sequence made of an optional item tagged 0, an optional item tagged 1 and a final
 * list of children, and converts between that form and its typed parts. Wrap parses an
 * ArgumentList through the private constructor, the public constructor builds from parts, and
 * ToAsn1Object writes the parts back in the same order the parser reads them.
 */
using System;
using System.Collections;

internal sealed class ChoiceNode : Expression
{
    private readonly Element3 left;
    private readonly TaggedName right;
    private readonly ArgumentList children;

    private ChoiceNode(ArgumentList sequence)
    {
        // At most three elements fit the layout, two optional tagged items and the child list, so
        // four elements are rejected before any is read.
        if (sequence.GetCount() > 3)
        {
            throw new ArgumentException(StringTable.GetString2(1267941224) + sequence.GetCount().ToString());
        }
        IEnumerator enumerator = sequence.GetEnumerator();
        enumerator.MoveNext();
        Expression current = (Expression)enumerator.Current;
        // A leading tagged element becomes left for tag 0 or right for tag 1; any other tag
        // throws.
        ExternalRef tagged = current as ExternalRef;
        if (tagged != null)
        {
            switch (tagged.GetTagNo())
            {
                case 0:
                    left = Element3.fgw(tagged, true);
                    break;
                case 1:
                    right = TaggedName.FromToken(tagged, true);
                    break;
                default:
                    throw new ArgumentException(StringTable.GetString2(1267928248) + tagged.GetTagNo().ToString());
            }
            enumerator.MoveNext();
            current = (Expression)enumerator.Current;
        }
        // A second tagged element may only carry tag 1, so tag 0 is accepted only in first
        // position.
        tagged = current as ExternalRef;
        if (tagged != null)
        {
            if (tagged.GetTagNo() != 1)
            {
                throw new ArgumentException(StringTable.GetString2(1267928248) + tagged.GetTagNo().ToString());
            }
            right = TaggedName.FromToken(tagged, true);
            enumerator.MoveNext();
            current = (Expression)enumerator.Current;
        }
        // The element left after the tagged ones is read as the child list; any element after it
        // throws.
        children = ArgumentList.GetInstance(current);
        if (enumerator.MoveNext())
        {
            throw new ArgumentException(StringTable.GetString2(1267928225) + enumerator.Current.GetType().Name);
        }
    }

    public ChoiceNode(Element3 left, TaggedName right, ChildNode[] children)
    {
        this.left = left;
        this.right = right;
        // Array covariance lets the ChildNode array be passed on as Expression[] with no
        // conversion step.
        Expression[] items = children;
        this.children = new NodeWrapper(items);
    }

    public static ChoiceNode Wrap(object value)
    {
        // Null and existing ChoiceNode values pass through unchanged; only an ArgumentList is
        // parsed, and anything else throws.
        if (value == null || value is ChoiceNode)
        {
            return (ChoiceNode)value;
        }
        if (value is ArgumentList)
        {
            return new ChoiceNode((ArgumentList)value);
        }
        throw new ArgumentException(StringTable.GetString2(1267940913) + value.GetType().Name, StringTable.GetString2(1267928194));
    }

    public Element3 GetLeft()
    {
        return left;
    }

    public TaggedName GetRight()
    {
        return right;
    }

    public ChildNode[] ToChildren()
    {
        ChildNode[] result = new ChildNode[children.GetCount()];
        int index = 0;
        foreach (Expression item in children)
        {
            // Each stored child is converted back with ChildNode.unb, keeping the stored order.
            result[index++] = ChildNode.unb(item);
        }
        return result;
    }

    public override Node2 ToAsn1Object()
    {
        NodeCollection2 list = new NodeCollection2(Array.Empty<Expression>());
        // Null parts are left out, so an instance parsed from a one-element sequence writes back
        // only its children.
        if (left != null)
        {
            list.Add(new Expression[] { new Descriptor(true, 0, left) });
        }
        if (right != null)
        {
            list.Add(new Expression[] { new Descriptor(true, 1, right) });
        }
        list.Add(new Expression[] { children });
        return new NodeWrapper(list);
    }
}
