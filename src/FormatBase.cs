/// <summary>
/// A format (character, paragraph, table, row, cell or list-level formatting). It holds the values
/// set on it directly; a value it does not set is looked up in its style (tuh) and its base styles,
/// and then asked of its owner (tui()), the element or style that holds the format, which knows
/// where that kind of value is inherited from.
/// </summary>
internal abstract class FormatBase
{
    private IChart style;
    private IQueryExecutor owner;

    /// <summary>
    /// The style of the format, or null.
    /// </summary>
    internal IChart tuh
    {
        get { return style; }
    }

    /// <summary>
    /// The owner that resolves inherited values, or null.
    /// </summary>
    public IQueryExecutor tui()
    {
        return owner;
    }

    /// <summary>
    /// Binds the format to its owner (null when it is taken off), and its values to the shared
    /// state of the owner's document.
    /// </summary>
    public void tui(IQueryExecutor value)
    {
        owner = value;
        __nc589e28db2bff07aaaeabc74();
    }

    /// <summary>
    /// The value of a property: set on this format, else on its style or a base style, else what
    /// the owner resolves; default(T) where no one sets it.
    /// </summary>
    internal T tui<T>(PropertyResolver<T> resolver, object[] args)
    {
        T value;
        if (resolver(this, out value, args))
            return value;
        if (style != null && style.TryResolveStyle(this, resolver, out value, args))
            return value;
        if (owner != null)
            return owner.Execute(this, resolver, args);
        return default(T);
    }

    /// <summary>
    /// The document of the owner, or of the style; null for a format in no document.
    /// </summary>
    internal DocumentModel ajro()
    {
        DocumentModel document = owner != null ? owner.Prepare() : null;
        if (document == null && style != null)
            document = style.Prepare();
        return document;
    }

    /// <summary>
    /// Sets the style of the format.
    /// </summary>
    internal void __n369c87a471c32213af35e42d(IChart value)
    {
        style = value;
    }

    /// <summary>
    /// Clears the format: no style, no values of its own (subclasses clear their values).
    /// </summary>
    public virtual void __n369c87a471c32213af35e42d()
    {
        style = null;
    }

    /// <summary>
    /// A copy of the format for the target document of the context, its style mapped there.
    /// </summary>
    internal abstract FormatBase __n369c87a471c32213af35e42d(CloneContext context);

    /// <summary>
    /// Re-binds the values to the shared state of the current document (or makes them private when
    /// the format is in no document).
    /// </summary>
    internal abstract void __nc589e28db2bff07aaaeabc74();
}
