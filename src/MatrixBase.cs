/// <summary>
/// A stage of JPEG 2000 colour processing over a source of image data: by default every query is
/// answered by the source (ComponentBase, and here the sample reads); a subclass changes the ones
/// it transforms. The IMetricSet names stand for the image-data queries: Width/Height the tile
/// size, Depth/Stride the nominal tile size, Offset/Length the image size, Rank the number of
/// components, Phase the tile index, Gain/Scale the tile's upper-left corner, Bias the image's left
/// edge, Level the number of tiles; per component ShiftLeft/SetWidth the subsampling,
/// ShiftLeft/SetSize (tile, component) the tile-component width/height, SetHeight/SetDepth the
/// component's width/height, SetStride the bits per sample, SetOffset/SetLength the component's
/// upper-left corner; ShiftLeftMatrix the current tile and SetWidthMatrix the tile counts.
/// ScanValue(int) is a component's fraction bits, ScanValue/ScanValueAlt(block, component) read a
/// block of samples.
/// </summary>
internal abstract class MatrixBase : ComponentBase, IExtendedMetricSet
{
    protected static readonly string Separator = System.Environment.NewLine;

    protected internal new readonly IExtendedMetricSet source;

    protected internal readonly Jp2Header header;

    protected internal readonly int componentCount;

    /// <summary>The last int and float sample arrays read from the source, by component.</summary>
    protected internal readonly int[][] IntBuffers;
    protected internal readonly float[][] FloatBuffers;

    protected internal MatrixBase(IExtendedMetricSet source, Jp2Header header)
        : base(source)
    {
        this.source = source;
        this.header = header;
        componentCount = source.Rank();
        IntBuffers = new int[componentCount][];
        FloatBuffers = new float[componentCount][];
    }

    public virtual int ScanValue(int component) { return source.ScanValue(component); }
    public virtual IMatrixOperand ScanValue(IMatrixOperand operand, int component) { return source.ScanValue(operand, component); }
    public virtual IMatrixOperand ScanValueAlt(IMatrixOperand operand, int component) { return source.ScanValueAlt(operand, component); }
}
