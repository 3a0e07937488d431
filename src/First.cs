using System;
using System.Collections.Generic;

/// <summary>
/// Expression made of a key, a value, child arguments and optional extra data.
/// </summary>
internal sealed class IDataSource : Expression
{
    private static readonly CountValue DefaultOptions = new CountValue(0);

    private readonly bool explicitOptions;
    private readonly CountValue options;
    private readonly ReferenceWrapper key;
    private readonly AreaRef value;
    private readonly ArgumentList children;
    private readonly ExtensionData extra;

    /// <summary>
    /// Options passed to this constructor are written by ToNode only when they differ from the
    /// default, because explicitOptions stays false.
    /// </summary>
    public IDataSource(
        CountValue options,
        ReferenceWrapper key,
        AreaRef value,
        ArgumentList children,
        ExtensionData extra)
    {
        this.options = options;
        this.key = key;
        this.value = value;
        this.children = children;
        this.extra = extra;
    }

    public IDataSource(
        ReferenceWrapper key,
        AreaRef value,
        ArgumentList children,
        ExtensionData extra)
        : this(DefaultOptions, key, value, children, extra)
    {
    }

    /// <summary>
    /// Parses the positional form: an optional leading options reference, then key, value and
    /// children, then optional extra data. Each position is cast directly, so an argument of the
    /// wrong type throws InvalidCastException.
    /// </summary>
    private IDataSource(ArgumentList args)
    {
        var index = 0;
        var first = args[0];

        // A leading reference whose integer is 0 is read as options. It is marked explicit so
        // ToNode writes it back even when it equals the default.
        if ((object)first is ExternalRef reference && reference.GetTagNo() == 0)
        {
            explicitOptions = true;
            options = CountValue.GetInstance(reference, true);
            index++;
        }
        else
        {
            options = DefaultOptions;
        }

        key = ReferenceWrapper.From(args[index++]);
        value = (AreaRef)(object)args[index++];
        children = (ArgumentList)(object)args[index++];

        // Extra data is read only when an argument remains after children. Otherwise it stays null
        // and ToNode omits it.
        if (args.GetCount() > index)
        {
            extra = ExtensionData.Wrap((ExternalRef)(object)args[index], true);
        }
    }

    public static IDataSource Wrap(ExternalRef reference, bool resolve)
    {
        var result = From((object)ArgumentList.GetInstance(reference, resolve));
        return result;
    }

    /// <summary>
    /// Null passes through as null and an existing instance is returned unchanged. Anything other
    /// than an argument list throws.
    /// </summary>
    public static IDataSource From(object value)
    {
        IDataSource result;

        if (value == null || value is IDataSource)
        {
            result = (IDataSource)value;
        }
        else if (value is ArgumentList)
        {
            result = new IDataSource((ArgumentList)value);
        }
        else
        {
            throw new ArgumentException(StringTable.GetString2(1267940913) + value.GetType().Name, StringTable.GetString2(1267927296));
        }

        return result;
    }

    public CountValue GetOptions()
    {
        return options;
    }

    public ReferenceWrapper GetKey()
    {
        return key;
    }

    public AreaRef GetValue()
    {
        return value;
    }

    public ArgumentList GetChildren()
    {
        return children;
    }

    public ExtensionData GetExtra()
    {
        return extra;
    }

    public override Node2 ToAsn1Object()
    {
        var collection = new NodeCollection2(Array.Empty<Expression>());

        // Options go under descriptor 0 only when they were read explicitly or differ from the
        // default, so a parsed list keeps its shape on output.
        if (explicitOptions || !options.Equals((object)DefaultOptions))
        {
            collection.Add(new Descriptor(true, 0, (Expression)options));
        }

        collection.Add(key, value, children);

        if (extra != null)
        {
            collection.Add(new Descriptor(true, 1, (Expression)extra));
        }

        Node2 node = new NodeWrapper(collection);
        return node;
    }
}

/// <summary>
/// Properties of a combo box: its items, the selected index and an optional override index.
/// </summary>
internal sealed class ComboBoxProperties : PropertyHolderBase
{
    private int index;
    private List<string> items;
    private int? optionalIndex;

    internal ComboBoxProperties(ElementWrapper element)
        : base(element)
    {
        items = new List<string>();
    }

    public int Index()
    {
        return index;
    }

    public void Index(int value)
    {
        index = value;
    }

    public IList<string> Items()
    {
        return items;
    }

    public int? OptionalIndex()
    {
        return optionalIndex;
    }

    public void OptionalIndex(int? value)
    {
        optionalIndex = value;
    }

    protected override object GetValueCore()
    {
        var result = GetSelectedItem();
        return result;
    }

    /// <summary>
    /// Reads only the override index. It returns null when that index is unset or out of range, and
    /// never falls back to Index.
    /// </summary>
    public string GetSelectedItem()
    {
        if (OptionalIndex().HasValue)
        {
            var selected = OptionalIndex().GetValueOrDefault();

            if (selected >= 0 && selected < items.Count)
            {
                return items[selected];
            }
        }

        return null;
    }

    protected override object GetDisplayValueCore()
    {
        var result = GetSelectedOrDefault();
        return result;
    }

    /// <summary>
    /// Tries the override index first, then Index. Returns an empty string when neither points
    /// inside the items.
    /// </summary>
    public string GetSelectedOrDefault()
    {
        if (OptionalIndex().HasValue)
        {
            var selected = OptionalIndex().GetValueOrDefault();

            if (selected >= 0 && selected < items.Count)
            {
                return items[selected];
            }
        }

        if (Index() >= 0 && Index() < items.Count)
        {
            return items[Index()];
        }

        return string.Empty;
    }

    /// <summary>
    /// Clears only the override; Index and the items are kept.
    /// </summary>
    public override void Initialize()
    {
        optionalIndex = default(int?);
    }

    internal override void CopyValuesFrom(PropertyHolderBase baseline)
    {
        base.CopyValuesFrom(baseline);
        var properties = (ComboBoxProperties)(object)baseline;
        index = properties.index;
        // Items are appended to the current list rather than replacing it.
        items.AddRange(properties.items);
        optionalIndex = properties.optionalIndex;
    }
}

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

        // The target comes from a leading reference, or from the first of exactly two arguments.
        // Otherwise there is no target and the parts list is read at position 0.
        if ((object)args[0] is ExternalRef)
        {
            target = Literal.Wrap((ExternalRef)(object)args[0], false);
            index++;
        }
        else if (args.GetCount() == 2)
        {
            target = Literal.From((object)args[0]);
            index++;
        }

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

            // The first element fixes the kind for the whole group, and any later element of a
            // different kind throws. An empty list leaves the kind at -1.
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

    /// <summary>
    /// A kind of -1, as left by an empty list, falls through to an empty name array.
    /// </summary>
    public object[] GetItems()
    {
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
            // When present, the target goes under descriptor 0 ahead of the parts.
            collection.Add(new Descriptor(0, (Expression)target));
        }

        collection.Add(new NodeWrapper(parts));
        Node2 node = new NodeWrapper(collection);
        return node;
    }
}
