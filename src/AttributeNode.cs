using System.Collections.Generic;

/// <summary>
/// A footnote or an endnote: its reference mark in the text (the result, numbered when the
/// document is laid out, or a fixed mark) and its own paragraphs and tables.
/// </summary>
internal sealed class AttributeNode : ContainerNode2, IChildContainer
{
    private readonly HyperlinkTarget noteKind;
    private readonly string fixedText;
    private readonly ChildElementCollection result;
    private readonly GroupList blocks;
    private ViewSettings format;
    private int value;

    /// <summary>
    /// A note of the given kind; fixedText is a mark of its own, or null or empty for a numbered
    /// note.
    /// </summary>
    public AttributeNode(DocumentModel document, HyperlinkTarget noteKind, string fixedText)
        : base(document)
    {
        this.noteKind = noteKind;
        this.fixedText = fixedText;
        result = new ChildElementCollection(this);
        blocks = new GroupList(this);
        aahy(new ViewSettings());
    }

    public override ElementKind2 GetKind()
    {
        return ElementKind2.Note;
    }

    public HyperlinkTarget GetNoteKind()
    {
        return noteKind;
    }

    /// <summary>
    /// The note's own mark, or null or empty where the note is numbered.
    /// </summary>
    public string GetFixedText()
    {
        return fixedText;
    }

    /// <summary>
    /// The number the layout gave the note.
    /// </summary>
    public int GetValue()
    {
        return value;
    }

    public void SetValue(int number)
    {
        value = number;
    }

    /// <summary>
    /// The reference mark shown in the text.
    /// </summary>
    public ChildElementCollection GetResult()
    {
        return result;
    }

    /// <summary>
    /// The paragraphs and tables of the note.
    /// </summary>
    public GroupList albj()
    {
        return blocks;
    }

    public override ViewSettings GetFormatting()
    {
        return format;
    }

    public void aahy(ViewSettings value)
    {
        if (value == null)
            throw new System.ArgumentNullException();
        if (ReferenceEquals(value, format))
            return;
        if (format != null)
            format.tui((IQueryExecutor)null);
        value.tui(this);
        format = value;
    }

    IEnumerable<NodeCollection> IChildContainer.GetChildCollections()
    {
        return new NodeCollection[] { result, blocks };
    }

    protected override TreeNode CloneCore(bool deep)
    {
        AttributeNode copy = new AttributeNode(squ(), noteKind, fixedText);
        copy.aahy(format.alcc());
        copy.value = value;
        copy.SetNote(GetNote());
        if (deep)
        {
            foreach (ContainerNode2 inline in result)
                copy.result.Add(inline.Clone(true));
            foreach (ChainNode block in blocks)
                copy.blocks.Add(block.ToNode(true));
        }
        return copy;
    }

    internal override TreeNode __ne5aa651c5b7af1a1f44d3cd4(CloneContext context, bool deep)
    {
        AttributeNode copy = new AttributeNode(context.jyn(), noteKind, fixedText);
        copy.aahy((ViewSettings)format.__n369c87a471c32213af35e42d(context));
        copy.value = value;
        copy.SetNote(GetNote());
        if (deep)
        {
            foreach (ContainerNode2 inline in result)
                copy.result.Add((ContainerNode2)inline.__ne5aa651c5b7af1a1f44d3cd4(context, true));
            foreach (ChainNode block in blocks)
                copy.blocks.Add((ChainNode)block.__ne5aa651c5b7af1a1f44d3cd4(context, true));
        }
        return copy;
    }
}
