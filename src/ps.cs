/// <summary>
/// The coding options of a JPEG 2000 encoder, per tile and component: ike tiles and ikf
/// components, ijr the numbers of decomposition levels, ikd the progression orders, and the
/// quantization options: the quantization types (QuantTypes), the base step sizes (StepSizes,
/// float values) and the numbers of guard bits (GuardBits, int values).
/// </summary>
internal sealed class ps
{
    public int ike;
    public int ikf;
    public aqn ijr;
    public ScheduleParser ikd;
    public cdg QuantTypes;
    public SlotSource StepSizes;
    public SlotSource GuardBits;

    public ps(int tileCount, int componentCount)
    {
        ike = tileCount;
        ikf = componentCount;
    }
}
