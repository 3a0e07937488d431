/// <summary>
/// A JPEG 2000 analysis (forward) wavelet filter, applied by lifting to one line of samples.
/// As an IPageMetrics it answers the filter supports: GetWidth/GetHeight the low-pass analysis
/// negative/positive support, GetBaseline/GetAscent the high-pass analysis ones,
/// GetDescent/GetLeading and GetSpacing/GetPadding the low-pass and high-pass synthesis ones,
/// GetOffset the implementation (0 integer lifting, 1 float lifting), IsWithin whether a
/// transform over part of a line with the given tail and head overlaps equals the full one.
/// </summary>
internal abstract class Slot : IPageMetrics
{
    /// <summary>Filter types, as the COD segment's transformation field writes them.</summary>
    public const int W9X7 = 0;
    public const int W5X3 = 1;

    private static readonly string[][] parameterInfo = new string[][]
    {
        new string[] { StringTable.GetString2(1267952711), null, null, null },
    };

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

    /// <summary>The filter type (W9X7 or W5X3).</summary>
    public abstract int __n55bea3635e960c5feabe4a83();

    /// <summary>The filters' option table (the option name first).</summary>
    public static string[][] pri()
    {
        return parameterInfo;
    }

    /// <summary>
    /// Splits length samples of input (from offset, step apart) whose first sample has an even
    /// position into low-pass and high-pass samples, written step apart from their offsets.
    /// </summary>
    public abstract void AnalyzeLowFirst(object input, int offset, int length, int step, object low, int lowOffset, int lowStep, object high, int highOffset, int highStep);

    /// <summary>As AnalyzeLowFirst, for a line whose first sample has an odd position.</summary>
    public abstract void AnalyzeHighFirst(object input, int offset, int length, int step, object low, int lowOffset, int lowStep, object high, int highOffset, int highStep);

    /// <summary>The low-pass synthesis filter's taps, centred.</summary>
    public abstract float[] GetLowPassSynthesis();

    /// <summary>The high-pass synthesis filter's taps, centred.</summary>
    public abstract float[] GetHighPassSynthesis();

    /// <summary>Index of a sample under whole-sample symmetric extension of a line of length n.</summary>
    protected static int Mirror(int i, int n)
    {
        int period = 2 * (n - 1);
        i = i < 0 ? -i : i;
        i %= period;
        return i < n ? i : period - i;
    }

    /// <summary>
    /// The full-resolution synthesis of one sample of a band: the synthesis filter upsampled and
    /// convolved with wave, the band's own basis at the next level (null for the filter alone).
    /// </summary>
    public static float[] UpsampleAndConvolve(float[] wave, float[] filter)
    {
        if (wave == null)
        {
            return (float[])filter.Clone();
        }
        float[] result = new float[wave.Length * 2 - 1 + filter.Length - 1];
        for (int i = 0; i < wave.Length; i++)
        {
            for (int k = 0; k < filter.Length; k++)
            {
                result[2 * i + k] += wave[i] * filter[k];
            }
        }
        return result;
    }
}

/// <summary>The reversible 5-3 analysis filter (integer lifting, ISO/IEC 15444-1 F.4.8.1).</summary>
internal sealed class AnalysisFilter53 : Slot
{
    private static readonly float[] LowPass = { 0.5f, 1f, 0.5f };
    private static readonly float[] HighPass = { -0.125f, -0.25f, 0.75f, -0.25f, -0.125f };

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
    public override int __n55bea3635e960c5feabe4a83() { return W5X3; }
    public override float[] GetLowPassSynthesis() { return LowPass; }
    public override float[] GetHighPassSynthesis() { return HighPass; }

    public override bool IsWithin(int tailOverlap, int headOverlap, int length)
    {
        return tailOverlap >= 2 && headOverlap >= (length % 2 == 0 ? 1 : 2);
    }

    public override void AnalyzeLowFirst(object input, int offset, int length, int step, object low, int lowOffset, int lowStep, object high, int highOffset, int highStep)
    {
        Analyze((int[])input, offset, length, step, 0, (int[])low, lowOffset, lowStep, (int[])high, highOffset, highStep);
    }

    public override void AnalyzeHighFirst(object input, int offset, int length, int step, object low, int lowOffset, int lowStep, object high, int highOffset, int highStep)
    {
        Analyze((int[])input, offset, length, step, 1, (int[])low, lowOffset, lowStep, (int[])high, highOffset, highStep);
    }

    private static void Analyze(int[] input, int offset, int length, int step, int parity, int[] low, int lowOffset, int lowStep, int[] high, int highOffset, int highStep)
    {
        if (length == 1)
        {
            if (parity == 0)
            {
                low[lowOffset] = input[offset];
            }
            else
            {
                high[highOffset] = input[offset] * 2;
            }
            return;
        }
        int[] x = new int[length];
        for (int i = 0; i < length; i++)
        {
            x[i] = input[offset + i * step];
        }
        int[] y = (int[])x.Clone();
        // Predict: each odd-position sample less the mean of its neighbours.
        for (int i = 1 - parity; i < length; i += 2)
        {
            y[i] = x[i] - ((x[Mirror(i - 1, length)] + x[Mirror(i + 1, length)]) >> 1);
        }
        // Update: each even-position sample plus a quarter of its neighbouring details.
        for (int i = parity; i < length; i += 2)
        {
            y[i] = x[i] + ((y[Mirror(i - 1, length)] + y[Mirror(i + 1, length)] + 2) >> 2);
        }
        for (int i = parity, k = lowOffset; i < length; i += 2, k += lowStep)
        {
            low[k] = y[i];
        }
        for (int i = 1 - parity, k = highOffset; i < length; i += 2, k += highStep)
        {
            high[k] = y[i];
        }
    }
}

/// <summary>The irreversible 9-7 analysis filter (float lifting, ISO/IEC 15444-1 F.4.8.2).</summary>
internal sealed class AnalysisFilter97 : Slot
{
    private const float Alpha = -1.586134342f;
    private const float Beta = -0.05298011854f;
    private const float Gamma = 0.8829110762f;
    private const float Delta = 0.4435068522f;
    private const float K = 1.230174105f;

    private static readonly float[] LowPass = { -0.091271763114f, -0.057543526229f, 0.591271763114f, 1.115087052457f, 0.591271763114f, -0.057543526229f, -0.091271763114f };
    private static readonly float[] HighPass = { 0.026748757411f, 0.016864118443f, -0.078223266529f, -0.266864118443f, 0.602949018236f, -0.266864118443f, -0.078223266529f, 0.016864118443f, 0.026748757411f };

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
    public override int __n55bea3635e960c5feabe4a83() { return W9X7; }
    public override float[] GetLowPassSynthesis() { return LowPass; }
    public override float[] GetHighPassSynthesis() { return HighPass; }

    public override bool IsWithin(int tailOverlap, int headOverlap, int length)
    {
        return tailOverlap >= 4 && headOverlap >= (length % 2 == 0 ? 3 : 4);
    }

    public override void AnalyzeLowFirst(object input, int offset, int length, int step, object low, int lowOffset, int lowStep, object high, int highOffset, int highStep)
    {
        Analyze((float[])input, offset, length, step, 0, (float[])low, lowOffset, lowStep, (float[])high, highOffset, highStep);
    }

    public override void AnalyzeHighFirst(object input, int offset, int length, int step, object low, int lowOffset, int lowStep, object high, int highOffset, int highStep)
    {
        Analyze((float[])input, offset, length, step, 1, (float[])low, lowOffset, lowStep, (float[])high, highOffset, highStep);
    }

    private static void Analyze(float[] input, int offset, int length, int step, int parity, float[] low, int lowOffset, int lowStep, float[] high, int highOffset, int highStep)
    {
        if (length == 1)
        {
            if (parity == 0)
            {
                low[lowOffset] = input[offset];
            }
            else
            {
                high[highOffset] = input[offset] * 2;
            }
            return;
        }
        float[] y = new float[length];
        for (int i = 0; i < length; i++)
        {
            y[i] = input[offset + i * step];
        }
        Lift(y, 1 - parity, Alpha);
        Lift(y, parity, Beta);
        Lift(y, 1 - parity, Gamma);
        Lift(y, parity, Delta);
        for (int i = parity, k = lowOffset; i < length; i += 2, k += lowStep)
        {
            low[k] = y[i] / K;
        }
        for (int i = 1 - parity, k = highOffset; i < length; i += 2, k += highStep)
        {
            high[k] = y[i] * K;
        }
    }

    /// <summary>Adds factor times the sum of both neighbours to every other sample from first.</summary>
    private static void Lift(float[] y, int first, float factor)
    {
        int n = y.Length;
        for (int i = first; i < n; i += 2)
        {
            y[i] += factor * (y[Mirror(i - 1, n)] + y[Mirror(i + 1, n)]);
        }
    }
}
