/// <summary>
/// A paragraph style: a character format (altf) and a paragraph format (altg), optionally based
/// on another paragraph style.
/// </summary>
internal sealed class ListLevelDefinition : IChart
{
    private ViewSettings characterFormat;
    private CharacterFormat2 paragraphFormat;

    public ListLevelDefinition(string name)
    {
        adxh(new ViewSettings());
        adxh(new CharacterFormat2());
        SetName(name);
    }

    public ViewSettings altf()
    {
        return characterFormat;
    }

    public CharacterFormat2 altg()
    {
        return paragraphFormat;
    }

    /// <summary>
    /// Replaces the character format; the style becomes the owner of the new one.
    /// </summary>
    public void adxh(ViewSettings value)
    {
        if (value == null)
            throw new System.ArgumentNullException();
        if (ReferenceEquals(value, characterFormat))
            return;
        if (characterFormat != null)
            characterFormat.tui((IQueryExecutor)null);
        value.tui(this);
        characterFormat = value;
    }

    /// <summary>
    /// Replaces the paragraph format; the style becomes the owner of the new one.
    /// </summary>
    public void adxh(CharacterFormat2 value)
    {
        if (value == null)
            throw new System.ArgumentNullException();
        if (ReferenceEquals(value, paragraphFormat))
            return;
        if (paragraphFormat != null)
            paragraphFormat.tui((IQueryExecutor)null);
        value.tui(this);
        paragraphFormat = value;
    }

    /// <summary>
    /// Bases this style on another paragraph style.
    /// </summary>
    public void adxh(ListLevelDefinition baseStyle)
    {
        SetBaseElement(baseStyle);
    }

    /// <summary>The outline level of the style's paragraphs: 1 to 9 for headings, 0 for body text.</summary>
    public int GetOutlineLevel()
    {
        MarkerShape? level = altg().GetOutlineLevel();
        return level.HasValue ? (int)level.Value + 1 : 0;
    }

    public override TemplateKind GetItemType()
    {
        return TemplateKind.Paragraph;
    }

    public override bool Equals(object obj)
    {
        ListLevelDefinition other = obj as ListLevelDefinition;
        if (other == null)
            return false;
        if (ReferenceEquals(this, other))
            return true;
        if (!characterFormat.Equals(other.characterFormat) || !paragraphFormat.Equals(other.paragraphFormat))
            return false;
        if (ReferenceEquals(GetBaseElement(), other.GetBaseElement()))
            return true;
        return GetBaseElement() != null && GetBaseElement().Equals(other.GetBaseElement());
    }

    public override int GetHashCode()
    {
        return GetName() != null ? GetName().GetHashCode() : 0;
    }

    internal override IChart Clone()
    {
        ListLevelDefinition clone = new ListLevelDefinition(GetName());
        clone.adxh(characterFormat.alcc());
        clone.adxh(paragraphFormat.ajmt());
        return clone;
    }

    internal override IChart DeepCopy(CloneContext context)
    {
        IChart baseCopy = GetBaseElement() != null ? context.jym(GetBaseElement()) : null;
        ListLevelDefinition copy = new ListLevelDefinition(GetName());
        context.jyn().alqm().adlo(copy, true);
        copy.adxh((ViewSettings)characterFormat.__n369c87a471c32213af35e42d(context));
        copy.adxh((CharacterFormat2)paragraphFormat.__n369c87a471c32213af35e42d(context));
        copy.SetBaseElement(baseCopy);
        context.ahza()[this] = copy;
        return copy;
    }

    internal override void Release()
    {
        base.Release();
        characterFormat.__nc589e28db2bff07aaaeabc74();
        paragraphFormat.__nc589e28db2bff07aaaeabc74();
    }

    /// <summary>
    /// A character format request is answered by the character format and a paragraph format
    /// request by the paragraph format; the base styles follow.
    /// </summary>
    internal override bool TryResolveStyle<T1>(FormatBase request, PropertyResolver<T1> resolver, out T1 value, params object[] parameters)
    {
        value = default(T1);
        FormatBase source = request is ViewSettings ? (FormatBase)characterFormat : request is CharacterFormat2 ? paragraphFormat : null;
        if (source != null && resolver(source, out value, parameters))
            return true;
        return GetBaseElement() != null && GetBaseElement().TryResolveStyle(request, resolver, out value, parameters);
    }
}
