/*
 * Wraps an inner tile source and maps indices through an integer array: baseMap is given at
 * construction, and activeMap is the array that Measure reads. SelectTile and RefreshMap forward
 * to the inner source and store Variance() in xqj. They then choose activeMap as baseMap itself or
 * as the result of ArrayUtil2.sbq with mode 1 or 2, based on the subsampling source and, for
 * tiles, the row predicate. Minimum, Maximum and tile parameters pass straight through.
 */
using System;
using System.Security.Cryptography;
using System.Windows.Media.Effects;
using System.Linq;

internal abstract class IndexMapBase : LayoutBase, IDualMetric, IMetricReader, IBaseMetric
{
    protected internal ITileRenderer innerSource;

    /// <summary>
    /// Null until SelectTile or RefreshMap runs, so Measure must come after one of them.
    /// </summary>
    protected internal int[] activeMap = null;

    protected internal int[] baseMap = null;

    private ShapeBase3 subsamplingSource;

    private FilterPairSpec rowPredicate;

    private static readonly string[][] names;

    public virtual int Minimum()
    {
        return this.innerSource.Minimum();
    }

    public static string[][] GetNames()
    {
        return IndexMapBase.names;
    }

    public abstract IMatrixOperand MeasureWith(int index, int offset, int length, ParameterSet parameters, IMatrixOperand operand);

    public virtual int Maximum()
    {
        return this.innerSource.Maximum();
    }

    public virtual int Measure(int index)
    {
        return this.activeMap[index];
    }

    public abstract int Estimate(int index);

    public abstract IMatrixOperand EstimateWith(int index, int offset, int length, ParameterSet parameters, IMatrixOperand operand);

    public override ParameterSet GetTileParameters(int x, int y)
    {
        return ((IMetricReader)this.innerSource).GetTileParameters(x, y);
    }

    public override void SelectTile(int x, int y)
    {
        ((IBaseMetric)this.innerSource).SelectTile(x, y);
        this.xqj = this.Variance();
        // The mode stays 0 when the subsampling source returns zero for xqj. Otherwise up to three
        // components are checked: all three clear gives mode 1, none clear gives mode 2, and a mix
        // throws. With fewer than three components, only the none-clear case avoids the exception.
        int mode = 0;
        if ((int)((SlotSource)this.subsamplingSource).__n53d36e870937ed7c116eaf18(this.xqj) != 0)
        {
            int componentCount = (((IBaseMetric)this.innerSource).Average() > 3) ? 3 : ((IBaseMetric)this.innerSource).Average();
            int clearCount = 0;
            for (int i = 0; i < componentCount; i++)
            {
                clearCount += (this.rowPredicate.AreBothRowsClear(this.xqj, i) ? 1 : 0);
            }
            if (clearCount == 3)
            {
                mode = 1;
            }
            else if (clearCount == 0)
            {
                mode = 2;
            }
            else
            {
                throw new ArgumentException(StringTable.GetString2(1267955048) + this.xqj.ToString());
            }
        }
        switch (mode)
        {
            case 0:
                // Mode 0 makes activeMap the baseMap array itself, not a copy.
                this.activeMap = this.baseMap;
                break;
            case 1:
                this.activeMap = ArrayUtil2.sbq(this.baseMap, 1, (int[])null);
                break;
            case 2:
                this.activeMap = ArrayUtil2.sbq(this.baseMap, 2, (int[])null);
                break;
            default:
                throw new ArgumentException(StringTable.GetString2(1267954346) + this.xqj.ToString());
        }
    }

    public override void RefreshMap()
    {
        ((IBaseMetric)this.innerSource).RefreshMap();
        this.xqj = this.Variance();
        // Here the subsampling result is used directly as the mode, and any value other than 0, 1
        // or 2 throws.
        int mode = (int)((SlotSource)this.subsamplingSource).__n53d36e870937ed7c116eaf18(this.xqj);
        switch (mode)
        {
            case 0:
                this.activeMap = this.baseMap;
                break;
            case 1:
                this.activeMap = ArrayUtil2.sbq(this.baseMap, 1, (int[])null);
                break;
            case 2:
                this.activeMap = ArrayUtil2.sbq(this.baseMap, 2, (int[])null);
                break;
            default:
                throw new ArgumentException(StringTable.GetString2(1267954346) + this.xqj.ToString());
        }
    }

    public IndexMapBase(ITileRenderer source, int[] map, DecoderSpecs options) : base(source)
    {
        // The map needs one entry per unit of the inner source's Average(); a mismatched length
        // throws ArgumentException before any field is set.
        if (map.Length != ((IBaseMetric)source).Average())
        {
            throw new ArgumentException();
        }
        this.innerSource = source;
        this.baseMap = map;
        this.subsamplingSource = options.aetk;
        this.rowPredicate = options.aetf;
    }
}
