using System.Collections.Generic;

/// <summary>
/// Copying nodes from one document into another: the source and target documents, and the styles
/// already brought over, so that each source style has one copy in the target.
/// </summary>
internal sealed class CloneContext
{
    private readonly DocumentModel source;
    private readonly DocumentModel target;
    private readonly Dictionary<IChart, IChart> styles = new Dictionary<IChart, IChart>();

    public CloneContext(DocumentModel source, DocumentModel target)
    {
        this.source = source;
        this.target = target;
    }

    public DocumentModel jym()
    {
        return source;
    }

    public DocumentModel jyn()
    {
        return target;
    }

    /// <summary>
    /// The styles brought over so far: each source style with its copy in the target.
    /// </summary>
    internal Dictionary<IChart, IChart> ahza()
    {
        return styles;
    }

    /// <summary>
    /// The target's style for a source style: the copy made before, else the target's own style of
    /// that name and kind, else a new copy (with its base styles). Null stays null.
    /// </summary>
    internal IChart jym(IChart style)
    {
        if (style == null)
            return null;
        IChart copy;
        if (styles.TryGetValue(style, out copy))
            return copy;
        if (ReferenceEquals(source, target))
            return style;
        copy = target.alqm().Find(style.GetName(), style.GetItemType());
        if (copy != null)
        {
            styles[style] = copy;
            return copy;
        }
        copy = style.DeepCopy(this);
        styles[style] = copy;
        return copy;
    }
}
