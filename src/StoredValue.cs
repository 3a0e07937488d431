/// <summary>
/// One font of a workbook's font table, as a FONT record holds it: name, height in twips, weight,
/// style flags, super/subscript, underline style, colour index, family and character set.
/// </summary>
internal sealed class StoredValue
{
    internal string name = "Arial";

    /// <summary>Height in twips (1/20 point).</summary>
    internal int height = 200;

    internal bool bold;

    internal bool italic;

    internal bool strikeout;

    internal bool outline;

    internal bool shadow;

    /// <summary>0 normal, 1 superscript, 2 subscript.</summary>
    internal int escapement;

    internal byte underline;

    internal byte family;

    internal byte charSet;

    /// <summary>Palette index; 0x7FFF is the automatic colour.</summary>
    internal int color = 0x7FFF;

    public string aigc()
    {
        return name;
    }

    /// <summary>Size in points.</summary>
    public double lsk()
    {
        return height / 20.0;
    }

    public int aifz()
    {
        return color;
    }

    public bool aiga()
    {
        return bold;
    }

    public bool lsl()
    {
        return italic;
    }

    public bool lsm()
    {
        return strikeout;
    }

    public bool lsn()
    {
        return escapement == 1;
    }

    public bool lso()
    {
        return escapement == 2;
    }

    public byte aigb()
    {
        return underline;
    }

    public bool lsp()
    {
        return outline;
    }

    public bool lsq()
    {
        return shadow;
    }

    public byte aige()
    {
        return charSet;
    }

    public byte aigd()
    {
        return family;
    }

    public StoredValue Clone()
    {
        return (StoredValue)MemberwiseClone();
    }

    public override bool Equals(object obj)
    {
        StoredValue other = obj as StoredValue;
        return other != null && other.name == name && other.height == height && other.bold == bold
            && other.italic == italic && other.strikeout == strikeout && other.outline == outline
            && other.shadow == shadow && other.escapement == escapement && other.underline == underline
            && other.family == family && other.charSet == charSet && other.color == color;
    }

    public override int GetHashCode()
    {
        return (name ?? string.Empty).GetHashCode() ^ height * 31 ^ color << 8 ^ underline << 4
            ^ escapement << 2 ^ (bold ? 1 : 0) ^ (italic ? 2 : 0) ^ (strikeout ? 64 : 0);
    }
}
