/*
 * Holds a kind number, algorithm parameters, between 2 and 16 value pairs and an optional extra
 * spec, and converts between that object and a nested argument-list form. GetInstance either
 * returns an existing ByteGroup or parses a list through the private constructor. That constructor
 * reads the elements in the same order that ToAsn1Object writes them, so a ByteGroup written out
 * and read back keeps its kind, parameters, pairs and extra. Both public constructors fix the kind
 * from whether an extra is given.
 */
using System;
using System.Collections;

internal sealed class ByteGroup : Expression
{
    /// <summary>
    /// Reads the positional arguments in order: kind, parameters, pair list, then an extra spec
    /// present only when the kind equals BigNumber.One.
    /// </summary>
    private ByteGroup(ArgumentList arguments)
    {
        // Null or empty lists are rejected before any element is read.
        if (arguments == null || arguments.GetCount() == 0)
        {
            throw new ArgumentException(StringTable.GetString2(1267925745));
        }
        // The results of MoveNext are not checked, so elements are taken purely by position.
        IEnumerator enumerator = arguments.GetEnumerator();
        enumerator.MoveNext();
        this.kind = CountValue.GetInstance(enumerator.Current);
        enumerator.MoveNext();
        this.parameters = AlgorithmParameters.GetInstance(enumerator.Current);
        enumerator.MoveNext();
        ArgumentList pairList = ArgumentList.GetInstance(enumerator.Current);
        // Only a kind equal to one makes the constructor read a fourth element; any other kind
        // leaves extra null.
        bool flag = this.kind.GetValue().Equals(BigNumber.One);
        if (flag)
        {
            enumerator.MoveNext();
            this.extra = ExtraSpec.aevj(enumerator.Current);
        }
        // The count is checked before the array is allocated, so a list with 1 or 17 pairs throws
        // before any pair is converted.
        this.ValidateCount(pairList.GetCount());
        this.pairs = new ValuePair[pairList.GetCount()];
        int index = 0;
        while (index < pairList.GetCount())
        {
            this.pairs[index] = ValuePair.From(pairList[index]);
            index++;
        }
    }

    public ByteGroup(AlgorithmParameters parameters, ValuePair[] pairs)
    {
        // Kind 0 marks a group without an extra; the given array reference is kept as the pair
        // store.
        this.kind = new CountValue(0);
        this.parameters = parameters;
        this.pairs = pairs;
        this.ValidateCount(pairs.Length);
    }

    public ByteGroup(AlgorithmParameters parameters, ValuePair[] pairs, ExtraSpec extra)
    {
        // Kind 1 is the value that makes the list constructor read an extra element back.
        this.kind = new CountValue(1);
        this.parameters = parameters;
        this.pairs = pairs;
        this.extra = extra;
        this.ValidateCount(pairs.Length);
    }

    public static ByteGroup GetInstance(object obj)
    {
        // An existing ByteGroup is returned as the same instance. A null throws. Anything else
        // must convert through ArgumentList.GetInstance.
        bool flag = obj is ByteGroup;
        ByteGroup result;
        if (flag)
        {
            result = (ByteGroup)obj;
        }
        else
        {
            bool flag2 = obj != null;
            if (!flag2)
            {
                throw new ArgumentException(StringTable.GetString2(1267925684));
            }
            result = new ByteGroup(ArgumentList.GetInstance(obj));
        }
        return result;
    }

    private void ValidateCount(int count)
    {
        // Bounds are inclusive: 2 and 16 pass, while 1 and 17 throw with 16 named in the message.
        bool flag = count < 2 || count > 16;
        if (flag)
        {
            throw new ArgumentException(StringTable.GetString2(1267925599) + 16.ToString() + StringTable.GetString2(1267861834));
        }
    }

    public BigNumber GetKind()
    {
        BigNumber value = this.kind.GetValue();
        return value;
    }

    public AlgorithmParameters GetParameters()
    {
        AlgorithmParameters value = this.parameters;
        return value;
    }

    public ValuePair[] GetPairs()
    {
        ValuePair[] value = this.pairs;
        return value;
    }

    public ExtraSpec GetExtra()
    {
        ExtraSpec value = this.extra;
        return value;
    }

    public override Node2 ToAsn1Object()
    {
        // Output order is kind, parameters, the wrapped pairs, then extra only when it is
        // non-null.
        Expression[] items = this.pairs;
        NodeWrapper wrapper = new NodeWrapper(items);
        NodeCollection2 collection = new NodeCollection2(new Expression[]
        {
            this.kind,
            this.parameters,
            wrapper
        });
        bool flag = this.extra != null;
        if (flag)
        {
            collection.Add(new Expression[]
            {
                this.extra
            });
        }
        Node2 result = new NodeWrapper(collection);
        return result;
    }

    private AlgorithmParameters parameters;

    private ValuePair[] pairs;

    private ExtraSpec extra;

    /// <summary>
    /// Every constructor overwrites this initial value.
    /// </summary>
    private CountValue kind = new CountValue(0);
}
