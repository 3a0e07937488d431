/// <summary>
/// A numbered (sequence) field counted during layout, with the page and section it was laid out
/// in.
/// </summary>
internal sealed class SequenceEntry
{
    public AttributeNode Field;

    public XmlElement2 Page;

    public NodeGroup Section;
}
