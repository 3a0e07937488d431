/// <summary>
/// A character style: one character format (akoj), optionally based on another character style.
/// </summary>
internal sealed class OwnerBinding : IChart
{
    private ViewSettings format;

    public OwnerBinding(string name)
    {
        // Goes through xnc rather than setting the field, so the new format gets this style as its
        // owner through tui.
        xnc(new ViewSettings());
        SetName(name);
    }

    public ViewSettings akoj()
    {
        return format;
    }

    /// <summary>
    /// Replaces the character format; the style becomes the owner of the new one.
    /// </summary>
    public void xnc(ViewSettings value)
    {
        if (value == null)
            throw new System.ArgumentNullException();
        // Setting the same format again returns early, so the null tui call below never releases
        // it from this style.
        if (ReferenceEquals(value, format))
            return;
        // The old format's owner is cleared before the new one is claimed. The field is null only
        // during construction.
        if (format != null)
            format.tui((IQueryExecutor)null);
        value.tui(this);
        format = value;
    }

    /// <summary>
    /// Bases this style on another character style.
    /// </summary>
    public void xnc(OwnerBinding baseStyle)
    {
        SetBaseElement(baseStyle);
    }

    public override TemplateKind GetItemType()
    {
        return TemplateKind.Character;
    }

    public override bool Equals(object obj)
    {
        OwnerBinding other = obj as OwnerBinding;
        if (other == null)
            return false;
        if (ReferenceEquals(this, other))
            return true;
        // Formats compare by value. Base styles match when both are the same object or both are
        // null, and otherwise through Equals on this style's base.
        if (!format.Equals(other.format))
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
        // The clone keeps the name and takes an alcc copy of the format, but no base style.
        OwnerBinding clone = new OwnerBinding(GetName());
        clone.xnc(format.alcc());
        return clone;
    }

    internal override IChart DeepCopy(CloneContext context)
    {
        // The base is mapped through the context before the copy is built. Once built, the copy is
        // entered in context.ahza, keyed by this style.
        IChart baseCopy = GetBaseElement() != null ? context.jym(GetBaseElement()) : null;
        OwnerBinding copy = new OwnerBinding(GetName());
        context.jyn().alqm().adlo(copy, true);
        copy.xnc((ViewSettings)format.__n369c87a471c32213af35e42d(context));
        copy.SetBaseElement(baseCopy);
        context.ahza()[this] = copy;
        return copy;
    }

    internal override void Release()
    {
        base.Release();
        format.__nc589e28db2bff07aaaeabc74();
    }

    internal override bool TryResolveStyle<T1>(FormatBase request, PropertyResolver<T1> resolver, out T1 value, params object[] parameters)
    {
        // value is reset to its default first, so it holds that default when neither the format
        // nor any base style resolves it.
        value = default(T1);
        // Only a ViewSettings request is tried against this style's own format; any request that
        // fails here passes up the chain of base styles.
        if (request is ViewSettings && resolver(format, out value, parameters))
            return true;
        return GetBaseElement() != null && GetBaseElement().TryResolveStyle(request, resolver, out value, parameters);
    }
}
