/// <summary>
/// The list format of a paragraph: the list (template) the paragraph is an item of, and its level
/// there. A paragraph with no template is no list item.
/// </summary>
internal sealed class ListState : FormatBase
{
    private int levelNumber;

    /// <summary>
    /// The list the paragraph belongs to, or null.
    /// </summary>
    public ListTemplate GetTemplate()
    {
        return tuh as ListTemplate;
    }

    public void obi(ListTemplate template)
    {
        __n369c87a471c32213af35e42d(template);
    }

    /// <summary>
    /// The level of the item, 0 to 8.
    /// </summary>
    public int GetLevelNumber()
    {
        return levelNumber;
    }

    public void obi(int value)
    {
        if (value < 0 || value > 8)
            throw new System.ArgumentOutOfRangeException();
        levelNumber = value;
    }

    /// <summary>
    /// The level of the list the item is at, or null for no list item.
    /// </summary>
    public ListLevel GetLevel()
    {
        ListTemplate template = GetTemplate();
        return template != null ? template.GetLevels()[levelNumber] : null;
    }

    public bool IsListItem()
    {
        return GetTemplate() != null;
    }

    /// <summary>
    /// A copy with the same list and level, in no document.
    /// </summary>
    public ListState aius()
    {
        ListState copy = new ListState();
        copy.obi(GetTemplate());
        copy.levelNumber = levelNumber;
        return copy;
    }

    internal override FormatBase __n369c87a471c32213af35e42d(CloneContext context)
    {
        ListState copy = new ListState();
        copy.obi((ListTemplate)context.jym(GetTemplate()));
        copy.levelNumber = levelNumber;
        return copy;
    }

    public override void __n369c87a471c32213af35e42d()
    {
        base.__n369c87a471c32213af35e42d();
        levelNumber = 0;
    }

    /// <summary>
    /// The list format keeps its two values itself: there is no shared state to re-bind.
    /// </summary>
    internal override void __nc589e28db2bff07aaaeabc74()
    {
    }

    public override bool Equals(object obj)
    {
        ListState other = obj as ListState;
        return other != null && ReferenceEquals(other.GetTemplate(), GetTemplate()) && other.levelNumber == levelNumber;
    }

    public override int GetHashCode()
    {
        return levelNumber;
    }

    /// <summary>
    /// True where the paragraph is a list item (it has a list).
    /// </summary>
    public bool HasNumbering()
    {
        return GetTemplate() != null;
    }
}
