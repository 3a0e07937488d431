/// <summary>
/// How the footnotes (or endnotes) of a section are numbered: the number style, the first number
/// and when numbering starts again.
/// </summary>
internal sealed class PageSetup
{
    private BulletKind numberFormat;
    private int startNumber;
    private SequenceKind restartMode;

    public PageSetup(BulletKind numberFormat)
    {
        this.numberFormat = numberFormat;
        startNumber = 1;
        restartMode = SequenceKind.Continuous;
    }

    public BulletKind GetNumberFormat()
    {
        return numberFormat;
    }

    public void SetNumberFormat(BulletKind value)
    {
        numberFormat = value;
    }

    public int GetStartNumber()
    {
        return startNumber;
    }

    public void SetStartNumber(int value)
    {
        startNumber = value;
    }

    public SequenceKind GetRestartMode()
    {
        return restartMode;
    }

    public void SetRestartMode(SequenceKind value)
    {
        restartMode = value;
    }

    /// <summary>
    /// A copy with the same settings.
    /// </summary>
    public PageSetup aidy()
    {
        PageSetup copy = new PageSetup(numberFormat);
        copy.startNumber = startNumber;
        copy.restartMode = restartMode;
        return copy;
    }
}
