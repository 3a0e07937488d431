/// <summary>
/// One 8x8 block of quantized DCT coefficients (kme), in natural (row-major) order.
/// </summary>
internal sealed class Coefficient
{
    internal readonly short[] kme = new short[64];

    public short this[int index]
    {
        get { return kme[index]; }
        set { kme[index] = value; }
    }
}
