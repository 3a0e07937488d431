using System.Collections;

/// <summary>
/// A run of text with one character format.
/// </summary>
internal sealed class Area : ContainerNode2
{
    private string text;
    private ViewSettings format;

    public Area(DocumentModel document)
        : this(document, string.Empty)
    {
    }

    public Area(DocumentModel document, string text)
        : base(document)
    {
        this.text = text ?? string.Empty;
        SetSettings(new ViewSettings());
    }

    public Area(DocumentModel document, char character)
        : this(document, character.ToString())
    {
    }

    public override ElementKind2 GetKind()
    {
        return ElementKind2.TextRange;
    }

    public string GetText()
    {
        return text;
    }

    public void SetText(string value)
    {
        text = value ?? string.Empty;
    }

    public override ViewSettings GetFormatting()
    {
        return format;
    }

    /// <summary>
    /// Gives the run the character format (the run becomes its owner).
    /// </summary>
    public void SetSettings(ViewSettings value)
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

    protected override TreeNode CloneCore(bool deep)
    {
        Area copy = new Area(squ(), text);
        copy.SetSettings(format.alcc());
        copy.SetNote(GetNote());
        return copy;
    }

    internal override TreeNode __ne5aa651c5b7af1a1f44d3cd4(CloneContext context, bool deep)
    {
        Area copy = new Area(context.jyn(), text);
        copy.SetSettings((ViewSettings)format.__n369c87a471c32213af35e42d(context));
        copy.SetNote(GetNote());
        return copy;
    }

    /// <summary>
    /// A position inside the text splits the run there, and the node goes between the two parts.
    /// </summary>
    internal override SyntaxQueryResult WrapInGroup(TreeNode node, ReferenceResolver resolver)
    {
        if (resolver.GetRefMode() == MatchOutcome.InsideText)
        {
            int offset = resolver.GetOffset();
            if (offset <= 0)
            {
                resolver = new ReferenceResolver(this, MatchOutcome.Start);
            }
            else
            {
                if (offset < text.Length && ajnm() != null)
                {
                    Area tail = (Area)CloneCore(false);
                    tail.SetText(text.Substring(offset));
                    text = text.Substring(0, offset);
                    ((IList)ajnm()).Insert(((IList)ajnm()).IndexOf(this) + 1, tail);
                }
                resolver = new ReferenceResolver(this, MatchOutcome.End);
            }
        }
        return base.WrapInGroup(node, resolver);
    }

    /// <summary>
    /// The character of the run at the layout position, laid out as a glyph.
    /// </summary>
    internal override ChainNode2 CreateView(ContainerNodeBase container, ArrangeContext context)
    {
        return new IndexedRun(container, this, context);
    }
}
