using System;
using System.Collections.Generic;

/// <summary>
/// A PDF function: m inputs, each clipped to its domain (fco), give n outputs, each clipped to
/// its range (fcp) where the function has one.
/// </summary>
internal abstract class MappingBase
{
    /// <summary>The function's dictionary or stream.</summary>
    protected Host fcr;

    /// <summary>The number of inputs.</summary>
    protected int fcm;

    /// <summary>The number of outputs.</summary>
    protected int fcn;

    /// <summary>The domain: a minimum and a maximum for each input.</summary>
    protected float[,] fco;

    /// <summary>The range: a minimum and a maximum for each output.</summary>
    protected float[,] fcp;

    protected MappingBase(Host host)
    {
        fcr = host;
        fco = ReadPairs(host.GetArray(ColorTables.Domain));
        fcm = fco.GetLength(0);
        fcp = ReadPairs(host.GetArray(ColorTables.Range));
        fcn = fcp.GetLength(0);
    }

    private static float[,] ReadPairs(ArrayObject array)
    {
        int count = array == null ? 0 : array.Count() / 2;
        float[,] pairs = new float[count, 2];
        for (int i = 0; i < count; i++)
        {
            pairs[i, 0] = array.GetNumber(2 * i).FloatValue();
            pairs[i, 1] = array.GetNumber(2 * i + 1).FloatValue();
        }
        return pairs;
    }

    public abstract float[] Evaluate(float[] input);

    /// <summary>Clips value to min … max.</summary>
    public static float fcs(float value, float min, float max)
    {
        return Math.Max(min, Math.Min(max, value));
    }

    /// <summary>
    /// Maps value from xMin … xMax onto yMin … yMax along a straight line.
    /// </summary>
    public static float fcs(float value, float xMin, float xMax, float yMin, float yMax)
    {
        return xMax == xMin ? yMin : yMin + (value - xMin) * (yMax - yMin) / (xMax - xMin);
    }

    /// <summary>Clips each output to the range, where there is one.</summary>
    protected float[] ClipToRange(float[] output)
    {
        for (int i = 0; i < output.Length && i < fcn; i++) output[i] = fcs(output[i], fcp[i, 0], fcp[i, 1]);
        return output;
    }

    /// <summary>
    /// The function that a dictionary or stream describes, by its FunctionType; an array of
    /// functions gives one function whose outputs are theirs in order.
    /// </summary>
    public static MappingBase Create(ColorImage value)
    {
        value = PageSource.Resolve(value);
        if (value is ArrayObject)
        {
            ArrayObject array = (ArrayObject)value;
            List<MappingBase> parts = new List<MappingBase>();
            for (int i = 0; i < array.Count(); i++) parts.Add(Create(array[i]));
            return new ConcatenatedMapping(parts);
        }
        Host host = (Host)value;
        switch (host.GetNumber(ColorTables.FunctionType).IntValue())
        {
            case 0: return new SampledMapping((ContentStream)host);
            case 2: return new ExponentialMapping(host);
            case 3: return new StitchingMapping(host);
            case 4: return new ExpressionVm(host);
            default: throw new NotSupportedException(host.GetNumber(ColorTables.FunctionType).ToString());
        }
    }
}

/// <summary>Type 0: a table of samples, interpolated linearly along the first input.</summary>
internal sealed class SampledMapping : MappingBase
{
    private readonly int[] size;
    private readonly float[,] encode;
    private readonly float[,] decode;
    private readonly int bitsPerSample;
    private readonly byte[] samples;

    public SampledMapping(ContentStream stream) : base(stream)
    {
        size = Array.ConvertAll(stream.GetArray(ColorTables.Size).ToFloats(), f => (int)f);
        bitsPerSample = stream.GetNumber(ColorTables.BitsPerSample).IntValue();
        samples = PageSource.ajwn(stream);
        ArrayObject encodeArray = stream.GetArray(ColorTables.Encode);
        encode = new float[fcm, 2];
        for (int i = 0; i < fcm; i++)
        {
            encode[i, 0] = encodeArray == null ? 0 : encodeArray.GetNumber(2 * i).FloatValue();
            encode[i, 1] = encodeArray == null ? size[i] - 1 : encodeArray.GetNumber(2 * i + 1).FloatValue();
        }
        ArrayObject decodeArray = stream.GetArray(ColorTables.fph);
        decode = new float[fcn, 2];
        for (int j = 0; j < fcn; j++)
        {
            decode[j, 0] = decodeArray == null ? fcp[j, 0] : decodeArray.GetNumber(2 * j).FloatValue();
            decode[j, 1] = decodeArray == null ? fcp[j, 1] : decodeArray.GetNumber(2 * j + 1).FloatValue();
        }
    }

    private float Sample(int index, int output)
    {
        long bit = ((long)index * fcn + output) * bitsPerSample;
        long value = 0;
        for (int b = 0; b < bitsPerSample; b++, bit++)
        {
            int byteIndex = (int)(bit / 8);
            int bitValue = byteIndex < samples.Length ? (samples[byteIndex] >> (7 - (int)(bit % 8))) & 1 : 0;
            value = (value << 1) | (uint)bitValue;
        }
        return fcs(value, 0, (1L << bitsPerSample) - 1, decode[output, 0], decode[output, 1]);
    }

    public override float[] Evaluate(float[] input)
    {
        float[] position = new float[fcm];
        for (int i = 0; i < fcm; i++)
        {
            float x = fcs(input[i], fco[i, 0], fco[i, 1]);
            position[i] = fcs(fcs(x, fco[i, 0], fco[i, 1], encode[i, 0], encode[i, 1]), 0, size[i] - 1);
        }
        // The later inputs take the nearest sample; the first is interpolated between two.
        int offset = 0;
        int stride = 1;
        for (int i = 0; i < fcm; i++)
        {
            if (i > 0) offset += (int)Math.Round(position[i]) * stride;
            stride *= size[i];
        }
        int low = (int)Math.Floor(position[0]);
        int high = Math.Min(low + 1, size[0] - 1);
        float fraction = position[0] - low;
        float[] output = new float[fcn];
        for (int j = 0; j < fcn; j++)
        {
            output[j] = Sample(offset + low, j) * (1 - fraction) + Sample(offset + high, j) * fraction;
        }
        return ClipToRange(output);
    }
}

/// <summary>Type 2: C0 + x^N × (C1 − C0).</summary>
internal sealed class ExponentialMapping : MappingBase
{
    private readonly float[] c0;
    private readonly float[] c1;
    private readonly float exponent;

    public ExponentialMapping(Host host) : base(host)
    {
        ArrayObject first = host.GetArray(ColorTables.C0);
        ArrayObject second = host.GetArray(ColorTables.C1);
        c0 = first == null ? new float[] { 0 } : first.ToFloats();
        c1 = second == null ? new float[] { 1 } : second.ToFloats();
        exponent = host.GetNumber(ColorTables.N).FloatValue();
    }

    public override float[] Evaluate(float[] input)
    {
        float x = fcm > 0 ? fcs(input[0], fco[0, 0], fco[0, 1]) : input[0];
        float power = (float)Math.Pow(x, exponent);
        float[] output = new float[c0.Length];
        for (int i = 0; i < output.Length; i++) output[i] = c0[i] + power * (c1[i] - c0[i]);
        return ClipToRange(output);
    }
}

/// <summary>Type 3: the domain is cut at Bounds, and each part is handed to one function.</summary>
internal sealed class StitchingMapping : MappingBase
{
    private readonly List<MappingBase> functions = new List<MappingBase>();
    private readonly float[] bounds;
    private readonly float[] encode;

    public StitchingMapping(Host host) : base(host)
    {
        ArrayObject array = host.GetArray(ColorTables.Functions);
        for (int i = 0; i < array.Count(); i++) functions.Add(Create(array[i]));
        bounds = host.GetArray(ColorTables.Bounds).ToFloats();
        encode = host.GetArray(ColorTables.Encode).ToFloats();
    }

    public override float[] Evaluate(float[] input)
    {
        float x = fcs(input[0], fco[0, 0], fco[0, 1]);
        int k = 0;
        while (k < bounds.Length && x >= bounds[k]) k++;
        k = Math.Min(k, functions.Count - 1);
        float low = k == 0 ? fco[0, 0] : bounds[k - 1];
        float high = k == bounds.Length ? fco[0, 1] : bounds[k];
        float t = fcs(x, low, high, encode[2 * k], encode[2 * k + 1]);
        return ClipToRange(functions[k].Evaluate(new[] { t }));
    }
}

/// <summary>An array of functions, read as one: the outputs of each in turn.</summary>
internal sealed class ConcatenatedMapping : MappingBase
{
    private readonly List<MappingBase> parts;

    public ConcatenatedMapping(List<MappingBase> parts) : base(new Host(new Dictionary<string, ColorImage>()))
    {
        this.parts = parts;
    }

    public override float[] Evaluate(float[] input)
    {
        List<float> output = new List<float>();
        foreach (MappingBase part in parts) output.AddRange(part.Evaluate(input));
        return output.ToArray();
    }
}
