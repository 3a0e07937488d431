/*
 * Holds a required pair, an Expression2 followed by a ByteSource, and writes it as a two-element
 * NodeWrapper in that order. Instances come from the public constructor, which rejects nulls, or
 * through Parse and FromNode from an ArgumentList of exactly two items.
 */
using System;

internal sealed class SignerHandle : Expression {
    private readonly Expression2 first;
    private readonly ByteSource second;

    public SignerHandle(Expression2 first, ByteSource second) {
        if (first == null) {
            throw new ArgumentNullException(StringTable.GetString2(1267927348));
        }
        if (second == null) {
            throw new ArgumentNullException(StringTable.GetString2(1267927329));
        }
        this.first = first;
        this.second = second;
    }

    private SignerHandle(ArgumentList list) {
        // Index 0 becomes first and index 1 second, the same order ToAsn1Object writes, so a
        // parsed pair encodes back in its original order.
        if (list.GetCount() != 2) {
            throw new ArgumentException(StringTable.GetString2(1267934064), StringTable.GetString2(1267927326));
        }
        first = Expression2.GetInstance(list[0]);
        second = ByteSource.GetInstance(list[1]);
    }

    public static SignerHandle FromNode(ExternalRef source, bool explicitly) {
        // The explicitly flag is passed straight to ArgumentList.GetInstance.
        return Parse(ArgumentList.GetInstance(source, explicitly));
    }

    public static SignerHandle Parse(object obj) {
        // Null comes back as null, and an existing instance is returned unchanged.
        if (obj == null || obj is SignerHandle) {
            return (SignerHandle)obj;
        }
        if (obj is ArgumentList) {
            return new SignerHandle((ArgumentList)obj);
        }
        throw new ArgumentException(StringTable.GetString2(1267940913) + obj.GetType().Name, StringTable.GetString2(1267927307));
    }

    public Expression2 GetFirst() {
        return first;
    }

    public ByteSource GetSecond() {
        return second;
    }

    public override Node2 ToAsn1Object() {
        return new NodeWrapper(new Expression[] { first, second });
    }
}
