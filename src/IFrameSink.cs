/// <summary>
/// Metric set reporting count and capacity, checking a start–end range and returning a Block slice.
/// </summary>
internal interface IFrameSink : IMetricSet {
    int GetCount();
    int GetCapacity();
    bool IsRangeValid(int start, int end);
    Block GetSlice(int start, int end);
}
