/// <summary>
/// The wavelet coefficients of one JPEG 2000 code-block on their way from the forward
/// transform through the quantizer to the entropy coder: its indices (Column, Row) in its
/// subband, its place (X, Y) and size there, the subband, where its first sample sits in Payload
/// (Offset) and the row stride; after quantization the samples are sign-magnitude integers with
/// MagnitudeBits magnitude bits below the sign bit, StepSize the quantization step and
/// ConvertFactor the factor that turned a sample into its quantized value. Kind tells the
/// payload type (3: int[], 4: float[]).
/// </summary>
internal sealed class Fragment2
{
    public int Column;
    public int Row;
    public int X;
    public int Y;
    public int Width;
    public int Height;
    public Block Subband;
    public int Offset;
    public int Stride;
    public int Kind = 3;
    public object Payload;
    public int MagnitudeBits;
    /// <summary>The weight of this block's distortion in the rate allocation.</summary>
    public float WmseScaling = 1f;
    public double ConvertFactor;
    public double StepSize;

    /// <summary>Copies the place, size and subband of another block (not its samples).</summary>
    public void CopyGeometry(Fragment2 other)
    {
        Column = other.Column;
        Row = other.Row;
        X = other.X;
        Y = other.Y;
        Width = other.Width;
        Height = other.Height;
        Subband = other.Subband;
        WmseScaling = other.WmseScaling;
    }
}
