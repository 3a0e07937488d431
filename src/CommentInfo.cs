/// <summary>
/// Properties of a text form field: what it accepts, its default text, the format its text is
/// shown in and the most characters it takes. Its value is the text the field shows.
/// </summary>
internal sealed class CommentInfo : PropertyHolderBase
{
    private FieldFormat format;
    private string formatText;
    private string defaultText;
    private int maxLength;

    internal CommentInfo(ElementWrapper owner) : base(owner)
    {
        formatText = string.Empty;
        defaultText = string.Empty;
        maxLength = int.MaxValue;
    }

    public FieldFormat GetFormat()
    {
        return format;
    }

    public void adgz(FieldFormat value)
    {
        format = value;
    }

    /// <summary>The format the text is shown in (a number, date or case format).</summary>
    public string GetFormatText()
    {
        return formatText;
    }

    public void adgz(string value)
    {
        formatText = value == null ? string.Empty : value;
    }

    public string GetDefaultText()
    {
        return defaultText;
    }

    public void adha(string value)
    {
        defaultText = value == null ? string.Empty : value;
    }

    /// <summary>The most characters the field takes (int.MaxValue: no limit).</summary>
    public int GetMaxLength()
    {
        return maxLength;
    }

    public void adgz(int value)
    {
        maxLength = value;
    }

    /// <summary>The text the field shows, or null for a field that is not in a document.</summary>
    protected override object GetRawValueCore()
    {
        ElementWrapper field = GetOwner();
        return field == null ? null : InlineContainerHelper.GetText(field.GetResult());
    }

    /// <summary>The text the field shows, or the default text where it shows none.</summary>
    protected override object GetDisplayValueCore()
    {
        string text = (string)GetRawValueCore();
        return string.IsNullOrEmpty(text) ? defaultText : text;
    }

    /// <summary>
    /// Puts the default text back in place of what the field shows, in the field's own format.
    /// </summary>
    public override void Initialize()
    {
        ElementWrapper field = GetOwner();
        if (field == null)
            return;
        field.GetResult().Clear();
        if (defaultText.Length > 0)
        {
            Area run = new Area(field.squ(), defaultText);
            run.SetSettings(field.GetFormatting().alcc());
            field.GetResult().Add(run);
        }
    }

    internal override void CopyFrom(PropertyHolderBase source)
    {
        base.CopyFrom(source);
        CommentInfo other = (CommentInfo)source;
        format = other.format;
        formatText = other.formatText;
        defaultText = other.defaultText;
        maxLength = other.maxLength;
    }
}
