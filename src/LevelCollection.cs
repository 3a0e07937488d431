using System.Collections;
using System.Collections.Generic;

/// <summary>
/// The nine levels of a list template (ListTemplate), level 0 to 8. The template owns each level,
/// so a level resolves the values it does not set through the template and its base templates.
/// </summary>
internal sealed class LevelCollection : IEnumerable<ListLevel>
{
    private readonly ListLevel[] levels = new ListLevel[9];

    /// <summary>
    /// Nine new levels with no values of their own.
    /// </summary>
    internal LevelCollection(ListTemplate owner)
    {
        for (int i = 0; i < levels.Length; i++)
            Attach(i, new ListLevel(i), owner);
    }

    /// <summary>
    /// Copies of the levels of another collection.
    /// </summary>
    internal LevelCollection(LevelCollection source, ListTemplate owner)
    {
        for (int i = 0; i < levels.Length; i++)
            Attach(i, source.levels[i].Clone(), owner);
    }

    private void Attach(int index, ListLevel level, ListTemplate owner)
    {
        level.tui(owner);
        levels[index] = level;
    }

    public ListLevel this[int index]
    {
        get { return levels[index]; }
    }

    public IEnumerator<ListLevel> GetEnumerator()
    {
        return ((IEnumerable<ListLevel>)levels).GetEnumerator();
    }

    IEnumerator IEnumerable.GetEnumerator()
    {
        return GetEnumerator();
    }
}
