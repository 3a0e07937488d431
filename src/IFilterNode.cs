/// <summary>
/// Finds indexes, also within a start and end range, and resolves or sets a Fragment2 at an index.
/// </summary>
internal interface IFilterNode : IFrameSink, IMetricSet
{
    int FindIndex(int index);
    int FindIndexInRange(int start, int end);
    Fragment2 ResolveItem(int index, Fragment2 item);
    Fragment2 SetItem(int index, Fragment2 item);
}
