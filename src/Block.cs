/// <summary>
/// A node of the subband tree of a JPEG 2000 encoder: the analysis filters that split it
/// (HorizontalFilter, VerticalFilter), the L2 norm of its synthesis basis waveform (how much an
/// error in one of its coefficients weighs in the image) and the weight of its quantization
/// step in the squared error (StepWmse, 0 until the quantizer sets it).
/// </summary>
internal sealed class Block : SubbandNode
{
    private Block parent;
    private Block ll;
    private Block hl;
    private Block lh;
    private Block hh;

    public Slot HorizontalFilter;
    public Slot VerticalFilter;
    public float L2Norm = -1f;
    public float StepWmse;

    public Block()
    {
    }

    public Block(int width, int height, int x, int y, int levels, IPageMetrics[] horizontal, IPageMetrics[] vertical)
        : base(width, height, x, y, levels, horizontal, vertical)
    {
        ComputeNorms(this);
    }

    public override SubbandNode Parent { get { return parent; } }
    public override SubbandNode Left { get { return ll; } }
    public override SubbandNode Right { get { return hl; } }
    public override SubbandNode Top { get { return lh; } }
    public override SubbandNode Bottom { get { return hh; } }
    public override IPageMetrics ParentMetrics { get { return HorizontalFilter; } }
    public override IPageMetrics LeftMetrics { get { return VerticalFilter; } }

    protected internal override SubbandNode Split(IPageMetrics first, IPageMetrics second)
    {
        if (plg)
        {
            throw new System.ArgumentException();
        }
        plg = true;
        HorizontalFilter = (Slot)first;
        VerticalFilter = (Slot)second;
        ll = new Block();
        hl = new Block();
        lh = new Block();
        hh = new Block();
        ll.parent = this;
        hl.parent = this;
        lh.parent = this;
        hh.parent = this;
        __nb41d8586174903a8768d2bc1();
        return ll;
    }

    /// <summary>
    /// Sets the L2 norm of every leaf below node: the norm of the separable product of its
    /// horizontal and vertical waveforms, each built by going up the tree and synthesizing the
    /// band through the parent's low-pass or high-pass filter.
    /// </summary>
    private static void ComputeNorms(Block node)
    {
        if (node.plg)
        {
            ComputeNorms(node.ll);
            ComputeNorms(node.hl);
            ComputeNorms(node.lh);
            ComputeNorms(node.hh);
            return;
        }
        float[] horizontal = null;
        float[] vertical = null;
        for (Block child = node; child.parent != null; child = child.parent)
        {
            Block up = child.parent;
            bool highX = child.plh == OrientHL || child.plh == OrientHH;
            bool highY = child.plh == OrientLH || child.plh == OrientHH;
            horizontal = Slot.UpsampleAndConvolve(horizontal, highX ? up.HorizontalFilter.GetHighPassSynthesis() : up.HorizontalFilter.GetLowPassSynthesis());
            vertical = Slot.UpsampleAndConvolve(vertical, highY ? up.VerticalFilter.GetHighPassSynthesis() : up.VerticalFilter.GetLowPassSynthesis());
        }
        node.L2Norm = (float)System.Math.Sqrt(SquareSum(horizontal) * SquareSum(vertical));
    }

    private static double SquareSum(float[] wave)
    {
        if (wave == null)
        {
            return 1.0;
        }
        double sum = 0.0;
        foreach (float value in wave)
        {
            sum += value * value;
        }
        return sum;
    }
}
