using System;

/// <summary>
/// The values a list level sets itself (ListLevel); each is null where the level does not set it.
/// </summary>
internal sealed class StyleValues : StateNode
{
    /// <summary>Alignment of the label.</summary>
    internal Alignment3? kqf;
    /// <summary>Legal numbering: every number of the label as a plain number.</summary>
    internal bool? kqg;
    /// <summary>The label's pattern: its text, with placeholders for the numbers of levels 1 to 9.</summary>
    internal string kqh;
    /// <summary>Where the label starts (points).</summary>
    internal double? kqi;
    /// <summary>How the level numbers its items.</summary>
    internal BulletKind? kqj;
    /// <summary>The first number.</summary>
    internal int? kqk;
    /// <summary>The level (1 to 9) after whose items the numbering starts again; 0: never.</summary>
    internal int? kql;
    /// <summary>Where the text after the label starts (points).</summary>
    internal double? kqm;
    /// <summary>What follows the label.</summary>
    internal TabLeader? kqn;
    internal bool? kqo;

    internal StyleValues aibk()
    {
        return (StyleValues)CopyState();
    }
}

/// <summary>
/// A start number that one use of a list gives a level in place of the level's own.
/// </summary>
internal sealed class ListLevelOverride
{
    public int? StartValue;
}

/// <summary>
/// The getters of a list level (the values in effect, from the level, its template or its
/// template's base), its place in its template, and copying it into another document.
/// </summary>
internal sealed partial class ListLevel
{
    private readonly ListLevelOverride levelOverride = new ListLevelOverride();

    private T Get<T>(Func<StyleValues, T?> field, T fallback) where T : struct
    {
        PropertyResolver<T?> resolver = (FormatBase format, out T? value, object[] args) =>
        {
            value = field(((ListLevel)format).styles);
            return value.HasValue;
        };
        return tui(resolver, Array.Empty<object>()).GetValueOrDefault(fallback);
    }

    public Alignment3 aluy() { return Get(v => v.kqf, Alignment3.Left); }

    public string alva()
    {
        return tui(new PropertyResolver<string>(TryGetFontName), new object[0]) ?? string.Empty;
    }

    public double alvb() { return Get(v => v.kqi, 0d); }

    public BulletKind alvc() { return Get(v => v.kqj, BulletKind.Decimal); }

    public int aeed() { return Get(v => v.kqk, 1); }

    /// <summary>
    /// The level after whose items the numbering starts again; where the level does not say, the
    /// level just above it (so a nested list starts again under each item above).
    /// </summary>
    public int aeee() { return Get(v => v.kql, aluv()); }

    public double alvg() { return Get(v => v.kqm, 0d); }

    public TabLeader alvd() { return Get(v => v.kqn, TabLeader.Tab); }

    /// <summary>
    /// The index of the level in its template (0 to 8), or 0 for a level in no template.
    /// </summary>
    internal int aluv()
    {
        ListTemplate template = tui() as ListTemplate;
        if (template == null)
            return 0;
        int index = 0;
        foreach (ListLevel level in template.GetLevels())
        {
            if (ReferenceEquals(level, this))
                return index;
            index++;
        }
        return 0;
    }

    /// <summary>
    /// The start number this use of the list gives the level, if any.
    /// </summary>
    internal ListLevelOverride GetOverride()
    {
        return levelOverride;
    }

    T IQueryExecutor.Execute<T>(FormatBase target, PropertyResolver<T> resolver, object[] args)
    {
        return tui() != null ? tui().Execute(target, resolver, args) : default(T);
    }

    internal override FormatBase __n369c87a471c32213af35e42d(CloneContext context)
    {
        ListLevel copy = new ListLevel(GetRevision());
        copy.styles = styles.aibk();
        copy.aeec((ViewSettings)aluw().__n369c87a471c32213af35e42d(context));
        copy.aeec((CharacterFormat2)alux().__n369c87a471c32213af35e42d(context));
        return copy;
    }
}
