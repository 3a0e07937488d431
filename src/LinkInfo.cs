/// <summary>
/// A sequence field whose number is referred to from elsewhere: whether the page it lands on is
/// settled.
/// </summary>
internal sealed class LinkInfo
{
    public AttributeNode Field;

    public bool IsVisited;

    public FlagValue Status;
}
