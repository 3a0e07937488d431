/// <summary>
/// Frame sink that adds per-index range counts and sums, range checks, and merging of
/// CodeBlockRateStats.
/// </summary>
internal interface IRangeAccessor : IFrameSink, IMetricSet {
    CodeBlockRateStats MergeWith(int index, CodeBlockRateStats other);
    int CountRange(int index, int start, int end);
    int SumRange(int index, int start, int end);
    bool HasRange(int start, int end);
}
