/// <summary>
/// Treats each tile/component cell of the SlotSource as two rows of Cell3: a primary row at index 0
/// and a secondary row at index 1. ReadCount reads the first primary cell. BuildDump writes every
/// row of every tile and component, jzx by jzy, into one string, and a null cell adds just its
/// separator. AreBothRowsClear walks from the end and returns true only when every position in both
/// rows passes __n5f1152aa2a60d9ccef3a135a(). It indexes the secondary row by the primary row's
/// length.
/// </summary>
internal sealed class FilterPairSpec : SlotSource
{
    public FilterPairSpec(int tileCount, int componentCount, byte specType)
        : base(tileCount, componentCount, specType)
    {
    }

    public int ReadCount(int tile, int component)
    {
        Cell3[][] cells = (Cell3[][])__n53d36e870937ed7c116eaf18(tile, component);
        int result = cells[0][0].__n86ccf75ece7c4d55578182ce();
        return result;
    }

    public Cell3[] GetPrimaryRow(int tile, int component)
    {
        Cell3[][] cells = (Cell3[][])__n53d36e870937ed7c116eaf18(tile, component);
        Cell3[] result = cells[0];
        return result;
    }

    public Cell3[] GetSecondaryRow(int tile, int component)
    {
        Cell3[][] cells = (Cell3[][])__n53d36e870937ed7c116eaf18(tile, component);
        Cell3[] result = cells[1];
        return result;
    }

    public string BuildDump()
    {
        string dump = string.Empty;
        dump = dump + StringTable.GetString2(1267953420) + jzx.ToString() + StringTable.GetString2(1267951870) + jzy.ToString() + StringTable.GetString2(1267951848);
        for (int tile = 0; tile < jzx; tile++)
        {
            for (int component = 0; component < jzy; component++)
            {
                Cell3[][] cells = (Cell3[][])__n53d36e870937ed7c116eaf18(tile, component);
                dump = dump + StringTable.GetString2(1267951847) + tile.ToString() + StringTable.GetString2(1267951837) + component.ToString() + StringTable.GetString2(1267916362);
                dump += StringTable.GetString2(1267951819);
                for (int i = 0; i < cells[0].Length; i++)
                {
                    dump = dump + StringTable.GetString2(1267884061) + cells[0][i]?.ToString();
                }
                dump += StringTable.GetString2(1267951809);
                for (int j = 0; j < cells[1].Length; j++)
                {
                    dump = dump + StringTable.GetString2(1267884061) + cells[1][j]?.ToString();
                }
                dump += StringTable.GetString2(1267883969);
            }
        }
        string result = dump;
        return result;
    }

    public bool AreBothRowsClear(int tile, int component)
    {
        Cell3[] primary = GetPrimaryRow(tile, component);
        Cell3[] secondary = GetSecondaryRow(tile, component);
        for (int index = primary.Length - 1; index >= 0; index--)
        {
            if (!primary[index].__n5f1152aa2a60d9ccef3a135a() || !secondary[index].__n5f1152aa2a60d9ccef3a135a())
            {
                return false;
            }
        }
        return true;
    }
}
