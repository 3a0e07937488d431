/*
 * Holds either a count value limited to 0 or 1 or an Expression2, and encodes as whichever value
 * it holds, adding no wrapping of its own.
 */
using System;

internal sealed class Choice : Expression, IDescribable
{
    internal Expression choice;

    public Choice(int value)
    {
        // Any other integer, for example 2, throws ArgumentException with the value appended.
        if (value == 0 || value == 1)
        {
            choice = new CountValue(value);
        }
        else
        {
            throw new ArgumentException(StringTable.GetString2(1267968573) + value.ToString());
        }
    }

    public Choice(Expression2 value)
    {
        choice = value;
    }

    public static Choice FromObject(object obj)
    {
        // Null and an existing Choice are returned as they are.
        if (obj == null || obj is Choice)
        {
            return (Choice)obj;
        }
        // A count value is narrowed with xkv and then checked again by the int constructor.
        if (obj is CountValue)
        {
            CountValue number = CountValue.GetInstance(obj);
            return new Choice(number.GetValue().xkv());
        }
        if (obj is Expression2)
        {
            return new Choice(Expression2.GetInstance(obj));
        }
        throw new ArgumentException(StringTable.GetString2(1267969769) + obj.GetType().FullName, StringTable.GetString2(1267968533));
    }

    public bool HasInteger()
    {
        return choice is CountValue;
    }

    public int GetIntegerValue()
    {
        // Throws InvalidCastException when the held value is an Expression2, so check HasInteger
        // first.
        return ((CountValue)choice).GetValue().xkv();
    }

    public Expression2 GetComplexValue()
    {
        return (Expression2)choice;
    }

    public override Node2 ToAsn1Object()
    {
        return choice.ToAsn1Object();
    }
}
