/// <summary>
/// Finds places in a range by character count: the range's text as it reads, each paragraph end
/// counting as one character, shapes, anchored content and attribute bodies left out.
/// </summary>
internal sealed partial class RegexResults
{
    private const string ParagraphEnd = "\r";

    private readonly SyntaxQueryResult range;

    public RegexResults(SyntaxQueryResult range)
    {
        this.range = range;
    }

    /// <summary>
    /// The part of the range that starts at the character at index and is length characters long;
    /// a place past the end of the text is the end of the range.
    /// </summary>
    public SyntaxQueryResult afql(int index, int length)
    {
        ReferenceResolver start = Locate(index);
        ReferenceResolver end = Locate((long)index + length);
        return new SyntaxQueryResult(start, end);
    }

    /// <summary>The place before the character at index.</summary>
    private ReferenceResolver Locate(long index)
    {
        long seen = 0;
        foreach (object[] part in range.GetTextParts(ParagraphEnd, true, true, true, false))
        {
            string text = part[0] as string;
            if (string.IsNullOrEmpty(text))
                continue;
            ReferenceResolver position = (ReferenceResolver)part[1];
            if (index < seen + text.Length)
            {
                int offset = (int)(index - seen);
                if (position.GetRefMode() == MatchOutcome.InsideText)
                    return new ReferenceResolver((Area)position.GetTarget(), position.GetOffset() + offset);
                if (position.GetTarget() is Area)
                    return new ReferenceResolver((Area)position.GetTarget(), offset);
                return position;
            }
            seen += text.Length;
        }
        return range.ujh();
    }
}
