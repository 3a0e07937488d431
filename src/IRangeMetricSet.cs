/// <summary>
/// Offers Clamp and ClampAll, each taking an index and a Fragment2 and returning a Fragment2.
/// </summary>
internal interface IRangeMetricSet : IFrameSink, IMetricSet
{
    Fragment2 Clamp(int index, Fragment2 fragment);
    Fragment2 ClampAll(int index, Fragment2 fragment);
}
