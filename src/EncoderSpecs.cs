/// <summary>
/// The coding options of a JPEG 2000 encoder, per tile and component: ike tiles and ikf
/// components, ijr the numbers of decomposition levels, ikd the progression orders, and the
/// quantization options: the quantization types (QuantTypes), the base step sizes (StepSizes,
/// float values) and the numbers of guard bits (GuardBits, int values).
/// </summary>
internal sealed class EncoderSpecs
{
    public int ike;
    public int ikf;
    public IntegerSpec ijr;
    public ScheduleParser ikd;
    public QuantizationTypeSpec QuantTypes;
    public SlotSource StepSizes;
    public SlotSource GuardBits;

    public EncoderSpecs(int tileCount, int componentCount)
    {
        ike = tileCount;
        ikf = componentCount;
    }
}
