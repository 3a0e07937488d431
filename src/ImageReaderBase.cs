using System;

/// <summary>
/// A reader of an image file's samples: the image width (adeo), height (adep) and number of
/// components (adeq), read a block of a component at a time. The image is one tile.
/// </summary>
internal abstract class ImageReaderBase : IDisposable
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
}
