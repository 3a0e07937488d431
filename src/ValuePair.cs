/*
 * Pairs an integer index with a ByteSource, and ToAsn1Object wraps both in a NodeWrapper, index
 * first. From returns an existing ValuePair unchanged and sends any other non-null object through
 * ArgumentList. That list must hold exactly two items: the first becomes the index and the second
 * the value.
 */
using System;

internal sealed class ValuePair : Expression
{
    private readonly CountValue index;

    private readonly ByteSource value;

    private ValuePair(ArgumentList arguments)
        : base()
    {
        // Any other count throws before either field is set.
        if (arguments.GetCount() != 2)
        {
            throw new ArgumentException(StringTable.GetString2(1267934064), StringTable.GetString2(1267925641));
        }

        this.index = CountValue.GetInstance(arguments[0]);
        this.value = ByteSource.GetInstance(arguments[1]);
    }

    public ValuePair(int index, ByteSource value)
        : base()
    {
        this.index = new CountValue(index);
        this.value = value;
    }

    public static ValuePair From(object obj)
    {
        if (obj is ValuePair)
        {
            return (ValuePair)obj;
        }

        if (obj != null)
        {
            return new ValuePair(ArgumentList.GetInstance(obj));
        }

        // Null is rejected with an exception rather than returned.
        throw new ArgumentException(StringTable.GetString2(1267925684));
    }

    public int Index()
    {
        return this.index.GetValue().xkv();
    }

    public ByteSource Value()
    {
        return this.value;
    }

    public override Node2 ToAsn1Object()
    {
        return new NodeWrapper(new Expression[] { this.index, this.value });
    }
}
