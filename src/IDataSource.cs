/*
 * Models a sequence made of an optional element tagged 0 holding options, then a key, a value and
 * child arguments, then an optional element tagged 1 holding extra data. The public constructors
 * take the parts directly; From and Wrap instead parse an ArgumentList positionally through the
 * private constructor. ToAsn1Object rebuilds the sequence and leaves out options equal to the
 * default unless they were read explicitly.
 */
using System;
using System.Collections.Generic;

/// <summary>
/// Expression made of a key, a value, child arguments and optional extra data.
/// </summary>
internal sealed class IDataSource : Expression
{
    /// <summary>
    /// The options used when none are given or parsed: a count of 0.
    /// </summary>
    private static readonly CountValue DefaultOptions = new CountValue(0);

    /// <summary>
    /// Set only when options were parsed from a tagged element. ToAsn1Object then writes them even
    /// if they equal the default.
    /// </summary>
    private readonly bool explicitOptions;
    private readonly CountValue options;
    private readonly ReferenceWrapper key;
    private readonly GeneralizedTimeValue value;
    private readonly ArgumentList children;
    private readonly ExtensionData extra;

    public IDataSource(
        CountValue options,
        ReferenceWrapper key,
        GeneralizedTimeValue value,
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
        GeneralizedTimeValue value,
        ArgumentList children,
        ExtensionData extra)
        : this(DefaultOptions, key, value, children, extra)
    {
    }

    private IDataSource(ArgumentList args)
    {
        var index = 0;
        var first = args[0];

        // Only a first element tagged 0 is read as options. Otherwise the key sits at index 0.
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

        key = ReferenceWrapper.FromObject(args[index++]);
        value = (GeneralizedTimeValue)(object)args[index++];
        children = (ArgumentList)(object)args[index++];

        // Four elements without a leading tag, or five with it, leave a fifth part, which is read
        // as the tagged extra data. For example, 3 elements give no options and no extra; 4 with
        // tag 0 give options and no extra.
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

    public static IDataSource From(object value)
    {
        IDataSource result;

        // Null comes back as null, and an existing instance is returned as it is.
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
            // Any other type throws an ArgumentException naming the type.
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

    public GeneralizedTimeValue GetValue()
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

        // Options built through the public constructors are written only when they differ from the
        // default.
        if (explicitOptions || !options.Equals((object)DefaultOptions))
        {
            collection.Add(new Descriptor(true, 0, (Expression)options));
        }

        // The key, value and children are always written, in this order.
        collection.Add(key, value, children);

        if (extra != null)
        {
            collection.Add(new Descriptor(true, 1, (Expression)extra));
        }

        Node2 node = new NodeWrapper(collection);
        return node;
    }
}
