using System;
using System.Collections;
using System.IO;

/// <summary>
/// Handler taking two ints and returning a Cell5.
/// </summary>
internal delegate Cell5 IntPairHandler(int first, int second);
/// <summary>
/// Threshold is static readonly with no initializer shown here, so it reads as 0 unless a static
/// constructor sets it.
/// </summary>
internal struct Constants
{
    public static readonly int Threshold;
}
/// <summary>
/// Measure and Estimate each have an operand-taking overload that also receives position, level and
/// parameters.
/// </summary>
internal interface IDualMetric : IMetricReader, IBaseMetric
{
    int Measure(int value);
    int Estimate(int value);
    IMatrixOperand MeasureWith(int x, int y, int level, ParameterSet parameters, IMatrixOperand operand);
    IMatrixOperand EstimateWith(int x, int y, int level, ParameterSet parameters, IMatrixOperand operand);
}
internal interface IIndexedCollection
{
    /// <summary>
    /// IndexerName fixes the indexer's metadata name as Item, which is also the default name.
    /// </summary>
    [System.Runtime.CompilerServices.IndexerName("Item")]
    int this[int index]
    {
        get;
    }
    int Size();
}
/// <summary>
/// Load is overloaded by source kind (import source, stream, path), with optional BiffVersion or
/// password; the bool-returning overloads report success.
/// </summary>
internal interface IFileHandler
{
    void Load(ImportSource source);
    void Reset();
    void Clear();
    bool Load(Stream stream);
    bool Load(Stream stream, BiffVersion version);
    bool Load(String path, BiffVersion version);
    bool Load(String path, String password);
    /// <summary>
    /// Check takes a stream like Load but is a separate call in the contract.
    /// </summary>
    bool Check(Stream stream);
    bool Load(Stream stream, String password);
    void Finish();
}
internal interface IMetricReader : IBaseMetric
{
    int Minimum();
    int Maximum();
}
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
}
internal interface IBlockMetric : IMetricReader, IBaseMetric
{
    BlockResult ComputeBlock(int x, int y, int level, ParameterSet parameters, int start, int end, BlockResult result);
}
internal interface IStreamFilter
{
    Stream Filter(Stream input);
    Stream Restore(Stream input);
}
/// <summary>
/// Begin has a parameterless overload and a stream overload, paired with a single End.
/// </summary>
internal interface IRenderer
{
    void Render(Credential credential);
    void Begin();
    void RenderStream(Stream stream);
    void RenderElement(ElementNode2 element);
    void End();
    void RenderResult(ISigner signer);
    void Begin(Stream stream);
}
internal interface IBlockDecoder
{
    byte[] Decode(EncryptionContext context, HashAlgorithm algorithm, byte[] data);
}
/// <summary>
/// Joins a frame sink with the metric set and adds two fragment clamps by index.
/// </summary>
internal interface IRangeMetricSet : IFrameSink, IMetricSet
{
    Fragment2 Clamp(int index, Fragment2 fragment);
    Fragment2 ClampAll(int index, Fragment2 fragment);
}
internal interface IWriter
{
    void Write(int value);
    void Write(byte[] buffer);
    void Write(byte[] buffer, int offset, int count);
}
public delegate void ProgressCallback();
/// <summary>
/// The block calls read count bytes from input at offset and write into output at outputOffset,
/// returning an int.
/// </summary>
internal interface IChecksumCalculator
{
    int Crc();
    int CrcBlock(byte[] input, int offset, int count, byte[] output, int outputOffset);
    int Digest();
    int DigestBlock(byte[] input, int offset, int count, byte[] output, int outputOffset);
}
/// <summary>
/// Callback invoked with an item's index, the count and the item.
/// </summary>
internal delegate void ItemVisitor(int index, int count, Object item);
internal interface IToggle
{
    bool IsEnabled();
    void SetEnabled(bool enabled);
}
