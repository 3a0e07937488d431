/*
 * Holds an integer code and three numbers as an encodable record of exactly four elements. A
 * record comes either from the public constructor or from parsing a four-element sequence through
 * FromObject or FromHandle. ToAsn1Object writes the fields in the same order the parser reads
 * them, so a record survives a round trip unchanged.
 */
using System;

internal sealed class FourPartRecord : Expression
{
    private readonly int reason;
    private readonly CountValue first;
    private readonly CountValue second;
    private readonly CountValue third;

    public FourPartRecord(int reason, BigNumber invalidityDate, BigNumber thisUpdate, BigNumber nextUpdate)
    {
        this.reason = reason;
        this.first = new CountValue(invalidityDate);
        this.second = new CountValue(thisUpdate);
        this.third = new CountValue(nextUpdate);
    }

    private FourPartRecord(ArgumentList seq)
    {
        // Any count other than four is rejected before reading, so the indexes 0 to 3 below always
        // exist.
        if (seq.GetCount() != 4)
        {
            throw new ArgumentException(StringTable.GetString2(1267934064), StringTable.GetString2(1267930186));
        }
        // The code is kept as a plain int, while the three numbers keep their CountValue wrappers.
        this.reason = CountValue.GetInstance(seq[0]).GetValue().xkv();
        this.first = CountValue.GetInstance(seq[1]);
        this.second = CountValue.GetInstance(seq[2]);
        this.third = CountValue.GetInstance(seq[3]);
    }

    public static FourPartRecord FromHandle(ExternalRef obj, bool isExplicit)
    {
        FourPartRecord result = FourPartRecord.FromObject(ArgumentList.GetInstance(obj, isExplicit));
        return result;
    }

    public static FourPartRecord FromObject(object obj)
    {
        // Null passes through as null, and an existing record is returned as it is. Any other type
        // fails, with its type name appended to the message.
        if (obj == null || obj is FourPartRecord)
        {
            return (FourPartRecord)obj;
        }
        if (obj is ArgumentList)
        {
            return new FourPartRecord((ArgumentList)obj);
        }
        throw new ArgumentException(StringTable.GetString2(1267934010) + obj.GetType().Name);
    }

    public int GetTag()
    {
        int reasonCode = this.reason;
        return reasonCode;
    }

    public BigNumber GetFirst()
    {
        BigNumber result = this.first.abpl();
        return result;
    }

    public BigNumber GetSecond()
    {
        BigNumber result = this.second.abpl();
        return result;
    }

    public BigNumber GetThird()
    {
        BigNumber result = this.third.abpl();
        return result;
    }

    public override Node2 ToAsn1Object()
    {
        // This order must mirror the private constructor: the code first, then first, second and
        // third.
        Node2 result = new NodeWrapper(new Expression[]
        {
            new CountValue(this.reason),
            this.first,
            this.second,
            this.third
        });
        return result;
    }
}
