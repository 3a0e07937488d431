/// <summary>
/// The alignment of a cell format: horizontal (zwg, 3 bits), wrap text (zwi), vertical (zwh,
/// 3 bits), rotation (zwj, 255 = stacked), indent (zwk, 4 bits), shrink to fit (zwl) and reading
/// order (zwm, 2 bits).
/// </summary>
internal struct LumaModes
{
    internal byte zwg;
    internal byte zwh;
    internal bool zwi;
    internal byte zwj;
    internal byte zwk;
    internal bool zwl;
    internal byte zwm;
}
