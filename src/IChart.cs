/// <summary>
/// A style of the document: a named set of formats that paragraphs, runs, tables or lists refer
/// to, optionally based on another style of the same kind. A style is the owner (executor) of its
/// formats: a value a format does not set itself is looked up in the style and then in its base
/// styles. Each kind of style (TableElement, OwnerBinding, ListLevelDefinition, ListTemplate)
/// says how its formats map to a requested format.
/// </summary>
internal abstract class IChart : IQueryExecutor
{
    private string name;
    private IChart baseElement;
    private DocumentModel document;

    public string GetName()
    {
        return name;
    }

    public void SetName(string value)
    {
        name = value;
    }

    /// <summary>
    /// The style this one is based on, or null.
    /// </summary>
    public IChart GetBaseElement()
    {
        return baseElement;
    }

    public void SetBaseElement(IChart value)
    {
        baseElement = value;
    }

    public abstract TemplateKind GetItemType();

    /// <summary>
    /// Binds the style to the document whose style collection holds it (null when it leaves the
    /// collection), and re-binds its formats to that document's shared state.
    /// </summary>
    internal void SetDocument(DocumentModel value)
    {
        document = value;
        Release();
    }

    /// <summary>
    /// A copy of this style, with copies of its formats, in no document.
    /// </summary>
    internal abstract IChart Clone();

    /// <summary>
    /// Copies this style into the target document of the context, together with its base
    /// styles, and records the copy in the context.
    /// </summary>
    internal abstract IChart DeepCopy(CloneContext context);

    /// <summary>
    /// Re-binds the style's formats after its document changed. The base class owns no format;
    /// each kind of style re-binds its own.
    /// </summary>
    internal virtual void Release()
    {
    }

    /// <summary>
    /// Resolves a value of the given format in this style: the resolver is run on this style's
    /// format of the same kind, and then on the base styles, until one sets the value.
    /// </summary>
    internal abstract bool TryResolveStyle<T1>(FormatBase format, PropertyResolver<T1> resolver, out T1 value, params object[] parameters);

    public DocumentModel Prepare()
    {
        return document;
    }

    public T1 Execute<T1>(FormatBase format, PropertyResolver<T1> resolver, object[] arguments)
    {
        T1 value;
        TryResolveStyle(format, resolver, out value, arguments);
        return value;
    }

    public bool? Execute(FormatBase format, PropertyResolver<bool?> resolver, object[] arguments)
    {
        bool? value;
        TryResolveStyle(format, resolver, out value, arguments);
        return value;
    }
}
