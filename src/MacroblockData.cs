/// <summary>
/// The values of a cell format record (an XF) that MacroblockState reads and writes: font index
/// (pnq), number format (pnt), protection (pnv), parent format (pnr, -1 for a style format),
/// alignment (pnx), colours (pob), borders (pnz) and the six "attribute used" flags. A value:
/// copies are independent, and two are equal where every field is.
/// </summary>
internal struct MacroblockData
{
    internal bool pnp;
    internal int pnq;
    internal bool pns;
    internal int pnt;
    internal bool pnu;
    internal EdgeFlags pnv;
    internal int pnr;
    internal bool pnw;
    internal LumaModes pnx;
    internal bool poa;
    internal ChromaModes pob;
    internal bool pny;
    internal ResidualSet pnz;

    public static bool operator ==(MacroblockData a, MacroblockData b)
    {
        return a.Equals(b);
    }

    public static bool operator !=(MacroblockData a, MacroblockData b)
    {
        return !a.Equals(b);
    }

    public override bool Equals(object obj)
    {
        if (!(obj is MacroblockData))
        {
            return false;
        }
        MacroblockData other = (MacroblockData)obj;
        return pnp == other.pnp && pnq == other.pnq && pns == other.pns && pnt == other.pnt && pnu == other.pnu
            && pnv.Equals(other.pnv) && pnr == other.pnr && pnw == other.pnw && pnx.Equals(other.pnx) && poa == other.poa
            && pob.Equals(other.pob) && pny == other.pny && pnz.Equals(other.pnz);
    }

    public override int GetHashCode()
    {
        return ((pnq * 31 + pnt) * 31 + pnr) * 31 + pnx.GetHashCode() ^ pnz.GetHashCode() ^ pob.GetHashCode();
    }
}
