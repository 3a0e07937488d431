/// <summary>
/// The coding options of a JPEG 2000 codestream, per tile and component, as its main and
/// tile-part headers set them (ISO/IEC 15444-1 A.6): aetf the synthesis wavelet filters
/// (Cell3[2][]: horizontal, vertical), aetg the numbers of decomposition levels, aetk the
/// component transforms (0 none, 1 RCT, 2 ICT), aetn the precinct sizes, aetq the code-block
/// sizes; the number of layers, the progression order (Progression's kinds), the code-block coding style
/// (COD's SPcod bits), whether packets carry SOP and EPH markers, the guard bits, the
/// quantization (QuantizationParams) and whether it is derived.
/// </summary>
internal sealed class DecoderSpecs
{
    public FilterPairSpec aetf;
    public IntegerSpec aetg;
    public ShapeBase3 aetk;
    public PrecinctSizeSpec aetn;
    public CodeBlockSizeSpec aetq;
    public IntegerSpec Layers;
    public IntegerSpec Progressions;
    public IntegerSpec CodeBlockStyles;
    public SlotSource Sop;
    public SlotSource Eph;
    public IntegerSpec GuardBits;
    public SlotSource Quantization;
    public SlotSource Derived;

    public DecoderSpecs(int tileCount, int componentCount)
    {
        aetf = new FilterPairSpec(tileCount, componentCount, SlotSource.SpecTypeTileComp);
        aetg = new IntegerSpec(tileCount, componentCount, SlotSource.SpecTypeTileComp);
        aetk = new ShapeBase3(tileCount, componentCount, SlotSource.SpecTypeTile);
        aetn = new PrecinctSizeSpec(tileCount, componentCount, SlotSource.SpecTypeTileComp);
        aetq = new CodeBlockSizeSpec(tileCount, componentCount, SlotSource.SpecTypeTileComp);
        Layers = new IntegerSpec(tileCount, componentCount, SlotSource.SpecTypeTile);
        Progressions = new IntegerSpec(tileCount, componentCount, SlotSource.SpecTypeTile);
        CodeBlockStyles = new IntegerSpec(tileCount, componentCount, SlotSource.SpecTypeTileComp);
        Sop = new SlotSource(tileCount, componentCount, SlotSource.SpecTypeTile);
        Eph = new SlotSource(tileCount, componentCount, SlotSource.SpecTypeTile);
        GuardBits = new IntegerSpec(tileCount, componentCount, SlotSource.SpecTypeTileComp);
        Quantization = new SlotSource(tileCount, componentCount, SlotSource.SpecTypeTileComp);
        Derived = new SlotSource(tileCount, componentCount, SlotSource.SpecTypeTileComp);
    }
}
