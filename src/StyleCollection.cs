using System;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// The styles of a document. A style belongs to one document; the built-in styles are made on
/// first use (adlo(kind)).
/// </summary>
internal sealed class StyleCollection : IEnumerable<IChart>
{
    private readonly DocumentModel document;
    private readonly List<IChart> styles = new List<IChart>();

    internal StyleCollection(DocumentModel document)
    {
        this.document = document;
    }

    public int Count
    {
        get { return styles.Count; }
    }

    public IChart this[int index]
    {
        get { return styles[index]; }
    }

    /// <summary>
    /// The style of that name and kind, or null.
    /// </summary>
    public IChart Find(string name, TemplateKind kind)
    {
        return styles.Find(item => item.GetItemType() == kind && string.Equals(item.GetName(), name, StringComparison.Ordinal));
    }

    /// <summary>
    /// The style of that name (of any kind), or null.
    /// </summary>
    public IChart Find(string name)
    {
        return styles.Find(item => string.Equals(item.GetName(), name, StringComparison.Ordinal));
    }

    /// <summary>
    /// The built-in style of the kind: the one the document has, else a new one added to it.
    /// </summary>
    internal IChart adlo(ChartElementKind kind)
    {
        string name;
        if (ChartFactory.layerNames.TryGetValue(kind, out name))
        {
            IChart held = Find(name);
            if (held != null)
                return held;
        }
        IChart style = ChartFactory.CreateStyle(kind, document);
        if (style != null)
            adlo(style, true);
        return style;
    }

    /// <summary>
    /// Adds a style. A style of the same name and kind that the document has is replaced where
    /// replace is true; otherwise adding it throws.
    /// </summary>
    internal void adlo(IChart style, bool replace)
    {
        if (style == null)
            throw new ArgumentNullException();
        if (styles.Contains(style))
            return;
        IChart held = Find(style.GetName(), style.GetItemType());
        if (held != null)
        {
            if (!replace)
                throw new ArgumentException();
            Remove(held);
        }
        styles.Add(style);
        style.SetDocument(document);
    }

    public bool Remove(IChart style)
    {
        if (!styles.Remove(style))
            return false;
        style.SetDocument(null);
        return true;
    }

    public IEnumerator<IChart> GetEnumerator()
    {
        return styles.GetEnumerator();
    }

    IEnumerator IEnumerable.GetEnumerator()
    {
        return GetEnumerator();
    }
}
