/*
 * Decodes a sequence made of an optional target and a list of parts, and encodes it back. The
 * first part fixes the group's kind, and every later part must match it. The parts are kept as
 * given, and GetItems returns them as an array whose element type is chosen by the kind code.
 */
using System;
using System.Collections.Generic;

/// <summary>
/// Group of alternative parts that all share one kind, with an optional target.
/// </summary>
internal sealed class AlternativeGroup : Expression
{
    internal readonly Literal target;
    internal readonly NodeCollection2 parts = new NodeCollection2(Array.Empty<Expression>());
    internal int kind = -1;

    public AlternativeGroup(ArgumentList args)
    {
        int index = 0;

        // A tagged first element is the target, read with explicitly set to false. An untagged
        // target is recognised only when the sequence has exactly two elements.
        if ((object)args[0] is ExternalRef)
        {
            target = Literal.GetInstance((ExternalRef)(object)args[0], false);
            index++;
        }
        else if (args.GetCount() == 2)
        {
            target = Literal.GetInstance((object)args[0]);
            index++;
        }

        // After the optional target, the next element must be the list of parts, or an exception
        // is thrown.
        if (!((object)args[index] is ArgumentList))
        {
            throw new ArgumentException(StringTable.GetString2(1267969575));
        }

        args = (ArgumentList)(object)args[index];

        foreach (Node2 element in args)
        {
            int elementKind;

            if ((object)element is Expression2)
            {
                elementKind = 2;
            }
            else if ((object)element is Utf8Name)
            {
                elementKind = 3;
            }
            else if ((object)element is CellRefHandle)
            {
                elementKind = 1;
            }
            else
            {
                throw new ArgumentException(StringTable.GetString2(1267969541));
            }

            // Kind codes are 1 for CellRefHandle, 2 for Expression2 and 3 for Utf8Name. An empty
            // list leaves kind at -1.
            if (kind < 0)
            {
                kind = elementKind;
            }

            if (elementKind != kind)
            {
                throw new ArgumentException(StringTable.GetString2(1267970000));
            }

            parts.Add(element);
        }
    }

    public Literal GetTarget()
    {
        return target;
    }

    public int GetKind()
    {
        return kind;
    }

    public object[] GetItems()
    {
        // An empty group, whose kind is -1, falls through to the last branch and yields an empty
        // Utf8Name array.
        if (GetKind() == 1)
        {
            var sources = new ByteSource[parts.GetCount()];

            for (int i = 0; i < sources.Length; i++)
            {
                sources[i] = (ByteSource)(object)parts[i];
            }

            return sources;
        }

        if (GetKind() == 2)
        {
            var expressions = new Expression2[parts.GetCount()];

            for (int i = 0; i < expressions.Length; i++)
            {
                expressions[i] = (Expression2)(object)parts[i];
            }

            return expressions;
        }

        var names = new Utf8Name[parts.GetCount()];

        for (int i = 0; i < names.Length; i++)
        {
            names[i] = (Utf8Name)(object)parts[i];
        }

        return names;
    }

    public override Node2 ToAsn1Object()
    {
        var collection = new NodeCollection2(Array.Empty<Expression>());

        if (target != null)
        {
            // The target is written under tag 0 ahead of the wrapped parts, which matches the
            // tagged form the constructor reads.
            collection.Add(new Descriptor(0, (Expression)target));
        }

        collection.Add(new NodeWrapper(parts));
        Node2 node = new NodeWrapper(collection);
        return node;
    }
}
