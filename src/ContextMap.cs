using System;
using System.Collections;

/// <summary>
/// The workbook's font table. Each distinct font is held once; a change to one property of a font
/// (the irt..isf functions, in the TypeTag form that rich-text runs and cell styles apply) yields
/// the index of the font that differs from it in that property only, adding it when new.
/// </summary>
internal sealed class ContextMap
{
    private readonly ArrayList fonts = new ArrayList();

    private readonly Hashtable indexByFont = new Hashtable();

    public ContextMap()
    {
        // BIFF readers expect the four default fonts (0 to 3) to exist.
        for (int i = 0; i < 4; i++)
        {
            fonts.Add(new StoredValue());
        }
        indexByFont[fonts[0]] = 0;
    }

    public int Count
    {
        get { return fonts.Count; }
    }

    public StoredValue this[int index]
    {
        get { return (StoredValue)fonts[index >= 0 && index < fonts.Count ? index : 0]; }
    }

    /// <summary>
    /// The index of a font equal to font, added when there is none yet.
    /// </summary>
    public int Add(StoredValue font)
    {
        object found = indexByFont[font];
        if (found != null)
        {
            return (int)found;
        }
        int index = fonts.Add(font);
        indexByFont[font] = index;
        return index;
    }

    /// <summary>
    /// The index a font is written under: BIFF has no font 4, so fonts from 4 on are numbered one
    /// higher in records.
    /// </summary>
    public int ahuq(int id)
    {
        return id < 4 ? id : id + 1;
    }

    private int Derive(int id, Action<StoredValue> change)
    {
        StoredValue font = this[id].Clone();
        change(font);
        return Add(font);
    }

    public int irt(int id, object value)
    {
        return Derive(id, font => font.name = Convert.ToString(value));
    }

    public int iru(int id, object value)
    {
        return Derive(id, font => font.bold = Convert.ToBoolean(value));
    }

    public int irv(int id, object value)
    {
        return Derive(id, font => font.height = (int)Math.Round(Convert.ToDouble(value) * 20.0));
    }

    public int irw(int id, object value)
    {
        return Derive(id, font => font.color = Convert.ToInt32(value));
    }

    public int irx(int id, object value)
    {
        return Derive(id, font => font.italic = Convert.ToBoolean(value));
    }

    public int iry(int id, object value)
    {
        return Derive(id, font => font.strikeout = Convert.ToBoolean(value));
    }

    /// <summary>
    /// Superscript on, or off when it was on; subscript is handled the same way by isa.
    /// </summary>
    public int irz(int id, object value)
    {
        return Derive(id, font => font.escapement = Convert.ToBoolean(value) ? 1 : font.escapement == 1 ? 0 : font.escapement);
    }

    public int isa(int id, object value)
    {
        return Derive(id, font => font.escapement = Convert.ToBoolean(value) ? 2 : font.escapement == 2 ? 0 : font.escapement);
    }

    public int isb(int id, object value)
    {
        return Derive(id, font => font.underline = Convert.ToByte(value));
    }

    public int isc(int id, object value)
    {
        return Derive(id, font => font.outline = Convert.ToBoolean(value));
    }

    public int isd(int id, object value)
    {
        return Derive(id, font => font.shadow = Convert.ToBoolean(value));
    }

    public int ise(int id, object value)
    {
        return Derive(id, font => font.charSet = Convert.ToByte(value));
    }

    public int isf(int id, object value)
    {
        return Derive(id, font => font.family = Convert.ToByte(value));
    }
}
