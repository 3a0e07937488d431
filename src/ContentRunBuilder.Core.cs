using System.Collections.Generic;
using SautinSoft.Document;

/// <summary>
/// A field whose result is paragraphs and tables (a table of contents, an index): its field type,
/// its instruction and the blocks it shows.
/// </summary>
internal sealed partial class ContentRunBuilder
{
    private readonly GroupList blocks;
    private readonly FieldType fieldType;
    private string instruction;
    private bool locked;

    public ContentRunBuilder(DocumentModel document, FieldType fieldType)
        : base(document)
    {
        this.fieldType = fieldType;
        instruction = string.Empty;
        blocks = new GroupList(this);
    }

    public ContentRunBuilder(DocumentModel document, FieldType fieldType, string instruction, IEnumerable<ChainNode> content)
        : this(document, fieldType)
    {
        this.instruction = instruction ?? string.Empty;
        foreach (ChainNode block in content)
            blocks.Add(block);
    }

    public override ElementKind2 GetKind()
    {
        return ElementKind2.ContentRun;
    }

    public FieldType GetFieldType()
    {
        return fieldType;
    }

    /// <summary>
    /// The blocks the field shows.
    /// </summary>
    public GroupList wec()
    {
        return blocks;
    }

    public string GetInstruction()
    {
        return instruction;
    }

    public void wec(string value)
    {
        instruction = value ?? string.Empty;
    }

    /// <summary>
    /// True where the field's result is kept as it is and not updated.
    /// </summary>
    public bool IsLocked()
    {
        return locked;
    }

    public void wec(bool value)
    {
        locked = value;
    }

    IEnumerable<NodeCollection> IChildContainer.GetChildCollections()
    {
        return new NodeCollection[] { blocks };
    }

    protected override TreeNode CloneCore(bool deep)
    {
        ContentRunBuilder copy = new ContentRunBuilder(squ(), fieldType);
        copy.instruction = instruction;
        copy.locked = locked;
        if (deep)
        {
            foreach (ChainNode block in blocks)
                copy.blocks.Add(block.ToNode(true));
        }
        return copy;
    }

    internal override TreeNode __ne5aa651c5b7af1a1f44d3cd4(CloneContext context, bool deep)
    {
        ContentRunBuilder copy = new ContentRunBuilder(context.jyn(), fieldType);
        copy.instruction = instruction;
        copy.locked = locked;
        if (deep)
        {
            foreach (ChainNode block in blocks)
                copy.blocks.Add((ChainNode)block.__ne5aa651c5b7af1a1f44d3cd4(context, true));
        }
        return copy;
    }
}
