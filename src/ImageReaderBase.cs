using System;

/// <summary>
/// A reader of an image file's samples: the image width (adeo), height (adep) and number of
/// components (adeq), read a block of a component at a time. As a source of image data (see
/// MatrixBase for the meaning of the IMetricSet names) the image is one tile at the origin, with
/// no subsampling.
/// </summary>
internal abstract class ImageReaderBase : IDisposable, IExtendedMetricSet
{
    protected int adeo;
    protected int adep;
    protected int adeq;

    public int GetWidth()
    {
        return adeo;
    }

    public int GetHeight()
    {
        return adep;
    }

    public int GetComponentCount()
    {
        return adeq;
    }

    public abstract void Dispose();

    /// <summary>The number of bits of a component's samples.</summary>
    public abstract int GetBitDepth(int component);

    /// <summary>The number of fraction bits of a component's samples (0: integers).</summary>
    public abstract int __nf4a0a3fc6fdef42392d9fee5(int component);

    /// <summary>
    /// Fills region (its position and size set) with the component's samples; the returned block
    /// may share the reader's own array.
    /// </summary>
    public abstract IMatrixOperand __nf4a0a3fc6fdef42392d9fee5(IMatrixOperand region, int component);

    /// <summary>As the above, with data the caller may keep.</summary>
    public abstract IMatrixOperand ReadRegion(IMatrixOperand region, int component);

    /// <summary>Whether the component's samples were signed in the file.</summary>
    public abstract bool HasFlag(int component);

    public int Width() { return adeo; }
    public int Height() { return adep; }
    public int Depth() { return adeo; }
    public int Stride() { return adep; }
    public int Offset() { return adeo; }
    public int Length() { return adep; }
    public int Rank() { return adeq; }
    public int Phase() { return 0; }
    public int Gain() { return 0; }
    public int Scale() { return 0; }
    public int Bias() { return 0; }
    public int Level() { return 1; }
    public int ShiftLeft(int component) { return 1; }
    public int SetWidth(int component) { return 1; }
    public int SetSize(int tile, int component) { return adep; }
    public int ShiftLeft(int tile, int component) { return adeo; }
    public int SetHeight(int component) { return adeo; }
    public int SetDepth(int component) { return adep; }
    public int SetStride(int component) { return GetBitDepth(component); }
    public int SetOffset(int component) { return 0; }
    public int SetLength(int component) { return 0; }

    public Point2 ShiftLeftMatrix(Point2 point)
    {
        if (point == null)
        {
            return new Point2(0, 0);
        }
        point.X = 0;
        point.Y = 0;
        return point;
    }

    public Point2 SetWidthMatrix(Point2 point)
    {
        if (point == null)
        {
            return new Point2(1, 1);
        }
        point.X = 1;
        point.Y = 1;
        return point;
    }

    public int ScanValue(int component) { return __nf4a0a3fc6fdef42392d9fee5(component); }
    public IMatrixOperand ScanValue(IMatrixOperand operand, int component) { return __nf4a0a3fc6fdef42392d9fee5(operand, component); }
    public IMatrixOperand ScanValueAlt(IMatrixOperand operand, int component) { return ReadRegion(operand, component); }
}
