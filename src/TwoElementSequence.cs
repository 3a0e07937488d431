/*
 * Parses an ArgumentList of exactly two items into a ByteSource and an Expression2, and
 * ToAsn1Object rebuilds the pair as a NodeWrapper in the same order.
 */
using System;

internal sealed class TwoElementSequence : Expression
{
    private readonly ByteSource byteSource;
    private readonly Expression2 expression;

    private TwoElementSequence(ArgumentList list)
    {
        // Any other count throws ArgumentException before either item is read.
        if (list.GetCount() != 2)
        {
            throw new ArgumentException(StringTable.GetString2(1267934064), StringTable.GetString2(1267933976));
        }

        byteSource = ByteSource.GetInstance(list[0]);
        expression = Expression2.GetInstance(list[1]);
    }

    public static TwoElementSequence ParseFrom(ExternalRef obj, bool explicitly)
    {
        return CastFromObject(ArgumentList.GetInstance(obj, explicitly));
    }

    /// <summary>
    /// Null and existing instances pass through, an ArgumentList is parsed, and any other type
    /// throws.
    /// </summary>
    public static TwoElementSequence CastFromObject(object obj)
    {
        if (obj == null || obj is TwoElementSequence)
        {
            return (TwoElementSequence)obj;
        }

        if (obj is ArgumentList)
        {
            return new TwoElementSequence((ArgumentList)obj);
        }

        throw new ArgumentException(StringTable.GetString2(1267934010) + obj.GetType().Name);
    }

    public override Node2 ToAsn1Object()
    {
        return new NodeWrapper(new Expression[] { byteSource, expression });
    }
}
