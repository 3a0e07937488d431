/// <summary>
/// Metric set that validates a start–end range and finds the index of a value.
/// </summary>
internal interface IRangeChecker : IMetricSet {
    bool IsRangeOk(int start, int end);
    int GetIndexOf(int value);
}
