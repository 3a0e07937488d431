/*
 * A tree node that can be split exactly once. The split stores two Cell3 metrics and creates four
 * empty child nodes, each linked back to this node as its parent. Both ParentMetrics and
 * LeftMetrics return the first split metric, which stays null until Split has run.
 */
using System;

internal sealed class ParameterSet : SubbandNode
{
    private ParameterSet parent;

    private ParameterSet left;

    private ParameterSet right;

    private ParameterSet top;

    private ParameterSet bottom;

    public Cell3 SplitFirst;

    public Cell3 SplitSecond;

    public int Level;

    public ParameterSet()
    {
    }

    public ParameterSet(int first, int second, int third, int fourth, int fifth, IPageMetrics[] starts, IPageMetrics[] ends)
        : base(first, second, third, fourth, fifth, starts, ends)
    {
    }

    public override SubbandNode Parent
    {
        get
        {
            SubbandNode node = parent;
            return node;
        }
    }

    public override SubbandNode Left
    {
        get
        {
            SubbandNode node = left;
            return node;
        }
    }

    public override SubbandNode Right
    {
        get
        {
            SubbandNode node = right;
            return node;
        }
    }

    public override SubbandNode Top
    {
        get
        {
            SubbandNode node = top;
            return node;
        }
    }

    public override SubbandNode Bottom
    {
        get
        {
            SubbandNode node = bottom;
            return node;
        }
    }

    public override IPageMetrics ParentMetrics
    {
        get
        {
            IPageMetrics metrics = SplitFirst;
            return metrics;
        }
    }

    public override IPageMetrics LeftMetrics
    {
        get
        {
            IPageMetrics metrics = SplitFirst;
            return metrics;
        }
    }

    protected internal override SubbandNode Split(IPageMetrics first, IPageMetrics second)
    {
        // The plg flag blocks a second split, which would otherwise replace the existing children.
        bool alreadySplit = plg;
        if (alreadySplit) {
            throw new ArgumentException();
        }

        plg = true;
        // The metrics are cast to Cell3, so a metrics object of any other type throws
        // InvalidCastException.
        SplitFirst = (Cell3)(object)first;
        SplitSecond = (Cell3)(object)second;
        left = new ParameterSet();
        top = new ParameterSet();
        right = new ParameterSet();
        bottom = new ParameterSet();
        // Every child is given its parent link before __nb41d8586174903a8768d2bc1 runs.
        left.parent = this;
        right.parent = this;
        top.parent = this;
        bottom.parent = this;
        __nb41d8586174903a8768d2bc1();
        // Only the left child is returned; callers reach the others through the Right, Top and
        // Bottom properties.
        SubbandNode result = left;
        return result;
    }
}
