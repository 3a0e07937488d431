/*
 * Keeps a set of character formatting values in one CharacterFormatting object and exposes them
 * through typed getters and setters. Each getter hands a static resolver to the inherited tui.
 * Each resolver reports whether this instance's own formatting holds a value for that property,
 * and the Is* getters read a null outcome as false. Every setter first replaces the per-thread
 * cache used by Resolve, then either writes into the current formatting object or, when aevf() is
 * non-null, writes into the object from imv() and stores what aevf().nat returns. Resolve gathers
 * all property values into one flat object, and owner changes, resets and clones reuse the cache
 * reset and rebinding in __nc589e28db2bff07aaaeabc74.
 */
using System;
using System.Globalization;
using System.Threading;

internal sealed partial class ViewSettings : FormatBase
{
    public ViewSettings()
    {
        // An empty formatting object exists from construction, so setters can write to it before
        // any owner is set.
        this.formatting = new CharacterFormatting();
    }

    internal CharacterFormatting GetFormatting()
    {
        // The stored object itself is returned, so changes made through it do not replace
        // resolvedCache.
        CharacterFormatting current = this.formatting;
        return current;
    }

    internal void SetFormatting(CharacterFormatting value)
    {
        this.formatting = value;
        // Runs after the store, so the rebinding and cache reset act on the new object.
        this.__nc589e28db2bff07aaaeabc74();
    }

    /// <summary>
    /// Builds a flat formatting object holding the final value of every property after inheritance.
    /// With useCache true the result is kept per thread, and later calls on that thread return the
    /// same instance until a setter changes the format and drops the cache.
    /// </summary>
    internal CharacterFormatting Resolve(bool useCache, bool bindFonts)
    {
        CharacterFormatting resolved;
        if (useCache)
        {
            // While a thread has a cached result it is returned as is; bindFonts on later calls has
            // no effect on it.
            if (this.resolvedCache.IsValueCreated)
            {
                CharacterFormatting cached = this.resolvedCache.Value;
                return cached;
            }
            resolved = new CharacterFormatting();
            // The new object is cached for this thread before its fields are filled; the writes
            // below go to that same instance.
            this.resolvedCache.Value = resolved;
        }
        else
        {
            resolved = new CharacterFormatting();
        }
        // Each value comes from a getter that goes through tui, not straight from formatting, so
        // these are the resolved values.
        resolved.ilp = new bool?(this.IsBold());
        resolved.ilq = new Color2?(this.albv());
        resolved.ilr = new bool?(this.IsItalic());
        resolved.ils = new Alignment4?(this.albw());
        resolved.ilt = new bool?(this.IsUnderline());
        resolved.ilu = new Color2?(this.alcd());
        resolved.ilv = this.albx();
        resolved.ilx = this.alce();
        resolved.ily = this.alcg();
        resolved.ilw = this.aakv();
        resolved.ilz = new ThemeKind?(this.alby());
        resolved.ima = new bool?(this.IsHidden());
        resolved.imb = new Color2?(this.alch());
        resolved.imc = new bool?(this.IsOutline());
        resolved.imd = new double?(this.albz());
        CultureInfo language = this.Language;
        // A null Language is stored as an empty string rather than null.
        resolved.ime = ((language != null) ? language.Name : null) ?? string.Empty;
        resolved.img = new bool?(this.IsRightToLeft());
        resolved.imf = new double?(this.alcf());
        resolved.imh = new bool?(this.IsSmallCaps());
        resolved.imi = new int?(this.alca());
        resolved.imj = new double?(this.alci());
        resolved.imk = new bool?(this.IsAllCaps());
        resolved.iml = new double?(this.alck());
        resolved.imm = new bool?(this.IsDoubleStrikeout());
        resolved.imn = new bool?(this.IsSuperscript());
        resolved.imo = new bool?(this.IsSubscript());
        resolved.imp = new Color2?(this.alcl());
        resolved.imq = new FontHint?(this.alcb());
        if (bindFonts)
        {
            // searcher stays null when ajro() returns null, and osi is still called with it.
            CombinationSearcher searcher = (base.ajro() != null) ? base.ajro().alqw() : null;
            // Each font slot is bound on its own: ilv to imr, ilx to imt, ily to imu and ilw to
            // ims.
            resolved.imr = BindingHelper.osi(resolved.ilv, resolved, false, true, searcher);
            resolved.imt = BindingHelper.osi(resolved.ilx, resolved, false, true, searcher);
            resolved.imu = BindingHelper.osi(resolved.ily, resolved, false, true, searcher);
            resolved.ims = BindingHelper.osi(resolved.ilw, resolved, false, true, searcher);
        }
        return resolved;
    }

    public OwnerBinding GetOwner()
    {
        // The result is null when base.tuh is not an OwnerBinding.
        OwnerBinding owner = base.tuh as OwnerBinding;
        return owner;
    }

    public void SetOwner(OwnerBinding owner)
    {
        // The cache is dropped before the owner is handed on, so a result resolved under the old
        // owner is not returned later.
        this.resolvedCache = new ThreadLocal<CharacterFormatting>();
        this.__n369c87a471c32213af35e42d(owner);
    }

    private static bool ResolveBold(FormatBase format, out bool? value, object[] args)
    {
        // Uses an as-cast, so a format that is not a ViewSettings ends in a
        // NullReferenceException. A false return means this instance holds no bold value of its
        // own.
        value = ((format as ViewSettings).formatting.ilp);
        bool flag = value != null;
        return flag;
    }

    public bool IsBold()
    {
        bool? nullable = this.tui(new PropertyResolver<bool?>(ViewSettings.ResolveBold), Array.Empty<object>());
        bool? flag = nullable;
        // A null outcome counts as false: null gives false, false gives false, true gives true.
        return (flag.GetValueOrDefault() == true & flag != null);
    }

    public void SetBold(bool value)
    {
        // Replacing the ThreadLocal drops the cached Resolve result for every thread at once,
        // since no thread can reach the old instance through this field.
        this.resolvedCache = new ThreadLocal<CharacterFormatting>();
        // With no aevf() the value goes straight into the current object. Otherwise it goes into
        // the object from imv(), and the result of nat becomes formatting.
        bool flag = this.formatting.aevf() == null;
        if (flag)
        {
            this.formatting.ilp = new bool?(value);
        }
        else
        {
            // previous is kept because its aevf() is needed after formatting has been reassigned.
            // aevg() runs on it only after the replacement is stored and alzk() has run.
            StateNode previous = this.formatting;
            this.formatting = this.formatting.imv();
            this.formatting.ilp = new bool?(value);
            this.formatting = (CharacterFormatting)previous.aevf().nat(this.formatting);
            this.formatting.alzk();
            previous.aevg();
        }
    }

    private static bool ResolveForeColor(FormatBase format, out Color2? value, object[] args)
    {
        value = ((format as ViewSettings).formatting.ilq);
        bool flag = value != null;
        return flag;
    }

    public void SetForeColor(Color2 value)
    {
        // Follows the same cache reset and two-branch write as SetBold, using the ilq slot.
        this.resolvedCache = new ThreadLocal<CharacterFormatting>();
        bool flag = this.formatting.aevf() == null;
        if (flag)
        {
            this.formatting.ilq = new Color2?(value);
        }
        else
        {
            StateNode previous = this.formatting;
            this.formatting = this.formatting.imv();
            this.formatting.ilq = new Color2?(value);
            this.formatting = (CharacterFormatting)previous.aevf().nat(this.formatting);
            this.formatting.alzk();
            previous.aevg();
        }
    }

    private static bool ResolveItalic(FormatBase format, out bool? value, object[] args)
    {
        value = ((format as ViewSettings).formatting.ilr);
        bool flag = value != null;
        return flag;
    }

    public bool IsItalic()
    {
        bool? nullable = this.tui(new PropertyResolver<bool?>(ViewSettings.ResolveItalic), Array.Empty<object>());
        bool? flag = nullable;
        return (flag.GetValueOrDefault() == true & flag != null);
    }

    public void SetItalic(bool value)
    {
        // Follows the same pattern on the ilr slot.
        this.resolvedCache = new ThreadLocal<CharacterFormatting>();
        bool flag = this.formatting.aevf() == null;
        if (flag)
        {
            this.formatting.ilr = new bool?(value);
        }
        else
        {
            StateNode previous = this.formatting;
            this.formatting = this.formatting.imv();
            this.formatting.ilr = new bool?(value);
            this.formatting = (CharacterFormatting)previous.aevf().nat(this.formatting);
            this.formatting.alzk();
            previous.aevg();
        }
    }

    private static bool ResolveAlignment(FormatBase format, out Alignment4? value, object[] args)
    {
        value = ((format as ViewSettings).formatting.ils);
        bool flag = value != null;
        return flag;
    }

    public void SetAlignment(Alignment4 value)
    {
        // Stores the alignment in ils, which Resolve reads through albw().
        this.resolvedCache = new ThreadLocal<CharacterFormatting>();
        bool flag = this.formatting.aevf() == null;
        if (flag)
        {
            this.formatting.ils = new Alignment4?(value);
        }
        else
        {
            StateNode previous = this.formatting;
            this.formatting = this.formatting.imv();
            this.formatting.ils = new Alignment4?(value);
            this.formatting = (CharacterFormatting)previous.aevf().nat(this.formatting);
            this.formatting.alzk();
            previous.aevg();
        }
    }

    private static bool ResolveUnderline(FormatBase format, out bool? value, object[] args)
    {
        value = ((format as ViewSettings).formatting.ilt);
        bool flag = value != null;
        return flag;
    }

    public bool IsUnderline()
    {
        bool? nullable = this.tui(new PropertyResolver<bool?>(ViewSettings.ResolveUnderline), Array.Empty<object>());
        bool? flag = nullable;
        return (flag.GetValueOrDefault() == true & flag != null);
    }

    public void SetUnderline(bool value)
    {
        this.resolvedCache = new ThreadLocal<CharacterFormatting>();
        bool flag = this.formatting.aevf() == null;
        if (flag)
        {
            this.formatting.ilt = new bool?(value);
        }
        else
        {
            StateNode previous = this.formatting;
            this.formatting = this.formatting.imv();
            this.formatting.ilt = new bool?(value);
            this.formatting = (CharacterFormatting)previous.aevf().nat(this.formatting);
            this.formatting.alzk();
            previous.aevg();
        }
    }

    private static bool ResolveHighlightColor(FormatBase format, out Color2? value, object[] args)
    {
        value = ((format as ViewSettings).formatting.ilu);
        bool flag = value != null;
        return flag;
    }

    public void SetHighlightColor(Color2 value)
    {
        // Stores the highlight color in ilu, which Resolve reads through alcd().
        this.resolvedCache = new ThreadLocal<CharacterFormatting>();
        bool flag = this.formatting.aevf() == null;
        if (flag)
        {
            this.formatting.ilu = new Color2?(value);
        }
        else
        {
            StateNode previous = this.formatting;
            this.formatting = this.formatting.imv();
            this.formatting.ilu = new Color2?(value);
            this.formatting = (CharacterFormatting)previous.aevf().nat(this.formatting);
            this.formatting.alzk();
            previous.aevg();
        }
    }

    private static bool ResolveAsciiFont(FormatBase format, out string value, object[] args)
    {
        value = ((format as ViewSettings).formatting.ilv);
        // String resolvers treat null, empty and whitespace-only text as having no value; for
        // example "  " returns false.
        bool flag = !string.IsNullOrWhiteSpace(value);
        return flag;
    }

    public void SetAsciiFont(string value)
    {
        // Null or whitespace-only names are stored as "", for example "   " becomes "", so
        // ResolveAsciiFont reports no value for them.
        value = (string.IsNullOrWhiteSpace(value) ? string.Empty : value);
        this.resolvedCache = new ThreadLocal<CharacterFormatting>();
        bool flag = this.formatting.aevf() == null;
        if (flag)
        {
            this.formatting.ilv = value;
        }
        else
        {
            StateNode previous = this.formatting;
            this.formatting = this.formatting.imv();
            this.formatting.ilv = value;
            this.formatting = (CharacterFormatting)previous.aevf().nat(this.formatting);
            this.formatting.alzk();
            previous.aevg();
        }
    }

    private static bool ResolveEastAsiaFont(FormatBase format, out string value, object[] args)
    {
        value = ((format as ViewSettings).formatting.ilx);
        bool flag = !string.IsNullOrWhiteSpace(value);
        return flag;
    }

    public void SetEastAsiaFont(string value)
    {
        // Applies the same normalisation as SetAsciiFont, for the ilx slot.
        value = (string.IsNullOrWhiteSpace(value) ? string.Empty : value);
        this.resolvedCache = new ThreadLocal<CharacterFormatting>();
        bool flag = this.formatting.aevf() == null;
        if (flag)
        {
            this.formatting.ilx = value;
        }
        else
        {
            StateNode previous = this.formatting;
            this.formatting = this.formatting.imv();
            this.formatting.ilx = value;
            this.formatting = (CharacterFormatting)previous.aevf().nat(this.formatting);
            this.formatting.alzk();
            previous.aevg();
        }
    }

    private static bool ResolveComplexFont(FormatBase format, out string value, object[] args)
    {
        value = ((format as ViewSettings).formatting.ily);
        bool flag = !string.IsNullOrWhiteSpace(value);
        return flag;
    }

    public void SetComplexFont(string value)
    {
        // Applies the same normalisation, for the ily slot.
        value = (string.IsNullOrWhiteSpace(value) ? string.Empty : value);
        this.resolvedCache = new ThreadLocal<CharacterFormatting>();
        bool flag = this.formatting.aevf() == null;
        if (flag)
        {
            this.formatting.ily = value;
        }
        else
        {
            StateNode previous = this.formatting;
            this.formatting = this.formatting.imv();
            this.formatting.ily = value;
            this.formatting = (CharacterFormatting)previous.aevf().nat(this.formatting);
            this.formatting.alzk();
            previous.aevg();
        }
    }

    private static bool ResolveHighAnsiFont(FormatBase format, out string value, object[] args)
    {
        value = ((format as ViewSettings).formatting.ilw);
        bool flag = !string.IsNullOrWhiteSpace(value);
        return flag;
    }

    public void SetHighAnsiFont(string value)
    {
        // Applies the same normalisation, for the ilw slot.
        value = (string.IsNullOrWhiteSpace(value) ? string.Empty : value);
        this.resolvedCache = new ThreadLocal<CharacterFormatting>();
        bool flag = this.formatting.aevf() == null;
        if (flag)
        {
            this.formatting.ilw = value;
        }
        else
        {
            StateNode previous = this.formatting;
            this.formatting = this.formatting.imv();
            this.formatting.ilw = value;
            this.formatting = (CharacterFormatting)previous.aevf().nat(this.formatting);
            this.formatting.alzk();
            previous.aevg();
        }
    }

    public string GetFontName()
    {
        // Returns albx(), the same value Resolve stores in the ilv slot.
        string fontName = this.albx();
        return fontName;
    }

    public void SetFontName(string value)
    {
        // One normalised name is written into all four slots (ilv, ilx, ily, ilw) in either
        // branch; for example "Arial" sets every slot to "Arial".
        value = (string.IsNullOrWhiteSpace(value) ? string.Empty : value);
        this.resolvedCache = new ThreadLocal<CharacterFormatting>();
        bool flag = this.formatting.aevf() == null;
        if (flag)
        {
            this.formatting.ilv = value;
            this.formatting.ilx = value;
            this.formatting.ily = value;
            this.formatting.ilw = value;
        }
        else
        {
            StateNode previous = this.formatting;
            this.formatting = this.formatting.imv();
            this.formatting.ilv = value;
            this.formatting.ilx = value;
            this.formatting.ily = value;
            this.formatting.ilw = value;
            this.formatting = (CharacterFormatting)previous.aevf().nat(this.formatting);
            this.formatting.alzk();
            previous.aevg();
        }
    }

    private static bool ResolveTheme(FormatBase format, out ThemeKind? value, object[] args)
    {
        value = ((format as ViewSettings).formatting.ilz);
        bool flag = value != null;
        return flag;
    }

    internal void SetTheme(ThemeKind value)
    {
        // Stores the theme kind in ilz, which Resolve reads through alby().
        this.resolvedCache = new ThreadLocal<CharacterFormatting>();
        bool flag = this.formatting.aevf() == null;
        if (flag)
        {
            this.formatting.ilz = new ThemeKind?(value);
        }
        else
        {
            StateNode previous = this.formatting;
            this.formatting = this.formatting.imv();
            this.formatting.ilz = new ThemeKind?(value);
            this.formatting = (CharacterFormatting)previous.aevf().nat(this.formatting);
            this.formatting.alzk();
            previous.aevg();
        }
    }

    private static bool ResolveHidden(FormatBase format, out bool? value, object[] args)
    {
        value = ((format as ViewSettings).formatting.ima);
        bool flag = value != null;
        return flag;
    }

    public bool IsHidden()
    {
        bool? nullable = this.tui(new PropertyResolver<bool?>(ViewSettings.ResolveHidden), Array.Empty<object>());
        bool? flag = nullable;
        return (flag.GetValueOrDefault() == true & flag != null);
    }

    public void SetHidden(bool value)
    {
        // Follows the same pattern on the ima slot.
        this.resolvedCache = new ThreadLocal<CharacterFormatting>();
        bool flag = this.formatting.aevf() == null;
        if (flag)
        {
            this.formatting.ima = new bool?(value);
        }
        else
        {
            StateNode previous = this.formatting;
            this.formatting = this.formatting.imv();
            this.formatting.ima = new bool?(value);
            this.formatting = (CharacterFormatting)previous.aevf().nat(this.formatting);
            this.formatting.alzk();
            previous.aevg();
        }
    }

    private static bool ResolveShadingColor(FormatBase format, out Color2? value, object[] args)
    {
        value = ((format as ViewSettings).formatting.imb);
        bool flag = value != null;
        return flag;
    }

    public void SetShadingColor(Color2 value)
    {
        // Stores the shading color in imb, which Resolve reads through alch().
        this.resolvedCache = new ThreadLocal<CharacterFormatting>();
        bool flag = this.formatting.aevf() == null;
        if (flag)
        {
            this.formatting.imb = new Color2?(value);
        }
        else
        {
            StateNode previous = this.formatting;
            this.formatting = this.formatting.imv();
            this.formatting.imb = new Color2?(value);
            this.formatting = (CharacterFormatting)previous.aevf().nat(this.formatting);
            this.formatting.alzk();
            previous.aevg();
        }
    }

    private static bool ResolveOutline(FormatBase format, out bool? value, object[] args)
    {
        value = ((format as ViewSettings).formatting.imc);
        bool flag = value != null;
        return flag;
    }

    public bool IsOutline()
    {
        bool? nullable = this.tui(new PropertyResolver<bool?>(ViewSettings.ResolveOutline), Array.Empty<object>());
        bool? flag = nullable;
        return (flag.GetValueOrDefault() == true & flag != null);
    }

    public void SetOutline(bool value)
    {
        // Follows the same pattern on the imc slot.
        this.resolvedCache = new ThreadLocal<CharacterFormatting>();
        bool flag = this.formatting.aevf() == null;
        if (flag)
        {
            this.formatting.imc = new bool?(value);
        }
        else
        {
            StateNode previous = this.formatting;
            this.formatting = this.formatting.imv();
            this.formatting.imc = new bool?(value);
            this.formatting = (CharacterFormatting)previous.aevf().nat(this.formatting);
            this.formatting.alzk();
            previous.aevg();
        }
    }

    private static bool ResolveFontSize(FormatBase format, out double? value, object[] args)
    {
        value = ((format as ViewSettings).formatting.imd);
        bool flag = value != null;
        return flag;
    }

    public void SetFontSize(double value)
    {
        this.resolvedCache = new ThreadLocal<CharacterFormatting>();
        bool flag = this.formatting.aevf() == null;
        if (flag)
        {
            this.formatting.imd = new double?(value);
        }
        else
        {
            StateNode previous = this.formatting;
            this.formatting = this.formatting.imv();
            // The size is clamped into 0 to 1638 here: 2000 becomes 1638, -5 becomes 0, and 12
            // stays 12.
            this.formatting.imd = new double?(Math.Max(0.0, Math.Min(1638.0, value)));
            this.formatting = (CharacterFormatting)previous.aevf().nat(this.formatting);
            this.formatting.alzk();
            previous.aevg();
        }
    }

    private static bool ResolveLanguage(FormatBase format, out string value, object[] args)
    {
        value = ((format as ViewSettings).formatting.ime);
        bool flag = !string.IsNullOrWhiteSpace(value);
        return flag;
    }

    public CultureInfo Language
    {
        get
        {
            string name = this.tui(new PropertyResolver<string>(ViewSettings.ResolveLanguage), Array.Empty<object>());
            // An empty or whitespace name gives null. Any other name goes to new CultureInfo,
            // which throws CultureNotFoundException for a name .NET does not recognise.
            return string.IsNullOrWhiteSpace(name) ? null : new CultureInfo(name);
        }
        set
        {
            this.resolvedCache = new ThreadLocal<CharacterFormatting>();
            bool flag = this.formatting.aevf() == null;
            if (flag)
            {
                // A null culture is stored as "", which ResolveLanguage treats as no value.
                this.formatting.ime = ((value != null) ? value.Name : null) ?? string.Empty;
            }
            else
            {
                StateNode previous = this.formatting;
                this.formatting = this.formatting.imv();
                this.formatting.ime = ((value != null) ? value.Name : null) ?? string.Empty;
                this.formatting = (CharacterFormatting)previous.aevf().nat(this.formatting);
                this.formatting.alzk();
                previous.aevg();
            }
        }
    }

    private static bool ResolveRightToLeft(FormatBase format, out bool? value, object[] args)
    {
        value = ((format as ViewSettings).formatting.img);
        bool flag = value != null;
        return flag;
    }

    public bool IsRightToLeft()
    {
        bool? nullable = this.tui(new PropertyResolver<bool?>(ViewSettings.ResolveRightToLeft), Array.Empty<object>());
        bool? flag = nullable;
        return (flag.GetValueOrDefault() == true & flag != null);
    }

    public void SetRightToLeft(bool value)
    {
        // Follows the same pattern on the img slot.
        this.resolvedCache = new ThreadLocal<CharacterFormatting>();
        bool flag = this.formatting.aevf() == null;
        if (flag)
        {
            this.formatting.img = new bool?(value);
        }
        else
        {
            StateNode previous = this.formatting;
            this.formatting = this.formatting.imv();
            this.formatting.img = new bool?(value);
            this.formatting = (CharacterFormatting)previous.aevf().nat(this.formatting);
            this.formatting.alzk();
            previous.aevg();
        }
    }

    private static bool ResolveSpacing(FormatBase format, out double? value, object[] args)
    {
        value = ((format as ViewSettings).formatting.imf);
        bool flag = value != null;
        return flag;
    }

    public void SetSpacing(double value)
    {
        this.resolvedCache = new ThreadLocal<CharacterFormatting>();
        bool flag = this.formatting.aevf() == null;
        if (flag)
        {
            // Stores the spacing in imf as given; Resolve reads it through alcf().
            this.formatting.imf = new double?(value);
        }
        else
        {
            StateNode previous = this.formatting;
            this.formatting = this.formatting.imv();
            this.formatting.imf = new double?(value);
            this.formatting = (CharacterFormatting)previous.aevf().nat(this.formatting);
            this.formatting.alzk();
            previous.aevg();
        }
    }

    private static bool ResolveSmallCaps(FormatBase format, out bool? value, object[] args)
    {
        value = ((format as ViewSettings).formatting.imh);
        bool flag = value != null;
        return flag;
    }

    public bool IsSmallCaps()
    {
        bool? nullable = this.tui(new PropertyResolver<bool?>(ViewSettings.ResolveSmallCaps), Array.Empty<object>());
        bool? flag = nullable;
        return (flag.GetValueOrDefault() == true & flag != null);
    }

    public void SetSmallCaps(bool value)
    {
        // Follows the same pattern on the imh slot.
        this.resolvedCache = new ThreadLocal<CharacterFormatting>();
        bool flag = this.formatting.aevf() == null;
        if (flag)
        {
            this.formatting.imh = new bool?(value);
        }
        else
        {
            StateNode previous = this.formatting;
            this.formatting = this.formatting.imv();
            this.formatting.imh = new bool?(value);
            this.formatting = (CharacterFormatting)previous.aevf().nat(this.formatting);
            this.formatting.alzk();
            previous.aevg();
        }
    }

    private static bool ResolvePosition(FormatBase format, out int? value, object[] args)
    {
        value = ((format as ViewSettings).formatting.imi);
        bool flag = value != null;
        return flag;
    }

    public void SetPosition(int value)
    {
        this.resolvedCache = new ThreadLocal<CharacterFormatting>();
        bool flag = this.formatting.aevf() == null;
        if (flag)
        {
            // The position is stored as an int as given, so negative values are kept.
            this.formatting.imi = new int?(value);
        }
        else
        {
            StateNode previous = this.formatting;
            this.formatting = this.formatting.imv();
            this.formatting.imi = new int?(value);
            this.formatting = (CharacterFormatting)previous.aevf().nat(this.formatting);
            this.formatting.alzk();
            previous.aevg();
        }
    }

    private static bool ResolveScale(FormatBase format, out double? value, object[] args)
    {
        value = ((format as ViewSettings).formatting.imj);
        bool flag = value != null;
        return flag;
    }

    public void SetScale(double value)
    {
        this.resolvedCache = new ThreadLocal<CharacterFormatting>();
        bool flag = this.formatting.aevf() == null;
        if (flag)
        {
            this.formatting.imj = new double?(value);
        }
        else
        {
            StateNode previous = this.formatting;
            this.formatting = this.formatting.imv();
            // The scale is raised to at least 1 here: 0.5 becomes 1.0, and 150 stays 150.
            this.formatting.imj = new double?(Math.Max(1.0, value));
            this.formatting = (CharacterFormatting)previous.aevf().nat(this.formatting);
            this.formatting.alzk();
            previous.aevg();
        }
    }

    private static bool ResolveAllCaps(FormatBase format, out bool? value, object[] args)
    {
        value = ((format as ViewSettings).formatting.imk);
        bool flag = value != null;
        return flag;
    }

    public bool IsAllCaps()
    {
        bool? nullable = this.tui(new PropertyResolver<bool?>(ViewSettings.ResolveAllCaps), Array.Empty<object>());
        bool? flag = nullable;
        return (flag.GetValueOrDefault() == true & flag != null);
    }

    public void SetAllCaps(bool value)
    {
        // Follows the same pattern on the imk slot.
        this.resolvedCache = new ThreadLocal<CharacterFormatting>();
        bool flag = this.formatting.aevf() == null;
        if (flag)
        {
            this.formatting.imk = new bool?(value);
        }
        else
        {
            StateNode previous = this.formatting;
            this.formatting = this.formatting.imv();
            this.formatting.imk = new bool?(value);
            this.formatting = (CharacterFormatting)previous.aevf().nat(this.formatting);
            this.formatting.alzk();
            previous.aevg();
        }
    }

    private static bool ResolveKerning(FormatBase format, out double? value, object[] args)
    {
        value = ((format as ViewSettings).formatting.iml);
        bool flag = value != null;
        return flag;
    }

    public void SetKerning(double value)
    {
        this.resolvedCache = new ThreadLocal<CharacterFormatting>();
        bool flag = this.formatting.aevf() == null;
        if (flag)
        {
            // Stores the kerning in iml as given; Resolve reads it through alck().
            this.formatting.iml = new double?(value);
        }
        else
        {
            StateNode previous = this.formatting;
            this.formatting = this.formatting.imv();
            this.formatting.iml = new double?(value);
            this.formatting = (CharacterFormatting)previous.aevf().nat(this.formatting);
            this.formatting.alzk();
            previous.aevg();
        }
    }

    private static bool ResolveDoubleStrikeout(FormatBase format, out bool? value, object[] args)
    {
        value = ((format as ViewSettings).formatting.imm);
        bool flag = value != null;
        return flag;
    }

    public bool IsDoubleStrikeout()
    {
        bool? nullable = this.tui(new PropertyResolver<bool?>(ViewSettings.ResolveDoubleStrikeout), Array.Empty<object>());
        bool? flag = nullable;
        return (flag.GetValueOrDefault() == true & flag != null);
    }

    public void SetDoubleStrikeout(bool value)
    {
        // Follows the same pattern on the imm slot.
        this.resolvedCache = new ThreadLocal<CharacterFormatting>();
        bool flag = this.formatting.aevf() == null;
        if (flag)
        {
            this.formatting.imm = new bool?(value);
        }
        else
        {
            StateNode previous = this.formatting;
            this.formatting = this.formatting.imv();
            this.formatting.imm = new bool?(value);
            this.formatting = (CharacterFormatting)previous.aevf().nat(this.formatting);
            this.formatting.alzk();
            previous.aevg();
        }
    }

    private static bool ResolveSuperscript(FormatBase format, out bool? value, object[] args)
    {
        value = ((format as ViewSettings).formatting.imn);
        bool flag = value != null;
        return flag;
    }

    public bool IsSuperscript()
    {
        bool? nullable = this.tui(new PropertyResolver<bool?>(ViewSettings.ResolveSuperscript), Array.Empty<object>());
        bool? flag = nullable;
        return (flag.GetValueOrDefault() == true & flag != null);
    }

    public void SetSuperscript(bool value)
    {
        this.resolvedCache = new ThreadLocal<CharacterFormatting>();
        bool flag = this.formatting.aevf() == null;
        if (flag)
        {
            this.formatting.imn = new bool?(value);
            // Turning superscript on writes false to subscript, so both are not set at once;
            // turning it off leaves subscript unchanged. For example, SetSubscript(true) then
            // SetSuperscript(true) leaves imn true and imo false.
            if (value)
            {
                this.formatting.imo = new bool?(false);
            }
        }
        else
        {
            StateNode previous = this.formatting;
            this.formatting = this.formatting.imv();
            this.formatting.imn = new bool?(value);
            if (value)
            {
                this.formatting.imo = new bool?(false);
            }
            this.formatting = (CharacterFormatting)previous.aevf().nat(this.formatting);
            this.formatting.alzk();
            previous.aevg();
        }
    }

    private static bool ResolveSubscript(FormatBase format, out bool? value, object[] args)
    {
        value = ((format as ViewSettings).formatting.imo);
        bool flag = value != null;
        return flag;
    }

    public bool IsSubscript()
    {
        bool? nullable = this.tui(new PropertyResolver<bool?>(ViewSettings.ResolveSubscript), Array.Empty<object>());
        bool? flag = nullable;
        return (flag.GetValueOrDefault() == true & flag != null);
    }

    public void SetSubscript(bool value)
    {
        this.resolvedCache = new ThreadLocal<CharacterFormatting>();
        bool flag = this.formatting.aevf() == null;
        if (flag)
        {
            this.formatting.imo = new bool?(value);
            // Mirrors SetSuperscript: turning subscript on writes false to imn, and turning it off
            // leaves imn unchanged.
            if (value)
            {
                this.formatting.imn = new bool?(false);
            }
        }
        else
        {
            StateNode previous = this.formatting;
            this.formatting = this.formatting.imv();
            this.formatting.imo = new bool?(value);
            if (value)
            {
                this.formatting.imn = new bool?(false);
            }
            this.formatting = (CharacterFormatting)previous.aevf().nat(this.formatting);
            this.formatting.alzk();
            previous.aevg();
        }
    }

    private static bool ResolveUnderlineColor(FormatBase format, out Color2? value, object[] args)
    {
        value = ((format as ViewSettings).formatting.imp);
        bool flag = value != null;
        return flag;
    }

    public void SetUnderlineColor(Color2 value)
    {
        this.resolvedCache = new ThreadLocal<CharacterFormatting>();
        bool flag = this.formatting.aevf() == null;
        if (flag)
        {
            // Stores the underline color in imp, which Resolve reads through alcl().
            this.formatting.imp = new Color2?(value);
        }
        else
        {
            StateNode previous = this.formatting;
            this.formatting = this.formatting.imv();
            this.formatting.imp = new Color2?(value);
            this.formatting = (CharacterFormatting)previous.aevf().nat(this.formatting);
            this.formatting.alzk();
            previous.aevg();
        }
    }

    private static bool ResolveFontHint(FormatBase format, out FontHint? value, object[] args)
    {
        value = ((format as ViewSettings).formatting.imq);
        bool flag = value != null;
        return flag;
    }

    public void SetFontHint(FontHint value)
    {
        this.resolvedCache = new ThreadLocal<CharacterFormatting>();
        bool flag = this.formatting.aevf() == null;
        if (flag)
        {
            // Stores the hint in imq, which Resolve reads through alcb().
            this.formatting.imq = new FontHint?(value);
        }
        else
        {
            StateNode previous = this.formatting;
            this.formatting = this.formatting.imv();
            this.formatting.imq = new FontHint?(value);
            this.formatting = (CharacterFormatting)previous.aevf().nat(this.formatting);
            this.formatting.alzk();
            previous.aevg();
        }
    }

    public ViewSettings alcc()
    {
        // The copy takes the same owner reference. SetOwner runs first, then the object from imv()
        // replaces the formatting the constructor made.
        ViewSettings copy = new ViewSettings();
        copy.SetOwner(this.GetOwner());
        copy.formatting = this.formatting.imv();
        ViewSettings result = copy;
        return result;
    }

    public override void __n369c87a471c32213af35e42d()
    {
        // The base reset runs first. aevg then runs on the current object before a fresh one
        // replaces it, and the rebinding step last resets the cache.
        base.__n369c87a471c32213af35e42d();
        this.formatting.aevg();
        this.formatting = new CharacterFormatting();
        this.__nc589e28db2bff07aaaeabc74();
    }

    public override bool Equals(object obj)
    {
        bool flag = !(obj is ViewSettings);
        bool result;
        if (flag)
        {
            result = false;
        }
        else
        {
            // Identical references compare equal without comparing formatting.
            bool flag2 = this == obj;
            if (flag2)
            {
                result = true;
            }
            else
            {
                ViewSettings other = (ViewSettings)obj;
                // The formatting objects are compared through CharacterFormatting.Equals before
                // owners are checked.
                bool flag3 = !other.formatting.Equals(this.formatting);
                if (flag3)
                {
                    result = false;
                }
                else
                {
                    // Owners match when they are the same reference, including both null;
                    // otherwise this side's owner must be non-null and Equals the other's. A null
                    // owner against a non-null one gives false.
                    bool flag4 = this.GetOwner() == other.GetOwner();
                    if (flag4)
                    {
                        result = true;
                    }
                    else
                    {
                        result = (this.GetOwner() != null && this.GetOwner().Equals(other.GetOwner()));
                    }
                }
            }
        }
        return result;
    }

    internal override void __nc589e28db2bff07aaaeabc74()
    {
        // The cache is dropped first, whichever branch follows.
        this.resolvedCache = new ThreadLocal<CharacterFormatting>();
        bool flag = base.ajro() != null;
        if (flag)
        {
            // With no aevf(), the object is passed through ajro().alqv().jxh().nat. Otherwise it
            // goes through its own aevf().nat, after which previous gets aevg.
            bool flag2 = this.formatting.aevf() == null;
            if (flag2)
            {
                this.formatting = (CharacterFormatting)base.ajro().alqv().jxh().nat(this.formatting);
                this.formatting.alzk();
            }
            else
            {
                StateNode previous = this.formatting;
                this.formatting = (CharacterFormatting)previous.aevf().nat(this.formatting);
                this.formatting.alzk();
                previous.aevg();
            }
        }
        else
        {
            // With no ajro(), aevg runs on the current object, and the object that imv() returns
            // from it becomes formatting.
            this.formatting.aevg();
            this.formatting = this.formatting.imv();
        }
    }

    internal override FormatBase __n369c87a471c32213af35e42d(CloneContext context)
    {
        ViewSettings copy = new ViewSettings();
        bool flag = this.GetOwner() != null;
        if (flag)
        {
            // A non-null owner is mapped through context.jym. With a null owner SetOwner is never
            // called, so the copy keeps its initial cache and no owner.
            copy.SetOwner((OwnerBinding)context.jym(this.GetOwner()));
        }
        copy.formatting = this.formatting.imv();
        // For each of the four font names, the metrics returned by context.jym().alqw().almr are
        // passed to context.jyn().alqw().adbc with false; a name with no metrics adds nothing.
        foreach (FontMetrics asciiMetrics in context.jym().alqw().almr(this.formatting.ilv))
        {
            context.jyn().alqw().adbc(asciiMetrics, false);
        }
        foreach (FontMetrics eastAsiaMetrics in context.jym().alqw().almr(this.formatting.ilx))
        {
            context.jyn().alqw().adbc(eastAsiaMetrics, false);
        }
        foreach (FontMetrics complexMetrics in context.jym().alqw().almr(this.formatting.ily))
        {
            context.jyn().alqw().adbc(complexMetrics, false);
        }
        foreach (FontMetrics highAnsiMetrics in context.jym().alqw().almr(this.formatting.ilw))
        {
            context.jyn().alqw().adbc(highAnsiMetrics, false);
        }
        FormatBase result = copy;
        return result;
    }

    ~ViewSettings()
    {
        // aevg runs once on the held object and the field is cleared; nothing happens if
        // formatting is already null.
        bool flag = this.formatting != null;
        if (flag)
        {
            this.formatting.aevg();
            this.formatting = null;
        }
    }

    /// <summary>
    /// This is the object every setter writes and every resolver reads; setters may replace it with
    /// a new instance.
    /// </summary>
    private CharacterFormatting formatting;

    /// <summary>
    /// Holds one Resolve result per thread. Setters replace the whole instance rather than clearing
    /// it.
    /// </summary>
    private ThreadLocal<CharacterFormatting> resolvedCache = new ThreadLocal<CharacterFormatting>();
}
