/*
 * Wraps a name value in one of several ColumnRef forms chosen by a numeric kind, capping text at
 * 200 characters, and hands that value back for encoding or as a label.
 */
using System;

internal sealed class NameReference : Expression, IDescribable
{
    internal readonly int Kind;

    internal readonly ColumnRef Source;

    /// <summary>
    /// Kind 0 uses PlainName, 1 ByteName, 2 and any unknown kind Utf8Name, and 3 Utf16Name; a null
    /// rawValue throws at the Length check.
    /// </summary>
    public NameReference(int type, string rawValue)
    {
        if (rawValue.Length > 200)
            rawValue = rawValue.Substring(0, 200);
        this.Kind = type;
        switch (type)
        {
            case 0:
                this.Source = new PlainName(rawValue);
                break;

            case 2:
                this.Source = new Utf8Name(rawValue);
                break;

            case 3:
                this.Source = new Utf16Name(rawValue);
                break;

            case 1:

                this.Source = new ByteName(rawValue);
                break;

            default:
                this.Source = new Utf8Name(rawValue);
                break;
        }
    }

    /// <summary>
    /// Behaves like kind 2: the text is cut to 200 characters and stored as Utf8Name.
    /// </summary>
    public NameReference(string nameValue)
    {
        if (nameValue.Length > 200)
            nameValue = nameValue.Substring(0, 200);
        this.Kind = 2;
        this.Source = new Utf8Name(nameValue);
    }

    /// <summary>
    /// Kind keeps its default 0 here, whatever gseValue holds.
    /// </summary>
    public NameReference(ColumnRef gseValue)
    {
        this.Source = gseValue;
    }

    public override Node2 ToAsn1Object()
    {
        // The cast fails at run time if Source is not also a Node2.
        Node2 node = (Node2)(object)this.Source;
        return node;
    }

    /// <summary>
    /// A NameReference is returned as it is, not copied; a null argument reaches GetType and throws
    /// NullReferenceException rather than ArgumentException.
    /// </summary>
    public static NameReference From(object nameValue)
    {
        if (nameValue is ColumnRef)
        {
            return new NameReference((ColumnRef)nameValue);
        }
        else if (nameValue is NameReference)
        {
            return ((NameReference)nameValue);
        }
        else
        {
            throw new System.ArgumentException(StringTable.GetString2(1267940913) + nameValue.GetType().Name, StringTable.GetString2(1267969208));
        }
    }

    public string ToText()
    {
        string text = this.Source.GetLabel();
        return text;
    }
}
