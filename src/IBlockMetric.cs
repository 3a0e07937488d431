/// <summary>
/// Joins IMetricReader and IBaseMetric, adding ComputeBlock, which returns a BlockResult.
/// </summary>
internal interface IBlockMetric : IMetricReader, IBaseMetric
{
    BlockResult ComputeBlock(int x, int y, int level, ParameterSet parameters, int start, int end, BlockResult result);
}
