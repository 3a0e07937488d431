/// <summary>
/// A text node that can hold override text. Title, ResolvedText and Label all return the override
/// when one is set, and otherwise the base class's resolved text. Setting Title or calling
/// Label(string) stores the override, and setting null restores the base text.
/// </summary>
internal sealed class TextNode : NavigableNode
{
    private string overrideText;

    internal TextNode(HtmlDocumentModel owner, int index)
        : base(NodeType.Text, owner, index)
    {
    }

    public override string Title
    {
        get
        {
            string title = ResolvedText;
            return title;
        }
        set
        {
            overrideText = value;
        }
    }

    public override string ResolvedText
    {
        get
        {
            bool useBase = overrideText == null;
            string text;
            if (useBase) {
                text = base.ResolvedText;
            } else {
                text = overrideText;
            }

            return text;
        }
    }

    public string Label()
    {
        bool useBase = overrideText == null;
        string text;
        if (useBase) {
            text = base.ResolvedText;
        } else {
            text = overrideText;
        }

        return text;
    }

    public void Label(string value)
    {
        overrideText = value;
    }
}
