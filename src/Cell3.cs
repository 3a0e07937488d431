/// <summary>
/// A JPEG 2000 synthesis (inverse) wavelet filter: it joins a line's low-pass and high-pass
/// samples back into one line. Its IPageMetrics supports mean what Slot's do.
/// </summary>
internal abstract class Cell3 : IPageMetrics
{
    public abstract int GetWidth();
    public abstract int GetHeight();
    public abstract int GetBaseline();
    public abstract int GetAscent();
    public abstract int GetDescent();
    public abstract int GetLeading();
    public abstract int GetSpacing();
    public abstract int GetPadding();
    public abstract int GetOffset();
    public abstract bool IsWithin(int tailOverlap, int headOverlap, int length);

    /// <summary>The type of the samples it filters (IMatrixOperand.Kind: 3 int, 4 float).</summary>
    public abstract int __n86ccf75ece7c4d55578182ce();

    /// <summary>Whether the transform is reversible (lossless).</summary>
    public abstract bool __n5f1152aa2a60d9ccef3a135a();

    /// <summary>
    /// Joins low and high samples (step apart from their offsets) into length output samples
    /// written step apart from offset; lowFirst tells whether the line's first sample has an
    /// even position.
    /// </summary>
    public abstract void Synthesize(object low, int lowOffset, int lowStep, object high, int highOffset, int highStep, object output, int offset, int length, int step, bool lowFirst);

    /// <summary>Index of a sample under whole-sample symmetric extension of a line of length n.</summary>
    protected static int Mirror(int i, int n)
    {
        int period = 2 * (n - 1);
        i = (i < 0 ? -i : i) % period;
        return i < n ? i : period - i;
    }
}

/// <summary>The reversible 5-3 synthesis filter (integer lifting, ISO/IEC 15444-1 F.3.8.1).</summary>
internal sealed class SynthesisFilter53 : Cell3
{
    public override int GetWidth() { return 2; }
    public override int GetHeight() { return 2; }
    public override int GetBaseline() { return 1; }
    public override int GetAscent() { return 1; }
    public override int GetDescent() { return 1; }
    public override int GetLeading() { return 1; }
    public override int GetSpacing() { return 2; }
    public override int GetPadding() { return 2; }
    public override int GetOffset() { return 0; }
    public override int __n86ccf75ece7c4d55578182ce() { return 3; }
    public override bool __n5f1152aa2a60d9ccef3a135a() { return true; }

    public override bool IsWithin(int tailOverlap, int headOverlap, int length)
    {
        return tailOverlap >= 2 && headOverlap >= (length % 2 == 0 ? 1 : 2);
    }

    public override void Synthesize(object low, int lowOffset, int lowStep, object high, int highOffset, int highStep, object output, int offset, int length, int step, bool lowFirst)
    {
        int[] l = (int[])low;
        int[] h = (int[])high;
        int[] x = (int[])output;
        int parity = lowFirst ? 0 : 1;
        if (length == 1)
        {
            x[offset] = lowFirst ? l[lowOffset] : h[highOffset] / 2;
            return;
        }
        int[] y = new int[length];
        for (int i = parity, k = lowOffset; i < length; i += 2, k += lowStep)
        {
            y[i] = l[k];
        }
        for (int i = 1 - parity, k = highOffset; i < length; i += 2, k += highStep)
        {
            y[i] = h[k];
        }
        // Undo the update on even positions, then the prediction on odd ones.
        for (int i = parity; i < length; i += 2)
        {
            y[i] -= (y[Mirror(i - 1, length)] + y[Mirror(i + 1, length)] + 2) >> 2;
        }
        for (int i = 1 - parity; i < length; i += 2)
        {
            y[i] += (y[Mirror(i - 1, length)] + y[Mirror(i + 1, length)]) >> 1;
        }
        for (int i = 0; i < length; i++)
        {
            x[offset + i * step] = y[i];
        }
    }

}

/// <summary>The irreversible 9-7 synthesis filter (float lifting, ISO/IEC 15444-1 F.3.8.2).</summary>
internal sealed class SynthesisFilter97 : Cell3
{
    private const float Alpha = -1.586134342f;
    private const float Beta = -0.05298011854f;
    private const float Gamma = 0.8829110762f;
    private const float Delta = 0.4435068522f;
    private const float K = 1.230174105f;

    public override int GetWidth() { return 4; }
    public override int GetHeight() { return 4; }
    public override int GetBaseline() { return 3; }
    public override int GetAscent() { return 3; }
    public override int GetDescent() { return 3; }
    public override int GetLeading() { return 3; }
    public override int GetSpacing() { return 4; }
    public override int GetPadding() { return 4; }
    public override int GetOffset() { return 1; }
    public override int __n86ccf75ece7c4d55578182ce() { return 4; }
    public override bool __n5f1152aa2a60d9ccef3a135a() { return false; }

    public override bool IsWithin(int tailOverlap, int headOverlap, int length)
    {
        return tailOverlap >= 4 && headOverlap >= (length % 2 == 0 ? 3 : 4);
    }

    public override void Synthesize(object low, int lowOffset, int lowStep, object high, int highOffset, int highStep, object output, int offset, int length, int step, bool lowFirst)
    {
        float[] l = (float[])low;
        float[] h = (float[])high;
        float[] x = (float[])output;
        int parity = lowFirst ? 0 : 1;
        if (length == 1)
        {
            x[offset] = lowFirst ? l[lowOffset] : h[highOffset] / 2;
            return;
        }
        float[] y = new float[length];
        for (int i = parity, k = lowOffset; i < length; i += 2, k += lowStep)
        {
            y[i] = l[k] * K;
        }
        for (int i = 1 - parity, k = highOffset; i < length; i += 2, k += highStep)
        {
            y[i] = h[k] / K;
        }
        Lift(y, parity, -Delta);
        Lift(y, 1 - parity, -Gamma);
        Lift(y, parity, -Beta);
        Lift(y, 1 - parity, -Alpha);
        for (int i = 0; i < length; i++)
        {
            x[offset + i * step] = y[i];
        }
    }

    private static void Lift(float[] y, int first, float factor)
    {
        int n = y.Length;
        for (int i = first; i < n; i += 2)
        {
            y[i] += factor * (y[Mirror(i - 1, n)] + y[Mirror(i + 1, n)]);
        }
    }
}
