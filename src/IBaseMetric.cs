/// <summary>
/// Contract of integer operations: parameterless readers; single-value, pair and three-value
/// adders; two Point2 transforms; Normalize, Round and Normalized; and SelectTile with RefreshMap.
/// Implementations are not part of it.
/// </summary>
internal interface IBaseMetric
{
    int Total();
    int Average();
    int Variance();
    int Deviation();
    int Count();
    int Accumulate(int value);
    int AddTotal(int value);
    int AddAverage(int value);
    int AddVariance(int value);
    int AddDeviation(int value);
    int AddCount(int value);
    int AccumulateRange(int first, int second, int third);
    int AddTotalRange(int first, int second, int third);
    int AddTotalPair(int first, int second);
    Point2 AccumulateMatrix(Point2 point);
    int AddAveragePair(int first, int second);
    int AddVariancePair(int first, int second);
    int Normalize(int value);
    int Round(int value);
    Point2 AddTotalMatrix(Point2 point);
    int Normalized();
    void SelectTile(int x, int y);
    void RefreshMap();
}
