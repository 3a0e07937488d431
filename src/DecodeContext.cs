using System;

/// <summary>
/// The state of one JPEG compression that its stages share: the components, the current scan's
/// layout and progression parameters, the Huffman tables, and the stages themselves.
/// </summary>
internal sealed class DecodeContext
{
    /// <summary>Number of components in the image.</summary>
    internal int aekn;

    /// <summary>Whether the caller supplies downsampled data directly.</summary>
    internal bool aekv;

    /// <summary>Number of MCU rows (8-line block rows of the largest sampling) in the image.</summary>
    internal int aeln;

    /// <summary>Number of components in the current scan.</summary>
    internal int aelo;

    /// <summary>The index in alxl() of each component of the scan.</summary>
    internal int[] aelp = new int[4];

    /// <summary>Number of MCUs across the image.</summary>
    internal int aelq;

    /// <summary>Number of blocks in an MCU of the scan.</summary>
    internal int aels;

    /// <summary>The scan component (index in aelp) of each block of an MCU.</summary>
    internal int[] aelt = new int[10];

    /// <summary>Progression: first and last coefficient of the scan (Ss, Se).</summary>
    internal int aelu;
    internal int aelv;

    /// <summary>Successive approximation: the previous and the current low bit (Ah, Al).</summary>
    internal int aelw;
    internal int aelx;

    /// <summary>MCUs between restart markers; 0 for none.</summary>
    internal int aela;

    /// <summary>DC and AC Huffman tables by number.</summary>
    internal ContextModel[] aekr = new ContextModel[4];
    internal ContextModel[] aeks = new ContextModel[4];

    internal SamplePreparer aema;
    internal IFormatSink aemb;
    internal ForwardTransform aemf;
    internal EncoderBase aemg;
    internal ByteEmitter aekh;

    internal CodecState[] components = new CodecState[0];

    public CodecState[] alxl()
    {
        return components;
    }

    /// <summary>
    /// Reports a fault: compression cannot go on, so this throws.
    /// </summary>
    public void tlv(ErrorCode2 code, params object[] args)
    {
        string detail = args == null || args.Length == 0 ? string.Empty : " (" + string.Join(", ", args) + ")";
        throw new InvalidOperationException(code.ToString() + detail);
    }
}
