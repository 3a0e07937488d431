/*
 * Stores a boolean setting and exposes it as a bool, as an int of 1 or 0, and as the text '1' or
 * '0'; the two-argument constructor also locks the setting.
 */
using System.Text;

internal sealed class BoolSetting : FieldIndex
{
    private bool flag;

    public BoolSetting(string name, bool flag)
        : base(name)
    {
        this.flag = flag;
        this.isLocked = true;
        this.valueKind = PropertyType.Boolean;
    }

    public BoolSetting(string name)
        : base(name)
    {
        this.valueKind = PropertyType.Boolean;
    }

    protected override bool ReadBoolCore()
    {
        return this.flag;
    }

    protected override void WriteCore(bool value)
    {
        this.flag = value;
    }

    protected override int ReadIntCore()
    {
        return this.flag ? 1 : 0;
    }

    protected override void WriteCore(int value)
    {
        // Any nonzero value counts as true, so writing 5 and then reading back as an int gives 1.
        this.flag = value != 0;
    }

    protected internal override void AppendValue(StringBuilder builder)
    {
        if (this.flag)
        {
            builder.Append('1');
        }
        else
        {
            builder.Append('0');
        }
    }
}
