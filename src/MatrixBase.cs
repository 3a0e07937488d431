/// <summary>
/// A stage of JPEG 2000 colour processing over a source of image data: by default every query is
/// answered by the source; a subclass changes the ones it transforms. The IMetricSet names stand
/// for the image-data queries: Width/Height the tile size, Depth/Stride the nominal tile size,
/// Offset/Length the image size, Rank the number of components, Phase the tile index,
/// Gain/Scale the tile's upper-left corner, Bias the image's left edge, Level the number of
/// tiles; per component ShiftLeft/SetWidth the subsampling, ShiftLeft/SetSize (tile,
/// component) the tile-component width/height, SetHeight/SetDepth the component's width/height,
/// SetStride the bits per sample, SetOffset/SetLength the component's upper-left corner;
/// ShiftLeftMatrix the current tile and SetWidthMatrix the tile counts. ScanValue(int) is a
/// component's fraction bits, ScanValue/ScanValueAlt(block, component) read a block of samples.
/// </summary>
internal abstract class MatrixBase : IExtendedMetricSet
{
    protected static readonly string Separator = System.Environment.NewLine;

    protected internal readonly IExtendedMetricSet source;

    protected internal readonly Jp2Header header;

    protected internal readonly int componentCount;

    /// <summary>The last int and float sample arrays read from the source, by component.</summary>
    protected internal readonly int[][] IntBuffers;
    protected internal readonly float[][] FloatBuffers;

    protected internal MatrixBase(IExtendedMetricSet source, Jp2Header header)
    {
        this.source = source;
        this.header = header;
        componentCount = source.Rank();
        IntBuffers = new int[componentCount][];
        FloatBuffers = new float[componentCount][];
    }

    public virtual int Width() { return source.Width(); }
    public virtual int Height() { return source.Height(); }
    public virtual int Depth() { return source.Depth(); }
    public virtual int Stride() { return source.Stride(); }
    public virtual int Offset() { return source.Offset(); }
    public virtual int Length() { return source.Length(); }
    public virtual int Rank() { return source.Rank(); }
    public virtual int Phase() { return source.Phase(); }
    public virtual int Gain() { return source.Gain(); }
    public virtual int Scale() { return source.Scale(); }
    public virtual int Bias() { return source.Bias(); }
    public virtual int Level() { return source.Level(); }
    public virtual int ShiftLeft(int component) { return source.ShiftLeft(component); }
    public virtual int SetWidth(int component) { return source.SetWidth(component); }
    public virtual int SetSize(int tile, int component) { return source.SetSize(tile, component); }
    public virtual int ShiftLeft(int tile, int component) { return source.ShiftLeft(tile, component); }
    public virtual int SetHeight(int component) { return source.SetHeight(component); }
    public virtual int SetDepth(int component) { return source.SetDepth(component); }
    public virtual int SetStride(int component) { return source.SetStride(component); }
    public virtual Point2 ShiftLeftMatrix(Point2 point) { return source.ShiftLeftMatrix(point); }
    public virtual int SetOffset(int component) { return source.SetOffset(component); }
    public virtual int SetLength(int component) { return source.SetLength(component); }
    public virtual Point2 SetWidthMatrix(Point2 point) { return source.SetWidthMatrix(point); }
    public virtual int ScanValue(int component) { return source.ScanValue(component); }
    public virtual IMatrixOperand ScanValue(IMatrixOperand operand, int component) { return source.ScanValue(operand, component); }
    public virtual IMatrixOperand ScanValueAlt(IMatrixOperand operand, int component) { return source.ScanValueAlt(operand, component); }
}
