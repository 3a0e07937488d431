using System;
using System.Collections;

/// <summary>
/// A JPEG 2000 coding option that may differ between tiles and components: a default value,
/// per-component defaults, per-tile defaults and per tile-component values. jzw is the kind of
/// option (0: per component only, 1: per tile only, 2: per tile and component), jzx the number
/// of tiles, jzy the number of components, jzz[t][c] where the value of tile t, component c comes
/// from (0 the default, 1 the component's default, 2 the tile's default, 3 its own value); kaa
/// the default, kab the component defaults, kac the tile defaults, kad the tile-component values.
/// The value in effect for a tile-component is the most specific one set.
/// </summary>
internal class SlotSource
{
    public const byte SpecTypeComp = 0;
    public const byte SpecTypeTile = 1;
    public const byte SpecTypeTileComp = 2;

    public const byte SpecDef = 0;
    public const byte SpecCompDef = 1;
    public const byte SpecTileDef = 2;
    public const byte SpecTileComp = 3;

    protected internal int jzw;
    protected internal int jzx;
    protected internal int jzy;
    protected internal byte[][] jzz;
    protected internal object kaa;
    protected internal object[] kab;
    protected internal object[] kac;
    protected internal Hashtable kad;

    public SlotSource(int tileCount, int componentCount, byte specType)
    {
        jzx = tileCount;
        jzy = componentCount;
        jzw = specType;
        jzz = new byte[tileCount][];
        for (int t = 0; t < tileCount; t++)
        {
            jzz[t] = new byte[componentCount];
        }
        kad = new Hashtable();
    }

    private static string Key(int tile, int component)
    {
        return "t" + tile + "c" + component;
    }

    /// <summary>Sets the default value.</summary>
    public virtual void __nbd73bbb574f5140f0b3a4c28(object value)
    {
        kaa = value;
    }

    /// <summary>The default value.</summary>
    public virtual object __nbd73bbb574f5140f0b3a4c28()
    {
        return kaa;
    }

    /// <summary>Sets the default of a component, for every tile that has no more specific value.</summary>
    public virtual void __nbd73bbb574f5140f0b3a4c28(int component, object value)
    {
        if (jzw == SpecTypeTile)
        {
            throw new InvalidOperationException();
        }
        if (kab == null)
        {
            kab = new object[jzy];
        }
        for (int t = 0; t < jzx; t++)
        {
            if (jzz[t][component] < SpecCompDef)
            {
                jzz[t][component] = SpecCompDef;
            }
        }
        kab[component] = value;
    }

    /// <summary>The default of a component, or the default where the component has none.</summary>
    public virtual object __nbd73bbb574f5140f0b3a4c28(int component)
    {
        if (jzw == SpecTypeTile)
        {
            throw new InvalidOperationException();
        }
        return kab == null || kab[component] == null ? __nbd73bbb574f5140f0b3a4c28() : kab[component];
    }

    /// <summary>Sets the default of a tile, for every component that has no own value there.</summary>
    public virtual void __n53d36e870937ed7c116eaf18(int tile, object value)
    {
        if (jzw == SpecTypeComp)
        {
            throw new InvalidOperationException();
        }
        if (kac == null)
        {
            kac = new object[jzx];
        }
        for (int c = 0; c < jzy; c++)
        {
            if (jzz[tile][c] < SpecTileDef)
            {
                jzz[tile][c] = SpecTileDef;
            }
        }
        kac[tile] = value;
    }

    /// <summary>The default of a tile, or the default where the tile has none.</summary>
    public virtual object __n53d36e870937ed7c116eaf18(int tile)
    {
        if (jzw == SpecTypeComp)
        {
            throw new InvalidOperationException();
        }
        return kac == null || kac[tile] == null ? __nbd73bbb574f5140f0b3a4c28() : kac[tile];
    }

    /// <summary>Sets the value of one tile-component.</summary>
    public virtual void __nbd73bbb574f5140f0b3a4c28(int tile, int component, object value)
    {
        if (jzw != SpecTypeTileComp)
        {
            throw new InvalidOperationException();
        }
        jzz[tile][component] = SpecTileComp;
        kad[Key(tile, component)] = value;
    }

    /// <summary>The value in effect for a tile-component.</summary>
    public virtual object __nbd73bbb574f5140f0b3a4c28(int tile, int component)
    {
        if (jzw != SpecTypeTileComp)
        {
            throw new InvalidOperationException();
        }
        return __n53d36e870937ed7c116eaf18(tile, component);
    }

    /// <summary>The value in effect for a tile-component, by where it comes from.</summary>
    protected internal object __n53d36e870937ed7c116eaf18(int tile, int component)
    {
        switch (jzz[tile][component])
        {
            case SpecDef:
                return __nbd73bbb574f5140f0b3a4c28();
            case SpecCompDef:
                return __nbd73bbb574f5140f0b3a4c28(component);
            case SpecTileDef:
                return __n53d36e870937ed7c116eaf18(tile);
            case SpecTileComp:
                return kad[Key(tile, component)];
            default:
                throw new ArgumentException();
        }
    }

    /// <summary>Where the value of a tile-component comes from (SpecDef … SpecTileComp).</summary>
    public virtual byte GetSpecValType(int tile, int component)
    {
        return jzz[tile][component];
    }

    public virtual bool IsCompSpecified(int component)
    {
        return kab != null && kab[component] != null;
    }

    public virtual bool IsTileSpecified(int tile)
    {
        return kac != null && kac[tile] != null;
    }

    public virtual bool IsTileCompSpecified(int tile, int component)
    {
        return kad[Key(tile, component)] != null;
    }

    /// <summary>
    /// Reads the indices that a tile or component selector names ("t0,2-4": its first letter is
    /// the kind, then indices separated by ',' and ranges by '-'), as flags over count indices.
    /// </summary>
    public static bool[] kae(string word, int count)
    {
        bool[] selected = new bool[count];
        int index = -1;
        int last = -1;
        bool dash = false;
        for (int i = 1; i < word.Length; i++)
        {
            char c = word[i];
            if (c >= '0' && c <= '9')
            {
                index = (index == -1 ? 0 : index * 10) + (c - '0');
                continue;
            }
            if (index == -1 || (c != ',' && c != '-'))
            {
                throw new ArgumentException(word);
            }
            if (index >= count)
            {
                throw new ArgumentException(word);
            }
            if (c == ',' && dash)
            {
                for (int j = last + 1; j < index; j++)
                {
                    selected[j] = true;
                }
            }
            dash = c == '-';
            selected[index] = true;
            last = index;
            index = -1;
        }
        if (index < 0 || index >= count)
        {
            throw new ArgumentException(word);
        }
        if (dash)
        {
            for (int j = last + 1; j < index; j++)
            {
                selected[j] = true;
            }
        }
        selected[index] = true;
        return selected;
    }
}
