/// <summary>
/// The quantization of one JPEG 2000 tile-component as its QCD/QCC segment gives it
/// (ISO/IEC 15444-1 A.6.4, E.1): for each resolution level and subband index the exponent
/// (wjx) and, for irreversible coding, the step size mantissa as a fraction (Steps: the step is
/// (1 + Steps) / 2^exponent of the subband's nominal range). Derived quantization gives only the
/// LL band's values.
/// </summary>
internal sealed class QuantizationParams
{
    public int[][] wjx;
    public float[][] Steps;
}
