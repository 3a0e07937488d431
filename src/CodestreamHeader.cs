using System;

/// <summary>
/// The main header of a JPEG 2000 codestream (ISO/IEC 15444-1 A.4-A.6): the image and tile
/// geometry of its SIZ segment and the coding options of its COD, COC, QCD and QCC segments,
/// gathered per tile and component in a DecoderSpecs (Specs). A tile-part header's segments are applied
/// to the same options, for its tile, by ApplySegment. TilePartsStart is where the first
/// tile-part starts and CodestreamEnd where the data ends.
/// </summary>
internal sealed class CodestreamHeader
{
    public const int MarkerSoc = 0xFF4F;
    public const int MarkerSiz = 0xFF51;
    public const int MarkerCod = 0xFF52;
    public const int MarkerCoc = 0xFF53;
    public const int MarkerQcd = 0xFF5C;
    public const int MarkerQcc = 0xFF5D;
    public const int MarkerPoc = 0xFF5F;
    public const int MarkerPpm = 0xFF60;
    public const int MarkerPpt = 0xFF61;
    public const int MarkerSot = 0xFF90;
    public const int MarkerSop = 0xFF91;
    public const int MarkerEph = 0xFF92;
    public const int MarkerSod = 0xFF93;
    public const int MarkerEoc = 0xFFD9;

    private readonly HeaderDecoder siz;
    private bool precinctsUsed;

    public readonly DecoderSpecs Specs;
    public readonly int TilePartsStart;
    public readonly int CodestreamEnd;

    /// <summary>Reads the main header of the codestream that starts (SOC) at start in data.</summary>
    public CodestreamHeader(byte[] data, int start, HeaderSegments info)
    {
        if (ReadMarker(data, start) != MarkerSoc || ReadMarker(data, start + 2) != MarkerSiz)
        {
            throw new MatrixException("not a JPEG 2000 codestream");
        }
        siz = new HeaderDecoder(data, start + 2);
        CodestreamEnd = data.Length;
        Specs = new DecoderSpecs(TileCount(), __n7403315a2432116e496716dc());
        int position = start + 2;
        while (true)
        {
            int marker = ReadMarker(data, position);
            if (marker == MarkerSot)
            {
                break;
            }
            int length = ReadMarker(data, position + 2);
            if (info != null)
            {
                info.Add(marker, -1, position, length);
            }
            if (marker == MarkerCod)
            {
                precinctsUsed = (data[position + 4] & 1) != 0;
            }
            ApplySegment(marker, data, position + 4, length - 2, -1);
            position += 2 + length;
        }
        TilePartsStart = position;
    }

    private static int ReadMarker(byte[] data, int position)
    {
        if (position + 2 > data.Length)
        {
            throw new MatrixException("codestream ends inside a header");
        }
        return (data[position] << 8) | data[position + 1];
    }

    /// <summary>The number of tiles.</summary>
    public int TileCount()
    {
        int across = (siz.Width - siz.TileOffsetX + siz.TileWidth - 1) / siz.TileWidth;
        int down = (siz.Height - siz.TileOffsetY + siz.TileHeight - 1) / siz.TileHeight;
        return across * down;
    }

    public int __n7403315a2432116e496716dc() { return siz.GetComponentCount(); }
    public int __n88f78e515346e82fda9ad3ad() { return siz.Width - siz.ImageOffsetX; }
    public int __n11ee15db7a54a45e00b05ee5() { return siz.Height - siz.ImageOffsetY; }
    public int __n46bdc68f5d63e70a814d5ce2() { return siz.ImageOffsetX; }
    public int __n16e050f0a11e9425ed84be34() { return siz.ImageOffsetY; }
    public int __n6e95e14061527e6f96a36301() { return siz.TileWidth; }
    public int __nf3ee6fc83933bbdc9fa50153() { return siz.TileHeight; }
    public int oic(int component) { return siz.GetSubsamplingX(component); }
    public int oid(int component) { return siz.GetSubsamplingY(component); }

    /// <summary>The origin of the tile grid, in point where given.</summary>
    public Point2 oib(Point2 point)
    {
        if (point == null)
        {
            return new Point2(siz.TileOffsetX, siz.TileOffsetY);
        }
        point.X = siz.TileOffsetX;
        point.Y = siz.TileOffsetY;
        return point;
    }

    /// <summary>The origin of the code-block partition: ISO/IEC 15444-1 anchors it at 0.</summary>
    public int __n9aa7dc84918dd496046d9329() { return 0; }
    public int __n784e55f413ce8803040b46c9() { return 0; }

    /// <summary>Whether the main COD segment defines precinct sizes.</summary>
    public bool aivu() { return precinctsUsed; }

    /// <summary>The width of the widest component.</summary>
    public int __n1619f24933529b4d2630bbd9()
    {
        int max = 0;
        for (int c = 0; c < siz.GetComponentCount(); c++)
        {
            int s = siz.GetSubsamplingX(c);
            max = Math.Max(max, (siz.Width + s - 1) / s - (siz.ImageOffsetX + s - 1) / s);
        }
        return max;
    }

    /// <summary>The height of the tallest component.</summary>
    public int __ndecc7159df5c9b323f156620()
    {
        int max = 0;
        for (int c = 0; c < siz.GetComponentCount(); c++)
        {
            int s = siz.GetSubsamplingY(c);
            max = Math.Max(max, (siz.Height + s - 1) / s - (siz.ImageOffsetY + s - 1) / s);
        }
        return max;
    }

    /// <summary>
    /// Applies a coding-style or quantization segment (its contents: length bytes at offset) to
    /// the options: from the main header (tile -1) as defaults, COD/QCD for all components and
    /// COC/QCC for one; from a tile-part header for that tile. Other segments change nothing;
    /// POC, PPM and PPT (progression changes, packed packet headers) are not read and throw.
    /// </summary>
    public void ApplySegment(int marker, byte[] data, int offset, int length, int tile)
    {
        int components = __n7403315a2432116e496716dc();
        int componentBytes = components < 257 ? 1 : 2;
        switch (marker)
        {
            case MarkerCod:
            {
                int style = data[offset];
                Set(Specs.Progressions, tile, -1, (int)data[offset + 1]);
                Set(Specs.Layers, tile, -1, (data[offset + 2] << 8) | data[offset + 3]);
                bool transform = data[offset + 4] != 0;
                Set(Specs.Sop, tile, -1, (style & 2) != 0);
                Set(Specs.Eph, tile, -1, (style & 4) != 0);
                bool reversible = ApplyComponentStyle(data, offset + 5, (style & 1) != 0, tile, -1);
                Set(Specs.aetk, tile, -1, transform ? (reversible ? 1 : 2) : 0);
                break;
            }
            case MarkerCoc:
            {
                int c = componentBytes == 1 ? data[offset] : (data[offset] << 8) | data[offset + 1];
                int style = data[offset + componentBytes];
                ApplyComponentStyle(data, offset + componentBytes + 1, (style & 1) != 0, tile, c);
                break;
            }
            case MarkerQcd:
                ApplyQuantization(data, offset, length, tile, -1);
                break;
            case MarkerQcc:
            {
                int c = componentBytes == 1 ? data[offset] : (data[offset] << 8) | data[offset + 1];
                ApplyQuantization(data, offset + componentBytes, length - componentBytes, tile, c);
                break;
            }
            case MarkerPoc:
            case MarkerPpm:
            case MarkerPpt:
                throw new MatrixException("progression order changes and packed packet headers are not supported");
        }
    }

    /// <summary>Reads SPcod/SPcoc; returns whether the transform is reversible.</summary>
    private bool ApplyComponentStyle(byte[] data, int offset, bool precincts, int tile, int component)
    {
        int levels = data[offset];
        int width = 1 << ((data[offset + 1] & 0xF) + 2);
        int height = 1 << ((data[offset + 2] & 0xF) + 2);
        int codeBlockStyle = data[offset + 3];
        bool reversible = data[offset + 4] == 1;
        Set(Specs.aetg, tile, component, levels);
        Set(Specs.aetq, tile, component, new int[] { width, height });
        Set(Specs.CodeBlockStyles, tile, component, codeBlockStyle);
        Cell3 filter = reversible ? (Cell3)new SynthesisFilter53() : new SynthesisFilter97();
        Set(Specs.aetf, tile, component, new Cell3[][] { new Cell3[] { filter }, new Cell3[] { filter } });
        int[][] sizes = new int[][] { new int[] { PrecinctSizeSpec.DefaultExponent }, new int[] { PrecinctSizeSpec.DefaultExponent } };
        if (precincts)
        {
            sizes = new int[][] { new int[levels + 1], new int[levels + 1] };
            for (int r = 0; r <= levels; r++)
            {
                sizes[0][r] = data[offset + 5 + r] & 0xF;
                sizes[1][r] = data[offset + 5 + r] >> 4;
            }
        }
        Set(Specs.aetn, tile, component, sizes);
        return reversible;
    }

    /// <summary>Reads Sqcd/Sqcc and its step sizes.</summary>
    private void ApplyQuantization(byte[] data, int offset, int length, int tile, int component)
    {
        int style = data[offset] & 0x1F;
        int guard = data[offset] >> 5;
        int count = style == 0 ? length - 1 : (length - 1) / 2;
        int bands = style == 1 ? 1 : count;
        int levels = (bands - 1) / 3;
        QuantizationParams parameters = new QuantizationParams();
        parameters.wjx = new int[levels + 1][];
        parameters.Steps = new float[levels + 1][];
        for (int r = 0; r <= levels; r++)
        {
            parameters.wjx[r] = new int[4];
            parameters.Steps[r] = new float[4];
        }
        for (int i = 0; i < bands; i++)
        {
            int r = i == 0 ? 0 : (i - 1) / 3 + 1;
            int band = i == 0 ? 0 : (i - 1) % 3 + 1;
            if (style == 0)
            {
                parameters.wjx[r][band] = data[offset + 1 + i] >> 3;
            }
            else
            {
                int value = (data[offset + 1 + 2 * i] << 8) | data[offset + 2 + 2 * i];
                parameters.wjx[r][band] = value >> 11;
                parameters.Steps[r][band] = (value & 0x7FF) / 2048f;
            }
        }
        Set(Specs.GuardBits, tile, component, guard);
        Set(Specs.Quantization, tile, component, parameters);
        Set(Specs.Derived, tile, component, style == 1);
    }

    /// <summary>Sets an option: the default or a component's (tile -1), else a tile's or a tile-component's.</summary>
    private static void Set(SlotSource spec, int tile, int component, object value)
    {
        if (tile < 0)
        {
            if (component < 0)
            {
                spec.__nbd73bbb574f5140f0b3a4c28(value);
            }
            else
            {
                spec.__nbd73bbb574f5140f0b3a4c28(component, value);
            }
        }
        else if (component < 0)
        {
            spec.__n53d36e870937ed7c116eaf18(tile, value);
        }
        else
        {
            spec.__nbd73bbb574f5140f0b3a4c28(tile, component, value);
        }
    }
}
