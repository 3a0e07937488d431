/*
 * Holds a choice between two alternatives, chosen by tag number. Tag 0 carries a Literal, printed
 * as distributionPoint. Any other tag carries the set built by Annotation.CreateSet, printed as
 * reasons. A node is built from a tagged reference, either directly or through FromObject.
 * ToAsn1Object wraps the inner value again under the same tag number in a Descriptor.
 */
using System;
using System.Collections;

internal sealed class TaggedNode : Expression, IDescribable
{
    internal readonly Expression inner;

    internal readonly int tag;

    public TaggedNode(int tagNumber, Expression value)
    {
        tag = tagNumber;
        inner = value;
    }

    /// <summary>
    /// A bare Literal is taken as the tag-0 alternative.
    /// </summary>
    public TaggedNode(Literal literal)
        : this(0, literal)
    {
    }

    /// <summary>
    /// The tag number alone decides how the reference's content is read. Every non-zero tag, not
    /// only 1, goes to the set branch.
    /// </summary>
    public TaggedNode(ExternalRef reference)
    {
        tag = reference.GetTagNo();
        bool isFirstTag = tag == 0;
        if (isFirstTag)
        {
            inner = Literal.GetInstance(reference, false);
        }
        else
        {
            inner = Annotation.CreateSet(reference, false);
        }
    }

    public static TaggedNode FromToken(ExternalRef reference, bool isExplicit)
    {
        TaggedNode node = FromObject(ExternalRef.GetInstance(reference, true));
        return node;
    }

    public static TaggedNode FromObject(object value)
    {
        // Null passes through as null, and an existing node is returned as it is rather than
        // rebuilt.
        bool isNode = value == null || value is TaggedNode;
        TaggedNode node;
        if (isNode)
        {
            node = (TaggedNode)value;
        }
        else
        {
            bool isReference = value is ExternalRef;
            if (isReference)
            {
                node = new TaggedNode((ExternalRef)value);
            }
            else
            {
                // Any other type is refused, and the exception names the parameter obj.
                throw new ArgumentException("Illegal object in DistributionPoint: " + value.GetType().Name, "obj");
            }
        }

        return node;
    }

    public int GetTag()
    {
        int result = tag;
        return result;
    }

    public Expression GetInner()
    {
        Expression result = inner;
        return result;
    }

    public override Node2 ToAsn1Object()
    {
        Node2 snapshot = new Descriptor(false, tag, inner);
        return snapshot;
    }

    public override string ToString()
    {
        string newLine = Platform.NewLine;
        System.Text.StringBuilder builder = new System.Text.StringBuilder("DistributionPoint: [");
        builder.Append(newLine);
        bool isFirstTag = tag == 0;
        if (isFirstTag)
        {
            this.AppendField(builder, newLine, "distributionPoint", inner.ToString());
        }
        else
        {
            this.AppendField(builder, newLine, "reasons", inner.ToString());
        }

        builder.Append(']');
        builder.Append(newLine);
        string text = builder.ToString();
        return text;
    }

    /// <summary>
    /// Writes the label after one four-space indent and the value after two, each on its own line.
    /// For example, "    reasons:" is followed by eight spaces and the value.
    /// </summary>
    private void AppendField(System.Text.StringBuilder builder, string newLine, string label, string value)
    {
        string indent = "    ";
        builder.Append(indent);
        builder.Append(label);
        builder.Append(':');
        builder.Append(newLine);
        builder.Append(indent);
        builder.Append(indent);
        builder.Append(value);
        builder.Append(newLine);
    }
}
