/*
 * Keeps the paragraph values set on this format in one BorderInfo, beside a border collection and
 * a tab-stop list, and answers every getter through a resolver that the inherited FormatBase.tui
 * runs over this format and the formats it falls back to. Each resolver reads one nullable field
 * and reports whether it is set; when tui finds none, the getter returns its own default. Every
 * setter goes through Change, which edits values in place only while values has no pool (aevf() is
 * null) and otherwise hands an edited copy to that pool. Clone gathers every getter's answer into
 * one BorderInfo, kept per thread when asked.
 */
using System;

/// <summary>
/// The paragraph format: alignment, indents, spacing and the paragraph style. A value not set here
/// comes from the style, then from the owner (the paragraph: its table's style, the document's
/// default paragraph format), else the value Word uses.
/// </summary>
internal sealed class CharacterFormat2 : FormatBase
{
    /// <summary>
    /// While aevf() returns a pool, this object came from that pool and Change does not edit it in
    /// place.
    /// </summary>
    private BorderInfo values;
    /// <summary>
    /// Filled by the first Clone(true) on each thread.
    /// </summary>
    private readonly System.Threading.ThreadLocal<BorderInfo> resolvedCache = new System.Threading.ThreadLocal<BorderInfo>();

    private BorderCollection borders;

    private readonly BreakpointList tabStops = new BreakpointList();

    public CharacterFormat2()
    {
        values = new BorderInfo();
        // A new paragraph starts with borders for the outside sides and between paragraphs, the
        // five sides that GetBorders(bool) reads.
        SetBorders(new BorderCollection(ElementKind3.Outside | ElementKind3.InsideHorizontal));
    }

    private void SetBorders(BorderCollection value)
    {
        borders = value;
        // borders is only ever assigned here, so the collection always has this format as its tqs
        // owner.
        borders.tqs = this;
    }

    /// <summary>
    /// The borders of the paragraph (left, top, right, bottom, and between paragraphs).
    /// </summary>
    public BorderCollection GetBorders()
    {
        return borders;
    }

    /// <summary>
    /// The tab stops of the paragraph.
    /// </summary>
    internal BreakpointList ajmm()
    {
        return tabStops;
    }

    /// <summary>
    /// The values set on this format itself.
    /// </summary>
    internal BorderInfo snp()
    {
        return values;
    }

    /// <summary>
    /// Replaces the values set on this format.
    /// </summary>
    internal void snp(BorderInfo value)
    {
        // The old values are released with aevg, and a copy made by zkj is kept, so the caller's
        // object is not shared; the last call gives the copy to the owner's pool if there is an
        // owner.
        values.aevg();
        values = value.zkj();
        __nc589e28db2bff07aaaeabc74();
    }

    /// <summary>
    /// The paragraph style, or null.
    /// </summary>
    public ListLevelDefinition GetStyle()
    {
        // Any style held in the inherited tuh that is not a ListLevelDefinition reads as null.
        return tuh as ListLevelDefinition;
    }

    public void SetStyle(ListLevelDefinition value)
    {
        __n369c87a471c32213af35e42d(value);
    }

    private T Get<T>(Func<BorderInfo, T?> field, T fallback) where T : struct
    {
        PropertyResolver<T?> resolver = (FormatBase format, out T? value, object[] args) =>
        {
            // The cast needs every format that tui passes in to be a CharacterFormat2, else it
            // throws InvalidCastException. Example: with LeftIndent set nowhere, tui returns null
            // and GetLeftIndent returns 0.
            value = field(((CharacterFormat2)format).values);
            return value.HasValue;
        };
        return tui(resolver, Array.Empty<object>()).GetValueOrDefault(fallback);
    }

    private void Change(Action<BorderInfo> change)
    {
        // With no pool behind values, the edit is made on the object itself.
        if (values.aevf() == null)
        {
            change(values);
        }
        else
        {
            // Pooled values are not edited in place: a copy is edited, the pool's nat result
            // replaces it and gets alzk, and the old object is released with aevg.
            StateNode previous = values;
            values = values.zkj();
            change(values);
            values = (BorderInfo)previous.aevf().nat(values);
            values.alzk();
            previous.aevg();
        }
    }

    /// <summary>
    /// The borders in effect (set here, else by the style): left, top, right, bottom, and the one
    /// between paragraphs of the same borders.
    /// </summary>
    internal Alignment4[] GetBorders(bool resolve)
    {
        // result[i] matches sides[i], so callers read left, top, right, bottom and
        // between-paragraph borders at indexes 0 to 4.
        SautinSoft.Document.SingleBorderType[] sides =
        {
            SautinSoft.Document.SingleBorderType.Left, SautinSoft.Document.SingleBorderType.Top,
            SautinSoft.Document.SingleBorderType.Right, SautinSoft.Document.SingleBorderType.Bottom,
            SautinSoft.Document.SingleBorderType.InsideHorizontal
        };
        Alignment4[] result = new Alignment4[sides.Length];
        for (int i = 0; i < sides.Length; i++)
        {
            SautinSoft.Document.SingleBorderType side = sides[i];
            if (!resolve)
            {
                // Without resolve only this format's own borders count; a side not set here
                // becomes Alignment4.Empty.
                result[i] = borders.GetBorder(side).GetValueOrDefault(Alignment4.Empty);
                continue;
            }
            // side is declared inside the loop, so each lambda captures its own side rather than
            // the last one.
            PropertyResolver<Alignment4?> resolver = (FormatBase format, out Alignment4? value, object[] args) =>
            {
                value = ((CharacterFormat2)format).borders.GetBorder(side);
                return value.HasValue;
            };
            result[i] = tui(resolver, new object[] { side }).GetValueOrDefault(Alignment4.Empty);
        }
        return result;
    }

    /// <summary>
    /// When nothing sets a value, the getters below return Left, 0 for indents and spacing, 1 with
    /// rule Auto for line spacing, true only for widow control, and Color2.Empty for shading.
    /// </summary>
    public Alignment3 GetAlignment() { return Get(v => v.Alignment, Alignment3.Left); }
    public void SetAlignment(Alignment3 value) { Change(v => v.Alignment = value); }

    public double GetLeftIndent() { return Get(v => v.LeftIndent, 0d); }
    public void SetLeftIndent(double value) { Change(v => v.LeftIndent = value); }

    public double GetRightIndent() { return Get(v => v.RightIndent, 0d); }
    public void SetRightIndent(double value) { Change(v => v.RightIndent = value); }

    public double GetFirstLineIndent() { return Get(v => v.FirstLineIndent, 0d); }
    public void SetFirstLineIndent(double value) { Change(v => v.FirstLineIndent = value); }

    public double GetSpaceBefore() { return Get(v => v.SpaceBefore, 0d); }
    public void SetSpaceBefore(double value) { Change(v => v.SpaceBefore = value); }

    public double GetSpaceAfter() { return Get(v => v.SpaceAfter, 0d); }
    public void SetSpaceAfter(double value) { Change(v => v.SpaceAfter = value); }

    public bool GetAutoSpaceBefore() { return Get(v => v.AutoSpacingBefore, false); }
    public void SetAutoSpaceBefore(bool value) { Change(v => v.AutoSpacingBefore = value); }

    public bool GetAutoSpaceAfter() { return Get(v => v.AutoSpacingAfter, false); }
    public void SetAutoSpaceAfter(bool value) { Change(v => v.AutoSpacingAfter = value); }

    public double GetLineSpacing() { return Get(v => v.LineSpacing, 1d); }
    public void SetLineSpacing(double value) { Change(v => v.LineSpacing = value); }

    public Alignment GetLineSpacingRule() { return Get(v => v.LineSpacingRule, Alignment.Auto); }
    public void SetLineSpacingRule(Alignment value) { Change(v => v.LineSpacingRule = value); }

    public bool GetContextualSpacing() { return Get(v => v.ContextualSpacing, false); }
    public void SetContextualSpacing(bool value) { Change(v => v.ContextualSpacing = value); }

    public bool GetKeepLinesTogether() { return Get(v => v.KeepLinesTogether, false); }
    public void SetKeepLinesTogether(bool value) { Change(v => v.KeepLinesTogether = value); }

    public bool GetKeepWithNext() { return Get(v => v.KeepWithNext, false); }
    public void SetKeepWithNext(bool value) { Change(v => v.KeepWithNext = value); }

    public bool GetPageBreakBefore() { return Get(v => v.PageBreakBefore, false); }
    public void SetPageBreakBefore(bool value) { Change(v => v.PageBreakBefore = value); }

    public bool GetWidowControl() { return Get(v => v.WidowControl, true); }
    public void SetWidowControl(bool value) { Change(v => v.WidowControl = value); }

    public Color2 GetShading() { return Get(v => v.Shading, Color2.Empty); }
    public void SetShading(Color2 value) { Change(v => v.Shading = value); }

    /// <summary>
    /// The outline (heading) level; null for body text.
    /// </summary>
    public MarkerShape? GetOutlineLevel()
    {
        // Unlike the other getters, this has no default: an outline level set nowhere stays null.
        PropertyResolver<MarkerShape?> resolver = (FormatBase format, out MarkerShape? value, object[] args) =>
        {
            value = ((CharacterFormat2)format).values.OutlineLevel;
            return value.HasValue;
        };
        return tui(resolver, Array.Empty<object>());
    }

    public void SetOutlineLevel(MarkerShape value) { Change(v => v.OutlineLevel = value); }

    /// <summary>
    /// Every value in effect, as one set of values. With useCache the result is kept per thread
    /// and later calls on that thread return it, as ViewSettings.Resolve does.
    /// </summary>
    public BorderInfo Clone(bool useCache)
    {
        // A cached result is only found on the thread that stored it; other threads build their
        // own.
        if (useCache && resolvedCache.IsValueCreated)
            return resolvedCache.Value;
        BorderInfo resolved = new BorderInfo();
        // The object is cached before it is filled, and later Clone(true) calls on this thread
        // return this same object, so a change made to it is seen by them.
        if (useCache)
            resolvedCache.Value = resolved;
        resolved.Alignment = GetAlignment();
        resolved.LeftIndent = GetLeftIndent();
        resolved.RightIndent = GetRightIndent();
        resolved.FirstLineIndent = GetFirstLineIndent();
        resolved.SpaceBefore = GetSpaceBefore();
        resolved.SpaceAfter = GetSpaceAfter();
        resolved.AutoSpacingBefore = GetAutoSpaceBefore();
        resolved.AutoSpacingAfter = GetAutoSpaceAfter();
        resolved.LineSpacing = GetLineSpacing();
        resolved.LineSpacingRule = GetLineSpacingRule();
        resolved.ContextualSpacing = GetContextualSpacing();
        resolved.KeepLinesTogether = GetKeepLinesTogether();
        resolved.KeepWithNext = GetKeepWithNext();
        resolved.PageBreakBefore = GetPageBreakBefore();
        resolved.WidowControl = GetWidowControl();
        resolved.Shading = GetShading();
        resolved.OutlineLevel = GetOutlineLevel();
        return resolved;
    }

    /// <summary>
    /// A copy with the same style and values, in no document.
    /// </summary>
    public CharacterFormat2 ajmt()
    {
        CharacterFormat2 copy = new CharacterFormat2();
        // The same style object is passed to SetStyle; values and borders are copied.
        copy.SetStyle(GetStyle());
        copy.values = values.zkj();
        copy.SetBorders(borders.ajri());
        return copy;
    }

    internal override FormatBase __n369c87a471c32213af35e42d(CloneContext context)
    {
        CharacterFormat2 copy = new CharacterFormat2();
        // Unlike ajmt, the style is mapped through context.jym, and a null style is not passed on.
        if (GetStyle() != null)
            copy.SetStyle((ListLevelDefinition)context.jym(GetStyle()));
        copy.values = values.zkj();
        copy.SetBorders(borders.ajri());
        return copy;
    }

    public override void __n369c87a471c32213af35e42d()
    {
        // The base state is reset first, then the borders through ajrh; the values are released
        // and replaced by an empty set, which the last call pools if there is an owner.
        base.__n369c87a471c32213af35e42d();
        borders.ajrh();
        values.aevg();
        values = new BorderInfo();
        __nc589e28db2bff07aaaeabc74();
    }

    internal override void __nc589e28db2bff07aaaeabc74()
    {
        if (ajro() != null)
        {
            StateNode previous = values;
            // With an owner, values go to their own pool or else to the one reached through
            // ajro().alqv().jxi(); the old object is released only if it had a pool.
            StatePool pool = values.aevf() ?? ajro().alqv().jxi();
            values = (BorderInfo)pool.nat(values);
            values.alzk();
            if (previous.aevf() != null)
                previous.aevg();
        }
        else
        {
            // With no owner, the pooled object is released and a private copy made by zkj takes
            // its place.
            values.aevg();
            values = values.zkj();
        }
    }

    public override bool Equals(object obj)
    {
        CharacterFormat2 other = obj as CharacterFormat2;
        // Two formats are equal when their set values are equal and they use the very same style
        // object; borders and tab stops take no part.
        return other != null && (ReferenceEquals(this, other) || other.values.Equals(values) && ReferenceEquals(other.GetStyle(), GetStyle()));
    }

    public override int GetHashCode()
    {
        // The hash uses only values, so formats that Equals calls equal get equal hashes.
        return values.GetHashCode();
    }

    ~CharacterFormat2()
    {
        // Releases values with aevg when the format is collected.
        if (values != null)
            values.aevg();
    }
}
