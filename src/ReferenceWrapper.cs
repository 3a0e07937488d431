using System;

internal sealed class ReferenceWrapper: Expression, IDescribable
{
    private readonly Expression target;

    /// <summary>
    /// The target is fixed at construction and is never null, because both constructors reject
    /// null.
    /// </summary>
    public ReferenceWrapper(ByteSource source)
    {
        bool isMissing = source == null;
        if (isMissing)
        {
            throw new ArgumentNullException(StringTable.GetString2(1267927362));
        }

        target = source;
    }

    public ReferenceWrapper(NameReference2 reference)
    {
        bool isMissing = reference == null;
        if (isMissing)
        {
            throw new ArgumentNullException(StringTable.GetString2(1267927359));
        }

        target = reference;
    }

    /// <summary>
    /// Builds a wrapper from a loose value. Null and existing wrappers are returned as they are, so
    /// null comes back as null. Cell handles wrap as byte sources. External references pick a name
    /// or byte-source reference by their kind code. Any other value is treated as a name reference.
    /// </summary>
    public static ReferenceWrapper FromObject(object value)
    {
        ReferenceWrapper result;
        ExternalRef external;
        bool isWrapper = value == null || value is ReferenceWrapper;
        if (isWrapper)
        {
            result = (ReferenceWrapper)value;
        }
        else
        {
            bool isCellRef = value is CellRefHandle;
            if (isCellRef)
            {
                result = new ReferenceWrapper((ByteSource)(CellRefHandle)value);
            }
            else
            {
                bool isExternal = value is ExternalRef;
                if (isExternal)
                {
                    external = (ExternalRef)value;
                    // Kind code 1 selects a name reference. Every other code becomes a byte-source
                    // reference.
                    bool isName = external.GetTagNo() == 1;
                    if (isName)
                    {
                        result = new ReferenceWrapper(NameReference2.GetInstance(external, true));
                    }
                    else
                    {
                        result = new ReferenceWrapper(ByteSource.GetInstance(external, true));
                    }
                }
                else
                {
                    result = new ReferenceWrapper(NameReference2.GetInstance(value));
                }
            }
        }

        return result;
    }

    /// <summary>
    /// The descriptor kind depends only on which constructor set the target: 2 for a byte source, 1
    /// for a name reference.
    /// </summary>
    public override Node2 ToAsn1Object()
    {
        bool isByteSource = target is ByteSource;
        Node2 result;
        if (isByteSource)
        {
            result = new Descriptor(true, 2, target);
        }
        else
        {
            result = new Descriptor(true, 1, target);
        }

        return result;
    }
}
