/*
 * Pairs a NameReference2 key with a CountValue and encodes them as a two-element NodeWrapper in
 * key, value order. A parsed sequence must hold them in that same order.
 */
using System;

internal sealed class KeyValueEntry : Expression
{
    private readonly NameReference2 key;
    private readonly CountValue value;

    private KeyValueEntry(ArgumentList sequence)
    {
        // Exactly two elements are required, and any other count throws ArgumentException.
        if (sequence.GetCount() != 2)
        {
            throw new ArgumentException(StringTable.GetString2(1267934064), StringTable.GetString2(1267987638));
        }
        key = NameReference2.GetInstance(sequence[0]);
        value = CountValue.GetInstance(sequence[1]);
    }

    public KeyValueEntry(NameReference2 key, BigNumber value)
    {
        this.key = key;
        // A BigNumber is wrapped in a new CountValue.
        this.value = new CountValue(value);
    }

    public KeyValueEntry(NameReference2 key, CountValue value)
    {
        this.key = key;
        this.value = value;
    }

    public static KeyValueEntry FromObject(object obj)
    {
        // An existing entry is returned as it is and an ArgumentList is parsed. Anything else
        // throws ArgumentException naming the type.
        if (obj is KeyValueEntry)
        {
            return (KeyValueEntry)obj;
        }
        if (obj is ArgumentList)
        {
            return new KeyValueEntry((ArgumentList)obj);
        }
        throw new ArgumentException(StringTable.GetString2(1267940969) + obj.GetType().FullName, StringTable.GetString2(1267987619));
    }

    public NameReference2 GetKey()
    {
        return key;
    }

    public CountValue GetValue()
    {
        return value;
    }

    public override Node2 ToAsn1Object()
    {
        return new NodeWrapper(new Expression[] { key, value });
    }
}
