/// <summary>
/// The forward DCT and quantization stage of JPEG compression.
/// </summary>
internal abstract class ForwardTransform
{
    /// <summary>
    /// Transforms count 8x8 blocks of samples, starting at row startRow and column startColumn,
    /// into blocks, quantized with the table numbered quantTable.
    /// </summary>
    public abstract void __n2bd3a4e650f1c233ac21cc13(int quantTable, byte[][] samples, Coefficient[] blocks, int startRow, int startColumn, int count);
}
