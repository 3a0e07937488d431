/// <summary>
/// A stage of the JPEG 2000 coder over a source of image data: every IMetricSet query is
/// answered by the source (the names mean what MatrixBase's summary says), so a subclass
/// changes only the ones it transforms.
/// </summary>
internal abstract class ComponentBase : IMetricSet
{
    /// <summary>
    /// The stage below this one; each query this class does not override is answered by it, and it
    /// is fixed once construction ends.
    /// </summary>
    protected internal readonly IMetricSet source;

    /// <summary>
    /// The source is stored without a null check, so a null source fails only when a query is first
    /// forwarded to it.
    /// </summary>
    protected ComponentBase(IMetricSet source)
    {
        this.source = source;
    }

    /// <summary>
    /// Each query here returns the source's own answer with its arguments passed unchanged, so a
    /// subclass overrides just the values its transform alters.
    /// </summary>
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
    /// <summary>
    /// ShiftLeft has a per-component overload and a per-tile-and-component overload (at 413), and
    /// overriding one leaves the other forwarding to the source.
    /// </summary>
    public virtual int ShiftLeft(int component) { return source.ShiftLeft(component); }
    public virtual int SetWidth(int component) { return source.SetWidth(component); }
    public virtual int SetSize(int tile, int component) { return source.SetSize(tile, component); }
    public virtual int ShiftLeft(int tile, int component) { return source.ShiftLeft(tile, component); }
    public virtual int SetHeight(int component) { return source.SetHeight(component); }
    public virtual int SetDepth(int component) { return source.SetDepth(component); }
    public virtual int SetStride(int component) { return source.SetStride(component); }
    /// <summary>
    /// The point goes to the source as given, and its result is returned as is.
    /// </summary>
    public virtual Point2 ShiftLeftMatrix(Point2 point) { return source.ShiftLeftMatrix(point); }
    public virtual int SetOffset(int component) { return source.SetOffset(component); }
    public virtual int SetLength(int component) { return source.SetLength(component); }
    public virtual Point2 SetWidthMatrix(Point2 point) { return source.SetWidthMatrix(point); }
}
