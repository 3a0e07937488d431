/// <summary>
/// Reads three values from a TimeStampAccuracy through aasp, aasq and aasr, taking each one's
/// GetValue().xkv() and counting a null value as 0. ToString writes the first count, then a table
/// separator, then the second and third counts, each formatted with the same table format string.
/// </summary>
internal sealed class CountSummary
{
    private TimeStampAccuracy source;

    public CountSummary(TimeStampAccuracy source)
    {
        this.source = source;
    }

    public int CountOf()
    {
        int count = CountOf(source.aasp());
        return count;
    }

    public int CountSecond()
    {
        int count = CountOf(source.aasq());
        return count;
    }

    public int CountThird()
    {
        int count = CountOf(source.aasr());
        return count;
    }

    private int CountOf(CountValue value)
    {
        int count = ((value == null) ? 0 : value.GetValue().xkv());
        return count;
    }

    public override string ToString()
    {
        string text = CountOf().ToString() + StringTable.GetString2(1267862275) + CountSecond().ToString(StringTable.GetString2(1267860158)) + CountThird().ToString(StringTable.GetString2(1267860158));
        return text;
    }
}
