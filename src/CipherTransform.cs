using System;

/// <summary>
/// The scalar quantizer of a JPEG 2000 encoder (ISO/IEC 15444-1 Annex E): turns each code-block
/// of wavelet coefficients into sign-magnitude integers. A reversible tile-component keeps its
/// integer coefficients, shifted up to the magnitude bits; an irreversible one divides by the
/// subband's step size, derived from the base step by the subband's level or expounded from it
/// by the subband's L2 norm and gain, and rounded to what its 11-bit mantissa, 5-bit exponent
/// form in the QCD segment keeps, so that the decoder uses the same step.
/// </summary>
internal sealed class CipherTransform : TransformFilter
{
    private const int MantissaBits = 11;
    private const int MaxMantissa = (1 << MantissaBits) - 1;
    private const int MaxExponent = (1 << 5) - 1;

    private readonly EncoderSpecs specs;

    private Fragment2 floatBlock;

    public CipherTransform(IFilterNode inner, EncoderSpecs specs)
        : base(inner)
    {
        this.specs = specs;
    }

    /// <summary>The number of guard bits of a tile-component.</summary>
    public override int GetSpan(int tile, int component)
    {
        return (int)specs.GuardBits.__nbd73bbb574f5140f0b3a4c28(tile, component);
    }

    /// <summary>Whether a tile-component's step sizes are derived from the LL band's.</summary>
    public override bool IsRange(int tile, int component)
    {
        return specs.QuantTypes.IsDerived(tile, component);
    }

    /// <summary>Whether a tile-component is quantized reversibly (not at all).</summary>
    public override bool IsRangeValid(int tile, int component)
    {
        return specs.QuantTypes.IsReversible(tile, component);
    }

    private float BaseStep(int tile, int component)
    {
        return (float)specs.StepSizes.__nbd73bbb574f5140f0b3a4c28(tile, component);
    }

    /// <summary>Sets the step weights of the leaves of a component's subband tree.</summary>
    protected internal override void Process(Block band, int component)
    {
        if (band.StepWmse > 0f)
        {
            return;
        }
        if (band.plg)
        {
            Process((Block)band.Left, component);
            Process((Block)band.Right, component);
            Process((Block)band.Top, component);
            Process((Block)band.Bottom, component);
            band.StepWmse = 1f;
            return;
        }
        int tile = Phase();
        if (IsRangeValid(tile, component))
        {
            band.StepWmse = (float)Math.Pow(2, -(SetStride(component) << 1)) * band.L2Norm * band.L2Norm;
        }
        else
        {
            float step = BaseStep(tile, component);
            band.StepWmse = IsRange(tile, component)
                ? step * step * (float)Math.Pow(2, (band.pll - band.pli) << 1) * band.L2Norm * band.L2Norm
                : step * step;
        }
    }

    /// <summary>The most magnitude bits any subband of a component of the current tile needs.</summary>
    public override int GetSize(int component)
    {
        int tile = Phase();
        return MaxMagnitudeBits(GetSlice(tile, component), tile, component);
    }

    private int MaxMagnitudeBits(SubbandNode band, int tile, int component)
    {
        if (band.plg)
        {
            int max = MaxMagnitudeBits(band.Left, tile, component);
            max = Math.Max(max, MaxMagnitudeBits(band.Right, tile, component));
            max = Math.Max(max, MaxMagnitudeBits(band.Top, tile, component));
            return Math.Max(max, MaxMagnitudeBits(band.Bottom, tile, component));
        }
        return MagnitudeBits((Block)band, tile, component);
    }

    private int MagnitudeBits(Block band, int tile, int component)
    {
        int guard = GetSpan(tile, component);
        if (IsRangeValid(tile, component))
        {
            return guard - 1 + SetStride(component) + band.pll;
        }
        float step = BaseStep(tile, component);
        if (IsRange(tile, component))
        {
            return guard - 1 + band.pli - (int)Math.Floor(Math.Log(step) / Math.Log(2));
        }
        return guard - 1 - (int)Math.Floor(Math.Log(step / (band.L2Norm * (1 << band.pll))) / Math.Log(2));
    }

    public override Fragment2 Clamp(int component, Fragment2 block)
    {
        return ClampAll(component, block);
    }

    /// <summary>
    /// The next code-block of a component of the current tile, quantized (null after the last);
    /// block, where given, receives it.
    /// </summary>
    public override Fragment2 ClampAll(int component, Fragment2 block)
    {
        int tile = Phase();
        bool integer = Inner.FindIndexInRange(tile, component) == 3;
        if (block == null)
        {
            block = new Fragment2();
        }
        int[] output;
        float[] input = null;
        Fragment2 source = null;
        if (integer)
        {
            block = Inner.ResolveItem(component, block);
            if (block == null)
            {
                return null;
            }
            output = (int[])block.Payload;
        }
        else
        {
            source = Inner.SetItem(component, floatBlock);
            if (source == null)
            {
                if (floatBlock != null)
                {
                    floatBlock.Payload = null;
                }
                return null;
            }
            floatBlock = source;
            input = (float[])source.Payload;
            output = block.Payload as int[];
            if (output == null || output.Length < source.Width * source.Height)
            {
                output = new int[source.Width * source.Height];
            }
            block.CopyGeometry(source);
            block.Payload = output;
            block.Kind = 3;
            block.Offset = 0;
            block.Stride = block.Width;
        }
        int width = block.Width;
        int height = block.Height;
        Block band = block.Subband;
        block.MagnitudeBits = MagnitudeBits(band, tile, component);
        int shift = 31 - block.MagnitudeBits;
        if (IsRangeValid(tile, component))
        {
            block.ConvertFactor = 1 << shift;
            for (int j = width * height - 1; j >= 0; j--)
            {
                output[j] = SignMagnitude(output[j] << shift);
            }
            return block;
        }
        float step = BaseStep(tile, component);
        float unitStep = IsRange(tile, component)
            ? step / (1 << band.pli)
            : step / (band.L2Norm * (1 << band.pll));
        unitStep = FromExponentMantissa(ToExponentMantissa(unitStep));
        double range = (double)(1L << (SetStride(component) + band.pll));
        double inverse = 1.0 / (range * unitStep) * Math.Pow(2, shift - Inner.FindIndex(component));
        block.ConvertFactor = inverse;
        block.StepSize = range * unitStep;
        if (integer)
        {
            for (int j = width * height - 1; j >= 0; j--)
            {
                output[j] = SignMagnitude((int)(output[j] * inverse));
            }
        }
        else
        {
            for (int row = 0; row < height; row++)
            {
                int k = source.Offset + row * source.Stride;
                for (int col = 0, j = row * width; col < width; col++, j++, k++)
                {
                    output[j] = SignMagnitude((int)(input[k] * inverse));
                }
            }
        }
        return block;
    }

    private static int SignMagnitude(int value)
    {
        return value < 0 ? int.MinValue | -value : value;
    }

    /// <summary>A step size in the QCD segment's form: 5-bit exponent, 11-bit mantissa.</summary>
    public static int ToExponentMantissa(float step)
    {
        int exponent = (int)Math.Ceiling(-Math.Log(step) / Math.Log(2));
        if (exponent > MaxExponent)
        {
            return MaxExponent << MantissaBits;
        }
        return (exponent << MantissaBits) | (int)((step * (1L << exponent) - 1.0) * (1 << MantissaBits) + 0.5);
    }

    /// <summary>The step size that the QCD segment's form stands for.</summary>
    public static float FromExponentMantissa(int value)
    {
        int exponent = (value >> MantissaBits) & MaxExponent;
        return (float)((1.0 + (value & MaxMantissa) / (double)(1 << MantissaBits)) / (1L << exponent));
    }
}
