/// <summary>
/// One progression of a JPEG 2000 progression order (ISO/IEC 15444-1 A.6.6, B.12): its order
/// (twq: 0 layer-resolution-component-position, 1 resolution-layer-component-position,
/// 2 resolution-position-component-layer, 3 position-component-resolution-layer,
/// 4 component-position-resolution-layer) over components twr to tws, resolution levels twt
/// to twu (ends excluded) and layers up to twv.
/// </summary>
internal sealed class Progression
{
    public int twq;
    public int twr;
    public int tws;
    public int twt;
    public int twu;
    public int twv;

    public Progression(int type, int componentStart, int componentEnd, int resolutionStart, int resolutionEnd, int layerEnd)
    {
        twq = type;
        twr = componentStart;
        tws = componentEnd;
        twt = resolutionStart;
        twu = resolutionEnd;
        twv = layerEnd;
    }
}
