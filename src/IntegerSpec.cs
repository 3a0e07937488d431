/// <summary>
/// A JPEG 2000 option whose values are integers (such as the number of decomposition levels),
/// with its extremes over the whole image, a component or a tile.
/// </summary>
internal sealed class IntegerSpec : SlotSource
{
    public IntegerSpec(int tileCount, int componentCount, byte specType)
        : base(tileCount, componentCount, specType)
    {
    }

    private int Value(int tile, int component)
    {
        return (int)__n53d36e870937ed7c116eaf18(tile, component);
    }

    /// <summary>The largest value over all tile-components.</summary>
    public int __n6f1c17ab2e2e146075996aaf()
    {
        int max = (int)kaa;
        for (int t = 0; t < jzx; t++)
        {
            for (int c = 0; c < jzy; c++)
            {
                max = System.Math.Max(max, Value(t, c));
            }
        }
        return max;
    }

    /// <summary>The smallest value over all tile-components.</summary>
    public int __n59199acfbe7b5e2410d7f24e()
    {
        int min = (int)kaa;
        for (int t = 0; t < jzx; t++)
        {
            for (int c = 0; c < jzy; c++)
            {
                min = System.Math.Min(min, Value(t, c));
            }
        }
        return min;
    }

    /// <summary>The smallest value of a component over all tiles.</summary>
    public int __n59199acfbe7b5e2410d7f24e(int component)
    {
        int min = int.MaxValue;
        for (int t = 0; t < jzx; t++)
        {
            min = System.Math.Min(min, Value(t, component));
        }
        return min;
    }

    /// <summary>The smallest value of a tile over all components.</summary>
    public int __nfcb7b3cb5c0574122b862c0e(int tile)
    {
        int min = int.MaxValue;
        for (int c = 0; c < jzy; c++)
        {
            min = System.Math.Min(min, Value(tile, c));
        }
        return min;
    }
}
