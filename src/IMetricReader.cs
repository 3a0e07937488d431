/// <summary>
/// Gives a minimum, a maximum and a ParameterSet for each tile and component pair.
/// </summary>
internal interface IMetricReader : IBaseMetric
{
    int Minimum();
    int Maximum();
    ParameterSet GetTileParameters(int tile, int component);
}
