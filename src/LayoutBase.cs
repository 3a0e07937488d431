/// <summary>
/// A stage of the JPEG 2000 decoder over a multi-resolution source: every query is answered by
/// the source (see IBaseMetric), and xqj keeps the index of the current tile.
/// </summary>
internal abstract class LayoutBase : IBaseMetric
{
    /// <summary>
    /// The stage that every forwarded query and tile change goes to; a subclass that overrides
    /// nothing gives exactly the source's answers.
    /// </summary>
    protected internal readonly IBaseMetric source;

    /// <summary>
    /// Holds what Variance() returned after the latest SelectTile or RefreshMap; it is 0 until one
    /// of them is called and goes stale until the next.
    /// </summary>
    protected internal int xqj;

    protected LayoutBase(IBaseMetric source)
    {
        this.source = source;
    }

    /// <summary>The subband tree of a tile-component.</summary>
    public abstract ParameterSet GetTileParameters(int tile, int component);

    /// <summary>
    /// The source moves first so that Variance(), which by default asks the source, reads the newly
    /// selected state; if a subclass overrides Variance, that override supplies xqj.
    /// </summary>
    public virtual void SelectTile(int x, int y)
    {
        source.SelectTile(x, y);
        xqj = Variance();
    }

    /// <summary>
    /// Same order as SelectTile: the source refreshes, then xqj is read again.
    /// </summary>
    public virtual void RefreshMap()
    {
        source.RefreshMap();
        xqj = Variance();
    }

    /// <summary>
    /// Each query forwards unchanged to source; overriding one changes only this stage's answer,
    /// and only an override of Variance also changes what xqj stores.
    /// </summary>
    public virtual int Total() { return source.Total(); }
    public virtual int Average() { return source.Average(); }
    public virtual int Variance() { return source.Variance(); }
    public virtual int Deviation() { return source.Deviation(); }
    public virtual int Count() { return source.Count(); }
    public virtual int Accumulate(int level) { return source.Accumulate(level); }
    public virtual int AddTotal(int level) { return source.AddTotal(level); }
    public virtual int AddAverage(int level) { return source.AddAverage(level); }
    public virtual int AddVariance(int level) { return source.AddVariance(level); }
    public virtual int AddDeviation(int component) { return source.AddDeviation(component); }
    public virtual int AddCount(int component) { return source.AddCount(component); }
    public virtual int AccumulateRange(int tile, int component, int level) { return source.AccumulateRange(tile, component, level); }
    public virtual int AddTotalRange(int tile, int component, int level) { return source.AddTotalRange(tile, component, level); }
    public virtual int AddTotalPair(int component, int level) { return source.AddTotalPair(component, level); }
    /// <summary>
    /// The source's point is passed back with no change at this stage.
    /// </summary>
    public virtual Point2 AccumulateMatrix(Point2 point) { return source.AccumulateMatrix(point); }
    public virtual int AddAveragePair(int component, int level) { return source.AddAveragePair(component, level); }
    public virtual int AddVariancePair(int component, int level) { return source.AddVariancePair(component, level); }
    public virtual int Normalize(int level) { return source.Normalize(level); }
    public virtual int Round(int level) { return source.Round(level); }
    public virtual Point2 AddTotalMatrix(Point2 point) { return source.AddTotalMatrix(point); }
    public virtual int Normalized() { return source.Normalized(); }
}
