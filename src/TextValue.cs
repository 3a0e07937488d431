/*
 * Wraps a ColumnSpec as an Expression whose Node2 form is the ColumnSpec's.
 */
using System;

internal sealed class TextValue : Expression
{
    private readonly ColumnSpec value;

    private TextValue(ColumnSpec value)
    {
        this.value = value;
    }

    public TextValue(string text)
    {
        value = new ColumnSpec(text);
    }

    /// <summary>
    /// Null and TextValue pass through. Any ColumnRef is rewrapped through ColumnSpec.Wrap, which
    /// throws for unsupported text types; anything else throws with its type name.
    /// </summary>
    public static TextValue CastFromObject(object obj)
    {
        if (obj == null || obj is TextValue)
        {
            return (TextValue)obj;
        }

        if (obj is ColumnRef)
        {
            return new TextValue(ColumnSpec.Wrap(obj));
        }

        throw new ArgumentException(StringTable.GetString2(1267940913) + obj.GetType().Name, StringTable.GetString2(1267928561));
    }

    public ColumnSpec GetInnerValue()
    {
        return value;
    }

    public override Node2 ToAsn1Object()
    {
        return value.ToAsn1Object();
    }
}
