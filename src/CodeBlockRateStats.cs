/// <summary>
/// One JPEG 2000 code-block as the entropy coder leaves it for the rate allocator: its indices
/// in the subband, the coded data, the number of most-significant bit-planes that are all zero,
/// and for each coding pass the bytes (Rates) and the distortion removed (Distortions) up to its
/// end, and whether the pass ends a terminated segment. The passes on the convex hull of the
/// rate-distortion curve are the only useful truncation points: ValidPasses lists them and
/// Slopes holds their distortion-rate slopes, decreasing.
/// </summary>
internal sealed class CodeBlockRateStats
{
    public int Column;
    public int Row;
    public int ZeroBitPlanes;
    public byte[] Data;
    public int[] Rates;
    public double[] Distortions;
    public bool[] Terminated;
    public int[] ValidPasses;
    public float[] Slopes;

    public CodeBlockRateStats(int column, int row, int zeroBitPlanes, byte[] data, int[] rates, double[] distortions, bool[] terminated)
    {
        Column = column;
        Row = row;
        ZeroBitPlanes = zeroBitPlanes;
        Data = data;
        Rates = rates;
        Distortions = distortions;
        Terminated = terminated;
        SelectConvexHull();
    }

    /// <summary>The number of coding passes.</summary>
    public int PassCount
    {
        get { return Rates == null ? 0 : Rates.Length; }
    }

    /// <summary>
    /// Keeps the passes whose slope from the previous kept point is below the slope before it,
    /// dropping those that would make the curve non-convex (ISO/IEC 15444-1 J.14.2).
    /// </summary>
    private void SelectConvexHull()
    {
        int n = PassCount;
        int[] kept = new int[n];
        float[] slopes = new float[n];
        int count = 0;
        for (int i = 0; i < n; i++)
        {
            while (true)
            {
                int prevRate = count == 0 ? 0 : Rates[kept[count - 1]];
                double prevDist = count == 0 ? 0.0 : Distortions[kept[count - 1]];
                int deltaRate = Rates[i] - prevRate;
                double deltaDist = Distortions[i] - prevDist;
                if (deltaDist <= 0.0)
                {
                    break;
                }
                float slope = deltaRate <= 0 ? float.MaxValue : (float)(deltaDist / deltaRate);
                if (count > 0 && slope >= slopes[count - 1])
                {
                    count--;
                    continue;
                }
                kept[count] = i;
                slopes[count] = slope;
                count++;
                break;
            }
        }
        ValidPasses = new int[count];
        Slopes = new float[count];
        System.Array.Copy(kept, ValidPasses, count);
        System.Array.Copy(slopes, Slopes, count);
    }
}
