/// <summary>
/// The stage of JPEG compression that turns input rows into downsampled row groups.
/// </summary>
internal abstract class SamplePreparer
{
    /// <summary>
    /// Takes rows from input (from inputRow, up to inputCount) and fills row groups of output
    /// (from outputGroup, up to outputCount), moving both counters on.
    /// </summary>
    public abstract void fad(byte[][] input, ref int inputRow, int inputCount, byte[][][] output, ref int outputGroup, int outputCount);
}
