/*
 * Holds up to three tagged alternatives (tag 0 a Handle, tag 1 a Literal, tag 2 a
 * SchemaDescriptor) and turns them into a node tree. Wrap is the entry for untyped input: an
 * existing instance is returned as is, a single tagged ExternalRef gives mode 0, and an
 * ArgumentList of tagged items gives mode 1. The mode field fixes the output shape of
 * ToAsn1Object. Mode 1 writes a sequence with one tagged Descriptor for each field that is set.
 * Any other mode writes a single Descriptor.
 */
using System;

internal sealed class ChoiceNode2 : Expression {
    internal readonly Handle primary;
    internal readonly Literal secondary;
    internal readonly SchemaDescriptor tertiary;
    private readonly int mode;

    public ChoiceNode2(ExternalRef source) {
        switch (source.GetTagNo()) {
        case 0:
            primary = Handle.GetInstance(source, false);
            break;
        case 1:
            secondary = Literal.GetInstance(source, false);
            break;
        default:
            // A single tagged value may only carry tag 0 or 1; tag 2 is accepted only inside a
            // list.
            throw new ArgumentException(StringTable.GetString2(1267969614));
        }
        mode = 0;
    }

    private ChoiceNode2(ArgumentList list) {
        // At most three items are allowed; an empty list yields all fields null, still in mode 1.
        if (list.GetCount() > 3) {
            throw new ArgumentException(StringTable.GetString2(1267941224) + list.GetCount().ToString());
        }
        // If a tag repeats, the later item overwrites the earlier one, since each case simply
        // assigns its field.
        for (int i = 0; i != list.GetCount(); i++) {
            ExternalRef item = ExternalRef.GetInstance(list[i]);
            switch (item.GetTagNo()) {
            case 0:
                primary = Handle.GetInstance(item, false);
                break;
            case 1:
                secondary = Literal.GetInstance(item, false);
                break;
            case 2:
                tertiary = SchemaDescriptor.FromSource(item, false);
                break;
            default:
                throw new ArgumentException(StringTable.GetString2(1267969614));
            }
        }
        mode = 1;
    }

    /// <summary>
    /// The one-argument constructors default to mode 1, so they encode as a sequence; the
    /// two-argument forms let the caller pick the shape.
    /// </summary>
    public ChoiceNode2(Handle primary) : this(primary, 1) {
    }

    public ChoiceNode2(Handle primary, int mode) {
        this.primary = primary;
        this.mode = mode;
    }

    public ChoiceNode2(Literal secondary) : this(secondary, 1) {
    }

    public ChoiceNode2(Literal secondary, int mode) {
        this.secondary = secondary;
        this.mode = mode;
    }

    public ChoiceNode2(SchemaDescriptor tertiary) {
        this.tertiary = tertiary;
        mode = 1;
    }

    public static ChoiceNode2 Wrap(object obj) {
        if (obj is ChoiceNode2) {
            return (ChoiceNode2)obj;
        }
        if (obj is ArgumentList) {
            return new ChoiceNode2((ArgumentList)obj);
        }
        if (obj is ExternalRef) {
            return new ChoiceNode2((ExternalRef)obj);
        }
        throw new ArgumentException(StringTable.GetString2(1267940913) + obj.GetType().Name, StringTable.GetString2(1267969578));
    }

    public int GetMode() {
        return mode;
    }

    public Handle GetPrimary() {
        return primary;
    }

    public Literal GetSecondary() {
        return secondary;
    }

    public SchemaDescriptor GetTertiary() {
        return tertiary;
    }

    public override Node2 ToAsn1Object() {
        // Example: with primary and tertiary set in mode 1, the result is a sequence of two
        // Descriptors, tagged 0 and 2, with tag 1 skipped.
        if (mode == 1) {
            NodeCollection2 collection = new NodeCollection2(Array.Empty<Expression>());
            if (primary != null) {
                collection.Add(new Expression[] { new Descriptor(false, 0, primary) });
            }
            if (secondary != null) {
                collection.Add(new Expression[] { new Descriptor(false, 1, secondary) });
            }
            if (tertiary != null) {
                collection.Add(new Expression[] { new Descriptor(false, 2, tertiary) });
            }
            return new NodeWrapper(collection);
        }
        // Outside mode 1, secondary takes precedence over primary when both are present.
        if (secondary != null) {
            return new Descriptor(false, 1, secondary);
        }
        return new Descriptor(false, 0, primary);
    }
}
