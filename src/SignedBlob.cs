/*
 * Holds an algorithm header and a byte payload, parsed from or written back as a two-element
 * sequence.
 */
using System;

internal sealed class SignedBlob : Expression
{
    private readonly AlgorithmParameters algorithm;
    private readonly byte[] payload;

    private SignedBlob(ArgumentList sequence)
    {
        // Exactly two elements are accepted: the algorithm parameters first, then the octets kept
        // as the payload.
        if (sequence.GetCount() != 2)
        {
            throw new ArgumentException(StringTable.GetString2(1267934064), StringTable.GetString2(1267967367));
        }
        algorithm = AlgorithmParameters.GetInstance(sequence[0]);
        payload = ByteSource.GetInstance(sequence[1]).GetOctets();
    }

    public SignedBlob(AlgorithmParameters algorithm, byte[] payload)
    {
        this.algorithm = algorithm;
        // The payload array reference is stored as given, so later changes by the caller show
        // through GetPayload.
        this.payload = payload;
    }

    public static SignedBlob FromObject(object value)
    {
        // Null and existing instances pass through unchanged; only an ArgumentList is parsed, and
        // anything else throws.
        if (value == null || value is SignedBlob)
        {
            return (SignedBlob)value;
        }
        if (value is ArgumentList)
        {
            return new SignedBlob((ArgumentList)value);
        }
        throw new ArgumentException(StringTable.GetString2(1267967356) + value.GetType().FullName);
    }

    public AlgorithmParameters GetHeader()
    {
        return algorithm;
    }

    public byte[] GetPayload()
    {
        return payload;
    }

    public override Node2 ToAsn1Object()
    {
        // Writes the header and then the payload, the order the parsing constructor reads them.
        return new NodeWrapper(new Expression[] { algorithm, new CellRefHandle(payload) });
    }
}
