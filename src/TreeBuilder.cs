/// <summary>
/// Builds the table-driven Huffman decoders of DEFLATE (RFC 1951). A table is a run of triples in
/// an int array: [0] the operation (0 literal; 16 + extra bits for a length or distance base; a
/// bit count below 16 for a link to a sub-table; 96 end of block; 192 invalid code), [1] the bits
/// the entry uses, [2] the literal, base value or sub-table offset.
/// </summary>
internal static class TreeBuilder
{
    private const int MaxBits = 15;

    /// <summary>Table space for the largest pair of dynamic tables, in triples.</summary>
    private const int TableSpace = 1440;

    private static readonly int[] LengthBase = { 3, 4, 5, 6, 7, 8, 9, 10, 11, 13, 15, 17, 19, 23, 27, 31, 35, 43, 51, 59, 67, 83, 99, 115, 131, 163, 195, 227, 258, 0, 0 };

    /// <summary>112 marks the two unused length codes as invalid.</summary>
    private static readonly int[] LengthExtra = { 0, 0, 0, 0, 0, 0, 0, 0, 1, 1, 1, 1, 2, 2, 2, 2, 3, 3, 3, 3, 4, 4, 4, 4, 5, 5, 5, 5, 0, 112, 112 };

    private static readonly int[] DistanceBase = { 1, 2, 3, 4, 5, 7, 9, 13, 17, 25, 33, 49, 65, 97, 129, 193, 257, 385, 513, 769, 1025, 1537, 2049, 3073, 4097, 6145, 8193, 12289, 16385, 24577 };

    private static readonly int[] DistanceExtra = { 0, 0, 0, 0, 1, 1, 2, 2, 3, 3, 4, 4, 5, 5, 6, 6, 7, 7, 8, 8, 9, 9, 10, 10, 11, 11, 12, 12, 13, 13 };

    private static int[] fixedLiterals;
    private static int[] fixedDistances;

    /// <summary>
    /// Builds a table for the n code lengths of b from bindex; codes below s are plain values,
    /// the others take base and extra bits from d and e. t[0] receives the root table's start,
    /// m[0] gives the wanted root lookup bits and receives those used; hn[0] counts the triples
    /// used in hp. Returns 0, -3 for an over-subscribed set of lengths, or -5 for an incomplete
    /// one (whose table is still built).
    /// </summary>
    private static int Build(int[] b, int bindex, int n, int s, int[] d, int[] e, int[] t, int[] m, int[] hp, int[] hn)
    {
        int[] c = new int[MaxBits + 1];
        int[] x = new int[MaxBits + 1];
        int[] u = new int[MaxBits];
        int[] r = new int[3];
        int[] v = new int[n];
        for (int p0 = 0; p0 < n; p0++)
        {
            c[b[bindex + p0]]++;
        }
        if (c[0] == n)
        {
            t[0] = -1;
            m[0] = 0;
            return 0;
        }
        int l = m[0];
        int j;
        for (j = 1; j <= MaxBits; j++)
        {
            if (c[j] != 0)
            {
                break;
            }
        }
        int k = j;
        if (l < j)
        {
            l = j;
        }
        int i;
        for (i = MaxBits; i != 0; i--)
        {
            if (c[i] != 0)
            {
                break;
            }
        }
        int g = i;
        if (l > i)
        {
            l = i;
        }
        m[0] = l;
        // y counts the unused codes of each length; below zero the lengths are over-subscribed.
        int y;
        for (y = 1 << j; j < i; j++, y <<= 1)
        {
            if ((y -= c[j]) < 0)
            {
                return -3;
            }
        }
        if ((y -= c[i]) < 0)
        {
            return -3;
        }
        c[i] += y;
        // x[j] is the first index in v of the values whose codes have length j.
        x[1] = j = 0;
        int p = 1;
        int xp = 2;
        while (--i != 0)
        {
            x[xp] = (j += c[p]);
            xp++;
            p++;
        }
        i = 0;
        p = 0;
        do
        {
            if ((j = b[bindex + p]) != 0)
            {
                v[x[j]++] = i;
            }
            p++;
        }
        while (++i < n);
        n = x[g];
        x[0] = i = 0;
        p = 0;
        int h = -1;
        int w = -l;
        u[0] = 0;
        int q = 0;
        int z = 0;
        for (; k <= g; k++)
        {
            int a = c[k];
            while (a-- != 0)
            {
                // i is the code (bits reversed) of length k; make the tables it needs.
                while (k > w + l)
                {
                    h++;
                    w += l;
                    z = g - w;
                    z = (z > l) ? l : z;
                    int f;
                    if ((f = 1 << (j = k - w)) > a + 1)
                    {
                        f -= a + 1;
                        xp = k;
                        if (j < z)
                        {
                            while (++j < z)
                            {
                                if ((f <<= 1) <= c[++xp])
                                {
                                    break;
                                }
                                f -= c[xp];
                            }
                        }
                    }
                    z = 1 << j;
                    if (hn[0] + z > TableSpace)
                    {
                        return -3;
                    }
                    u[h] = q = hn[0];
                    hn[0] += z;
                    if (h != 0)
                    {
                        // Link the new sub-table from its parent table.
                        x[h] = i;
                        r[0] = j;
                        r[1] = l;
                        j = BitOps.admk(i, w - l);
                        r[2] = q - u[h - 1] - j;
                        System.Array.Copy(r, 0, hp, (u[h - 1] + j) * 3, 3);
                    }
                    else
                    {
                        t[0] = q;
                    }
                }
                r[1] = k - w;
                if (p >= n)
                {
                    r[0] = 128 + 64;
                }
                else if (v[p] < s)
                {
                    r[0] = v[p] < 256 ? 0 : 32 + 64;
                    r[2] = v[p++];
                }
                else
                {
                    r[0] = e[v[p] - s] + 16 + 64;
                    r[2] = d[v[p++] - s];
                }
                int step = 1 << (k - w);
                for (j = BitOps.admk(i, w); j < z; j += step)
                {
                    System.Array.Copy(r, 0, hp, (q + j) * 3, 3);
                }
                // Step to the next code of length k (counting with the bits reversed).
                for (j = 1 << (k - 1); (i & j) != 0; j = BitOps.admk(j, 1))
                {
                    i ^= j;
                }
                i ^= j;
                int mask = (1 << w) - 1;
                while ((i & mask) != x[h])
                {
                    h--;
                    w -= l;
                    mask = (1 << w) - 1;
                }
            }
        }
        return (y != 0 && g != 1) ? -5 : 0;
    }

    /// <summary>
    /// The fixed tables of block type 1: 9 lookup bits for literals and lengths, 5 for distances,
    /// each table starting at index 0.
    /// </summary>
    internal static int vpr(int[] bl, int[] bd, int[][] tl, int[][] td, StreamBuffer z)
    {
        if (fixedLiterals == null)
        {
            int[] lengths = new int[288];
            for (int i = 0; i < 288; i++)
            {
                lengths[i] = i < 144 ? 8 : i < 256 ? 9 : i < 280 ? 7 : 8;
            }
            int[] literals = new int[TableSpace * 3];
            Build(lengths, 0, 288, 257, LengthBase, LengthExtra, new int[1], new[] { 9 }, literals, new int[1]);
            for (int i = 0; i < 30; i++)
            {
                lengths[i] = 5;
            }
            int[] distances = new int[TableSpace * 3];
            Build(lengths, 0, 30, 0, DistanceBase, DistanceExtra, new int[1], new[] { 5 }, distances, new int[1]);
            fixedDistances = distances;
            fixedLiterals = literals;
        }
        bl[0] = 9;
        bd[0] = 5;
        tl[0] = fixedLiterals;
        td[0] = fixedDistances;
        return 0;
    }

    /// <summary>
    /// The table of the code-length code (19 lengths in c); bb[0] gives and receives the lookup
    /// bits, tb[0] the table start in hp.
    /// </summary>
    internal static int vpr(int[] c, int[] bb, int[] tb, int[] hp, StreamBuffer z)
    {
        int result = Build(c, 0, 19, 19, null, null, tb, bb, hp, new int[1]);
        if (result == -3)
        {
            z.vxh = "oversubscribed dynamic bit lengths tree";
        }
        else if (result == -5 || bb[0] == 0)
        {
            z.vxh = "incomplete dynamic bit lengths tree";
            result = -3;
        }
        return result;
    }

    /// <summary>
    /// The literal/length table of the nl lengths and the distance table of the nd lengths after
    /// them in c, both in hp; bl/bd give and receive their lookup bits, tl/td their starts.
    /// </summary>
    internal static int vpr(int nl, int nd, int[] c, int[] bl, int[] bd, int[] tl, int[] td, int[] hp, StreamBuffer z)
    {
        int[] hn = new int[1];
        int result = Build(c, 0, nl, 257, LengthBase, LengthExtra, tl, bl, hp, hn);
        if (result != 0 || bl[0] == 0)
        {
            if (result == -3)
            {
                z.vxh = "oversubscribed literal/length tree";
            }
            else
            {
                z.vxh = "incomplete literal/length tree";
                result = -3;
            }
            return result;
        }
        result = Build(c, nl, nd, 0, DistanceBase, DistanceExtra, td, bd, hp, hn);
        if (result != 0 || (bd[0] == 0 && nl > 257))
        {
            if (result == -3)
            {
                z.vxh = "oversubscribed distance tree";
            }
            else if (result == -5)
            {
                z.vxh = "incomplete distance tree";
                result = -3;
            }
            else
            {
                z.vxh = "empty distance tree with lengths";
                result = -3;
            }
            return result;
        }
        return 0;
    }
}
