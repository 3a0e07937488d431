/*
 * Base raster that adds a Samples byte array, sized to the size given to Raster, and a ColorDepth
 * byte, with bracketed text renderings of both.
 */
using System.Text;

internal abstract class ImageBase : Raster
{
    protected internal byte ColorDepth;
    protected internal byte[] Samples;
    /// <summary>
    /// Passes a null source to Raster; the other constructor passes its source through.
    /// </summary>
    protected internal ImageBase(int size, byte depth) : base(null, size)
    {
        Samples = new byte[size];
        ColorDepth = depth;
    }

    protected internal ImageBase(SourceStream2 source, int size, byte depth) : base(source, size)
    {
        ColorDepth = depth;
        Samples = new byte[size];
    }

    public override string ToString()
    {
        StringBuilder builder = new StringBuilder(StringTable.GetString2(1267863036));
        builder.Append(StringTable.GetString2(1267862691) + ColorDepth.ToString());
        builder.Append(StringTable.GetString2(1267862687) + ColorDepth.ToString());
        string text = builder.Append(']').ToString();
        return text;
    }

    public virtual string FormatSamples()
    {
        StringBuilder builder = new StringBuilder(StringTable.GetString2(1267863015) + Raster.NewLine);
        builder.Append(StringTable.GetString2(1267862996) + ColorDepth.ToString() + Raster.NewLine);
        // Count comes from Raster and must not exceed Samples.Length, or indexing throws.
        for (int index = 0; index < Count; index++)
        {
            // Writes one line per sample, giving the index and then the sample value.
            builder.Append(StringTable.GetString2(1267862619) + index.ToString() + StringTable.GetString2(1267862969) + Samples[index].ToString() + Raster.NewLine);
        }

        string text = builder.Append(']').ToString();
        return text;
    }

    public byte GetSample(int index)
    {
        // Indexes Samples directly, so an index outside 0 to size-1 throws
        // IndexOutOfRangeException.
        byte sample = Samples[index];
        return sample;
    }
}
