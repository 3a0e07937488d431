/// <summary>
/// Pairs Measure and Estimate, each on a single int or on a sample block with given coordinates,
/// level and ParameterSet.
/// </summary>
internal interface IDualMetric : IMetricReader, IBaseMetric
{
    int Measure(int value);
    int Estimate(int value);
    IMatrixOperand MeasureWith(int x, int y, int level, ParameterSet parameters, IMatrixOperand operand);
    IMatrixOperand EstimateWith(int x, int y, int level, ParameterSet parameters, IMatrixOperand operand);
}
