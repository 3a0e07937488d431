using System.Collections.Generic;
using SautinSoft.Document;

/// <summary>
/// A field: its instruction (the field code, as inlines) and its result (the inlines shown).
/// </summary>
internal sealed class ElementWrapper : ContainerNode2, IChildContainer
{
    private FieldType fieldType;
    private readonly ChildElementCollection instruction;
    private readonly ChildElementCollection result;
    private ViewSettings format;
    private bool locked;
    private PropertyHolderBase formField;

    public ElementWrapper(DocumentModel document, FieldType fieldType)
        : base(document)
    {
        this.fieldType = fieldType;
        instruction = new ChildElementCollection(this);
        result = new ChildElementCollection(this);
        yme(new ViewSettings());
    }

    /// <summary>
    /// A field with the given code as its instruction and the given result inlines.
    /// </summary>
    public ElementWrapper(DocumentModel document, FieldType fieldType, string code, IEnumerable<ContainerNode2> resultInlines)
        : this(document, fieldType)
    {
        if (!string.IsNullOrEmpty(code))
            instruction.Add(new Area(document, code));
        foreach (ContainerNode2 inline in resultInlines)
            result.Add(inline);
    }

    public override ElementKind2 GetKind()
    {
        return ElementKind2.Field;
    }

    public FieldType GetFieldType()
    {
        return fieldType;
    }

    public void SetFieldType(FieldType value)
    {
        fieldType = value;
    }

    /// <summary>
    /// The properties of a form field (check box, drop-down or text input), made for the field's
    /// type on first use; null for a field of another type.
    /// </summary>
    public PropertyHolderBase akrp()
    {
        switch (fieldType)
        {
            case FieldType.FormCheckBox:
                if (!(formField is CheckBoxProperties))
                    formField = new CheckBoxProperties(this);
                break;
            case FieldType.FormDropDown:
                if (!(formField is ComboBoxProperties))
                    formField = new ComboBoxProperties(this);
                break;
            case FieldType.FormText:
                if (!(formField is CommentInfo))
                    formField = new CommentInfo(this);
                break;
            default:
                return null;
        }
        return formField;
    }

    /// <summary>
    /// The instruction of the field (its code), as inlines.
    /// </summary>
    public ChildElementCollection GetInlines()
    {
        return instruction;
    }

    /// <summary>
    /// The inlines the field shows.
    /// </summary>
    public ChildElementCollection GetResult()
    {
        return result;
    }

    /// <summary>
    /// The text of the instruction.
    /// </summary>
    public string GetCode()
    {
        return InlineContainerHelper.GetText(instruction);
    }

    /// <summary>
    /// True where the field's result is kept as it is and not updated.
    /// </summary>
    public bool IsLocked()
    {
        return locked;
    }

    public void ymf(bool value)
    {
        locked = value;
    }

    public override ViewSettings GetFormatting()
    {
        return format;
    }

    public void yme(ViewSettings value)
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
        return new NodeCollection[] { instruction, result };
    }

    protected override TreeNode CloneCore(bool deep)
    {
        ElementWrapper copy = new ElementWrapper(squ(), fieldType);
        copy.yme(format.alcc());
        copy.locked = locked;
        copy.SetNote(GetNote());
        if (akrp() != null)
            copy.akrp().CopyFrom(akrp());
        if (deep)
        {
            foreach (ContainerNode2 inline in instruction)
                copy.instruction.Add(inline.Clone(true));
            foreach (ContainerNode2 inline in result)
                copy.result.Add(inline.Clone(true));
        }
        return copy;
    }

    internal override TreeNode __ne5aa651c5b7af1a1f44d3cd4(CloneContext context, bool deep)
    {
        ElementWrapper copy = new ElementWrapper(context.jyn(), fieldType);
        copy.yme((ViewSettings)format.__n369c87a471c32213af35e42d(context));
        copy.locked = locked;
        copy.SetNote(GetNote());
        if (akrp() != null)
            copy.akrp().CopyFrom(akrp());
        if (deep)
        {
            foreach (ContainerNode2 inline in instruction)
                copy.instruction.Add((ContainerNode2)inline.__ne5aa651c5b7af1a1f44d3cd4(context, true));
            foreach (ContainerNode2 inline in result)
                copy.result.Add((ContainerNode2)inline.__ne5aa651c5b7af1a1f44d3cd4(context, true));
        }
        return copy;
    }
}
