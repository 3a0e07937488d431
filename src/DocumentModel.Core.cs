using System.Collections.Generic;

/// <summary>
/// The root of the document tree: its sections, and what the whole document shares (styles,
/// bookmarks, tracked changes, default formats, fonts, settings and properties).
/// </summary>
internal sealed partial class DocumentModel : TreeNode, IChildContainer
{
    private readonly CqnList sections;
    private readonly StyleCollection styles;
    private readonly BookmarkCollection bookmarks;
    private readonly NoteRegistry notes;
    private readonly StatePools pools;
    private readonly DocumentSettings settings;
    private readonly DocumentProperties properties;
    private readonly CombinationSearcher fonts;
    private ViewSettings defaultCharacterFormat;
    private CharacterFormat2 defaultParagraphFormat;

    public DocumentModel()
        : base(null)
    {
        pools = new StatePools();
        sections = new CqnList(this);
        styles = new StyleCollection(this);
        bookmarks = new BookmarkCollection();
        notes = new NoteRegistry();
        settings = new DocumentSettings(this);
        properties = new DocumentProperties();
        fonts = new CombinationSearcher();
        SetDefaultFormat(new ViewSettings());
        SetDefaultFormat(new CharacterFormat2());
    }

    public override ElementKind2 GetKind()
    {
        return ElementKind2.Document;
    }

    /// <summary>
    /// The sections of the document.
    /// </summary>
    public CqnList alqi()
    {
        return sections;
    }

    /// <summary>
    /// The styles of the document.
    /// </summary>
    public StyleCollection alqm()
    {
        return styles;
    }

    public BookmarkCollection GetBookmarks()
    {
        return bookmarks;
    }

    /// <summary>
    /// The tracked changes of the document.
    /// </summary>
    internal NoteRegistry alqt()
    {
        return notes;
    }

    /// <summary>
    /// The pools that share equal format values within the document.
    /// </summary>
    internal StatePools alqv()
    {
        return pools;
    }

    /// <summary>
    /// The fonts the document names.
    /// </summary>
    internal CombinationSearcher alqw()
    {
        return fonts;
    }

    public DocumentSettings alqp()
    {
        return settings;
    }

    public DocumentProperties GetProperties()
    {
        return properties;
    }

    /// <summary>
    /// The character format every run starts from.
    /// </summary>
    public ViewSettings alqj()
    {
        return defaultCharacterFormat;
    }

    /// <summary>
    /// The paragraph format every paragraph starts from.
    /// </summary>
    public CharacterFormat2 alqk()
    {
        return defaultParagraphFormat;
    }

    public void SetDefaultFormat(ViewSettings value)
    {
        if (value == null)
            throw new System.ArgumentNullException();
        if (defaultCharacterFormat != null)
            defaultCharacterFormat.tui((IQueryExecutor)null);
        value.tui(this);
        defaultCharacterFormat = value;
    }

    public void SetDefaultFormat(CharacterFormat2 value)
    {
        if (value == null)
            throw new System.ArgumentNullException();
        if (defaultParagraphFormat != null)
            defaultParagraphFormat.tui((IQueryExecutor)null);
        value.tui(this);
        defaultParagraphFormat = value;
    }

    IEnumerable<NodeCollection> IChildContainer.GetChildCollections()
    {
        return new NodeCollection[] { sections };
    }

    /// <summary>
    /// A copy of the document: its styles, default formats and (deep) its sections.
    /// </summary>
    protected override TreeNode CloneCore(bool deep)
    {
        DocumentModel copy = new DocumentModel();
        CloneContext context = new CloneContext(this, copy);
        copy.SetDefaultFormat((ViewSettings)defaultCharacterFormat.__n369c87a471c32213af35e42d(context));
        copy.SetDefaultFormat((CharacterFormat2)defaultParagraphFormat.__n369c87a471c32213af35e42d(context));
        foreach (IChart style in styles)
            context.jym(style);
        foreach (KeyValuePair<SautinSoft.Document.BuiltInDocumentProperty, string> property in properties.GetBuiltIn())
            copy.properties.GetBuiltIn()[property.Key] = property.Value;
        foreach (KeyValuePair<string, object> property in properties.GetCustom())
            copy.properties.GetCustom()[property.Key] = property.Value;
        if (deep)
        {
            foreach (NodeGroup section in sections)
                copy.sections.Add((NodeGroup)section.__ne5aa651c5b7af1a1f44d3cd4(context, true));
        }
        return copy;
    }

    public DocumentModel Clone(bool deep)
    {
        return (DocumentModel)CloneCore(deep);
    }

    /// <summary>
    /// A document is not copied into another document.
    /// </summary>
    internal override TreeNode __ne5aa651c5b7af1a1f44d3cd4(CloneContext context, bool deep)
    {
        throw new System.InvalidOperationException();
    }

    internal override SyntaxQueryResult WrapInGroup(TreeNode node, ReferenceResolver resolver)
    {
        return sections.__n06b31eb3e27fffe0927e86ba(node, new ReferenceResolver(sections, resolver.GetRefMode() == MatchOutcome.Start ? MatchOutcome.Start : MatchOutcome.End));
    }
}
