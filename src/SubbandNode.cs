/// <summary>
/// A node of a JPEG 2000 tile-component's subband tree (ISO/IEC 15444-1 Annex B.5, F.2): the
/// root is the whole tile-component; a node that the wavelet transform splits (plg) has four
/// children, Left = LL, Right = HL, Top = LH, Bottom = HH, with ParentMetrics/LeftMetrics the
/// horizontal/vertical filters that split it. Fields: plh the orientation (0 LL, 1 HL, 2 LH,
/// 3 HH), pli the decomposition level, plj the resolution level, plk the number of code-blocks,
/// pll the analysis gain exponent, plm the index within its resolution level, pln/plo the
/// upper-left corner on the canvas, plp/plq the upper-left corner within the transformed
/// tile-component, plr/pls the width and height, plt/plu the nominal code-block size.
/// </summary>
internal abstract class SubbandNode
{
    public const int OrientLL = 0;
    public const int OrientHL = 1;
    public const int OrientLH = 2;
    public const int OrientHH = 3;

    public bool plg;
    public int plh;
    public int pli;
    public int plj;
    public Point2 plk;
    public int pll;
    public int plm;
    public int pln;
    public int plo;
    public int plp;
    public int plq;
    public int plr;
    public int pls;
    public int plt;
    public int plu;

    public abstract SubbandNode Parent { get; }
    public abstract SubbandNode Left { get; }
    public abstract SubbandNode Right { get; }
    public abstract SubbandNode Top { get; }
    public abstract SubbandNode Bottom { get; }
    public abstract IPageMetrics ParentMetrics { get; }
    public abstract IPageMetrics LeftMetrics { get; }

    /// <summary>Splits this node by the two filters and returns its LL child.</summary>
    protected internal abstract SubbandNode Split(IPageMetrics first, IPageMetrics second);

    protected SubbandNode()
    {
    }

    /// <summary>
    /// The tree of a tile-component of width by height samples at (x, y) on the canvas,
    /// decomposed levels times; the filters of each level are taken from the end of the arrays
    /// (the last one serving the deeper levels).
    /// </summary>
    protected SubbandNode(int width, int height, int x, int y, int levels, IPageMetrics[] horizontal, IPageMetrics[] vertical)
    {
        plr = width;
        pls = height;
        pln = x;
        plo = y;
        plj = levels;
        SubbandNode current = this;
        for (int i = 0; i < levels; i++)
        {
            int h = current.plj <= horizontal.Length ? current.plj - 1 : horizontal.Length - 1;
            int v = current.plj <= vertical.Length ? current.plj - 1 : vertical.Length - 1;
            current = current.Split(horizontal[h], vertical[v]);
        }
    }

    /// <summary>Sets the geometry, levels and gains of the four children of a split node.</summary>
    protected void __nb41d8586174903a8768d2bc1()
    {
        SubbandNode ll = Left;
        SubbandNode hl = Right;
        SubbandNode lh = Top;
        SubbandNode hh = Bottom;

        ll.pli = pli + 1;
        ll.pln = (pln + 1) >> 1;
        ll.plo = (plo + 1) >> 1;
        ll.plp = plp;
        ll.plq = plq;
        ll.plr = ((pln + plr + 1) >> 1) - ll.pln;
        ll.pls = ((plo + pls + 1) >> 1) - ll.plo;
        // Only the LL band of an LL band drops a resolution level.
        ll.plj = plh == OrientLL ? plj - 1 : plj;
        ll.pll = pll;
        ll.plm = 0;

        hl.plh = OrientHL;
        hl.pli = ll.pli;
        hl.pln = pln >> 1;
        hl.plo = ll.plo;
        hl.plp = plp + ll.plr;
        hl.plq = plq;
        hl.plr = ((pln + plr) >> 1) - hl.pln;
        hl.pls = ll.pls;
        hl.plj = plj;
        hl.pll = pll + 1;
        hl.plm = 1;

        lh.plh = OrientLH;
        lh.pli = ll.pli;
        lh.pln = ll.pln;
        lh.plo = plo >> 1;
        lh.plp = plp;
        lh.plq = plq + ll.pls;
        lh.plr = ll.plr;
        lh.pls = ((plo + pls) >> 1) - lh.plo;
        lh.plj = plj;
        lh.pll = pll + 1;
        lh.plm = 2;

        hh.plh = OrientHH;
        hh.pli = ll.pli;
        hh.pln = hl.pln;
        hh.plo = lh.plo;
        hh.plp = hl.plp;
        hh.plq = lh.plq;
        hh.plr = hl.plr;
        hh.pls = lh.pls;
        hh.plj = plj;
        hh.pll = pll + 2;
        hh.plm = 3;
    }
}
