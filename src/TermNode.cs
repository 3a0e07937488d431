/*
 * Represents a named term as a NameReference plus an ArgumentList. It can be built from a name
 * with a list of values, a name with ready-made content (optionally with an id), or a two-item
 * argument list through FromObject. ToAsn1Object wraps the name and the content together into one
 * NodeWrapper.
 */
using System;
using System.Collections;

internal sealed class TermNode : Expression
{
    internal readonly NameReference Name;
    internal readonly ArgumentList Content;


    /// <summary>
    /// Forwards to the IList overload, so the same rules for values apply.
    /// </summary>
    [Obsolete]
    public TermNode(string name, ArrayList values)
        : this(name, (IList)values)
    {
    }
    public TermNode(string name, IList values)
    {
        Name = new NameReference(name);
        NodeCollection2 collection;
        // The first element decides the path, so values must contain at least one item. If it is
        // an int, every element is unboxed to int and wrapped as a CountValue; otherwise the
        // content is an empty collection and the values are ignored.
        var first = values[0];
        if (first is int)
        {
            collection = new NodeCollection2(
                System.Array.Empty<Expression>()
            );
            foreach (int value in values)
            {
                collection.Add(
                    new CountValue(value)
                );
            }
        }
        else
        {
            collection = new NodeCollection2(
                System.Array.Empty<Expression>());
        }
        Content = new NodeWrapper(collection);
    }
    public TermNode(string name, ArgumentList content)
    {
        Name = new NameReference(name);
        Content = content;
    }
    public TermNode(int id, string name, ArgumentList content)
    {
        Name = new NameReference(id, name);
        Content = content;
    }

    private TermNode(ArgumentList arguments)
    {
        // Exactly two items are required, the first becoming the name and the second the content;
        // any other count throws, with the count appended to the message.
        if (arguments.GetCount() != 2)
        {
            throw new ArgumentException(StringTable.GetString2(1267941224) +
              arguments.GetCount().ToString(),
              StringTable.GetString2(1267968428));
        }
        Name = NameReference.From(arguments[0]);
        Content = ArgumentList.GetInstance(arguments[1]);
    }

    public static TermNode FromObject(object value)
    {
        TermNode result;
        // An existing TermNode is returned as the same instance, and an ArgumentList goes through
        // the private two-item constructor; any other type throws.
        if (value is TermNode)
        {
            result = (TermNode)value;
        }
        else if (value is ArgumentList)
        {
            result = new TermNode((ArgumentList)value);
        }
        else
        {
            throw new ArgumentException(StringTable.GetString2(1267969769) +
              value.GetType().FullName, StringTable.GetString2(1267968409)
            );
        }
        return result;
    }
    public override Node2 ToAsn1Object()
    {
        // The name comes first and the content second in the wrapped node.
        Node2 node = new NodeWrapper(Name, Content);
        return node;
    }
}
