/*
 * Wraps an ITextStore as an Expression whose label and Node2 form both come from that store; the
 * string constructor stores the text as a Utf8Name.
 */
using System;

internal sealed class ColumnSpec : Expression, IDescribable, ColumnRef
{
    private readonly ITextStore text;

    private ColumnSpec(ITextStore text)
    {
        this.text = text;
    }

    public ColumnSpec(string text)
    {
        this.text = new Utf8Name(text);
    }

    /// <summary>
    /// Only these five concrete text types are accepted; any other ITextStore or other object
    /// throws with its type name.
    /// </summary>
    public static ColumnSpec Wrap(object obj)
    {
        if (obj is ColumnSpec)
        {
            return (ColumnSpec)obj;
        }

        if (obj is ITextStore)
        {
            if (obj is Utf8Text || obj is StringLiteral || obj is AsciiText || obj is Utf8Name || obj is ByteName)
            {
                return new ColumnSpec((ITextStore)obj);
            }
        }

        throw new ArgumentException(StringTable.GetString2(1267940913) + obj.GetType().Name, StringTable.GetString2(1267966458));
    }

    /// <summary>
    /// Only explicit use is accepted; the reference's inner object then goes through Wrap.
    /// </summary>
    public static ColumnSpec WrapEncoded(ExternalRef obj, bool explicitly)
    {
        if (!explicitly)
        {
            throw new ArgumentException(StringTable.GetString2(1267925787));
        }

        return Wrap(obj.GetObject());
    }

    public string GetLabel()
    {
        return text.GetLabel();
    }

    public override Node2 ToAsn1Object()
    {
        return text.ToAsn1Object();
    }
}
