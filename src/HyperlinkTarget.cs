/// <summary>
/// The kind of a note (AttributeNode): a footnote (Header) or an endnote (Footer).
/// </summary>
internal enum HyperlinkTarget
{
    Header = 0,
    Footer = 1,
}
