using System;

/// <summary>
/// One condition of an AutoFilter column ([MS-XLS] DOPER): its value type (0 none, 2 an RK number,
/// 4 a double, 6 text, 8 a boolean or error, 12 all blanks, 14 all non-blanks), its comparison
/// operator, and its value in the form its type takes: uint, double, the text's length (uint)
/// until the text is read, then the text, or the boolean's or error's byte.
/// </summary>
internal sealed class ValueCell
{
    private readonly byte type;

    private readonly byte comparison;

    private object value;

    public ValueCell(byte type, byte comparison, object value)
    {
        this.type = type;
        this.comparison = comparison;
        switch (type)
        {
            case 2:
            case 6:
                this.value = Convert.ToUInt32(value);
                break;
            case 4:
                this.value = Convert.ToDouble(value);
                break;
            case 8:
                this.value = Convert.ToByte(value);
                break;
            default:
                this.value = value;
                break;
        }
    }

    /// <summary>The value type.</summary>
    public byte olc()
    {
        return type;
    }

    /// <summary>Sets the text of a text condition.</summary>
    public void olc(string text)
    {
        value = text;
    }

    /// <summary>The comparison operator (1 less, 2 equal, ... 6 greater or equal).</summary>
    public byte old()
    {
        return comparison;
    }

    /// <summary>The value.</summary>
    public object aiwk()
    {
        return value;
    }
}
