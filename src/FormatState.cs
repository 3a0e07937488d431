/// <summary>
/// The page setup read from a rich-text document's header, in twips: paper width (tpl) and
/// height (tpm), left (tpn), top (tpo), right (tpp) and bottom (tpq) margins, and landscape (tpr).
/// A value not given stays 0.
/// </summary>
internal sealed class FormatState
{
    internal int tpl;
    internal int tpm;
    internal int tpn;
    internal int tpo;
    internal int tpp;
    internal int tpq;
    internal bool tpr;

    internal int PageWidth
    {
        get { return tpl; }
        set { tpl = value; }
    }

    internal int PageHeight
    {
        get { return tpm; }
        set { tpm = value; }
    }

    internal int MarginLeft
    {
        get { return tpn; }
        set { tpn = value; }
    }

    internal int MarginTop
    {
        get { return tpo; }
        set { tpo = value; }
    }

    internal int MarginRight
    {
        get { return tpp; }
        set { tpp = value; }
    }

    internal int MarginBottom
    {
        get { return tpq; }
        set { tpq = value; }
    }

    internal bool Landscape
    {
        get { return tpr; }
        set { tpr = value; }
    }
}
