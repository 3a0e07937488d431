/*
 * SizeSpec packs a fractional width into a 16-bit code and keeps a level, a precision and an
 * enabled flag, comparing by value over these four fields. GroupDefinition holds a variant count,
 * a target, two parameter sets, a byte source and two optional annotations. It is built either
 * from those parts or by reading an ArgumentList in a fixed order. ToAsn1Object writes the fields
 * back in that same order, so a parsed instance round-trips.
 */
using System;
using System.Collections;

internal sealed class SizeSpec
{
    
    internal ushort rawWidth;

    
    private int precision;

    
    private bool enabled;

    
    private byte level;

    
    public SizeSpec()
    {
        // Default code 2340 decodes as (2340 - 182) / 256 ≈ 8.43.
        rawWidth = (ushort)2340u;
        precision = 15;
    }

    
    public override bool Equals(object obj)
    {
        SizeSpec other = obj as SizeSpec;
        bool result;
        if (other == null)
        {
            result = false;
        }
        else
        {
            // Value equality over all four fields, matching the XOR of the same fields in
            // GetHashCode.
            result = (other.rawWidth == rawWidth && other.precision == precision && other.enabled == enabled && other.level == level);
        }
        return result;
    }

    
    public override int GetHashCode()
    {
        int hash = (int)rawWidth ^ precision ^ enabled.GetHashCode() ^ (int)level;
        return hash;
    }

    
    public double Width
    {
        
        get
        {
            double width = SizeSpec.DecodeWidth(rawWidth);
            return width;
        }
        
        set
        {
            rawWidth = SizeSpec.EncodeWidth(value);
        }
    }

    
    public int GetLevel()
    {
        // Level is stored zero-based (0 to 7) and exposed one-based, so a fresh instance reports
        // 1.
        int value = (int)(level + 1);
        return value;
    }

    
    public void SetLevel(int value)
    {
        // Values outside 1 to 8 are silently ignored, leaving the previous level.
        bool flag = value >= 1 && value <= 8;
        checked
        {
            if (flag)
            {
                level = (byte)(unchecked(value - 1));
            }
        }
    }

    
    public bool IsEnabled()
    {
        bool value = enabled;
        return value;
    }

    
    public void SetEnabled(bool value)
    {
        enabled = value;
    }

    
    public int GetPrecision()
    {
        int value = precision;
        return value;
    }

    
    public void SetPrecision(int value)
    {
        precision = value;
    }

    
    public static ushort EncodeWidth(double width)
    {
        int whole = (int)System.Math.Floor(width);
        ushort result;
        if (whole > 0)
        {
            // Widths of 1 or more store the whole part in the high byte plus an offset of 182,
            // with the fraction in 1/256 steps. For 2.5 this gives (2 << 8 | 182) + 128 = 822.
            result = (ushort)((whole << 8 | 182) + System.Math.Round((width - (double)whole) * 256.0));
        }
        else
        {
            // Widths below 1 use a separate scale of 256 * 1.8, so 0.5 becomes round(230.4) = 230.
            result = (ushort)System.Math.Round((width - (double)whole) * 256.0 * 1.8);
        }
        return result;
    }

    
    public static double DecodeWidth(ushort encoded)
    {
        double result;
        // 438 is the code for width 1.0 (1 << 8 | 182), so it separates the two encoding branches.
        // Results are rounded to two decimals: 822 gives 2.5, and 230 gives 0.5.
        bool flag = encoded >= 438;
        if (flag)
        {
            result = System.Math.Round((encoded - 182) / 256.0 * 100.0) / 100.0;
        }
        else
        {
            result = System.Math.Round(encoded / 460.8 * 100.0) / 100.0;
        }
        return result;
    }
}

internal sealed class GroupDefinition : Expression
{
    
    private CountValue count;

    
    private ReferenceWrapper2 target;

    
    private AlgorithmParameters left;

    
    private Annotation leading;

    
    private AlgorithmParameters right;

    
    private ByteSource tail;

    
    private Annotation trailing;

    
    public GroupDefinition(ReferenceWrapper2 target, AlgorithmParameters left, Annotation leading, AlgorithmParameters right, ByteSource tail, Annotation trailing)
    {
        bool flag = target.IsExternal();
        if (flag)
        {
            // The variant count is 3 for an external target and 1 otherwise.
            count = new CountValue(3);
        }
        else
        {
            count = new CountValue(1);
        }
        this.target = target;
        this.left = left;
        this.leading = leading;
        this.right = right;
        this.tail = tail;
        this.trailing = trailing;
    }

    
    public GroupDefinition(ArgumentList arguments)
    {
        // Elements are read positionally: count, target, left, an optional leading ExternalRef,
        // right, tail, then an optional trailing ExternalRef. The MoveNext results are not checked
        // until the last one, so shorter lists fail on Current.
        IEnumerator enumerator = arguments.GetEnumerator();
        enumerator.MoveNext();
        count = (CountValue)enumerator.Current;
        enumerator.MoveNext();
        target = ReferenceWrapper2.Wrap(enumerator.Current);
        enumerator.MoveNext();
        left = AlgorithmParameters.GetInstance(enumerator.Current);
        enumerator.MoveNext();
        object current = enumerator.Current;
        // The fourth element is taken as leading only if it is an ExternalRef; otherwise it is
        // already the right parameters.
        bool flag = current is ExternalRef;
        if (flag)
        {
            leading = Annotation.CreateSet((ExternalRef)current, false);
            enumerator.MoveNext();
            right = AlgorithmParameters.GetInstance(enumerator.Current);
        }
        else
        {
            leading = null;
            right = AlgorithmParameters.GetInstance(current);
        }
        enumerator.MoveNext();
        tail = ByteSource.GetInstance(enumerator.Current);
        // Trailing is present only if an element remains after tail.
        bool flag2 = enumerator.MoveNext();
        if (flag2)
        {
            trailing = Annotation.CreateSet((ExternalRef)enumerator.Current, false);
        }
        else
        {
            trailing = null;
        }
    }

    
    public static GroupDefinition FromObject(object obj)
    {
        // Null passes through as null, and an existing instance is returned unchanged rather than
        // copied.
        bool flag = obj == null || obj is GroupDefinition;
        GroupDefinition result;
        if (flag)
        {
            result = (GroupDefinition)obj;
        }
        else
        {
            bool flag2 = obj is ArgumentList;
            if (flag2)
            {
                result = new GroupDefinition((ArgumentList)obj);
            }
            else
            {
                throw new ArgumentException(StringTable.GetString2(1267940969) + obj.GetType().FullName, StringTable.GetString2(1267934353));
            }
        }
        return result;
    }

    
    public CountValue GetVariant()
    {
        CountValue value = count;
        return value;
    }

    
    public ReferenceWrapper2 GetTarget()
    {
        ReferenceWrapper2 value = target;
        return value;
    }

    
    public Annotation GetLeading()
    {
        Annotation value = leading;
        return value;
    }

    
    public AlgorithmParameters GetLeft()
    {
        AlgorithmParameters value = left;
        return value;
    }

    
    public ByteSource GetTail()
    {
        ByteSource value = tail;
        return value;
    }

    
    public AlgorithmParameters GetRight()
    {
        AlgorithmParameters value = right;
        return value;
    }

    
    public Annotation GetTrailing()
    {
        Annotation value = trailing;
        return value;
    }

    
    public override Node2 ToAsn1Object()
    {
        // Output order matches what the ArgumentList constructor reads.
        NodeCollection2 collection = new NodeCollection2(new Expression[]
        {
            count,
            target,
            left
        });
        bool flag = leading != null;
        if (flag)
        {
            // Leading is wrapped in a Descriptor built with 0, and trailing with 1, and each is
            // emitted only when non-null.
            collection.Add(new Expression[]
            {
                new Descriptor(false, 0, (Expression)leading)
            });
        }
        collection.Add(new Expression[]
        {
            right,
            tail
        });
        bool flag2 = trailing != null;
        if (flag2)
        {
            collection.Add(new Expression[]
            {
                new Descriptor(false, 1, (Expression)trailing)
            });
        }
        return new NodeWrapper(collection);
    }
}
