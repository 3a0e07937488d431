/// <summary>
/// A laid-out page handed out by BackgroundLoader, with the kinds of document nodes on it.
/// </summary>
internal sealed partial class NameIndexer
{
    private readonly XmlElement2 nodeSource;

    public NameIndexer(XmlElement2 page)
    {
        nodeSource = page;
    }

    /// <summary>The page.</summary>
    public XmlElement2 GetElement()
    {
        return nodeSource;
    }
}
