/// <summary>
/// Metric reader that renders a square tile at x and y into a target operand, with a clipped
/// variant.
/// </summary>
internal interface ITileRenderer : IMetricReader, IBaseMetric {
    IMatrixOperand RenderTile(int x, int y, int size, ParameterSet parameters, IMatrixOperand target);
    IMatrixOperand RenderTileClipped(int x, int y, int size, ParameterSet parameters, IMatrixOperand target);
}
