/// <summary>
/// Builds a lookup table that maps each integer input from 0 to a maximum onto an sRGB-encoded
/// short, then applies it pixel by pixel to integer or float matrix views. The constructor samples
/// a GammaCurve at offset+1 points and encodes each sample with either the sRGB linear segment or
/// the 1/2.4 power segment, scaled to 0–255 and shifted down by tableSize. Both ApplyGamma
/// overloads clamp each input into the table's index range and write the looked-up value into the
/// destination.
/// </summary>
sealed class SrgbGammaTable
{
    private short[] transferTable = null;
    private int typeOfCurve = 0;
    private GammaCurve gm = null;

    public SrgbGammaTable(GammaSource ticks, int offset, int tableSize)
    {
        if (ticks.Count() != 0)
        {
            throw new System.ArgumentException(StringTable.GetString2(1267863108));
        }

        // This is the largest valid table index, and ApplyGamma clamps inputs to it.
        typeOfCurve = offset;
        transferTable = new short[offset + 1];
        gm = GammaCurve.Create(ticks.Curves[0], offset + 1);
        int idxOfCurve = 0;
        // The first sample above the sRGB threshold ends the linear segment, and every later index
        // goes to the power segment.
        while (idxOfCurve <= offset && gm.Data[idxOfCurve] <= 0.0031308)
        {
            // FONT_SCALE equals 12.92 × 255, the linear slope scaled to 0–255. Adding 0.5 before
            // Floor rounds to nearest.
            transferTable[idxOfCurve] = (short)(System.Math.Floor(FONT_SCALE * gm.Data[idxOfCurve] + 0.5) - tableSize);
            idxOfCurve++;
        }
        while (idxOfCurve <= offset)
        {
            // Here 269.025 is 1.055 × 255 and 14.025 is 0.055 × 255. For a sample of 0.5:
            // 0.5^(1/2.4) ≈ 0.7492, and 0.7492 × 269.025 − 14.025 ≈ 187.53, which rounds to 188
            // before tableSize is subtracted.
            transferTable[idxOfCurve] = (short)(System.Math.Floor(269.025 * System.Math.Pow(gm.Data[idxOfCurve], 0.4166666666666667) - 14.025 + 0.5) - tableSize);
            idxOfCurve++;
        }
    }

    private static readonly string NewLine = System.Environment.NewLine;
    public static readonly double FONT_SCALE = 3294.6;

    public override string ToString()
    {
        System.Text.StringBuilder sb = new System.Text.StringBuilder(StringTable.GetString2(1267863044));
        System.Text.StringBuilder tmp = new System.Text.StringBuilder(StringTable.GetString2(1267864029));
        tmp.Append(NewLine).Append(StringTable.GetString2(1267863514)).Append(System.Convert.ToString(12.92));
        tmp.Append(NewLine).Append(StringTable.GetString2(1267863489)).Append(System.Convert.ToString(0.0031308));
        tmp.Append(NewLine).Append(StringTable.GetString2(1267863514)).Append(System.Convert.ToString(12.92));
        tmp.Append(NewLine).Append(StringTable.GetString2(1267863471)).Append(System.Convert.ToString(FONT_SCALE));
        tmp.Append(NewLine).Append(StringTable.GetString2(1267862802)).Append(System.Convert.ToString(0.4166666666666667));
        tmp.Append(NewLine).Append(StringTable.GetString2(1267863445)).Append(System.Convert.ToString(269.025));
        tmp.Append(NewLine).Append(StringTable.GetString2(1267863409)).Append(System.Convert.ToString(14.025));
        tmp.Append(NewLine).Append(StringTable.GetString2(1267863388)).Append(System.Convert.ToString(typeOfCurve));
        tmp.Append(NewLine).Append(StringTable.GetString2(1267863364) + transferTable.Length.ToString() + StringTable.GetString2(1267863343));
        tmp.Append(NewLine).Append(StringTable.GetString2(1267863333) + gm.ToString());
        // The body lines are indented under a heading, and the text is closed with ']'.
        sb.Append(Jp2Header.Indent(StringTable.GetString2(1267864029), tmp));
        string result = sb.Append(']').ToString();
        return result;

    }

    public void ApplyGamma(SubMatrixView from, SubMatrixView to)
    {
        int[] data = (int[])((IMatrixOperand)from).Payload;
        int[] destData = (int[])((IMatrixOperand)to).Payload;
        // A missing or too short buffer is replaced and attached to the view. Otherwise the
        // existing buffer is overwritten in place.
        if (destData == null || destData.Length < data.Length)
        {
            destData = new int[data.Length];
            to.Values(destData);
        }
        to.ykn = from.ykn;
        to.yko = from.yko;
        to.ykp = from.ykp;
        to.ykq = from.ykq;
        to.ykr = from.ykr;
        to.yks = from.yks;

        // Only the first ykp × ykq elements are processed.
        int size = from.ykp * from.ykq;
        for (int pixel = 0; pixel < size; ++pixel)
        {
            int value = data[pixel];
            // Out-of-range inputs are clamped rather than rejected. For example, −5 reads entry 0.
            if (value < 0)
            {
                value = 0;
            }
            else if (value > typeOfCurve)
            {
                value = typeOfCurve;
            }
            destData[pixel] = transferTable[value];
        }
    }

    public void ApplyGamma(SubMatrixViewFloat from, SubMatrixViewFloat to)
    {
        float[] data = (float[])((IMatrixOperand)from).Payload;
        float[] destData = (float[])((IMatrixOperand)to).Payload;
        if (destData == null || destData.Length < data.Length)
        {
            destData = new float[data.Length];
            to.Values(destData);
        }
        to.ykn = from.ykn;
        to.yko = from.yko;
        to.ykp = from.ykp;
        to.ykq = from.ykq;
        to.ykr = from.ykr;
        to.yks = from.yks;

        int size = from.ykp * from.ykq;
        for (int pixel = 0; pixel < size; ++pixel)
        {
            // The cast truncates toward zero, so 3.7 reads entry 3 and −0.5 reads entry 0.
            int value = (int)data[pixel];
            if (value < 0)
            {
                value = 0;
            }
            else if (value > typeOfCurve)
            {
                value = typeOfCurve;
            }
            destData[pixel] = transferTable[value];
        }
    }
}
