/*
 * Pairs AlgorithmParameters with a byte payload and encodes both, in that order, as a NodeWrapper.
 * It is built either from a two-element ArgumentList or from the two parts directly, and each
 * constructor rejects a null argument.
 */
using System;

internal sealed class KeyedPayload : Expression
{
    private readonly AlgorithmParameters key;
    private readonly ByteSource payload;

    private KeyedPayload(ArgumentList sequence)
    {
        if (sequence == null)
        {
            throw new ArgumentNullException(StringTable.GetString2(1267931389));
        }
        // The error message includes the actual count, for example 3.
        if (sequence.GetCount() != 2)
        {
            throw new ArgumentException(StringTable.GetString2(1267941224) + sequence.GetCount().ToString(), StringTable.GetString2(1267931370));
        }
        key = AlgorithmParameters.GetInstance(sequence[0].ToAsn1Object());
        // The second element must already be a ByteSource, and any other type throws
        // InvalidCastException.
        payload = (ByteSource)sequence[1].ToAsn1Object();
    }

    public KeyedPayload(AlgorithmParameters key, byte[] bytes)
    {
        if (key == null)
        {
            throw new ArgumentNullException(StringTable.GetString2(1267931367));
        }
        if (bytes == null)
        {
            throw new ArgumentNullException(StringTable.GetString2(1267931356));
        }
        this.key = key;
        // Raw bytes are wrapped in a CellRefHandle, so both public constructors store a
        // ByteSource.
        payload = new CellRefHandle(bytes);
    }

    public KeyedPayload(AlgorithmParameters key, ByteSource payload)
    {
        if (key == null)
        {
            throw new ArgumentNullException(StringTable.GetString2(1267931337));
        }
        if (payload == null)
        {
            throw new ArgumentNullException(StringTable.GetString2(1267931334));
        }
        this.key = key;
        this.payload = payload;
    }

    public static KeyedPayload FromObject(object obj)
    {
        // Null passes through as null.
        if (obj == null || obj is KeyedPayload)
        {
            return (KeyedPayload)obj;
        }
        if (obj is ArgumentList)
        {
            return new KeyedPayload((ArgumentList)obj);
        }
        throw new ArgumentException(StringTable.GetString2(1267931315) + obj.GetType().Name, StringTable.GetString2(1267931258));
    }

    public AlgorithmParameters GetKey()
    {
        return key;
    }

    public byte[] GetBytes()
    {
        // Reads the octets from the stored ByteSource on each call.
        return payload.GetOctets();
    }

    public override Node2 ToAsn1Object()
    {
        return new NodeWrapper(new Expression[] { key, payload });
    }
}
