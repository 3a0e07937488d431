/// <summary>
/// Models a sequence of up to three optional fields with tag numbers 0, 1 and 2, where field 2 is a
/// list of at most six entries. An instance can be built from a parsed ArgumentList, from the three
/// field values, or through FromObject. ToAsn1Object writes the present fields back out in tag
/// order.
/// </summary>
internal sealed class TaggedNotice : Expression
{
    private Utf8Name tagZero;
    
    private Utf8Name tagOne;
    
    private ArgumentList tagTwo;
    
    public TaggedNotice(ArgumentList elements)
    {
        // Each element is dispatched on its tag number. A repeated tag overwrites the earlier
        // value, and any tag other than 0, 1 or 2 throws ArgumentException.
        foreach (ExternalRef element in elements)
        {
            switch (element.GetTagNo())
            {
                case 0:
                {
                    tagZero = Utf8Name.yux(element, true);
                    break;
                }
                case 1:
                {
                    tagOne = Utf8Name.yux(element, true);
                    break;
                }
                case 2:
                {
                    // The element's own explicit flag is passed on when the list is read.
                    bool isExplicit = element.IsExplicit();
                    tagTwo = ArgumentList.GetInstance(element, isExplicit);
                    if (tagTwo != null && tagTwo.GetCount() > 6)
                    {
                        throw new System.ArgumentException(StringTable.GetString2(1267926486));
                    }
                    break;
                }
                default:
                {
                    throw new System.ArgumentException(StringTable.GetString2(1267926424));
                }
            }
        }
    }
    
    public TaggedNotice(Utf8Name zero, Utf8Name one, ArgumentList two)
    {
        // The size limit is checked before any field is assigned, matching the limit in the
        // parsing constructor.
        if (two != null && two.GetCount() > 6)
        {
            throw new System.ArgumentException(StringTable.GetString2(1267926486));
        }
        if (zero != null)
        {
            tagZero = Utf8Name.yux(zero.ToAsn1Object());
        }
        if (one != null)
        {
            tagOne = Utf8Name.yux(one.ToAsn1Object());
        }
        if (two != null)
        {
            tagTwo = (ArgumentList)two.ToAsn1Object();
        }
    }
    
    public static TaggedNotice FromObject(object value)
    {
        // Null and existing instances are returned unchanged; anything else is parsed as an
        // ArgumentList.
        if (value == null || value is TaggedNotice)
        {
            return (TaggedNotice)value;
        }
        return new TaggedNotice(ArgumentList.GetInstance(value));
    }
    
    public Utf8Name GetTagZero()
    {
        return tagZero;
    }
    
    public Utf8Name GetTagOne()
    {
        return tagOne;
    }
    
    public ArgumentList GetTagTwo()
    {
        return tagTwo;
    }
    
    public override Node2 ToAsn1Object()
    {
        // Absent fields are left out, so an instance with only tagOne writes a single entry tagged
        // 1.
        NodeCollection2 collection = new NodeCollection2(System.Array.Empty<Expression>());
        if (tagZero != null)
        {
            collection.Add(new Expression[]
            {
                new Descriptor(true, 0, (Expression)tagZero),
            });
        }
        if (tagOne != null)
        {
            collection.Add(new Expression[]
            {
                new Descriptor(true, 1, (Expression)tagOne),
            });
        }
        if (tagTwo != null)
        {
            collection.Add(new Expression[]
            {
                new Descriptor(true, 2, (Expression)tagTwo),
            });
        }
        return new NodeWrapper(collection);
    }
}
